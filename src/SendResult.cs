/// <summary>
/// Outcome of sending an e-mail (MailSender).
/// </summary>
internal enum SendResult
{
    Success,
    UnknownError,
    InvalidEmailAddress,
    IncorrectCredentials,
    CouldNotDeliver,
    FileAlreadyInUse,
    NotConnected
}
