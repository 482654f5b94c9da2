using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A schedule period (one tab of the main window): its days in date order, its employee sessions,
/// its dates and flags. Removal only flags days and sessions; the cached active arrays are reset
/// after every change.
/// </summary>
internal sealed class RosterGroup : Record
{
    private List<DayRecord> shifts;
    private DayRecord[] activeShifts;
    private List<WorkspaceSession> entries;
    private WorkspaceSession[] activeEntries;
    private DateTime? lastDate;
    private DateTime? firstDate;
    private bool expanded;
    private RosterGroup parent;
    private string name;
    private DateTime createdDate;
    private bool readOnly;
    private Document2 host;
    private bool hasShifts;
    private bool locked;
    private int dayCount;

    /// <summary>
    /// A read-only (template) period starts locked, so it is never linked with its neighbours.
    /// </summary>
    public RosterGroup(string name, DateTime createdDate, int dayCount, bool readOnly)
    {
        shifts = new List<DayRecord>();
        entries = new List<WorkspaceSession>();
        SetName(name);
        this.readOnly = readOnly;
        this.createdDate = createdDate;
        this.dayCount = dayCount;
        if (readOnly)
        {
            SetLocked(true);
        }
        SetRowGuid(Guid.NewGuid());
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public DateTime GetCreatedDate()
    {
        return createdDate;
    }

    /// <summary>
    /// The number of days the period spans.
    /// </summary>
    public int GetDayCount()
    {
        return dayCount;
    }

    public bool IsTemplate()
    {
        return readOnly;
    }

    /// <summary>
    /// The period's own changed flag, read by the save code.
    /// </summary>
    public bool IsExpanded()
    {
        return expanded;
    }

    public void SetIsExpanded(bool value)
    {
        expanded = value;
    }

    public bool IsHidden()
    {
        return IsDeleted();
    }

    public void SetIsDirty(bool value)
    {
        SetModified(value);
    }

    public RosterGroup GetParent()
    {
        return parent;
    }

    public void SetParent(RosterGroup value)
    {
        parent = value;
    }

    public Document2 GetHost()
    {
        return host;
    }

    public void SetHost(Document2 value)
    {
        host = value;
    }

    public Document2 GetDocument()
    {
        return GetHost();
    }

    /// <summary>
    /// True once the days are loaded or created; until then the dates come from SetLastDate and
    /// SetFirstDate.
    /// </summary>
    public bool HasShifts()
    {
        return hasShifts;
    }

    public void SetHasShifts(bool value)
    {
        hasShifts = value;
    }

    /// <summary>
    /// Set once the overnight entries of the neighbouring periods are linked in.
    /// </summary>
    public bool IsLocked()
    {
        return locked;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    /// <summary>
    /// The date of the last day. The pay code counts days as GetLastDate minus GetFirstDate plus one.
    /// </summary>
    public DateTime GetLastDate()
    {
        if (HasShifts())
        {
            return GetLastShift().GetDate();
        }
        if (!lastDate.HasValue)
        {
            throw new InvalidOperationException();
        }
        return lastDate.Value;
    }

    public void SetLastDate(DateTime value)
    {
        lastDate = value;
    }

    /// <summary>
    /// The date of the first day.
    /// </summary>
    public DateTime GetFirstDate()
    {
        if (HasShifts())
        {
            return GetFirstShift().GetDate();
        }
        if (!firstDate.HasValue)
        {
            throw new InvalidOperationException();
        }
        return firstDate.Value;
    }

    public void SetFirstDate(DateTime value)
    {
        firstDate = value;
    }

    /// <summary>
    /// The active days in date order.
    /// </summary>
    public DayRecord[] GetShifts()
    {
        if (activeShifts == null)
        {
            activeShifts = shifts.FindAll(day => !day.IsDeleted()).ToArray();
            NumberRepeatedWeekdays();
        }
        return activeShifts;
    }

    public DayRecord[] GetRecords()
    {
        return GetShifts();
    }

    public DayRecord[] ListAllShiftRows()
    {
        return GetShifts();
    }

    /// <summary>
    /// Every day, including those flagged as removed.
    /// </summary>
    public List<DayRecord> GetShiftList()
    {
        return shifts;
    }

    public WorkspaceSession[] GetEntries()
    {
        if (activeEntries == null)
        {
            activeEntries = entries.FindAll(entry => !entry.IsDeleted()).ToArray();
        }
        return activeEntries;
    }

    public WorkspaceSession[] GetSessions()
    {
        return GetEntries();
    }

    public List<WorkspaceSession> GetEntryList()
    {
        return entries;
    }

    public DayRecord GetFirstShift()
    {
        if (!HasShifts())
        {
            throw new InvalidOperationException();
        }
        return GetShifts()[0];
    }

    public DayRecord GetLastShift()
    {
        if (!HasShifts())
        {
            throw new InvalidOperationException();
        }
        DayRecord[] days = GetShifts();
        return days[days.Length - 1];
    }

    /// <summary>
    /// A day already present is not added twice; it is only flagged active again.
    /// </summary>
    public void AddShift(DayRecord day)
    {
        if (!shifts.Contains(day))
        {
            shifts.Add(day);
            day.SetIsNew(true);
            day.SetGroup(this);
            shifts.Sort(DayRecord.CompareByDate);
        }
        day.SetIsDeleted(false);
        activeShifts = null;
    }

    /// <summary>
    /// The day stays in the list, flagged as removed, so an undo can add it back.
    /// </summary>
    public void DeleteShift(DayRecord day)
    {
        day.SetIsDeleted(true);
        activeShifts = null;
    }

    public void AddEntry(WorkspaceSession session)
    {
        if (!entries.Contains(session))
        {
            entries.Add(session);
            session.SetIsNew(true);
        }
        session.SetIsDeleted(false);
        activeEntries = null;
    }

    public void DeleteEntry(WorkspaceSession session)
    {
        session.SetIsDeleted(true);
        activeEntries = null;
    }

    public void RemoveDeletedShifts()
    {
        shifts = shifts.FindAll(day => !day.IsDeleted());
        activeShifts = null;
    }

    public void RemoveDeletedEntries()
    {
        entries = entries.FindAll(entry => !entry.IsDeleted());
        activeEntries = null;
    }

    /// <summary>
    /// Names are compared without regard to case. Returns null when no active session matches.
    /// </summary>
    public WorkspaceSession FindEntryByName(string ownerName)
    {
        ownerName = ownerName.ToLower();
        return GetEntries().FirstOrDefault(session => session.GetOwnerName().ToLower() == ownerName);
    }

    public bool HasEntryWithKey(ReportFilter owner)
    {
        return GetEntries().Any(session => session.GetOwner() == owner);
    }

    public bool IncludesMember(ReportFilter owner)
    {
        return HasEntryWithKey(owner);
    }

    public bool Contains(ReportFilter owner)
    {
        return HasEntryWithKey(owner);
    }

    /// <summary>
    /// The period that ends the day before this one starts: its last day's overnight entries run
    /// into this period's first day.
    /// </summary>
    public RosterGroup GetPreviousGroup()
    {
        if (GetHost() == null)
        {
            return null;
        }
        return GetHost().GetPreviousSchedule(this);
    }

    /// <summary>
    /// The period that starts the day after this one ends.
    /// </summary>
    public RosterGroup GetNextGroup()
    {
        if (GetHost() == null)
        {
            return null;
        }
        return GetHost().GetNextSchedule(this);
    }

    public string GetDBName()
    {
        return GetName();
    }

    /// <summary>
    /// The employee groups a whole group can be put on a shift from are the document's.
    /// </summary>
    public ItemContainer[] GetGroups()
    {
        return GetHost().GetContainers();
    }

    /// <summary>
    /// Comparison for List.Sort: removed periods first, the others by their first date.
    /// </summary>
    public static int CompareByDate(RosterGroup first, RosterGroup second)
    {
        if (first.IsDeleted())
        {
            return second.IsDeleted() ? 0 : -1;
        }
        if (second.IsDeleted())
        {
            return 1;
        }
        return first.GetFirstDate().CompareTo(second.GetFirstDate());
    }

    /// <summary>
    /// In a read-only period of more than a week, each day gets the occurrence of its weekday
    /// (1 for the first Monday, 2 for the second...) as its sort order.
    /// </summary>
    private void NumberRepeatedWeekdays()
    {
        if (IsTemplate() && GetDayCount() > 7)
        {
            Dictionary<DayOfWeek, int> counts = new Dictionary<DayOfWeek, int>();
            foreach (DayRecord day in activeShifts)
            {
                int count;
                counts.TryGetValue(day.GetDate().DayOfWeek, out count);
                count++;
                day.SetSortOrder(count);
                counts[day.GetDate().DayOfWeek] = count;
            }
        }
    }
}
