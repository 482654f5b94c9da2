/*
 * A value type holding a start and end DateTime, with comparisons, durations, shifting and display
 * text. Nothing keeps start at or before end, and only ShiftStart and ShrinkEnd clamp them.
 * Because it is a struct, assignment copies it: ShiftStart, ShrinkEnd and ForDate return new
 * windows, while SetStart and SetEnd change the instance they are called on. Equality checks both
 * ends exactly, but Compare orders by start alone, so two windows with the same start and
 * different ends compare as 0 yet are not equal.
 */
using System;

//-------------------
// T I M E S P A N S
//-------------------

#region Class TimeWindow
/// <summary>
/// A time window represents a start / end pair
///  of DateTime values.
/// </summary>
struct TimeWindow
{
    DateTime From;
    DateTime Until;

    #region Constructors
    public TimeWindow(DateTime date, int fromHour, int fromMin, int toHour, int toMin)
    {
        // A struct constructor must assign every field before it calls instance methods such as
        // SetStart, so both fields are set to a default first.
        From = new DateTime();
        Until = new DateTime();
        SetStart(DateTimeExtensions.WithHourMinute(date, fromHour, fromMin));
        SetEnd(DateTimeExtensions.WithHourMinute(date, toHour, toMin));
    }

    public TimeWindow(DateTime start, DateTime end)
    {
        From = new DateTime();
        Until = new DateTime();
        SetStart(start);
        SetEnd(end);
    }
    #endregion

    #region Accessors/Mutators
    public DateTime GetStart()
    {
        return From;
    }

    public void SetStart(DateTime value)
    {
        From = value;
    }

    public DateTime GetEnd()
    {
        return Until;
    }

    public void SetEnd(DateTime value)
    {
        Until = value;
    }

    public bool IsStartDaySet()
    {
        // Only the day of the month is compared, so 22:00 on the 5th to 06:00 on the 6th gives
        // true, while the 5th of one month to the 5th of the next gives false.
        return GetStart().Day != GetEnd().Day;
    }

    public int GetStartHour()
    {
        return GetStart().Hour;
    }

    public int GetStartMinute()
    {
        return GetStart().Minute;
    }

    public int GetEndHour()
    {
        return GetEnd().Hour;
    }

    public int GetEndMinute()
    {
        return GetEnd().Minute;
    }

    public bool IsUnset()
    {
        // True only for the window built by Empty, with both ends at DateTime.MinValue.
        return GetStart() == GetEnd()
            && GetStart() == DateTime.MinValue;
    }
    #endregion

    #region Calculations
    public static TimeWindow Empty()
    {
        return new TimeWindow(DateTime.MinValue, DateTime.MinValue);
    }

    public float GetDurationHours()
    {
        // The result is negative when end is before start.
        return (float)(GetEnd() - GetStart()).TotalHours;
    }

    public int GetDurationMinutes()
    {
        // The cast truncates toward zero, so 90.9 minutes gives 90.
        return (int)(GetEnd() - GetStart()).TotalMinutes;
    }

    // get the number of hours there are
    //  until midnight
    // Use .TotalHours instead of .Hours
    //  as the latter would give you the
    //  component of the hours
    public float HoursUntilEndOfDay()
    {
        // The span runs to 23:59, not midnight, so a 22:00 start gives about 1.98 hours instead of
        // 2.
        return (float)(DateTimeExtensions.WithHourMinute(GetStart(), 23, 59) - GetStart()).TotalHours;
    }

    public float HoursPastEndHour()
    {
        // Measures the hours from 00:00 on the end's date, so an end at 06:30 gives 6.5.
        return (float)(GetEnd() - DateTimeExtensions.WithHourMinute(GetEnd(), 0, 0)).TotalHours;
    }

    public bool IsBefore(TimeWindow other)
    {
        return this.GetStart() < other.GetStart();
    }

    public bool IsStartNotAfter(TimeWindow other)
    {
        return this.GetStart() <= other.GetStart();
    }

    public bool StartsAfterEnd(TimeWindow other)
    {
        return this.GetStart() >= other.GetEnd();
    }

    public bool EndsBeforeStart(TimeWindow other)
    {
        // The check is inclusive, so a window ending exactly at the other's start counts as ending
        // before it.
        return this.GetEnd() <= other.GetStart();
    }

    public bool EndsAfterEnd(TimeWindow other)
    {
        return this.GetEnd() > other.GetEnd();
    }

