using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The text that describes how a holiday recurs (AppointmentForm, RecurrenceEditor): the
/// localized text of its frequency (the job_* keys of RecurrenceEditor's frequency list), filled
/// with {0} the first date, {1} the step (every n days, weeks, months or years), {2} the days it
/// falls on and {3} the last date, empty when it does not end.
/// </summary>
internal static class ScheduleDescriber
{
    public static string DescribeSchedule(Appointment a)
    {
        string key;
        int step = a.GetRecurrenceFactor();
        string days = string.Empty;
        DateTimeFormatInfo names = CultureInfo.CurrentCulture.DateTimeFormat;
        switch (a.GetFrequency())
        {
            case FrequencyType.DailyFrequency:
                key = "job_daily";
                // Daily keeps its day count in the day value.
                step = a.GetInterval();
                break;
            case FrequencyType.WeeklyFrequency:
                key = "job_weekly";
                // Weekday bits run from Monday = 1 to Sunday = 64.
                List<string> list = new List<string>();
                for (int bit = 0; bit < 7; bit++)
                {
                    if ((a.GetInterval() & (1 << bit)) != 0)
                    {
                        list.Add(names.GetDayName((DayOfWeek)((bit + 1) % 7)));
                    }
                }
                days = string.Join(CultureInfo.CurrentCulture.TextInfo.ListSeparator + " ", list.ToArray());
                break;
            case FrequencyType.MonthlyFrequency:
                key = "job_monthly";
                days = a.GetInterval().ToString();
                break;
            case FrequencyType.MonthlyRelativeFrequency:
                key = "job_monthly";
                // The weekday is stored 1-based (Sunday = 1), with its occurrence in the month.
                days = a.GetRelativeWeek() + " " + names.GetDayName((DayOfWeek)((a.GetInterval() + 6) % 7));
                break;
            case FrequencyType.YearlyFrequency:
                key = "job_yearly";
                days = DateTimeExtensions.ToFormattedDate(a.GetStartDate(), DateFormat.DayMonth);
                break;
            default:
                key = "job_once";
                break;
        }
        string until = a.GetEndDate().HasValue ? DateTimeExtensions.ToFormattedDate(a.GetEndDate().Value, DateFormat.LongDate) : string.Empty;
        return LocalizedText.LookupTextOther(key, new string[]
        {
            DateTimeExtensions.ToFormattedDate(a.GetStartDate(), DateFormat.LongDate),
            step.ToString(),
            days,
            until
        });
    }
}
