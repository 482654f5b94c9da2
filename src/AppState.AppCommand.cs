static partial class AppState {
    /// <summary>
    /// The step that the wizard takes once the current screen closes (see RunPendingStep).
    /// </summary>
    internal enum AppCommand {
        None,
        Next,
        Back,
        Restart,
        Close,
        Cancel,
        Finish
    }
}
