/*
 * Card showing a report's title and time. A click on its panel or on any label passes the
 * ReportOptions3 kept in Tag to every handler added through AddClickHandler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class NotificationCard : UserControl
{
    private ItemClickedHandler itemClicked;

    public NotificationCard(ReportOptions3 inOptions)
    {
        InitializeComponent();
        lblDescription.Text = inOptions.GetTitle();
        lblTime.Text = inOptions.GetDate().ToShortTimeString();
        this.Tag = inOptions;
        bwkpColumn.SetLocked(false);
        // Overrides the gradient colours set in the designer.
        bwkpColumn.SetStartColor(Color.Linen);
        bwkpColumn.SetEndColor(Color.PaleGoldenrod);
    }

    public void AddClickHandler(ItemClickedHandler inHandler)
    {
        itemClicked += inHandler;
    }

    public void RemoveClickHandler(ItemClickedHandler inHandler)
    {
        itemClicked -= inHandler;
    }

    private void eventRaiser(object sender, EventArgs e)
    {
        if (itemClicked != null)
        {
            itemClicked(this.Tag as ReportOptions3);
        }
    }
}
