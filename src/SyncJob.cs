/// <summary>
/// Removes one priority item from a document. The constructor gathers every shift record in every
/// group that has a note for the item. OnBegin strips those notes and expands each record's group.
/// When the document is not untitled or needs a rebuild, it sends a removal notice, then deletes
/// the item and returns 0. OnEnd always throws, so only OnBegin does work.
/// </summary>
internal sealed class SyncJob : ProcessorBase
{
    private PriorityItem priorityItem;
    private Document2 document;
    private System.Collections.Generic.List<DayRecord> records;
    public SyncJob(PriorityItem item, Document2 document)
    {
        this.priorityItem = item;
        this.name = base.FormatText(ResourceStrings.Get(2000335679), new string[]
        {
            item.GetPrimaryText()
        });
        this.document = document;
        base.enabled = false;
        this.records = new System.Collections.Generic.List<DayRecord>();
        foreach (RosterGroup group in this.document.GetGroups())
        {
            if (group.HasShifts())
            {
                foreach (DayRecord record in group.GetShifts())
                {
                    if (record.HasNoteFor(this.priorityItem))
                    {
                        this.records.Add(record);
                    }
                }
            }
        }
    }

    protected override sealed int OnBegin()
    {
        foreach (DayRecord record in this.records)
        {
            record.RemoveNoteFor(this.priorityItem);
            record.GetGroup().SetIsExpanded(true);
        }

        if (!this.document.IsUntitled() || this.document.NeedsRebuild())
        {
            ServiceLocator.GetService().Resolve<ChangeNotifier>().NotifyItemRemoved(this.priorityItem, this.document);
        }

        this.document.RemovePriorityItem(this.priorityItem);
        this.isActive = false;
        return 0;
    }

    protected override sealed int OnEnd()
    {
        throw new System.InvalidOperationException(ResourceStrings.Get(2000335657));
    }
}
