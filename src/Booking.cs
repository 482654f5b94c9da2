using System;

/// <summary>
/// A leave booking of a report filter: its list entry (the kind of leave), a start and an end, a
/// timed flag and a text. A booking that is not timed covers whole days; a timed one counts its
/// times as well. The callers reach the same values under several names, listed beside each value.
/// </summary>
internal sealed class Booking : Record
{
    private ListEntry entry;
    private DateTime start;
    private DateTime end;
    private string label;
    private bool timed;

    // List entry: the kind of leave.
    public ListEntry GetEntry() { return entry; }
    public ListEntry GetResource() { return entry; }
    public ListEntry GetCategory() { return entry; }
    public void SetEntry(ListEntry value) { entry = value; }

    // Start of the booking.
    public DateTime GetStart() { return start; }
    public DateTime GetStartDate() { return start; }
    public void SetStart(DateTime value) { start = value; }

    // End of the booking.
    public DateTime GetEnd() { return end; }
    public DateTime GetEndDate() { return end; }
    public void SetEnd(DateTime value) { end = value; }

    // Free text of the booking.
    public string GetLabel() { return label; }
    public string GetNote() { return label; }
    public void SetLabel(string value) { label = value; }
    public void SetNote(string value) { label = value; }

    // Timed flag.
    public bool IsTimed() { return timed; }
    public bool IsActive() { return timed; }
    public bool GetFlag() { return timed; }
    public void SetActive(bool value) { timed = value; }
    public void SetFlag(bool value) { timed = value; }
}
