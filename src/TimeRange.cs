/// <summary>
/// Value type for a span between two DateTimes, with helpers to compare, shift, move to another
/// date and format it. The constructors accept the ends in any order, and ShiftStart and ShiftEnd
/// clamp so a shifted end cannot pass the start. A day crossing is judged by day-of-month numbers
/// alone. == and the hash use both ends, while Compare orders by start only.
/// </summary>
internal struct TimeRange
{
    private System.DateTime start;
    private System.DateTime end;

    /// <summary>
    /// Both ends go on t's date, so 22:00 to 06:00 gives an end before the start.
    /// </summary>
    public TimeRange(System.DateTime t, int h1, int m1, int h2, int m2)
    {
        // Assigning a default instance first sets both fields, which C# requires before a struct
        // constructor calls a method on this.
        this = new TimeRange();
        this.SetStart(DateTimeExtensions.WithHourAndMinute(t, h1, m1));
        this.SetEnd(DateTimeExtensions.WithHourAndMinute(t, h2, m2));
    }

    public TimeRange(System.DateTime t1, System.DateTime t2)
    {
        this = new TimeRange();
        this.SetStart(t1);
        this.SetEnd(t2);
    }

    public System.DateTime GetStart()
    {
        return this.start;
    }

    public void SetStart(System.DateTime value)
    {
        start = value;
    }

    public System.DateTime GetEnd()
    {
        return this.end;
    }

    public void SetEnd(System.DateTime value)
    {
        end = value;
    }

    /// <summary>
    /// True when the day-of-month numbers differ, as for 22:00 to 06:00 the next day; the 5th of
    /// one month to the 5th of the next gives false.
    /// </summary>
    public bool HasValue()
    {
        return GetStart().Day != GetEnd().Day;
    }

    public int StartHour()
    {
        return GetStart().Hour;
    }

    public int StartMinute()
    {
        return GetStart().Minute;
    }

    public int EndHour()
    {
        return GetEnd().Hour;
    }

    public int EndMinute()
    {
        return GetEnd().Minute;
    }

    /// <summary>
    /// Only a range with both ends at DateTime.MinValue, as CreateEmpty builds, counts; a
    /// zero-length range at any other time is not empty.
    /// </summary>
    public bool IsEmpty()
    {
        return GetStart() == GetEnd() && GetStart() == System.DateTime.MinValue;
    }

    public static TimeRange CreateEmpty()
    {
        return new TimeRange(System.DateTime.MinValue, System.DateTime.MinValue);
    }

    public float DurationHours()
    {
        return (float)(GetEnd() - GetStart()).TotalHours;
    }

    public int DurationMinutes()
    {
        return (int)(GetEnd() - GetStart()).TotalMinutes;
    }

    /// <summary>
    /// Measured to 23:59, not midnight, so a 22:00 start gives about 1.98 hours.
    /// </summary>
    public float HoursLeftInStartDay()
    {
        return (float)(DateTimeExtensions.WithHourAndMinute(GetStart(), 23, 59) - GetStart()).TotalHours;
    }

    public float HoursIntoEndDay()
    {
        return (float)(GetEnd() - DateTimeExtensions.WithHourAndMinute(GetEnd(), 0, 0)).TotalHours;
    }

    public bool StartsBefore(TimeRange x)
    {
        return GetStart() < x.GetStart();
    }

    public bool StartsOnOrBefore(TimeRange x)
    {
        return GetStart() <= x.GetStart();
    }

    /// <summary>
    /// Touching ends count as apart, so 10:00–12:00 against 08:00–10:00 is disjoint and does not
    /// overlap.
    /// </summary>
    public bool StartsAfterEnd(TimeRange x)
    {
        return GetStart() >= x.GetEnd();
    }

    public bool EndsBeforeStart(TimeRange x)
    {
        return GetEnd() <= x.GetStart();
    }

