/// <summary>
/// Layout of a schedule report. The e-mail choices (attachment, PDF 8 and 9) name the three
/// layouts that the HTML writers offer.
/// </summary>
internal enum ViewKind
{
    EmployeesView,
    ShiftView,
    ShiftView2,
    DayView,
    ScheduleView,
    LeaveView,
    CoverageView,
    Attachment = EmployeesView,
    Pdf8 = ShiftView,
    Pdf9 = ShiftView2
}
