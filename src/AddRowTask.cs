/*
 * A command that adds a list entry to a document: the constructor prepares it and OnBegin performs
 * it. The constructor records each document filter whose filtered items include a booking of that
 * entry, so OnBegin refreshes exactly those filters. OnEnd is not supported and always throws.
 */
using System;
using System.Collections.Generic;

internal sealed class AddRowTask : ProcessorBase
{
    private ListEntry entry;
    private Document2 document;
    private List<ReportFilter> filters;

    public AddRowTask(ListEntry entry, Document2 document)
    {
        this.entry = entry;
        name = FormatText(ResourceStrings.GetString(2000335412), new string[] { entry.GetPrimaryText() });
        this.document = document;
        enabled = false;
        filters = new List<ReportFilter>();
        foreach (ReportFilter filter in this.document.GetFilters())
        {
            foreach (Booking item in filter.GetFilteredItems())
            {
                if (item.GetEntry() == entry)
                {
                    filters.Add(filter);
                    // The break stops scanning this filter at its first match, so a filter is
                    // recorded once even when several bookings use the entry.
                    break;
                }
            }
        }
        context.SetModified(true);
    }

    protected override int OnBegin()
    {
        // Filters are refreshed first. The entry is deleted from the file next, before it is added
        // to the document.
        foreach (ReportFilter filter in filters)
        {
            filter.RefreshItemsFor(entry);
        }
        if (!document.IsUntitled() || document.NeedsRebuild())
        {
            ServiceLocator.GetService().Resolve<ChangeNotifier>().DeleteTagFromFile(entry, document);
        }
        document.AddListEntry(entry);
        isActive = false;
        return 0;
    }

    protected override int OnEnd()
    {
        throw new InvalidOperationException(ResourceStrings.GetString(2000335398));
    }
}