    public bool EndsAfter(TimeRange x)
    {
        return GetEnd() > x.GetEnd();
    }

    public bool EndsOnOrAfter(TimeRange x)
    {
        return GetEnd() >= x.GetEnd();
    }

    public bool IsWithin(TimeRange x)
    {
        return GetStart() >= x.GetStart() && GetEnd() <= x.GetEnd();
    }

    /// <summary>
    /// True when the ranges do not intersect, touching ends included; Overlaps is true when
    /// they do intersect.
    /// </summary>
    public bool IsDisjoint(TimeRange x)
    {
        return EndsBeforeStart(x) || StartsAfterEnd(x);
    }

    public bool Overlaps(TimeRange x)
    {
        return !EndsBeforeStart(x) && !StartsAfterEnd(x);
    }

    /// <summary>
    /// Only the day of month is compared, so the 5th of any month matches a record dated the 5th.
    /// </summary>
    public bool IsOnDayOf(DayRecord x)
    {
        return GetStart().Day == x.GetDate().Day;
    }

    /// <summary>
    /// Puts the clock times on x's date; a midnight-crossing range such as 22:00–06:00 gets its end
    /// on the next day.
    /// </summary>
    public TimeRange WithDate(System.DateTime x)
    {
        System.DateTime newEnd = DateTimeExtensions.WithHourAndMinute(x, EndHour(), EndMinute());

        if (GetStart().Day != GetEnd().Day)
        {
            newEnd = newEnd.AddDays(1);
        }
        return new TimeRange(DateTimeExtensions.WithHourAndMinute(x, StartHour(), StartMinute()), newEnd);
    }

    public string FormatStart()
    {
        return DateTimeExtensions.ToTimeString(GetStart());
    }

    public string FormatEnd()
    {
        return DateTimeExtensions.ToTimeString(GetEnd());
    }

    public override string ToString()
    {
        return FormatRange();
    }

    public string FormatRange()
    {
        return DateTimeExtensions.ToTimeString(GetStart()) + Strings.atg(607480102) + DateTimeExtensions.ToTimeString(GetEnd());
    }

    public string FormatFull()
    {
        return GetStart().ToString() + Strings.atg(607480158) + GetEnd().ToString();
    }

    /// <summary>
    /// Moves the start later by moveBack minutes but not past the end: 08:00–09:00 moved by 90
    /// gives 09:00–09:00.
    /// </summary>
    public TimeRange ShiftStart(int moveBack)
    {
        TimeRange time = new TimeRange(GetStart(), GetEnd());
        time.SetStart(time.GetStart().AddMinutes(moveBack));
        if (time.GetStart() > time.GetEnd())
        {
            time.SetStart(time.GetEnd());
        }

        return time;
    }

    public TimeRange ShiftEnd(int moveUp)
    {
        TimeRange time = new TimeRange(GetStart(), GetEnd());
        time.SetEnd(time.GetEnd().AddMinutes(-moveUp));
        if (time.GetEnd() < time.GetStart())
        {
            time.SetEnd(time.GetStart());
        }

        return time;
    }

    /// <summary>
    /// Ranges with the same start compare as 0 even when their ends differ and == is false.
    /// </summary>
    public static int Compare(TimeRange x, TimeRange y)
    {
        if (x.StartsBefore(y))
        {
            return -1;
        }
        else if (y.StartsBefore(x))
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    public static bool operator ==(TimeRange x, TimeRange y)
    {
        return (x.GetStart() == y.GetStart() && x.GetEnd() == y.GetEnd());
    }

    public static bool operator !=(TimeRange x, TimeRange y)
    {
        return (x.GetStart() != y.GetStart() || x.GetEnd() != y.GetEnd());
    }

    public override bool Equals(object x)
    {
        return this == (TimeRange)x;
    }

    public override int GetHashCode()
    {
        return (this.GetStart()).GetHashCode() + (this.GetEnd()).GetHashCode();
    }
}
