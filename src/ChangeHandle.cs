/// <summary>
/// How widely a column-state change applies: to the chosen item only, to the members with the same
/// position or the same status, to the bookings of the same type, date or weekday, or to all.
/// </summary>
internal enum ChangeHandle
{
    Instance,
    Position,
    Status,
    Type,
    Date,
    DayOfWeek,
    All
}
