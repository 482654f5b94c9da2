/*
 * Holds the filters for a report, which are a roster, its sessions, a level, dates and time
 * segments, and decides whether a tracked item matches them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ReportCriteria
{
    private StaffRoster context;
    public StaffRoster GetContext() { return context; }
    private void SetContext(StaffRoster value) { context = value; }

    private List<ItemCollection> sessions;
    public List<ItemCollection> GetSessions() { return sessions; }
    private void SetSessions(List<ItemCollection> value) { sessions = value; }

    private int level;
    public int GetLevel() { return level; }
    public void SetLevel(int value) { level = value; }

    private ShiftConflictTracker owner;
    public ShiftConflictTracker GetOwner() { return owner; }
    public void SetOwner(ShiftConflictTracker value) { owner = value; }

    private System.DateTime[] dates;
    public System.DateTime[] GetDates() { return dates; }
    public void SetDates(System.DateTime[] value) { dates = value; }

    private TimeRange[] segments;
    public TimeRange[] GetSegments() { return segments; }
    public void SetSegments(TimeRange[] value) { segments = value; }

    /// <summary>
    /// Removes only the first session whose index matches, then has that session remove its item at
    /// the current level. An unmatched index changes nothing.
    /// </summary>
    public void RemoveSession(int index)
    {
        ItemCollection removed = null;

        for (int i = 0; i < GetSessions().Count; i++)
        {
            if (GetSessions()[i].GetIndex() == index)
            {
                removed = GetSessions()[i];
                GetSessions().RemoveAt(i);
                break;
            }
        }

        if (removed != null)
		        removed.RemoveItem(GetLevel());
    }

    /// <summary>
    /// An item matches when its source's dft value equals any listed date or its style overlaps any
    /// segment. Both arrays must be set before this is called.
    /// </summary>
    public bool MatchesCriteria(TrackedItem item)
    {
        return GetDates().Any(x => x == item.Source().dft()) || GetSegments().Any(x => x.Overlaps(item.Style()));
    }

    public override string ToString()
    {
        // Joins the roster text and the session count with a fixed separator.
        return GetContext().ToString() + "`;~	" + GetSessions().Count;
    }
}
