/// <summary>
/// Named text of the roster panel (a tooltip key). Its value is hidden and not in this build, so it
/// is blank, like the other hidden strings.
/// </summary>
internal static class IPanalRosterStatics
{
    public static readonly string StrPanel_Roster_DutyTsakerTooltip_ShirptHandle = string.Empty;
}
