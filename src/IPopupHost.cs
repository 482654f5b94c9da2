/// <summary>
/// The popup that holds a TimeRangeBar (SchedulePopup): it tells the bar whose session it shows.
/// </summary>
internal interface IPopupHost
{
    WorkspaceSession Model();
}
