/*
 * An undoable command that either adds a new TimeBlock to a Document2 or overwrites the fields of
 * an existing one. The constructor captures everything in advance. For an add it builds the block
 * itself. For an edit it copies the existing values into original and the requested values into
 * updated, and leaves the live block unchanged. OnBegin applies the change by adding the block or
 * copying updated into it, and OnEnd reverses it by removing the block or copying original back.
 * Both then refresh the document's pages and mark the block modified. The constructor also sets
 * flags and collects bookings on the base context, depending on what the edit changes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal sealed class EntryEditCommand : ProcessorBase
{
    /// <summary>
    /// The live block the command acts on: built here for an add, or the caller's own instance for
    /// an edit.
    /// </summary>
    private TimeBlock block;

    /// <summary>
    /// Snapshot of the block before the edit; it stays null when isNew is true.
    /// </summary>
    private TimeBlock original;

    /// <summary>
    /// Requested values for an edit, held separately so OnBegin can copy them in; it stays null
    /// when isNew is true.
    /// </summary>
    private TimeBlock updated;

    private Document2 document;

    private bool isNew;
    public EntryEditCommand(string primaryText, string secondaryText, TimeWindow shift, Color barColor, TimeBlock existing, LabelStyle kind, int minutes, ColoredSlot[] items, ColoredSlot[] conflicts, bool locked, int row, Document2 document)
    {
        if (existing == null)
        {
            base.name = this.FormatText(ResourceStrings.grv(2000336137), new string[] { primaryText });
            this.isNew = true;
            this.block = new TimeBlock(primaryText, secondaryText, shift, barColor, kind, minutes, items, conflicts);
            this.block.SetLocked(locked);
            this.block.SetRow(row);
        }
        else
        {
            base.name = this.FormatText(ResourceStrings.grv(2000336187), new string[] { existing.GetPrimaryText() });
            this.isNew = false;
            this.block = existing;
            // The snapshot copies the item and conflict collections through ToArray, so later
            // changes to the live block's lists leave original unchanged.
            this.original = new TimeBlock(existing.GetPrimaryText(), existing.GetSecondaryText(), existing.GetShift(), existing.GetBarColor(), existing.GetKind(), existing.GetMinutes(), existing.GetItems().ToArray(), existing.GetConflicts().ToArray());
            this.original.SetLocked(existing.IsLocked());
            this.original.SetRow(existing.GetRow());
            this.updated = new TimeBlock(primaryText, secondaryText, shift, barColor, kind, minutes, items, conflicts);
            this.updated.SetLocked(locked);
            this.updated.SetRow(row);
        }
        this.document = document;
        // The command starts inactive; only OnBegin sets isActive to true.
        base.enabled = false;

        // Borders and title are flagged when a new block has positive minutes, or when an edit
        // changes the minutes or the locked state. For example, changing minutes from 30 to 45
        // sets both flags, while changing only the text sets neither.
        if ((existing == null && minutes > 0) || 
            (existing != null && (this.original.GetMinutes() != this.updated.GetMinutes() || this.original.IsLocked() != this.updated.IsLocked())))
        {
            base.context.SetHasBorders(true);
            base.context.SetHasTitle(true);
        }
        // A row change on an edit sets the notes flag, but only while the document has a current
        // group.
        if (existing != null && existing.GetRow() != row && this.document.GetCurrentGroup() != null)
        {
            base.context.SetHasNotes(true);
        }
        // When an edit changes the colour inside a current group, this collects every booking that
        // refers to this exact block by reference and still has the block's old bar colour. It
        // scans the active entries of each shift, then all entries of the first shift. Every other
        // group that has shifts is added to the filters.
        if (this.document.GetCurrentGroup() != null && existing != null && this.updated.GetBarColor() != this.original.GetBarColor())
        {
            base.context.SetItems(new List<Booking2>());
            foreach (DayRecord current in this.document.GetCurrentGroup().GetShifts())
            {
                foreach (Booking2 current2 in current.GetActiveEntries())
                {
                    if ((object) current2.GetStyle() == (object) existing && current2.GetColor() == existing.GetBarColor())
                    {
                        base.context.GetItems().Add(current2);
                    }
                }
            }
            foreach (Booking2 current3 in this.document.GetCurrentGroup().GetFirstShift().GetAllEntries())
            {
                if ((object) current3.GetStyle() == (object) existing && current3.GetColor() == existing.GetBarColor())
                {
                    base.context.GetItems().Add(current3);
                }
            }
            foreach (RosterGroup current4 in this.document.GetGroups())
            {
                if (current4.HasShifts() && (object) current4 != (object) this.document.GetCurrentGroup())
                {
                    base.context.GetFilters().Add(current4);
                }
            }
        }
    }
    protected override int OnBegin()
    {
        if (this.isNew)
        {
            this.document.AddPage(this.block);
        }
        else
        {
            this.block.SetPrimaryText(this.updated.GetPrimaryText());
            this.block.SetSecondaryText(this.updated.GetSecondaryText());
            this.block.SetShift(this.updated.GetShift());
            // Items and conflicts are cleared and refilled in place, so any code holding these
            // list references sees the new contents.
            this.block.GetItems().Clear();
            this.block.GetItems().AddRange(this.updated.GetItems());
            this.block.GetConflicts().Clear();
            this.block.GetConflicts().AddRange(this.updated.GetConflicts());
            this.block.SetBarColor(this.updated.GetBarColor());
            this.block.SetKind(this.updated.GetKind());
            this.block.SetMinutes(this.updated.GetMinutes());
            this.block.SetLocked(this.updated.IsLocked());
            this.block.SetRow(this.updated.GetRow());
        }
        // Runs after the add or the copy, so the refreshed pages show the new state.
        this.document.RefreshPages();
        this.block.SetModified(true);
        base.isActive = true;
        return 0;
    }
    protected override int OnEnd()
    {
        if (this.isNew)
        {
            // Undoing an add removes the same block instance that OnBegin added.
            this.document.RemoveBlock(this.block);
        }
        else
        {
            this.block.SetPrimaryText(this.original.GetPrimaryText());
            this.block.SetSecondaryText(this.original.GetSecondaryText());
            this.block.SetShift(this.original.GetShift());
            this.block.SetBarColor(this.original.GetBarColor());
            this.block.GetItems().Clear();
            this.block.GetItems().AddRange(this.original.GetItems());
            this.block.GetConflicts().Clear();
            this.block.GetConflicts().AddRange(this.original.GetConflicts());
            this.block.SetKind(this.original.GetKind());
            this.block.SetMinutes(this.original.GetMinutes());
            this.block.SetLocked(this.original.IsLocked());
            this.block.SetRow(this.original.GetRow());
        }
        this.document.RefreshPages();
        // The block is marked modified on undo as well, because its contents change back.
        this.block.SetModified(true);
        base.isActive = false;
        return 0;
    }
}
