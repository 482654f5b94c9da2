/*
 * Holds one calendar day of a roster: its bookings and notes, each removed by marking it deleted
 * rather than by dropping it from its list. Lookups and the GetActive methods read lazily built
 * arrays of the undeleted items. Each add or remove method in the class clears the matching array
 * after a change, so it is rebuilt on the next read. RefreshFilters later drops the deleted items
 * for good. The day finds its neighbours through its RosterGroup's shift array, and across group
 * boundaries through the group's host when the group is not a template.
 */
using System;
using System.Collections.Generic;

sealed class DayRecord : Record
{
  private List<Booking2> entries;
  private DateTime date;
  private List<ViewState> notes;
  /// <summary>
  /// Cached undeleted notes, where null means the cache must be rebuilt. Only this class's methods
  /// reset it, so flags changed on items in the list returned by GetNotes can leave it out of date.
  /// </summary>
  private ViewState[] activeNotes;
  /// <summary>
  /// The same kind of cache for entries, null until GetActiveEntries builds it.
  /// </summary>
  private Booking2[] activeEntries;
  /// <summary>
  /// Shared by all instances: each constructor takes the current value and then increments it, so
  /// the first record created gets index 0.
  /// </summary>
  private static int nextIndex;
  private RosterGroup group;
  private int index;
  /// <summary>
  /// Starts as an empty list, and nothing in this class adds to it.
  /// </summary>
  private List<Booking2> allEntries;
  private int sortOrder;

  public DayRecord(DateTime date)
  {
    SetIndex(nextIndex++);
    this.date = date;
    entries = new List<Booking2>();
    notes = new List<ViewState>();
    SetAllEntries(new List<Booking2>());
    // Each instance gets a fresh Guid through the base Record.
    SetRowGuid(Guid.NewGuid());
  }

  public DateTime GetDate()
  {
    return date;
  }

  public Booking2[] GetActiveEntries()
  {
    if (activeEntries == null)
    {
      // Built once from entries in list order and reused until a mutating method sets the field
      // back to null.
      activeEntries = entries.FindAll(entry => !entry.IsDeleted()).ToArray();
    }
    return activeEntries;
  }

  public RosterGroup GetGroup()
  {
    return group;
  }

  public void SetGroup(RosterGroup value)
  {
    group = value;
  }

  public List<Booking2> GetEntries()
  {
    return entries;
  }

  public List<ViewState> GetNotes()
  {
    return notes;
  }

  public ViewState[] GetActiveNotes()
  {
    if (activeNotes == null)
    {
      activeNotes = notes.FindAll(note => !note.IsDeleted()).ToArray();
    }
    return activeNotes;
  }

  public int GetIndex()
  {
    return index;
  }

  public void SetIndex(int value)
  {
    index = value;
  }

  public List<Booking2> GetAllEntries()
  {
    return allEntries;
  }

  private void SetAllEntries(List<Booking2> value)
  {
    allEntries = value;
  }

  public int GetSortOrder()
  {
    return sortOrder;
  }

  public void SetSortOrder(int value)
  {
    sortOrder = value;
  }

  public void RefreshFilters()
  {
    // Keeps only items whose IsDeleted() is false, dropping the rest from the lists. Both caches are
    // cleared.
    entries = entries.FindAll(entry => !entry.IsDeleted());
    activeEntries = null;
    notes = notes.FindAll(note => !note.IsDeleted());
    activeNotes = null;
  }

  public void AddEntry(Booking2 entry)
  {
    // An entry already present is not added twice. It only gets SetIsDeleted(false) and a cache reset.
    if (!entries.Contains(entry))
    {
      entries.Add(entry);
      // Only newly added entries are flagged new and pointed back at this day.
      entry.SetIsNew(true);
      entry.SetSchedule(this);
    }
    entry.SetIsDeleted(false);
    activeEntries = null;
  }

  public void RemoveEntry(Booking2 entry)
  {
    // The entry stays in the list. Only SetIsDeleted(true) is called.
    entry.SetIsDeleted(true);
    activeEntries = null;
  }

  public Booking2 FindEntry(TimeBlock block)
  {
    foreach (Booking2 entry in GetActiveEntries())
    {
      // Matches by reference, not by equality, and returns the first active entry in list order,
      // or null when none matches.
      if (ReferenceEquals(entry.GetStyle(), block))
      {
        return entry;
      }
    }
    return null;
  }

  public void AddNote(ViewState note)
  {
    if (!notes.Contains(note))
    {
      note.SetIsNew(true);
      notes.Add(note);
    }
    note.SetIsDeleted(false);
    activeNotes = null;
  }

  public bool HasNoteFor(PriorityItem item)
  {
    // Reads the notes list directly rather than the cache, so it sees deleted flags even when the
    // cache has not been rebuilt.
    return notes.Exists(note => !note.IsDeleted() && ReferenceEquals(note.GetParameters(), item));
  }

