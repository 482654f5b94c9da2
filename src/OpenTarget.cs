/// <summary>
/// The page the employee properties window opens on.
/// </summary>
internal enum OpenTarget
{
    First,
    Second,
    Third,
    Fourth,
    Details = First,
    PROP_PROFILE = First,
    PROP_POSITIONS = Second,
    PROP_APPOINTMENTS = Third
}
