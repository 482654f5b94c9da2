/*
 * Stores the outcome of a merge as flags, lists of entries, days and groups, and an optional
 * pending status, each with a plain getter and setter. MergeFrom folds another instance into this
 * one: flags can only turn on, each list gains the other's items except ones it already holds, and
 * the other's primary entry and day join the merged lists. No list is created here, so every list
 * must be set on both instances before MergeFrom runs, or the first AddRange on a null list
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

sealed class MergeState
{
    private bool hasChanges;
    private bool isLocked;
    private bool isFinal;
    private bool hasWarnings;
    private bool isMerged;
    private List<TrackedItem> mergedEntries;
    private TrackedItem primaryEntry;
    private DayRecord primaryDay;
    private List<DayRecord> mergedDays;
    private bool isReversed;
    private List<Folder> groups;
    private List<Folder> removedGroups;
    /// <summary>
    /// Nullable, so "no pending status" is distinct from every DataValue; MergeFrom copies it only
    /// when it has a value.
    /// </summary>
    private DataValue? pendingStatus;
    
    // properties.
    public bool GetHasChanges()
    {
        return hasChanges;
    }
    
    public void SetHasChanges(bool a)
    {
        hasChanges = a;
    }
    
    public bool GetIsLocked()
    {
        return isLocked;
    }
    
    public void SetIsLocked(bool a)
    {
        isLocked = a;
    }
    
    public bool GetIsFinal()
    {
        return isFinal;
    }
    
    public void SetIsFinal(bool a)
    {
        isFinal = a;
    }
    
    public bool GetHasWarnings()
    {
        return hasWarnings;
    }
    
    public void SetHasWarnings(bool a)
    {
        hasWarnings = a;
    }
    
    public bool GetIsMerged()
    {
        return isMerged;
    }
    
    public void SetIsMerged(bool a)
    {
        isMerged = a;
    }
    
    public List<TrackedItem> GetMergedEntries()
    {
        return mergedEntries;
    }
    
    public void SetMergedEntries(List<TrackedItem> a)
    {
        mergedEntries = a;
    }
    
    public TrackedItem GetPrimaryEntry()
    {
        return primaryEntry;
    }
    
    public void SetPrimaryEntry(TrackedItem a)
    {
        primaryEntry = a;
    }
    
    public DayRecord GetPrimaryDay()
    {
        return primaryDay;
    }
    
    public void SetPrimaryDay(DayRecord a)
    {
        primaryDay = a;
    }
    
    public List<DayRecord> GetMergedDays()
    {
        return mergedDays;
    }
    
    public void SetMergedDays(List<DayRecord> a)
    {
        mergedDays = a;
    }
    
    public bool GetIsReversed()
    {
        return isReversed;
    }
    
    public void SetIsReversed(bool a)
    {
        isReversed = a;
    }
    
    public List<Folder> GetGroups()
    {
        return groups;
    }
    
    public void SetGroups(List<Folder> a)
    {
        groups = a;
    }
    
    public List<Folder> GetRemovedGroups()
    {
        return removedGroups;
    }
    
    public void SetRemovedGroups(List<Folder> a)
    {
        removedGroups = a;
    }
    
    public DataValue? GetPendingStatus()
    {
        return pendingStatus;
    }
    
    public void SetPendingStatus(DataValue? a)
    {
        pendingStatus = a;
    }
    
    public void MergeFrom(MergeState a)
    {
        // Each flag is combined as a logical OR, so a false on the other side never clears a true
        // here; HasWarnings gets the same result through the non-short-circuit |.
        if (a.GetIsMerged())
        {
            SetIsMerged(true);
        }
        
        // Items already in this list are skipped; the other's primary entry is added after its
        // merged entries, whereas the primary day is added before the merged days.
        GetMergedEntries().AddRange(a.GetMergedEntries().Where(delegate(TrackedItem entry)
            {
            return !GetMergedEntries().Contains(entry);
            }
        ));
        
        if ((a.GetPrimaryEntry() != null) &&
            (!GetMergedEntries().Contains(a.GetPrimaryEntry())))
        {
            GetMergedEntries().Add(a.GetPrimaryEntry());
        }
        
        if (a.GetIsFinal())
        {
            SetIsFinal(true);
        }
        
        if (a.GetHasChanges())
        {
            SetHasChanges(true);
        }
        
        if (a.GetIsLocked())
        {
            SetIsLocked(true);
        }
        
        if (a.GetIsReversed())
        {
            SetIsReversed(true);
        }
        
        SetHasWarnings(GetHasWarnings() | a.GetHasWarnings());
        
        if ((a.GetPrimaryDay() != null) &&
            (!GetMergedDays().Contains(a.GetPrimaryDay())))
        {
            GetMergedDays().Add(a.GetPrimaryDay());
        }
        
        GetMergedDays().AddRange(a.GetMergedDays().Where(delegate(DayRecord day)
            {
            return !GetMergedDays().Contains(day);
            }
        ));
        
        // IsNewGroup is the same "not yet present" test that the other lists use inline.
        GetGroups().AddRange(a.GetGroups().Where<Folder>(
                IsNewGroup
            ));
        GetRemovedGroups().AddRange(a.GetRemovedGroups().Where(delegate(Folder folder)
            {
            return !GetRemovedGroups().Contains(folder);
            }
        ));
        
        // A pending status on the other side overwrites this one even when this already has a
        // value; a null there leaves it unchanged.
        if (a.GetPendingStatus().HasValue)
        {
            SetPendingStatus(a.GetPendingStatus());
        }
    }
    
    private bool IsNewGroup(Folder a)
    {
        return !GetGroups().Contains(a);
    }
}
