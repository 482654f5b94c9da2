/*
 * A tool-window list that shows one NotificationCard per ReportOptions3 returned by
 * RecentItemsCache, with the OK, Cancel and Help buttons hidden. Clicking a card passes its
 * options to every handler registered through AddSelectionChanged. RebuildItems clears the panel
 * and fills it again; the constructor calls it once, and it is public so the list can be refreshed
 * later.
 */
using System;
using System.Windows.Forms;

internal sealed class ItemListForm4 : ValidatedUserControl
{
    private ItemClickedHandler selectionChanged;

    private System.ComponentModel.IContainer components;

    private FlowLayoutPanel flowPanel;

    private Panel headerPanel;

    private Label headerLabel;

    public ItemListForm4()
    {
        InitializeComponent();
        HiddenLayout.Place(this);
        // The header is aligned to the panel's top. The panel then moves 6 pixels below the
        // header, takes the header's width and is given a fixed height of 200.
        headerPanel.Top = flowPanel.Top;
        flowPanel.SetBounds(flowPanel.Left, headerPanel.Bottom + 6, headerPanel.Width, 200);

        GetWindow().FormBorderStyle = FormBorderStyle.FixedToolWindow;

        GetOkButton().Visible = false;
        GetCancelButton().Visible = false;
        GetHelpButton().Visible = false;

        RebuildItems();
    }

    public void AddSelectionChanged(ItemClickedHandler handler)
    {
        // Lock-free add: it combines the handler with the last delegate read and swaps it in only
        // if the field still holds that delegate. If another thread changed the field in between,
        // the loop retries with the newer value.
        ItemClickedHandler current = selectionChanged;
        ItemClickedHandler expected;
        do
        {
            expected = current;
            ItemClickedHandler combined = (ItemClickedHandler)Delegate.Combine(expected, handler);
            current = System.Threading.Interlocked.CompareExchange(ref selectionChanged, combined, expected);
        }
        while (current != expected);
    }

    public void RemoveSelectionChanged(ItemClickedHandler handler)
    {
        ItemClickedHandler current = selectionChanged;
        ItemClickedHandler expected;
        do
        {
            expected = current;
            // Uses the same compare-and-swap loop as adding; Delegate.Remove returns the delegate
            // unchanged when the handler was never registered.
            ItemClickedHandler remaining = (ItemClickedHandler)Delegate.Remove(expected, handler);
            current = System.Threading.Interlocked.CompareExchange(ref selectionChanged, remaining, expected);
        }
        while (current != expected);
    }


    public void RebuildItems()
    {
        flowPanel.Controls.Clear();

        foreach (ReportOptions3 options in RecentItemsCache.GetRecent())
        {
            NotificationCard card = new NotificationCard(options);

            // Cards keep the order in which the cache returns them.
            flowPanel.Controls.Add(card);

            card.AddClickHandler(OnCardClicked);

            card.Dock = DockStyle.Fill;
        }
    }

    private void OnCardClicked(ReportOptions3 options)
    {
        // Clicks are ignored while no handler is registered.
        if (selectionChanged != null)
        {
            selectionChanged(options);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemListForm4));
        this.flowPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.headerPanel = new System.Windows.Forms.Panel();
        this.headerLabel = new System.Windows.Forms.Label();
        this.headerPanel.SuspendLayout();
        this.SuspendLayout();
        resources.ApplyResources(this.flowPanel, ResourceStrings.GetString(2000292121));
        this.flowPanel.Name = ResourceStrings.GetString(2000292121);
        this.headerPanel.Controls.Add(this.headerLabel);
        resources.ApplyResources(this.headerPanel, ResourceStrings.GetString(2000292244));
        this.headerPanel.Name = ResourceStrings.GetString(2000292244);
        resources.ApplyResources(this.headerLabel, ResourceStrings.GetString(2000292361));
        this.headerLabel.Name = ResourceStrings.GetString(2000292361);
        resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.flowPanel);
        this.Controls.Add(this.headerPanel);
        this.Name = ResourceStrings.GetString(2000395384);
        this.headerPanel.ResumeLayout(false);
        this.headerPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
