internal sealed class FilteredItemList : ScheduleSyncCollection
{
    public FilteredItemList(RosterGroup overview, bool practice) : base(LocalizedText.GetTextUnflagged(ResourceStrings.grv(2000335780), new string[0]))
    {
        // In practice mode every entry is queued. Otherwise only entries whose IsLocked() is
        // false are queued.
        foreach (var current in overview.GetEntries())
        {
            if (practice || !current.IsLocked())
            {
                this.AddItem(new ShiftChangeOperation(current, practice));
            }
        }
        context.SetHasFooter(true);
        context.SetHasTitle(true);
        context.SetHasTotals(true);
    }
}
