/// <summary>
/// The screens of the new-roster wizard (AppState), in the order it walks them: states after
/// Schedule ask before closing, and RosterDialog shows its cancel button after Configuration. The
/// other names are those the screens' [Mapping] attributes and RosterDialog use for the same steps.
/// </summary>
internal enum DiagnosticLevel
{
    None,
    Introduction,
    Schedule,
    Configuration,
    Records,
    Assignments,
    Finished,
    Info = Introduction,
    Warning = Schedule,
    Error = Configuration,
    Critical = Finished,
    OkCancelVerify = Introduction,
    OkCancel = Finished
}
