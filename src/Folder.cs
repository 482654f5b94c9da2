/*
 * Holds one dated group of DayRecord and StaffRoster items and hands out cached arrays of only the
 * items whose GetEnabled() is false. AddRecord and AddBookmark put items in and clear that flag,
 * the Mark...Deleted methods set it, and the Keep... methods drop flagged items for good; each
 * resets the matching cache, so the next Records() or Bookmarks() call rebuilds it. Date queries
 * read the first and last active record once data is loaded, and otherwise fall back to dates set
 * by the caller. Neighbouring folders are found through an optional EntityCatalog.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class Folder : SyncState
{
    private List<StaffRoster> _partList;
    private List<DayRecord> _dayList;
    /// <summary>
    /// Cached arrays of active items; null means stale, and every method that changes a list or an
    /// item's flag sets its cache back to null.
    /// </summary>
    private StaffRoster[] _Parts;
    private DayRecord[] _Days;

    /// <summary>
    /// Used by FirstDate and LastDate only while IsDataLoaded() is false.
    /// </summary>
    private DateTime? _lastDate;
    private DateTime? _firstDate;
    private bool _modified = false;
    private Folder _previousVersion;
    private string _name;
    private DateTime _baseDateAndTime;
    private bool _baseDateInferredFromReadData;
    private EntityCatalog _layout = null;
    private bool _dataLoaded;
    private bool _sorted;
    private int _daysPerWeek;

    public Folder(
        string name,
        DateTime baseDateAndTime,
        int daysPerWeek,
        bool baseDateInferredFromReadData
    )
    {
        _partList = new List<StaffRoster>();
        _dayList = new List<DayRecord>();
        SetName(name);
        SetLoaded(baseDateInferredFromReadData);
        SetCreated(baseDateAndTime);
        SetParent(null);
        SetFlagged(false);
        // A folder built from read data starts out marked as sorted.
        if (IsLoaded())
        {
            SetSorted(true);
        }
        // Each new folder gets a fresh Guid as its record key.
        SetRecordKey(Guid.NewGuid());
        SetLevel(daysPerWeek);
    }

    public bool IsFlagged()
    {
        return _modified;
    }
    public void SetFlagged(bool modified)
    {
        _modified = modified;
    }
    public Folder Parent()
    {
        return _previousVersion;
    }
    public void SetParent(Folder prev)
    {
        _previousVersion = prev;
    }
    public string Name()
    {
        return _name;
    }
    public void SetName(string name)
    {
        _name = name;
    }
    public DateTime Created()
    {
        return _baseDateAndTime;
    }
    private void SetCreated(DateTime baseDateAndTime)
    {
        _baseDateAndTime = baseDateAndTime;
    }

    public DayRecord FirstRecord()
    {
        if (!IsDataLoaded())
        {
            throw new InvalidOperationException(
                "Cannot call GetFirstDay() on a Program with IsSyntheticStart()==true."
            );
        }
        // Relies on AddRecord keeping _dayList in date order, so index 0 is the earliest active
        // day; with no active days the array is empty and the indexing throws.
        return Records()[0];
    }

    public DayRecord LastRecord()
    {
        if (!IsDataLoaded())
        {
            throw new InvalidOperationException(
                "Cannot call GetLastDay() on a Program with IsSyntheticStart()==true."
            );
        }
        DayRecord[] Days = Records();
        return Days[Days.Length - 1];
    }

    /// <summary>
    /// Weekday numbering runs only when the cache is rebuilt, so sort indexes are refreshed
    /// together with the array and not on every call.
    /// </summary>
    public DayRecord[] Records()
    {
        if (_Days == null)
        {
            _Days = _dayList.FindAll(a => !a.GetEnabled()).ToArray();
            CountDuplicateDaysOfWeek();
        }
        return _Days;
    }

    public StaffRoster[] Bookmarks()
    {
        if (_Parts == null)
        {
            _Parts = _partList.FindAll(a => !a.GetEnabled()).ToArray();
        }
        return _Parts;
    }

    public bool IsLoaded()
    {
        return _baseDateInferredFromReadData;
    }
    private void SetLoaded(bool OnlyMetaProgram)
    {
        _baseDateInferredFromReadData = OnlyMetaProgram;
    }

    public EntityCatalog Navigator()
    {
        return _layout;
    }
    public void SetNavigator(EntityCatalog layout)
    {
        _layout = layout;
    }

    public bool IsDataLoaded()
    {
        return _dataLoaded;
    }
    public void SetDataLoaded(bool loaded)
    {
        _dataLoaded = loaded;
    }

    public DateTime LastDate()
    {
        if (IsDataLoaded())
        {
            // Once data is loaded the stored _lastDate is ignored and the date comes from the
            // latest active record.
            return LastRecord().GetDate();
        }
        if (!_lastDate.HasValue)
        {
            throw new InvalidOperationException(
                "The program must have at least one day or have a specified start date."
            );
        }
        return _lastDate.Value;
    }
    public void SetLastDate(DateTime lastDate)
    {
        _lastDate = lastDate;
    }
    public DateTime FirstDate()
    {
        if (IsDataLoaded())
        {
            return FirstRecord().GetDate();
        }
        if (!_firstDate.HasValue)
        {
            throw new InvalidOperationException(
                "The program must have at least one day or have a specified end date."
            );
        }
        return _firstDate.Value;
    }
    public void SetFirstDate(DateTime firstDate)
    {
        _firstDate = firstDate;
    }

    public List<StaffRoster> BookmarkList()
    {
        return _partList;
    }
    public List<DayRecord> RecordList()
    {
        return _dayList;
    }

    public bool IsSorted()
    {
        return _sorted;
    }
    public void SetSorted(bool sorted)
    {
        _sorted = sorted;
    }

    public int Level()
    {
        return _daysPerWeek;
    }
    private void SetLevel(int daysPerWeek)
    {
        _daysPerWeek = daysPerWeek;
    }

    #region Node Management

    #region Add

    /// <summary>
    /// A part already in the list is not added twice; adding it again only clears its flag, which
    /// brings back a part earlier passed to MarkBookmarkDeleted. Unlike AddRecord no sort is done
    /// here; SortBookmarks sets the order.
    /// </summary>
    public void AddBookmark(StaffRoster part)
    {
        if (!_partList.Contains(part))
        {
            _partList.Add(part);
            part.SetDeleted(true);
        }
        part.SetEnabled(false);
        _Parts = null;
    }
    public void MarkBookmarkDeleted(StaffRoster part)
    {
        part.SetEnabled(true);
        _Parts = null;
    }

    public void AddRecord(DayRecord day)
    {
        if (!_dayList.Contains(day))
        {
            _dayList.Add(day);
            day.SetDeleted(true);
            day.SetGroup(this);
            // Re-sorting after each new day keeps the list in date order, which FirstRecord,
            // LastRecord and the weekday numbering depend on.
            _dayList.Sort(DayRecord.CompareByDate);
        }
        day.SetEnabled(false);
        _Days = null;
    }
    /// <summary>
    /// The day stays in _dayList and only drops out of Records(); KeepActiveRecords removes it for
    /// good.
    /// </summary>
    public void MarkRecordDeleted(DayRecord day)
    {
        day.SetEnabled(true);
        _Days = null;
    }

    #endregion

    #region Clear

    public void KeepActiveRecords()
    {
        // FindAll returns a new list, so a list taken earlier from RecordList() no longer belongs
        // to this folder after this call.
        _dayList = _dayList.FindAll(a => !a.GetEnabled());
        _Days = null;
    }
    public void KeepActiveBookmarks()
    {
        _partList = _partList.FindAll(a => !a.GetEnabled());
        _Parts = null;
    }

    #endregion

    #region GetOther

    /// <summary>
    /// Matches names case-insensitively by lowering both sides and returns the first match in
    /// Bookmarks() order, or null when none matches; a null aliasText throws.
    /// </summary>
    public StaffRoster FindBookmark(string aliasText)
    {
        aliasText = aliasText.ToLower();
        foreach(StaffRoster part in Bookmarks())
        {
            if(part.GetEmployeeName().ToLower() == aliasText)
            {
                return part;
            }
        }
        return null;
    }

    public void SortBookmarks(Comparison<StaffRoster> comparer)
    {
        _partList.Sort(comparer);
        _Parts = null;
    }

    /// <summary>
    /// Returns null when no catalog is attached; otherwise the catalog decides which folder comes
    /// before this one.
    /// </summary>
    public Folder NavigateUp()
    {
        if (Navigator() == null)
        {
            return null;
        }
        return Navigator().FindPreviousDayEntry(this);
    }

    public Folder NavigateDown()
    {
        if (Navigator() == null)
        {
            return null;
        }
        return Navigator().FindNextDayEntry(this);
    }

    public bool HasMatchingBookmark(CatalogItem2 item)
    {
        return Bookmarks().Any(a => a.GetEmployee() == item);
    }

    #endregion

    #endregion

    /// <summary>
    /// Puts folders whose GetEnabled() is true ahead of the rest, leaves two such folders equal,
    /// and orders the others by FirstDate ascending. For example, an enabled prog against a
    /// non-enabled checkProg gives -1. The date branch throws if a folder has neither loaded data
    /// nor a first date set.
    /// </summary>
    public static int CompareFolders(Folder prog, Folder checkProg)
    {
        if(prog.GetEnabled())
        {
            if(!checkProg.GetEnabled())
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            if(checkProg.GetEnabled())
            {
                return 1;
            }
            else
            {
                return prog.FirstDate().CompareTo(checkProg.FirstDate());
            }
        }
    }

    /// <summary>
    /// Only for loaded folders with more than seven days per week, each active day gets the count
    /// of days with its weekday seen so far in date order. For example Monday, Tuesday and the
    /// following Monday get 1, 1 and 2.
    /// </summary>
    private void CountDuplicateDaysOfWeek()
    {
        if(IsLoaded() && Level() > 7)
        {
            var counter = new Dictionary<DayOfWeek, int>();
            foreach(var day in _Days)
            {
                int i = 1;
                // TryGetValue sets i to 0 when the weekday is new, so the else branch restores the
                // starting count of 1.
                if(counter.TryGetValue(day.GetDate().DayOfWeek, out i))
                {
                    ++i;
                }
                else
                {
                    i = 1;
                }
                day.SetSortIndex(i);
                counter[day.GetDate().DayOfWeek] = i;
            }
        }
    }
}
