/*
 * Holds a report section's flags and lists behind get/set pairs and merges other sections into it.
 * MergeFrom works as a union: a flag set in the other section turns the flag on here and never
 * clears it. List entries are appended only when not already present, and the other section's
 * title and key column are folded into items and columns. The grouping mode is overwritten only
 * when the other section has one. The one-line methods at the end give other names to these same
 * fields, so several of them share one flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

//class to store and merge the settings of a report section
internal sealed class ReportSection
{
    private bool hasTitle;
    private bool hasTotals;
    private bool hasFooter;
    private bool hasBorders;
    private bool hasNotes;
    /// <summary>
    /// Lists start empty. The setters replace the reference, while the getters return the live
    /// list, so MergeFrom and callers change it in place.
    /// </summary>
    private List<Booking2> items = new List<Booking2>();
    private Booking2 title;
    private DayRecord keyColumn;
    private List<DayRecord> columns = new List<DayRecord>();
    private bool isSorted;
    private List<RosterGroup> filters = new List<RosterGroup>();
    private List<RosterGroup> groups = new List<RosterGroup>();
    /// <summary>
    /// Null means no grouping mode; MergeFrom copies only a non-null mode.
    /// </summary>
    private System.Nullable<EmployeeSortOrder> groupingMode;
    private string caption;

    public bool GetHasTitle()
    {
        var d = this;
        return d.hasTitle;
    }
    public void SetHasTitle(bool value)
    {
        hasTitle = value;
    }
    public bool GetHasTotals()
    {
        var d = this;
        return d.hasTotals;
    }
    public void SetHasTotals(bool value)
    {
        hasTotals = value;
    }
    public bool GetHasFooter()
    {
        var d = this;
        return d.hasFooter;
    }
    public void SetHasFooter(bool value)
    {
        hasFooter = value;
    }
    public bool GetHasBorders()
    {
        var d = this;
        return d.hasBorders;
    }
    public void SetHasBorders(bool value)
    {
        hasBorders = value;
    }
    public bool GetHasNotes()
    {
        var d = this;
        return d.hasNotes;
    }
    public void SetHasNotes(bool value)
    {
        hasNotes = value;
    }
    public List<Booking2> GetItems()
    {
        var d = this;
        return d.items;
    }
    public void SetItems(List<Booking2> value)
    {
        items = value;
    }
    public Booking2 GetTitle()
    {
        var d = this;
        return d.title;
    }
    public void SetTitle(Booking2 value)
    {
        title = value;
    }
    public DayRecord GetKeyColumn()
    {
        var d = this;
        return d.keyColumn;
    }
    public void SetKeyColumn(DayRecord value)
    {
        keyColumn = value;
    }
    public List<DayRecord> GetColumns()
    {
        var d = this;
        return d.columns;
    }
    public void SetColumns(List<DayRecord> value)
    {
        columns = value;
    }
    public bool GetIsSorted()
    {
        var d = this;
        return d.isSorted;
    }
    public void SetIsSorted(bool value)
    {
        isSorted = value;
    }
    public List<RosterGroup> GetFilters()
    {
        var d = this;
        return d.filters;
    }
    public void SetFilters(List<RosterGroup> value)
    {
        filters = value;
    }
    public List<RosterGroup> GetGroups()
    {
        var d = this;
        return d.groups;
    }
    public void SetGroups(List<RosterGroup> value)
    {
        groups = value;
    }
    public System.Nullable<EmployeeSortOrder> GetGroupingMode()
    {
        var d = this;
        return d.groupingMode;
    }
    public void SetGroupingMode(System.Nullable<EmployeeSortOrder> value)
    {
        groupingMode = value;
    }
    public string GetCaption()
    {
        var d = this;
        return d.caption;
    }
    public void SetCaption(string value)
    {
        caption = value;
    }
    //merges the settings of another section into this one
    public void MergeFrom(ReportSection a)
    {
        if (a.GetHasNotes())
        {
            SetHasNotes(true);
        }
        // Items from a that this list does not already contain, judged by Equals, are appended in
        // a's order; entries already here are left as they are.
        GetItems().AddRange(from item in a.GetItems() where !GetItems().Contains(item) select item);
        // The other section's title becomes an entry in items; this section's own title field is
        // unchanged.
        if (a.GetTitle() != null && !GetItems().Contains(a.GetTitle()))
        {
            GetItems().Add(a.GetTitle());
        }
        if (a.GetHasFooter())
        {
            SetHasFooter(true);
        }
        if (a.GetHasTitle())
        {
            SetHasTitle(true);
        }
        if (a.GetHasTotals())
        {
            SetHasTotals(true);
        }
        if (a.GetIsSorted())
        {
            SetIsSorted(true);
        }
        // This does the same as the if blocks around it: a true value from either side turns the
        // flag on, and a false one never clears it.
        SetHasBorders(GetHasBorders() | a.GetHasBorders());
        // The other section's key column is added as an ordinary column before its other columns;
        // this section's keyColumn field is unchanged.
        if (a.GetKeyColumn() != null && !GetColumns().Contains(a.GetKeyColumn()))
        {
            GetColumns().Add(a.GetKeyColumn());
        }
        GetColumns().AddRange(from item in a.GetColumns() where !GetColumns().Contains(item) select item);
        GetFilters().AddRange(from item in a.GetFilters() where IsNewFilter(item) select item);
        GetGroups().AddRange(from item in a.GetGroups() where IsNewGroup(item) select item);
        // If a has no grouping mode, this one keeps its own; if both have one, the mode from a
        // wins.
        if (a.GetGroupingMode().HasValue)
        {
            SetGroupingMode(a.GetGroupingMode());
        }
    }
    /// <summary>
    /// Checks against the filters as they stand here, the same membership test the item and column
    /// merges use.
    /// </summary>
    private bool IsNewFilter(RosterGroup a)
    {
        return !GetFilters().Contains(a);
    }
    private bool IsNewGroup(RosterGroup a)
    {
        return !GetGroups().Contains(a);
    }

    // Add merges a child command's section into this one.
    public void Add(ReportSection a) { MergeFrom(a); }

    // The commands' own names for the same flags and lists: SetHasTitle = the roster changed,
    // SetHasTotals = totals to refresh, SetHasNotes = the whole view to rebuild; the booking, days
    // and periods to redraw.
    public void SetModified(bool a) { SetHasTitle(a); }
    /// <summary>
    /// These all write hasTitle, so the last call wins: SetChanged(true) followed by
    /// SetDirty(false) leaves the flag false.
    /// </summary>
    public void SetChanged(bool a) { SetHasTitle(a); }
    public void SetRequiresSave(bool a) { SetHasTitle(a); }
    public void SetDirty(bool a) { SetHasTitle(a); }
    public void SetDataDirty(bool a) { SetHasTitle(a); }
    public void SetPending(bool a) { SetHasTitle(a); }
    public void SetCanRedo(bool a) { SetHasTitle(a); }
    public void SetRefreshSchedule(bool a) { SetHasTitle(a); }
    /// <summary>
    /// These share hasTotals in the same way, including SetCanUndo.
    /// </summary>
    public void SetRefreshNeeded(bool a) { SetHasTotals(a); }
    public void SetRequiresRefresh(bool a) { SetHasTotals(a); }
    public void SetRefreshTotals(bool a) { SetHasTotals(a); }
    public void SetRefreshEntries(bool a) { SetHasTotals(a); }
    public void SetCanUndo(bool a) { SetHasTotals(a); }
    /// <summary>
    /// These three share hasNotes.
    /// </summary>
    public void SetLayoutChanged(bool a) { SetHasNotes(a); }
    public void SetLayoutDirty(bool a) { SetHasNotes(a); }
    public void SetAccountsChanged(bool a) { SetHasNotes(a); }
    /// <summary>
    /// Track and Register both replace the single title rather than adding to a list.
    /// </summary>
    public void Track(Booking2 a) { SetTitle(a); }
    public void Register(Booking2 a) { SetTitle(a); }
    public void SetEntries(List<Booking2> a) { SetItems(a); }
    public void SetAffectedItems(List<Booking2> a) { SetItems(a); }
    public List<Booking2> GetPendingItems() { return GetItems(); }
    /// <summary>
    /// This replaces keyColumn, and GetChangedDays returns columns, which does not hold it; the key
    /// column reaches a columns list only when this section is merged into another.
    /// </summary>
    public void AddChangedDay(DayRecord a) { SetKeyColumn(a); }
    public List<DayRecord> GetChangedDays() { return GetColumns(); }
    public List<RosterGroup> GetChangedGroups() { return GetGroups(); }
    public List<RosterGroup> GetPendingSchedules() { return GetGroups(); }
    /// <summary>
    /// This appends every group given, without the duplicate check that MergeFrom uses.
    /// </summary>
    public void AddGroups(List<RosterGroup> a) { GetGroups().AddRange(a); }
    /// <summary>
    /// This stores the value as the grouping mode, so a null clears it.
    /// </summary>
    public void SetSolverID(EmployeeSortOrder? a) { SetGroupingMode(a); }
}
