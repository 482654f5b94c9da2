/// <summary>
/// What an editor window must refresh after an edit, as bits. Each window tests the bits of its own
/// views (ShiftPropertiesForm: Entries, Timeline, NodeText, Title; RecordEditorForm: ListChanged;
/// RosterForm: Clients, Roster); the panels report under their own names, which stand for the
/// views that show what they changed.
/// </summary>
[System.Flags]
internal enum ButtonState
{
    None = 0,
    Entries = 1,
    Timeline = 2,
    NodeText = 4,
    Title = 8,
    ListChanged = 16,
    Clients = 32,
    Roster = 64,
    Save = 128,
    Recalculate = 256,
    Publish = 512,
    Shifts = 1024,
    Settings = 2048,
    Manager = 4096,
    Team = 8192,
    Slot = 16384,
    Modified = 32768,
    TitleChanged = Title | NodeText,
    EntryChanged = Entries | NodeText,
    RangeChanged = Timeline,
    Apply = Entries,
    OwnerName = ListChanged
}
