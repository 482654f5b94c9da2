/// <summary>
/// Custom formats of the time pickers (DateRangeSelector): 24-hour (2a) and 12-hour (2b) clock.
/// </summary>
internal static class Constants
{
    public const string TimeFormatAsString2a = "HH:mm";
    public const string TimeFormatAsString2b = "h:mm tt";
}
