/*
 * Extension helpers that rebuild DateTime values with replaced time parts and format dates and
 * times as text using user settings. The rebuilding methods construct a new DateTime from the date
 * parts, so milliseconds are dropped and Kind becomes Unspecified; AsUtc is the exception and sets
 * Kind to Utc. Format strings come from ResourceStrings.grv lookups, chosen by the Use24HTime and
 * UseAmericanDate settings.
 */
using System;
using SOLMERENRoster.Properties;

static class DateTimeExtensions {
    /// <summary>
    /// Keeps the seconds of value while replacing hour and minute; an hour outside 0-23 or a minute
    /// outside 0-59 throws ArgumentOutOfRangeException.
    /// </summary>
    public static DateTime WithHourMinute(this DateTime value, int hour, int minute) {
        return new DateTime(value.Year, value.Month, value.Day, hour, minute, value.Second);
    }

    public static DateTime WithTime(this DateTime value, int hour, int minute, int second) {
        return new DateTime(value.Year, value.Month, value.Day, hour, minute, second);
    }

    /// <summary>
    /// Truncates to the whole minute, e.g. 09:41:37.250 becomes 09:41:00.
    /// </summary>
    public static DateTime WithoutSeconds(this DateTime value) {
        return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0);
    }

    /// <summary>
    /// The 24-hour branch joins two format pieces around the configured separator; the 12-hour
    /// branch does the same and then appends a separately formatted piece, lowercased.
    /// </summary>
    public static string ToDisplayTime(this DateTime value) {
        string separator = Settings.Default.HourMinutesSeparator;
        if (Settings.Default.Use24HTime) {
            return value.ToString(ResourceStrings.grv(2000336939) + separator + ResourceStrings.grv(2000336976));
        }
        return value.ToString(ResourceStrings.grv(2000336985) + separator + ResourceStrings.grv(2000336966))
            + value.ToString(ResourceStrings.grv(2000336972)).ToLower();
    }

    /// <summary>
    /// Relabels the same clock reading as UTC without converting it; e.g. a local 14:00 stays 14:00
    /// but gets Kind Utc.
    /// </summary>
    public static DateTime AsUtc(this DateTime value) {
        return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, DateTimeKind.Utc);
    }

    /// <summary>
    /// Uses one fixed format string, regardless of the UseAmericanDate setting.
    /// </summary>
    public static string ToShortDate(this DateTime value) {
        return value.ToString(ResourceStrings.grv(2000337013));
    }

    public static string ToFormattedDate(this DateTime value, DateFormat format) {
        return value.ToString(GetDateFormat(format));
    }

    /// <summary>
    /// Maps each DateFormat to a format string, picking the American or non-American variant from
    /// UseAmericanDate; DayOfWeekBritishNumeral, Iso and Sortable ignore the setting. Any other
    /// value throws FormatException.
    /// </summary>
    public static string GetDateFormat(DateFormat format) {
        bool american = Settings.Default.UseAmericanDate;
        switch (format) {
            case DateFormat.DayOfWeekAmericanNumeral:
                return american ? ResourceStrings.grv(2000332672) : ResourceStrings.grv(2000332691);
            case DateFormat.ShortNumeral:
                return american ? ResourceStrings.grv(2000332565) : ResourceStrings.grv(2000332773);
            case DateFormat.LongNumeral:
                return american ? ResourceStrings.grv(2000332709) : ResourceStrings.grv(2000332721);
            case DateFormat.DayMonth:
                return american ? ResourceStrings.grv(2000332787) : ResourceStrings.grv(2000332761);
            case DateFormat.DayOfWeekDayMonth:
                return american ? ResourceStrings.grv(2000332438) : ResourceStrings.grv(2000332669);
            case DateFormat.MonthYear:
                return american ? ResourceStrings.grv(2000332593) : ResourceStrings.grv(2000332549);
            case DateFormat.ShortDayOfWeekNumeral:
                return american ? ResourceStrings.grv(2000332588) : ResourceStrings.grv(2000332605);
            case DateFormat.LongDayOfWeek:
                return american ? ResourceStrings.grv(2000332620) : ResourceStrings.grv(2000332639);
            case DateFormat.DayOfWeekBritishNumeral:
                return ResourceStrings.grv(2000332427);
            case DateFormat.Iso:
                return ResourceStrings.grv(2000332470);
            case DateFormat.ShortMonthName:
                return american ? ResourceStrings.grv(2000332457) : ResourceStrings.grv(2000332476);
            case DateFormat.LongMonthName:
                return american ? ResourceStrings.grv(2000332382) : ResourceStrings.grv(2000332332);
            case DateFormat.DayOfWeekShortMonthName:
                return american ? ResourceStrings.grv(2000332492) : ResourceStrings.grv(2000332506);
            case DateFormat.DayOfWeekLongMonthName:
                return american ? ResourceStrings.grv(2000332309) : ResourceStrings.grv(2000332518);
            case DateFormat.FullDate:
                return american ? ResourceStrings.grv(2000332350) : ResourceStrings.grv(2000332296);
            case DateFormat.Sortable:
                return ResourceStrings.grv(2000332360);
            default:
                throw new FormatException(ResourceStrings.grv(2000332409));
        }
    }
}