    public bool EndsAtOrAfterEnd(TimeWindow other)
    {
        return this.GetEnd() >= other.GetEnd();
    }

    public bool IsWithin(TimeWindow other)
    {
        return this.GetStart() >= other.GetStart()
            && this.GetEnd() <= other.GetEnd();
    }

    public bool IsDisjoint(TimeWindow other)
    {
        // Because both tests are inclusive, touching windows such as 08:00–10:00 and 10:00–12:00
        // are disjoint and do not overlap.
        return EndsBeforeStart(other)
            || StartsAfterEnd(other);
    }

    public bool Overlaps(TimeWindow other)
    {
        // This is the exact negation of IsDisjoint.
        return !EndsBeforeStart(other)
            && !StartsAfterEnd(other);
    }

    public bool IsOnDayOf(DayRecord value)
    {
        // Only the day of the month is compared, so a window on the same numbered day of another
        // month also matches.
        return GetStart().Day == value.GetDate().Day;
    }

    public TimeWindow ForDate(DateTime dateResult)
    {
        // The hours and minutes are moved onto the new date; when the original spans midnight, the
        // end moves one day later, so 22:00–06:00 applied to the 3rd gives the 3rd at 22:00 to the
        // 4th at 06:00.
        DateTime tillMN = DateTimeExtensions.WithHourMinute(dateResult, GetEndHour(), GetEndMinute());

        if (GetStart().Day != GetEnd().Day)
        {
            tillMN = tillMN.AddDays(1);
        }

        return new TimeWindow
        (
            DateTimeExtensions.WithHourMinute(dateResult, GetStartHour(), GetStartMinute()),
            tillMN
        );
    }

    public string FormatStart()
    {
        return DateTimeExtensions.ToDisplayTime(GetStart());
    }

    public string FormatEnd()
    {
        return DateTimeExtensions.ToDisplayTime(GetEnd());
    }

    public string FormatRange()
    {
        return DateTimeExtensions.ToDisplayTime(GetStart())
            + ResourceStrings.grv(2000305278)
            + DateTimeExtensions.ToDisplayTime(GetEnd());
    }

    public string FormatDateRange()
    {
        // Both ends use DateTime.ToString, so the text follows the current culture's format.
        return GetStart().ToString() + ResourceStrings.grv(2000305254) + GetEnd().ToString();
    }
    
    public TimeWindow ShiftStart(int value)
    {
        TimeWindow result = new TimeWindow(this.GetStart(), this.GetEnd());
        result.SetStart(result.GetStart().AddMinutes(value));

        // The start is clamped to the end, so shifting 09:00–10:00 by 90 minutes gives
        // 10:00–10:00; a negative value moves the start earlier with no limit.
        if (result.GetStart() > result.GetEnd())
        {
            result.SetStart(result.GetEnd());
        }

        return result;
    }

    public TimeWindow ShrinkEnd(int value)
    {
        TimeWindow result = new TimeWindow(this.GetStart(), this.GetEnd());
        result.SetEnd(result.GetEnd().AddMinutes(-value));

        // The end is clamped to the start, so shrinking 09:00–10:00 by 90 minutes gives
        // 09:00–09:00.
        if (result.GetEnd() < result.GetStart())
        {
            result.SetEnd(result.GetStart());
        }

        return result;
    }

    public static int Compare(TimeWindow left, TimeWindow right)
    {
        // The ordering uses the starts alone; the ends never affect the result.
        if (left.IsBefore(right))
        {
            return -1;
        }
        else if (right.IsBefore(left))
        {
            return 1;
        }

        return 0;
    }

    public static bool operator ==(TimeWindow left, TimeWindow right)
    {
        return left.GetStart() == right.GetStart()
            && left.GetEnd() == right.GetEnd();
    }

    public static bool operator !=(TimeWindow left, TimeWindow right)
    {
        return left.GetStart() != right.GetStart()
            || left.GetEnd() != right.GetEnd();
    }
    #endregion

    #region Object Overrides
    public override bool Equals(object obj)
    {
        return obj is TimeWindow && this == (TimeWindow)obj;
    }

    public override int GetHashCode()
    {
        // Equal windows produce equal sums; a window with its start and end swapped produces the
        // same hash.
        return GetStart().GetHashCode()
             + GetEnd().GetHashCode();
    }

    public override string ToString()
    {
        return FormatRange();
    }
    #endregion
}
#endregion
