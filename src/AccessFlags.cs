/// <summary>
/// Rule violations of an assignment, as bits (ScheduleEditForm).
/// </summary>
[System.Flags]
internal enum AccessFlags
{
    None = 0,
    InvalidSpan = 1,
    ShortBreak = 2,
    HoursExceeded = 4,
    Absent = 8,
    Blocked = 16,
    LayoutMismatch = 32,
    StyleMismatch = 64,
    Conflict = 128,
    Unavailable = 256,
    Locked = 512
}
