using System;

/// <summary>
/// A holiday: a title, a description, its date and how it recurs. The recurrence is a frequency,
/// an optional end date and three numbers: the day value (the day count for daily, the weekday
/// mask for weekly, the day of month, weekday + 1 or day of year for the other kinds), the step
/// (every n weeks, months or years) and the week of month of the relative monthly kind. The callers
/// reach these under several names, listed beside each value. Note that the Interval property is
/// the step while GetInterval() is the day value, as RecurrenceEditor and ScheduleReport use them.
/// </summary>
internal sealed class Appointment : Record
{
    private string title;
    private string description;
    private DateTime date;
    private DateTime? endDate;
    private FrequencyType frequency;
    private int dayValue;
    private int step;
    private int weekOfMonth;

    public Appointment(string title, string description, DateTime date)
    {
        this.title = title;
        this.description = description;
        this.date = date;
    }

    public string GetTitle() { return title; }
    public void SetTitle(string value) { title = value; }
    public string GetDescription() { return description; }
    public void SetDescription(string value) { description = value; }

    // Date of the holiday, which is also the first occurrence.
    public DateTime Date { get { return date; } set { date = value; } }
    public DateTime GetDate() { return date; }
    public DateTime GetStartDate() { return date; }
    public void SetDate(DateTime value) { date = value; }

    // Last day of the recurrence, or null for none.
    public DateTime? StartDate { get { return endDate; } set { endDate = value; } }
    public DateTime? GetEndDate() { return endDate; }
    public void SetEndDate(DateTime? value) { endDate = value; }

    public FrequencyType Frequency { get { return frequency; } set { frequency = value; } }
    public FrequencyType GetFrequency() { return frequency; }
    public void SetFrequency(FrequencyType value) { frequency = value; }

    // Day value.
    public int RecurrenceInterval { get { return dayValue; } set { dayValue = value; } }
    public int GetInterval() { return dayValue; }
    public void SetInterval(int value) { dayValue = value; }

    // Step.
    public int Interval { get { return step; } set { step = value; } }
    public int GetRecurrenceFactor() { return step; }
    public int GetOccurrences() { return step; }
    public void SetOccurrences(int value) { step = value; }

    // Week of month.
    public int Timeunits { get { return weekOfMonth; } set { weekOfMonth = value; } }
    public int GetRelativeWeek() { return weekOfMonth; }
    public int GetWeekOfMonth() { return weekOfMonth; }
    public void SetWeekOfMonth(int value) { weekOfMonth = value; }
    public int GetDayMask() { return weekOfMonth; }
    public void SetDayMask(int value) { weekOfMonth = value; }

    // TargetUpdateCommand takes the recurrence over from the edited schedule under these names.
    public FrequencyType GetStartTime() { return frequency; }
    public void SetStartTime(FrequencyType value) { frequency = value; }
    public int GetEndTime() { return dayValue; }
    public void SetEndTime(int value) { dayValue = value; }
    public int GetLocation() { return step; }
    public void SetLocation(int value) { step = value; }
    public int GetColor() { return weekOfMonth; }
    public void SetColor(int value) { weekOfMonth = value; }
    public DateTime? GetNotes() { return endDate; }
    public void SetNotes(DateTime? value) { endDate = value; }
}
