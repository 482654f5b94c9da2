/// <summary>
/// Kind of a message shown in a RosterDialog banner, a StatusPanel or a notification popup. Each
/// of those names the four kinds its own way (red, orange, green, black).
/// </summary>
internal enum MessageKind
{
    Error,
    Warning,
    Information,
    Hint,
    AppErr = Error,
    ERROR = Error,
    AppBusy = Warning,
    WARNING = Warning,
    Ok = Warning,
    AppWarn = Information,
    SUCCESS = Information,
    AppIdle = Hint,
    REGULAR = Hint,
    Text = Hint
}
