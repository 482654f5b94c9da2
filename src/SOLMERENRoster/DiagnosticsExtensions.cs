/*
 * Flattens an ExportSettings into string key/value pairs for a diagnostic summary. It first reads
 * the template's header and footer text, display flags, font size, orientation and cell
 * dimensions. It then writes each color from the options palette as its ARGB integer in decimal.
 * The keys come from Strings.Get, and every value is converted to a string.
 */
namespace SOLMERENRoster
{
    using System.Collections.Generic;

    internal static class DiagnosticsExtensions
    {
        /// <summary>
        /// Builds a new dictionary on each call. Because it uses Add, two keys that resolve to the
        /// same string would throw ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ToSummaryDictionary(this ExportSettings settings)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            DisplayOptions2 options = settings.GetTemplate();
            // Header and footer go through StringExtensions.OrEmpty before storage. The remaining
            // template values are stored with ToString.
            dictionary.Add(Strings.Get(607485337), StringExtensions.OrEmpty(options.GetHeaderText()));
            dictionary.Add(Strings.Get(607485318), StringExtensions.OrEmpty(options.GetFooterText()));
            dictionary.Add(Strings.Get(607485347), options.GetShowNames().ToString());
            dictionary.Add(Strings.Get(607485386), options.GetShowTimes().ToString());
            dictionary.Add(Strings.Get(607485424), options.GetShowTotals().ToString());
            dictionary.Add(Strings.Get(607484944), options.GetFontSize().ToString());
            dictionary.Add(Strings.Get(607485183), options.GetOrientation().ToString());
            dictionary.Add(Strings.Get(607485152), options.GetColumnWidth().ToString());
            dictionary.Add(Strings.Get(607484979), options.GetRowHeight().ToString());
            ColorPalette palette = settings.GetOptions();
            // Color.ToArgb packs alpha, red, green and blue into one int. An opaque color has 255
            // in the top byte, so its decimal string is negative: opaque white gives -1.
            dictionary.Add(Strings.Get(607485018), palette.GetBackgroundColor().ToArgb().ToString());
            dictionary.Add(Strings.Get(607484992), palette.GetForegroundColor().ToArgb().ToString());
            dictionary.Add(Strings.Get(607485040), palette.GetBorderColor().ToArgb().ToString());
            dictionary.Add(Strings.Get(607485031), palette.GetHeaderColor().ToArgb().ToString());
            dictionary.Add(Strings.Get(607485065), palette.GetRowHeaderColor().ToArgb().ToString());
            dictionary.Add(Strings.Get(607485118), palette.GetAlternateColor().ToArgb().ToString());
            dictionary.Add(Strings.Get(607485091), palette.GetHighlightColor().ToArgb().ToString());
            dictionary.Add(Strings.Get(607485143), palette.GetEmptyColor().ToArgb().ToString());
            return dictionary;
        }
    }
}
