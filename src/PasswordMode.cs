/// <summary>
/// What ChangePasswordForm asks for. Creating a password asks for a new one only; removing one
/// asks for the old one only.
/// </summary>
internal enum PasswordMode
{
    Verify,
    New,
    Change,
    Create = New,
    Remove = Verify
}
