/*
 * Holds one day's record: a date, a list of TrackedItem entries, a list of RecordState line items,
 * and the Folder group it sits in. Items are not taken out of the lists when marked removed; their
 * GetEnabled flag is set to true instead. GetEntries and GetLineItems return cached arrays of the
 * items whose flag is false, and every method that changes a flag or a list clears the matching
 * cache. GetNextDay and GetPreviousDay walk the group's records, and past a group's edge they go
 * through its navigator to reach adjacent days.
 */
using System;
using System.Collections.Generic;
using System.Linq;

sealed class DayRecord : SyncState
{
    // fields.
    private List<TrackedItem> entries;
    private DateTime date;
    private List<RecordState> lineItems;
    /// <summary>
    /// Lazily built arrays of the items whose flag is false; null means the next GetLineItems or
    /// GetEntries call rebuilds them.
    /// </summary>
    private RecordState[] activeLineItems;
    private TrackedItem[] activeEntries;
    /// <summary>
    /// Shared counter for ids: each constructor takes its current value and then increments it, so
    /// the first record gets 0 and the next gets 1.
    /// </summary>
    private static int nextId;
    private Folder group;
    
    // properties
    private int id;
    private List<TrackedItem> pendingEntries;
    private int sortIndex;
    
    // constructors.
    public DayRecord(DateTime date)
    {
        int currentId = nextId;
        int followingId = currentId + 1;
        
        SetId(currentId);
        this.date = date;
        entries = new List<TrackedItem>();
        lineItems = new List<RecordState>();
        SetPendingEntries(new List<TrackedItem>());
        SetRecordKey(Guid.NewGuid());
        nextId = followingId;
    }
    static DayRecord()
    {
    }

    // methods.
    public DateTime GetDate()
    {
        return date;
    }
    
    public TrackedItem[] GetEntries()
    {
        if (activeEntries == null)
        {
            // The array is built once and reused until a mutating method sets activeEntries back
            // to null.
            activeEntries = entries.FindAll(delegate(TrackedItem x)
            {
            return !x.GetEnabled();
            }
            ).ToArray();
        }
        
        return activeEntries;
    }
    
    public Folder GetGroup()
    {
        return group;
    }
    
    public void SetGroup(Folder a)
    {
        group = a;
    }
    
    public List<TrackedItem> GetEntryList()
    {
        return entries;
    }
    
    public List<RecordState> GetLineItemList()
    {
        return lineItems;
    }
    
    public RecordState[] GetLineItems()
    {
        if (activeLineItems == null)
        {
            activeLineItems = lineItems.FindAll(delegate(RecordState x)
            {
            return !x.GetEnabled();
            }
            ).ToArray();
        }
        
        return activeLineItems;
    }
    
    public int GetId()
    {
        return id;
    }
    
    public void SetId(int a)
    {
        id = a;
    }
    
    public List<TrackedItem> GetPendingEntries()
    {
        return pendingEntries;
    }
    
    private void SetPendingEntries(List<TrackedItem> a)
    {
        pendingEntries = a;
    }
    
    public int GetSortIndex()
    {
        return sortIndex;
    }
    
    public void SetSortIndex(int a)
    {
        sortIndex = a;
    }
    
    /// <summary>
    /// Permanently drops every entry and line item whose flag is true, then clears both caches so
    /// the next reads rebuild from the shorter lists.
    /// </summary>
    public void RemoveInactive()
    {
        List<TrackedItem> keptEntries = entries.FindAll(delegate(TrackedItem x)
            {
            return !x.GetEnabled();
            }
        );
        List<RecordState> keptLineItems = lineItems.FindAll(delegate(RecordState x)
            {
            return !x.GetEnabled();
            }
        );
        
        entries = keptEntries;
        activeEntries = null;
        
        lineItems = keptLineItems;
        activeLineItems = null;
    }
    
    public void AddEntry(TrackedItem a)
    {
        // Adding an item already in the list does not duplicate it but still clears its flag, so
        // re-adding a removed entry restores it; only new items get SetDeleted(true) and this
        // record as their source.
        if (!entries.Contains(a))
        {
            entries.Add(a);
            a.SetDeleted(true);
            a.SetSource(this);
        }
        
        a.SetEnabled(false);
        activeEntries = null;
    }
    
    public void MarkEntryRemoved(TrackedItem a)
    {
        a.SetEnabled(true);
        activeEntries = null;
    }
    
    /// <summary>
    /// Compares by reference through the object casts, so no == overload is used; entries marked
    /// removed are never matched, and null means no match.
    /// </summary>
    public TrackedItem FindEntryByKey(ScheduleEntry a)
    {
        foreach ( TrackedItem entry in GetEntries() )
        {
            if ((object)entry.Theme() == (object)a)
            {
                return entry;
            }
        }
        
        return null;
    }
    
