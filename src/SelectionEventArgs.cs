/*
 * Event data carrying a marker index, plus a list of list-view items and an item type that callers
 * set after construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed class SelectionEventArgs : EventArgs
{
    private List<ListViewItem> items;
    private Type type;
    private int index;

    /// <summary>
    /// A LabeledSlider's marker position; the slider itself is the event's sender.
    /// </summary>
    public SelectionEventArgs(int index, LabeledSlider slider)
    {
        // Only the index is stored here; items and type stay null until SetItems and SetItemType
        // are called.
        this.index = index;
    }

    public int GetIndex()
    {
        return this.index;
    }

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
