/// <summary>
/// How a run of the automatic rostering ended. RosterOptimizer and ProgressDialog name the same
/// outcomes differently; Partial and Improved are outcomes only the dialog knows.
/// </summary>
internal enum ReportBody
{
    TimedOut,
    Cancelled,
    Partial,
    NoSolution,
    Complete,
    Improved,
    TimeExpired = TimedOut,
    NoResultsFound = NoSolution,
    Completed = Complete,
}
