/*
 * Detaches a label style from a document in two steps. The constructor gathers every active
 * booking in the roster groups whose owner is that label. OnBegin then clears those owners, clears
 * the kind on matching time blocks, optionally announces the removal and removes the label.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

internal sealed class DetachHandlerTask : ProcessorBase
{
    private LabelStyle _group;
    private Document2 doc;
    private List<Booking2> _cells;
    public DetachHandlerTask(LabelStyle group, Document2 doc)
    {
        this._group = group;
        this.doc = doc;
        this.name = this.FormatText(
            "AssignPersonToGroupCmd_Title",
            new string[] { group.GetPrimaryText() });

        // The booking list is fixed here, so bookings given this label after construction are not
        // cleared by OnBegin.
        this._cells = new List<Booking2>();

        foreach (RosterGroup rosterGroup in doc.GetRosterGroups())
        {
            if (rosterGroup.HasShifts())
            {
                foreach (DayRecord day in rosterGroup.GetShifts())
                {
                    foreach (Booking2 cell in day.GetActiveEntries())
                    {
                        if (cell.GetOwner() == this._group)
                            this._cells.Add(cell);
                    }
                }
            }
        }

        this.enabled = true;
    }
    protected override int OnBegin()
    {
        this._cells.ForEach(cell => cell.SetOwner(null));

        EnumerableExtensions.ForEachItem(
            doc.GetTimeBlocks().Where(block => block.GetKind() == this._group),
            block => block.SetKind(null));

        // An untitled document with no rebuild pending skips the ChangeNotifier call, but the
        // label is still removed.
        if (!doc.IsUntitled() || doc.NeedsRebuild())
            ServiceLocator.GetService().Resolve<ChangeNotifier>()
                .NotifyRemoved(this._group, doc);

        doc.RemoveLabel(this._group);
        this.isActive = false;
        return 0;
    }
    protected override int OnEnd()
    {
        throw new InvalidOperationException(
            "CCHanged");
    }
}
