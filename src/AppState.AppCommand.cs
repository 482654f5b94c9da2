static partial class AppState {
    /// <summary>
    /// The step that the wizard takes once the current screen closes (see RunPendingStep).
    /// RosterDialog names two of them for its buttons: its no button, shown only on the screens
    /// that StepBack leaves, goes back (Cancel); its yes button on the last screen ends the session
    /// (Finish, which ResetSession does).
    /// </summary>
    internal enum AppCommand {
        None,
        Next,
        Back,
        Restart,
        Close,
        Cancel = Back,
        Finish = Restart
    }
}
