/// <summary>
/// What CommandHistory is doing with the command that a ResultEventArgs carries.
/// </summary>
internal enum ServiceContext
{
    Execute,
    Undo,
    Redo
}

/// <summary>
/// How one of CommandHistory's stacks changed (ResultEventArgs2.GetSource).
/// </summary>
internal enum ThemeSettings
{
    Pushed,
    Popped,
    Cleared,
    Trimmed
}

/// <summary>
/// Which of CommandHistory's stacks changed (ResultEventArgs2.GetTarget).
/// </summary>
internal enum MetaInfo
{
    Undo,
    Redo
}

/// <summary>
/// Listener of CommandHistory's command events: raised before and after a command runs or is undone.
/// </summary>
internal delegate void CommandEventHandler(object sender, ResultEventArgs args);

/// <summary>
/// Listener of CommandHistory's history-changed event.
/// </summary>
internal delegate void HistoryChangedHandler(object sender, ResultEventArgs2 args);
