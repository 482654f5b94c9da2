/// <summary>
/// Recurrence of an appointment, stored as an int; 0 means it does not recur.
/// </summary>
internal enum FrequencyType
{
    OneOffFrequency,
    DailyFrequency,
    WeeklyFrequency,
    MonthlyFrequency,
    MonthlyRelativeFrequency,
    YearlyFrequency
}