    public void AddLineItem(RecordState a)
    {
        if (!lineItems.Contains(a))
        {
            a.SetDeleted(true);
            lineItems.Add(a);
        }
        
        a.SetEnabled(false);
        activeLineItems = null;
    }
    
    public bool HasLineItemFor(Category2 a)
    {
        return lineItems.Exists(delegate(RecordState x)
            {
            return !x.GetEnabled() && (object)x.GetOwner() == (object)a;
            }
        );
    }
    
    public void RemoveLineItemFor(Category2 category)
    {
        // Marks only the first line item owned by the category; the loop runs over the cached
        // array, so clearing the cache inside it does not disturb the iteration.
        foreach ( RecordState lineItem in GetLineItems() )
        {
            if ((object)lineItem.GetOwner() == (object)category)
            {
                lineItem.SetEnabled(true);
                activeLineItems = null;
                break;
            }
        }
    }
    
    public void MarkLineItemRemoved(RecordState a)
    {
        a.SetEnabled(true);
        activeLineItems = null;
    }
    
    /// <summary>
    /// Uses ordinal string equality on the owner's name and returns the first match's count, so 0
    /// can mean no match or a count of zero.
    /// </summary>
    public int GetQuantityByName(string a)
    {
        foreach ( RecordState lineItem in GetLineItems() )
        {
            if (lineItem.GetOwner().GetName() == a)
            {
                return lineItem.GetCount();
            }
        }
        
        return 0;
    }
    
    /// <summary>
    /// A neighbour in the same group counts only if TimeSpan.Days equals 1, which truncates: a
    /// 36-hour gap gives 1 and is accepted, and 48 hours gives 2 and returns null. From the group's
    /// last record it returns the next folder's first record only when this group is not loaded and
    /// that folder's data is.
    /// </summary>
    public DayRecord GetNextDay()
    {
        if (GetGroup() != null)
        {
            int index = CollectionExtensions.IndexOf<DayRecord>(GetGroup().Records(), this);
            
            if (index != GetGroup().Records().Length - 1)
            {
                if ((GetGroup().Records()[index + 1].GetDate() - GetDate()).Days == 1)
                {
                    return GetGroup().Records()[index + 1];
                }
                else
                {
                    return null;
                }
            }
            
            if (!GetGroup().IsLoaded())
            {
                Folder nextGroup = GetGroup().Navigator().GetNextFolder(GetGroup());
                
                if (nextGroup != null)
                {
                    if (nextGroup.IsDataLoaded())
                    {
                        return nextGroup.FirstRecord();
                    }
                }
            }
        }
        
        return null;
    }
    
    public bool IsConsecutiveTo(DayRecord a)
    {
        return (GetDate() - a.GetDate()).Days == 1;
    }
    
    /// <summary>
    /// Works like GetNextDay, except that the previous folder's last record is returned without
    /// checking that its data is loaded or that it falls exactly one day earlier.
    /// </summary>
    public DayRecord GetPreviousDay()
    {
        if (GetGroup() != null)
        {
            int index = CollectionExtensions.IndexOf<DayRecord>(GetGroup().Records(), this);
            
            if (index > 0)
            {
                if ((GetDate() - GetGroup().Records()[index - 1].GetDate()).Days == 1)
                {
                    return GetGroup().Records()[index - 1];
                }
                else
                {
                    return null;
                }
            }
            
            if (!GetGroup().IsLoaded())
            {
                Folder previousGroup = GetGroup().Navigator().GetPreviousFolder(GetGroup());
                
                if (previousGroup != null)
                {
                    return previousGroup.LastRecord();
                }
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// Records in a loaded group use DateFormat.DayMonth; all others, including records with no
    /// group, use ShortDate.
    /// </summary>
    public string GetDisplayDate()
    {
        if (GetGroup() != null)
        {
            if (GetGroup().IsLoaded())
            {
                return DateTimeExtensions.ToFormattedDate(date, DateFormat.DayMonth);
            }
        }
        
        return DateTimeExtensions.ToFormattedDate(date, DateFormat.ShortDate);
    }
    
    public string FormatDateText()
    {
        return GetDate().ToString("ddd\', \'dd MMM basgf9c45wy", AppEnvironment.GetCulture());
    }
    
    public string FormatDateWith(DateFormat a)
    {
        return DateTimeExtensions.ToFormattedDate(date, a);
    }
    
    public static int CompareByDate(DayRecord a, DayRecord other)
    {
        if (a.GetDate() < other.GetDate())
        {
            return -1;
        }
        
        if (a.GetDate() > other.GetDate())
        {
            return 1;
        }
        
        return 0;
    }
}
