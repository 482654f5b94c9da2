/*
 * Rebuilds DateTime values with chosen parts replaced, and turns them into text whose patterns
 * depend on the user settings for 24-hour time, the hour/minute separator and American dates. The
 * rebuilding helpers all go through the DateTime constructor, so the result carries no
 * milliseconds and, except in AsUtc, an Unspecified Kind. GetDateFormat is the single place that
 * maps a DateFormat to a pattern, and ToFormattedDate formats with it.
 */
using System;

internal static class DateTimeExtensions {
   public static DateTime WithHourAndMinute(this DateTime value, int hour, int minute) {
      // Keeps the original seconds but changes hour and minute; for example, 14:05:37 with (9, 30)
      // gives 09:30:37 on the same day.
      return new DateTime(value.Year, value.Month, value.Day, hour, minute, value.Second);
   }

   public static DateTime WithTime(this DateTime value, int hour, int minute, int second) {
      return new DateTime(value.Year, value.Month, value.Day, hour, minute, second);
   }

   public static DateTime TruncateSeconds(this DateTime value) {
      // Gives minute precision: 14:05:37.250 becomes 14:05:00.000.
      return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0);
   }

   public static string ToTimeString(this DateTime value) {
      // The separator setting is placed between two pattern pieces, so whatever it holds becomes
      // part of the format string.
      if (SOLMERENRoster.Properties.Settings.Default.Use24HTime) {
         return value.ToString(Strings.atg(607515805) + SOLMERENRoster.Properties.Settings.Default.HourMinutesSeparator + Strings.atg(607515796));
      } else {
         // The AM/PM designator is formatted separately and lowercased; with a culture whose
         // designator is empty, nothing is appended.
         return value.ToString(Strings.atg(607515779) + SOLMERENRoster.Properties.Settings.Default.HourMinutesSeparator + Strings.atg(607515834)) + value.ToString("tt").ToLower();
      }
   }

   public static DateTime AsUtc(this DateTime value) {
      // Relabels without converting: 09:30 local becomes 09:30 UTC, not the equivalent UTC
      // instant.
      return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, DateTimeKind.Utc);
   }

   public static string ToDateText(this DateTime value) {
      return value.ToString(Strings.atg(607515823));
   }

   public static String ToFormattedDate(this DateTime value, DateFormat format) {
      return value.ToString(GetDateFormat(format));
   }

   public static string GetDateFormat(DateFormat format) {
      bool american = SOLMERENRoster.Properties.Settings.Default.UseAmericanDate;
      string pattern = string.Empty;
      // Each case picks between two patterns by the American-date setting, except Abbreviation and
      // Short, which use one pattern regardless.
      switch (format) {
         case DateFormat.FullDayOfWeek: {
               pattern = american ? Strings.atg(607515844) : Strings.atg(607515861);
               break;
            }
         case DateFormat.ShortDayAndMonth: {
               pattern = american ? Strings.atg(607516447) : Strings.atg(607515883);
               break;
            }
         case DateFormat.Unspecified: {
               pattern = american ? Strings.atg(607516469) : Strings.atg(607516419);
               break;
            }
         case DateFormat.LongDay: {
               pattern = american ? Strings.atg(607516495) : Strings.atg(607516511);
               break;
            }
         case DateFormat.LongMonth: {
               pattern = american ? Strings.atg(607516523) : Strings.atg(607516543);
               break;
            }
         case DateFormat.LongDayAndMonth: {
               pattern = american ? Strings.atg(607516560) : Strings.atg(607516519);
               break;
            }
         case DateFormat.LongDayOfWeek: {
               pattern = american ? Strings.atg(607516592) : Strings.atg(607516545);
               break;
            }
         case DateFormat.Full: {
               pattern = american ? Strings.atg(607516618) : Strings.atg(607516583);
               break;
            }
         case DateFormat.Abbreviation: {
               pattern = Strings.atg(607516669);
               break;
            }
         case DateFormat.Short: {
               pattern = Strings.atg(607516650);
               break;
            }
         case DateFormat.LongDate: {
               pattern = american ? Strings.atg(607516179) : Strings.atg(607516640);
               break;
            }
         case DateFormat.Monthfull: {
               pattern = american ? Strings.atg(607516208) : Strings.atg(607516174);
               break;
            }
         case DateFormat.ShortMonth: {
               pattern = american ? Strings.atg(607516239) : Strings.atg(607516250);
               break;
            }
         case DateFormat.ShortDate: {
               pattern = american ? Strings.atg(607516258) : Strings.atg(607516284);
               break;
            }
         // Any DateFormat value without a case, including an undefined integer cast to the enum,
         // throws rather than returning an empty pattern.
         default:
            throw new FormatException("Date format");
      }
      return pattern;
   }
}
