using System;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The import side of the employees step of the new-roster wizard (RecordEditorForm in cache
/// mode): the document's employees who are not yet in the schedule period, to tick and add to it.
/// </summary>
internal sealed class CacheListForm : UserControl
{
    private readonly RosterGroup group;
    private readonly CheckedListBox list;
    private EventHandler<ValueEventArgs<bool>> selectionChanged;

    public CacheListForm(RosterGroup group)
    {
        this.group = group;
        this.list = new CheckedListBox { CheckOnClick = true, Dock = DockStyle.Fill, IntegralHeight = false };
        // ItemCheck comes before the change, so the new state is counted in by hand.
        this.list.ItemCheck += (sender, e) => this.RaiseSelectionChanged(
            this.list.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1) > 0);
        this.Controls.Add(this.list);
        this.Size = new System.Drawing.Size(300, 200);
        this.FillList();
    }

    /// <summary>Raised with true while at least one employee is ticked.</summary>
    public void AddSelectionChanged(EventHandler<ValueEventArgs<bool>> handler)
    {
        this.selectionChanged += handler;
    }

    /// <summary>
    /// Adds the ticked employees to the schedule period as one undoable step, then lists the
    /// employees still left out.
    /// </summary>
    public void ImportSelectedEntries()
    {
        ItemSource changes = new ItemSource(ResourceStrings.grv(2000392929));
        foreach (SelectableItem<ReportFilter> item in this.list.CheckedItems)
        {
            changes.ProcessFirst(new ActivationSession(item.GetValue(), this.group, false));
        }
        if (changes.ItemCount() > 0)
        {
            CommandHistory.GetInstance().Execute(changes);
        }
        this.FillList();
        this.RaiseSelectionChanged(false);
    }

    private void FillList()
    {
        this.list.Items.Clear();
        foreach (ReportFilter record in this.group.GetHost().GetReportFilters())
        {
            if (!this.group.GetSessions().Any(session => session.GetOwner() == record))
            {
                this.list.Items.Add(new SelectableItem<ReportFilter>(record, record.GetOwnerName()));
            }
        }
    }

    private void RaiseSelectionChanged(bool anySelected)
    {
        if (this.selectionChanged != null)
        {
            this.selectionChanged(this, new ValueEventArgs<bool>(anySelected));
        }
    }
}
