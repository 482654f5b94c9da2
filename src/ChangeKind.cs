/// <summary>
/// Pending edits of an editor window, as bits. ShiftPropertiesForm keeps one bit per tab (Entries,
/// Items, Timeline) and its panels report under their own names; the record and booking editors
/// only ask whether anything (Modified) is pending.
/// </summary>
[System.Flags]
internal enum ChangeKind
{
    None = 0,
    Entries = 1,
    Items = 2,
    Timeline = 4,
    Modified = Entries | Items | Timeline,
    Item = Entries,
    Layout = Entries,
    Status = Items,
    Assignment = Items,
    Roster = Items,
    WorkingHours = Timeline,
    Record = Modified,
    Field = Modified,
    Bookings = Modified
}
