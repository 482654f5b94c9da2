/// <summary>
/// Flattens a report request's layout options and color palette into one string dictionary, keyed
/// by entries from the resource table.
/// </summary>
internal static class SummaryExtensions
{
    public static System.Collections.Generic.Dictionary<string, string> ToSummaryDictionary(this ReportRequest request)
    {
        // Add throws on a repeated key, so every resource key used below must be distinct.
        System.Collections.Generic.Dictionary<string, string> values = new System.Collections.Generic.Dictionary<string, string>();

        SessionOptions options = request.GetLayout();

        // Title and description pass through StringExtensions.OrEmpty; most values that follow are
        // stored as their ToString text.
        values.Add(ResourceStrings.grv(2000341347), StringExtensions.OrEmpty(options.GetTitle()));
        values.Add(ResourceStrings.grv(2000341150), StringExtensions.OrEmpty(options.GetDescription()));
        values.Add(ResourceStrings.grv(2000341173), options.GetVisible().ToString());
        values.Add(ResourceStrings.grv(2000341202), options.GetLocked().ToString());
        values.Add(ResourceStrings.grv(2000341192), options.GetHidden().ToString());
        values.Add(ResourceStrings.grv(2000341224), options.GetSelected().ToString());
        values.Add(ResourceStrings.grv(2000304065), options.GetEnabled().ToString());
        values.Add(ResourceStrings.grv(2000304120), options.GetPriority().ToString());
        values.Add(ResourceStrings.grv(2000303890), options.GetPosition().ToString());
        values.Add(ResourceStrings.grv(2000340997), options.GetDirty().ToString());

        // The label is added as returned, without OrEmpty, so a null label is stored as a null
        // value.
        values.Add(ResourceStrings.grv(2000303881), options.GetLabel());

        values.Add(ResourceStrings.grv(2000303912), options.GetExpanded().ToString());

        ColorScheme colors = request.GetPalette();

        // Colors are stored as the decimal text of their 32-bit ARGB value, so opaque white
        // becomes "-1" and opaque black becomes "-16777216".
        values.Add(ResourceStrings.grv(2000341026), colors.GetPrimaryColor().ToArgb().ToString());
        values.Add(ResourceStrings.grv(2000341080), colors.GetSecondaryColor().ToArgb().ToString());
        values.Add(ResourceStrings.grv(2000341064), colors.GetAccentColor().ToArgb().ToString());
        values.Add(ResourceStrings.grv(2000341113), colors.GetBorderColor().ToArgb().ToString());
        values.Add(ResourceStrings.grv(2000304019), colors.GetTextColor().ToArgb().ToString());
        values.Add(ResourceStrings.grv(2000304006), colors.GetHeaderColor().ToArgb().ToString());
        values.Add(ResourceStrings.grv(2000304053), colors.GetHighlightColor().ToArgb().ToString());
        values.Add(ResourceStrings.grv(2000304041), colors.GetFooterColor().ToArgb().ToString());

        return values;
    }
}
