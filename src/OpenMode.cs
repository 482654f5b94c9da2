/// <summary>
/// The tab ShiftPropertiesForm opens on; the shift menus ask for it by their own names.
/// </summary>
internal enum OpenMode
{
    Entries,
    Items,
    Timeline,
    Details = Entries,
    Edit = Entries,
    Report = Items,
    Schedule = Timeline
}
