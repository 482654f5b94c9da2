/*
 * Removes one tier from a catalog and can put it back. The constructor records every note using
 * the tier and every active link that lists the tier among its conflicts or slots. Measure then
 * points those notes at the replacement, marks the tier deleted and strips it from those lists,
 * while GetSize restores the tier in the same places. When a replacement is given, the constructor
 * also collects loaded folders holding a bookmarked employee of the tier, along with tracked items
 * of the selected entry that reference it. It then flags the shared context as modified and
 * needing a refresh.
 */
using System.Collections.Generic;


internal sealed class RemoveReferencesCommand : FormComponentBase
{
    private Tier tier;
    private Tier replacement;
    private EntityCatalog catalog;
    private List<CatalogItem2> notes;
    private List<ScheduleEntry> conflictEntries;
    private List<ScheduleEntry> slotEntries;
    public RemoveReferencesCommand(Tier tier, Tier replacement, EntityCatalog catalog)
    {
        this.tier = tier;
        this.replacement = replacement;
        base.displayName = string.Format(Strings.Get(607517831), tier.GetName());
        this.catalog = catalog;
        base.isEnabled = false;
        this.notes = new List<CatalogItem2>();
        this.conflictEntries = new List<ScheduleEntry>();
        this.slotEntries = new List<ScheduleEntry>();
        List<Folder> queue = new List<Folder>();
        // A link lands in both lists when the tier appears among both its conflicts and its slots.
        foreach (ScheduleEntry entry in this.catalog.GetActiveLinks())
        {
            if (entry.GetConflicts().Contains(this.tier))
            {
                this.conflictEntries.Add(entry);
            }
            if (entry.GetSlots().Contains(this.tier))
            {
                this.slotEntries.Add(entry);
            }
        }
        // Replaces the empty list made above with only the notes whose tier is this one.
        this.notes = this.catalog.GetNotes().FindAll(delegate(CatalogItem2 item)
        {
            CatalogItem2 note = item;
            return note.GetTier() == this.tier;
        });
        if (this.replacement != null)
        {
            foreach (Folder folder2 in System.Linq.Enumerable.Where<Folder>(this.catalog.GetActiveEntries(), delegate(Folder item)
            {
                Folder folder = item;
                return folder.IsDataLoaded();
            }))
            {
                if (System.Linq.Enumerable.Any<StaffRoster>(folder2.Bookmarks(), delegate(StaffRoster item)
                {
                    StaffRoster roster = item;
                    return roster.GetEmployee().GetTier() == this.tier;
                }))
                {
                    queue.Add(folder2);
                }
            }
            // Both pending and current entries of every day are scanned. An item is added only
            // once even if several of its children match, because of the Contains check.
            if (this.catalog.GetSelectedEntry() != null)
            {
                foreach (DayRecord day in this.catalog.GetSelectedEntry().Records())
                {
                    foreach (TrackedItem item in day.GetPendingEntries())
                    {
                        foreach (StaffRoster roster2 in item.Children())
                        {
                            if (roster2.GetAvailability() == this.tier && !base.context.TrackedItems().Contains(item))
                            {
                                base.context.TrackedItems().Add(item);
                            }
                        }
                    }
                    foreach (TrackedItem item2 in day.GetEntries())
                    {
                        foreach (StaffRoster roster3 in item2.Children())
                        {
                            if (roster3.GetAvailability() == this.tier && !base.context.TrackedItems().Contains(item2))
                            {
                                base.context.TrackedItems().Add(item2);
                            }
                        }
                    }
                }
            }
            base.context.SetRequiresRefresh(true);
            base.context.SetModified(true);
            base.context.SetAffectedFolders(queue);
        }
    }

    /// <summary>
    /// Works only on the notes and links captured in the constructor, so a link that gains the tier
    /// afterwards is left untouched.
    /// </summary>
    protected override int Measure()
    {
        foreach (CatalogItem2 note in this.notes)
        {
            note.SetTier(this.replacement);
            note.SetSynced(true);
        }
        this.catalog.MarkTagDeleted(this.tier);
        foreach (ScheduleEntry entry in this.slotEntries)
        {
            entry.GetSlots().Remove(this.tier);
        }
        foreach (ScheduleEntry entry2 in this.conflictEntries)
        {
            entry2.GetConflicts().Remove(this.tier);
        }
        base.isExpanded = true;
        return 0;
    }

    /// <summary>
    /// Restores the same captured sets: the notes get the tier back, the tag is re-added, and the
    /// tier is added again to each link's slots and conflicts.
    /// </summary>
    protected override int GetSize()
    {
        foreach (CatalogItem2 note in this.notes)
        {
            note.SetTier(this.tier);
            note.SetSynced(true);
        }
        this.catalog.AddTag(this.tier);
        foreach (ScheduleEntry entry in this.slotEntries)
        {
            entry.GetSlots().Add(this.tier);
        }
        foreach (ScheduleEntry entry2 in this.conflictEntries)
        {
            entry2.GetConflicts().Add(this.tier);
        }
        base.isExpanded = false;
        return 0;
    }


}
