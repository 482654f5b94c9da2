/*
 * Event data that carries a list of ListViewItem entries and a Type, each stored and returned
 * unchanged through a pair of get and set methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

sealed class ListItemsEventArgs : EventArgs
{
    private List<ListViewItem> ImageList;
    private System.Type GetPopulationType;

    public List<ListViewItem> GetItems()
    {
        return ImageList;
    }

    public void SetItems(List<ListViewItem> value)
    {
        ImageList = value;
    }

    public System.Type GetSourceType()
    {
        return GetPopulationType;
    }

    public void SetSourceType(System.Type value)
    {
        GetPopulationType = value;
    }
}