  public void RemoveNoteFor(PriorityItem item)
  {
    foreach (ViewState note in GetActiveNotes())
    {
      if (ReferenceEquals(note.GetParameters(), item))
      {
        // Only the first matching note is deleted, so later notes for the same item stay active.
        note.SetIsDeleted(true);
        activeNotes = null;
        return;
      }
    }
  }

  public void RemoveNote(ViewState note)
  {
    note.SetIsDeleted(true);
    activeNotes = null;
  }

  public int FindNoteValue(string text)
  {
    foreach (ViewState note in GetActiveNotes())
    {
      // Plain string == compares ordinally and case-sensitively.
      if (note.GetParameters().GetPrimaryText() == text)
      {
        return note.GetPageIndex();
      }
    }
    // A match whose page index is 0 also returns 0, so callers cannot tell it apart from no match.
    return 0;
  }

  public DayRecord GetNextDay()
  {
    if (GetGroup() != null)
    {
      int position = EnumerableExtensions.IndexOfItem<DayRecord>(GetGroup().GetShifts(), this);
      // Within the group, the following shift counts only if it is exactly one day later.
      // TimeSpan.Days truncates, so a gap of two days gives 2 and null, and a gap of 23 hours
      // gives 0 and null.
      if (position != GetGroup().GetShifts().Length - 1)
      {
        if ((GetGroup().GetShifts()[position + 1].GetDate() - GetDate()).Days == 1)
        {
          return GetGroup().GetShifts()[position + 1];
        }
        return null;
      }

      // Only the group's last shift gets here. A template group never looks beyond itself, and the
      // next group's first shift is returned without checking its date.
      if (!GetGroup().IsTemplate())
      {
        RosterGroup nextGroup = GetGroup().GetHost().GetNextSchedule(GetGroup());
        if (nextGroup != null && nextGroup.HasShifts())
        {
          return nextGroup.GetFirstShift();
        }
      }
    }
    return null;
  }

  public bool IsOneDayAfter(DayRecord other)
  {
    return (GetDate() - other.GetDate()).Days == 1;
  }

  public DayRecord GetPreviousDay()
  {
    if (GetGroup() != null)
    {
      int position = EnumerableExtensions.IndexOfItem<DayRecord>(GetGroup().GetShifts(), this);
      if (position > 0)
      {
        if ((GetDate() - GetGroup().GetShifts()[position - 1].GetDate()).Days == 1)
        {
          return GetGroup().GetShifts()[position - 1];
        }
        return null;
      }

      // The first shift of a non-template group takes the previous group's last shift, with no
      // date check.
      if (!GetGroup().IsTemplate())
      {
        RosterGroup previousGroup = GetGroup().GetHost().GetPreviousSchedule(GetGroup());
        if (previousGroup != null)
        {
          return previousGroup.GetLastShift();
        }
      }
    }
    return null;
  }

  public string GetDateLabel()
  {
    // Template groups show the long format, while days with no group or a non-template group show
    // the short one.
    if (GetGroup() != null && GetGroup().IsTemplate())
    {
      return DateTimeExtensions.ToFormattedDate(date, DateFormat.LongDate);
    }
    return DateTimeExtensions.ToFormattedDate(date, DateFormat.ShortDate);
  }

  public string GetDateText()
  {
    return DateTimeExtensions.ToFormattedDate(date, DateFormat.LongDate);
  }

  public string FormatDate(DateFormat format)
  {
    return DateTimeExtensions.ToFormattedDate(date, format);
  }

  public static int CompareByDate(DayRecord first, DayRecord second)
  {
    // Sorts ascending by date, and the signature fits Comparison<DayRecord>, for example for
    // List.Sort.
    if (first.GetDate() < second.GetDate())
    {
      return -1;
    }
    if (first.GetDate() > second.GetDate())
    {
      return 1;
    }
    return 0;
  }
  // The callers' other names: the day's period, its label, its entries. GetParent is the day after,
  // which a changed overnight booking may have had to create.
  public RosterGroup GetOwnerGroup() { return GetGroup(); }
  public RosterGroup GetProject() { return GetGroup(); }
  public RosterGroup GetProperties() { return GetGroup(); }
  public DayRecord GetParent() { return GetNextDay(); }
  public DateTime GetStartDate() { return GetDate(); }
  public string GetName() { return GetDateLabel(); }
  public string GetDisplayName() { return GetDateLabel(); }
  public string GetAvailableOn() { return GetDateLabel(); }
  public string GetDayInformation() { return FormatDate(DateFormat.DayOfWeek); }
  public Booking2[] GetBookings() { return GetActiveEntries(); }
}
