/// <summary>
/// Named texts of the roster sheet (an Excel time format and a separator). Their values are not in
/// this build, so they are blank, like the other hidden strings.
/// </summary>
internal static class IXmlRosterStatics
{
    public static readonly string IXmlRosterStaticsFormateTimeCode = string.Empty;
    public static readonly string StrCellValueVertialCrossDot_Trap = string.Empty;
}
