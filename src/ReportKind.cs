/// <summary>
/// The report ReportFactory builds. The export dialog's standard and detailed reports are the
/// schedule and the work hours.
/// </summary>
internal enum ReportKind
{
    Schedule,
    WorkHours,
    Leave,
    Coverage,
    Standard = Schedule,
    Detailed = WorkHours
}
