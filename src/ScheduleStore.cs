/*
 * Holds per-day time windows and per-entry allowed flags in memory, keyed by the integer ids of
 * the day and the entry. It also keeps a dirty flag that callers set and read themselves. A day's
 * window must be stored with SetWindow before GetWindow can return it.
 */
using System;
using System.Collections.Generic;

internal sealed class ScheduleStore
{
    private readonly Dictionary<int, TimeRange> _assignmentCache;
    private readonly Dictionary<int, bool> _availabilityCache;
    private bool _isDirty;
    public ScheduleStore()
    {
        _assignmentCache = new Dictionary<int, TimeRange>();
        _availabilityCache = new Dictionary<int, bool>();
    }

    public bool HasChanges()
    {
        return _isDirty;
    }

    public void SetDirty(bool dirty)
    {
        _isDirty = dirty;
    }

    public TimeRange GetWindow(DayRecord rosterDay)
    {
        TimeRange window;
        // A missing day throws instead of returning a default value.
        if (!_assignmentCache.TryGetValue(rosterDay.GetId(), out window))
        {
            throw new ArgumentException(Strings.CannotFindAssignmentForRosterDay + rosterDay.GetDisplayDate());
        }

        return window;
    }

    public void SetWindow(DayRecord rosterDay, TimeRange window)
    {
        if (window.IsEmpty())
        {
            throw new ArgumentException(Strings.TemporarySignOnOffTimeCannotBeSet + rosterDay.GetDisplayDate());
        }

        // DateTime.MinValue in either the start or the end rejects the window, and the full
        // formatted window goes into the message.
        if (window.GetStart() == DateTime.MinValue || window.GetEnd() == DateTime.MinValue)
        {
            throw new ArgumentException(Strings.NeitherStartTimeNorFinishTimeOfRosterIDAssignmentCanBeInvalid + rosterDay.GetDisplayDate() + Strings.CommaShortSpace + window.FormatFull());
        }

        // A second window for the same day id overwrites the first.
        _assignmentCache[rosterDay.GetId()] = window;
    }

    public bool IsAllowed(TrackedItem rosterModel)
    {
        bool allowed;
        // Entries never passed to SetAllowed count as allowed.
        if (!_availabilityCache.TryGetValue(rosterModel.GetId(), out allowed))
        {
            return true;
        }

        return allowed;
    }

    public void SetAllowed(TrackedItem rosterModel, bool allowed)
    {
        _availabilityCache[rosterModel.GetId()] = allowed;
    }
}
