using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed class SelectionEventArgs : EventArgs
{
    private List<ListViewItem> items;
    private Type type;

    public List<ListViewItem> GetItems()
    {
        return this.items;
    }

    public void SetItems(List<ListViewItem> items)
    {
        this.items = items;
    }

    public Type GetItemType()
    {
        return this.type;
    }

    public void SetItemType(Type type)
    {
        this.type = type;
    }
}
