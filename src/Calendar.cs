/// <summary>
/// How a new shift repeats (WeekdayPicker, MessageDispatch.DispatchSchedule): not at all, on every
/// day of the schedule period, or on the picked weekdays only (Week, also called Weekdays).
/// </summary>
internal enum Calendar
{
    None,
    Day,
    Week,
    Weekdays = Week
}
