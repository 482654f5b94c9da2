/*
 * Creates a new coloured slot or edits an existing one as an undoable command. The constructor
 * captures everything up front: the new slot itself, or for an edit a snapshot of the current
 * values plus the requested values. OnBegin applies the change and OnEnd reverses it, so the pair
 * can run back and forth. For an edit, the same slot object is changed in place rather than
 * replaced. When an edit changes the colour, the constructor also collects the bookings and other
 * groups that use the slot into the inherited context.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal sealed class PropertyEditCommand : ProcessorBase {
    private ColoredSlot slot;
    private ColoredSlot original;
    private ColoredSlot updated;
    private Document2 document;
    private bool isNew;

    /// <summary>
    /// A null existing slot means a new slot is being created from the arguments; otherwise the
    /// arguments are the new values for existing.
    /// </summary>
    public PropertyEditCommand(string primaryText, string secondaryText, int weight, Color color, ColoredSlot existing, TimeBlock[] allowed, TimeBlock[] blocked, Document2 document) {
        if (existing == null) {
            this.name = this.FormatText(ResourceStrings.grv(2000336285), new string[] { primaryText });
            this.isNew = true;
            this.slot = new ColoredSlot(primaryText, secondaryText, weight, color, allowed, blocked);
        } else {
            this.name = this.FormatText(ResourceStrings.grv(2000336271), new string[] { existing.GetPrimaryText() });
            this.isNew = false;
            this.slot = existing;
            // The allowed and blocked lists are copied with ToArray, so later in-place edits to
            // the slot's lists do not alter this snapshot.
            this.original = new ColoredSlot(existing.GetPrimaryText(), existing.GetSecondaryText(), existing.GetWeight(), existing.GetColor(), existing.GetAllowedItems().ToArray(), existing.GetBlockedItems().ToArray());
            this.updated = new ColoredSlot(primaryText, secondaryText, weight, color, allowed, blocked);
        }
        this.document = document;
        this.enabled = false;
        // The totals and title flags on the context are set only for an edit, never for a new
        // slot.
        if (!this.isNew) {
            this.context.SetHasTotals(true);
            this.context.SetHasTitle(true);
        }
        // The existing != null test must come before the colour comparison, because original and
        // updated are only assigned on the edit path.
        if ((this.document.GetCurrentGroup() != null) && (existing != null) && (this.updated.GetColor() != this.original.GetColor())) {
            this.context.SetItems(new List<Booking2>());
            // Collects every active booking in the current group that holds at least one session
            // owned by the edited slot.
            foreach (DayRecord day in this.document.GetCurrentGroup().GetShifts()) {
                foreach (Booking2 entry in day.GetActiveEntries()) {
                    if (entry.GetEntries().Find(session => session.GetOwnerLayout() == existing) != null) {
                        this.context.GetItems().Add(entry);
                    }
                }
            }
            foreach (Booking2 entry in this.document.GetCurrentGroup().GetFirstShift().GetAllEntries()) {
                if (entry.GetEntries().Find(session => session.GetOwnerLayout() == existing) != null) {
                    this.context.GetItems().Add(entry);
                }
            }
            // Other groups that have shifts and reference the slot are recorded as filters, not as
            // individual bookings; the current group is skipped.
            foreach (RosterGroup group in this.document.GetGroups()) {
                if (group.HasShifts() && (group != this.document.GetCurrentGroup())) {
                    if (group.GetEntries().Any(session => session.GetOwnerLayout() == existing)) {
                        this.context.GetFilters().Add(group);
                    }
                }
            }
        }
    }

    protected override int OnBegin() {
        if (this.isNew) {
            this.document.AddZone(this.slot);
        } else {
            this.slot.SetPrimaryText(this.updated.GetPrimaryText());
            this.slot.SetSecondaryText(this.updated.GetSecondaryText());
            this.slot.SetWeight(this.updated.GetWeight());
            this.slot.SetColor(this.updated.GetColor());
            this.slot.GetAllowedItems().Clear();
            this.slot.GetAllowedItems().AddRange(this.updated.GetAllowedItems());
            this.slot.GetBlockedItems().Clear();
            this.slot.GetBlockedItems().AddRange(this.updated.GetBlockedItems());
        }
        // Sorting runs after the values change because the new text or weight may change where the
        // slot belongs.
        this.document.SortSlots();
        this.slot.SetModified(true);
        this.isActive = true;
        return 0;
    }

    /// <summary>
    /// Undoes OnBegin. A new slot is handed back through RemoveSlot, and an existing slot gets its
    /// snapshot values back.
    /// </summary>
    protected override int OnEnd() {
        if (this.isNew) {
            this.document.RemoveSlot(this.slot);
        } else {
            // Values come from the snapshot taken in the constructor, so repeated OnBegin/OnEnd
            // cycles switch between the same two states.
            this.slot.SetPrimaryText(this.original.GetPrimaryText());
            this.slot.SetSecondaryText(this.original.GetSecondaryText());
            this.slot.SetWeight(this.original.GetWeight());
            this.slot.SetColor(this.original.GetColor());
            this.slot.GetAllowedItems().Clear();
            this.slot.GetAllowedItems().AddRange(this.original.GetAllowedItems());
            this.slot.GetBlockedItems().Clear();
            this.slot.GetBlockedItems().AddRange(this.original.GetBlockedItems());
            this.document.SortSlots();
        }
        this.slot.SetModified(true);
        this.isActive = false;
        return 0;
    }
}
