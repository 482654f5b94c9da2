/*
 * Scheduling helpers that share no state. FormatTime turns a float hour into text made of the hour
 * plus a quarter-hour part. HourLabels lists hourly labels from a start hour through midnight.
 * SummarizeShifts builds one TimeWindow spanning the bookings of a day's shifts.
 */
using System;
using System.Collections.Generic;

internal static class ScheduleHelpers
{
    /// <summary>
    /// Minutes are truncated from the fraction and sorted into buckets 0–7, 8–22, 23–36 and 37–51.
    /// From 52 up, the text is the same as for 0–7 and the hour is carried up. Example: 7.5 gives
    /// 30 minutes, the third bucket; 7.875 gives 52, so the hour becomes 8.
    /// </summary>
    public static string FormatTime(float time)
    {
        string timeModifier;
        int num = (int) time;
        int num2 = (int) ((time - num) * 60f);
        if (num2 <= 7)
        {
            timeModifier = ResourceStrings.GetString(2000390815);
        }
        else if (num2 <= 22)
        {
            timeModifier = ResourceStrings.GetString(2000390788);
        }
        else if (num2 < 37)
        {
            timeModifier = ResourceStrings.GetString(2000390797);
        }
        else if (num2 < 52)
        {
            timeModifier = ResourceStrings.GetString(2000390842);
        }
        else
        {
            timeModifier = ResourceStrings.GetString(2000390815);
            num++;
        }
        return (num.ToString(ResourceStrings.GetString(2000390815)) + ResourceStrings.GetString(2000390819) + timeModifier + ResourceStrings.GetString(2000390825));
    }

    /// <summary>
    /// Produces 25 - aShift labels, the last for the hour after 23, which wraps to midnight of the
    /// next day; 22 gives three labels: 22, 23 and midnight. The DateTime constructor throws when
    /// aShift is outside 0 to 23.
    /// </summary>
    public static List<string> HourLabels(int aShift)
    {
        List<string> list = new List<string>();
        DateTime aDateTime = new DateTime(2000, 1, 1, aShift, 0, 0);
        int num = aShift;
        while (num < 25)
        {
            list.Add(DateTimeExtensions.ToDisplayTime(aDateTime));
            aDateTime = aDateTime.AddHours(1.0);
            num++;
        }
        return list;
    }

    public static TimeWindow SummarizeDay(RosterGroup aDay)
    {
        return SummarizeShifts(aDay.GetShifts());
    }

    /// <summary>
    /// Start begins at 23:59 and end at 00:00, so an empty array gives a window from 23:59 to 00:00
    /// on today's date. Starts are compared by hour, then minute, keeping the lower; ends are
    /// compared the same way, keeping the higher.
    /// </summary>
    public static TimeWindow SummarizeShifts(DayRecord[] assignedEmployeeSlots)
    {
        int num = 23;
        int num2 = 59;
        int num3 = 0;
        int num4 = 0;
        foreach (DayRecord length in assignedEmployeeSlots)
        {
            if (length.GetAllEntries().Count > 0)
            {
                num = num2 = 0;
            }
            foreach (Booking2 info in length.GetActiveEntries())
            {
                TimeWindow fromTime = info.GetPeriod();
                if (fromTime.GetStartHour() < num)
                {
                    TimeWindow info4 = info.GetPeriod();
                    num = info4.GetStartHour();
                    TimeWindow info5 = info.GetPeriod();
                    num2 = info5.GetStartMinute();
                }
                else
                {
                    TimeWindow info6 = info.GetPeriod();
                    if (info6.GetStartHour() == num)
                    {
                        TimeWindow info7 = info.GetPeriod();
                        if (info7.GetStartMinute() < num2)
                        {
                            TimeWindow info8 = info.GetPeriod();
                            num2 = info8.GetStartMinute();
                        }
                    }
                }
                TimeWindow toTime = info.GetPeriod();
                // A period with IsStartDaySet true sets the end to 23:59 outright, whatever it
                // held before.
                if (toTime.IsStartDaySet())
                {
                    num3 = 23;
                    num4 = 59;
                }
                else
                {
                    TimeWindow info10 = info.GetPeriod();
                    if (info10.GetEndHour() > num3)
                    {
                        TimeWindow info11 = info.GetPeriod();
                        num3 = info11.GetEndHour();
                        num4 = info.GetPeriod().GetEndMinute();
                    }
                    else
                    {
                        TimeWindow info12 = info.GetPeriod();
                        if (info12.GetEndHour() == num3)
                        {
                            if (info.GetPeriod().GetEndMinute() > num4)
                            {
                                num4 = info.GetPeriod().GetEndMinute();
                            }
                        }
                    }
                }
            }
        }
        return new TimeWindow(DateTime.Today, num, num2, num3, num4);
    }
}
