/*
 * Holds a title and a list of ReportFilter entries. The list starts empty in the constructor and
 * has no public setter, so callers change it only through the list that GetEntries returns.
 */
using System.Collections.Generic;


internal sealed class ItemContainer : Record
{
    private string title;
    private List<ReportFilter> entries;

    public ItemContainer(string title)
    {
        SetTitle(title);
        SetEntries(new List<ReportFilter>());
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public List<ReportFilter> GetEntries()
    {
        return entries;
    }

    private void SetEntries(List<ReportFilter> value)
    {
        entries = value;
    }
}
