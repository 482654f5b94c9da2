/*
 * Hosts one tab per roster group, each tab page holding a single TimelineView at Controls[0], and
 * shows a link label in place of the tabs when there are none. Selecting a tab runs LoadView,
 * which prepares pay rules for the group and its neighbours and keeps a most-recently-used list of
 * loaded views, capped by a setting. It then releases the content of views outside that list and
 * applies the busy, updating or pending flags that other methods set on views. A shared item
 * filter arrives through the message channel or SetItems and is reapplied to the selected view.
 * Subscribers of the content-changed delegate hear of each selection change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

sealed class PageTabsControl : UserControl
{

    // Private fields
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Created with components as its container, so Dispose releases it together with the other
    /// designer-created parts.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip contextMenuSchedule;
    private System.Windows.Forms.ToolStripMenuItem menuRenameSchedule;
    private System.Windows.Forms.ToolStripMenuItem menuRemoveSchedule;
    public System.Windows.Forms.TabControl pageTabs;
    /// <summary>
    /// Link shown in place of the tabs while no group has a tab; it is added to and removed from
    /// Controls rather than hidden.
    /// </summary>
    private TabLinkLabel noScheduleLabel;
    /// <summary>
    /// True while RemoveAllTabs empties the tabs, so Selecting and SelectedIndexChanged neither
    /// load nor report views that are being torn down.
    /// </summary>
    private bool suppressTabEvents;
    /// <summary>
    /// Multicast delegate raised by OnContentChanged; it is changed only through the
    /// compare-and-swap loops in AddContentChanged and RemoveContentChanged.
    /// </summary>
    private PageContentChangedHandler contentChanged;
    /// <summary>
    /// Views loaded most recently, oldest first. LoadView moves a view to the end and trims the
    /// front to maxLoadedViews, and ReleaseInactiveViews frees views that are not in this list.
    /// </summary>
    private List<TimelineView> loadedViews;
    private int maxLoadedViews;
    /// <summary>
    /// Stack traces gathered when pageTabs is disposed or loses its handle, reported in the
    /// exception GetSelectedPage throws for an empty tab page.
    /// </summary>
    private string disposeTrace;
    /// <summary>
    /// Current item filter, returned by both GetItems and GetSelectedBlocks and passed to
    /// FilterVisibleItems on the selected view.
    /// </summary>
    private TimeBlock[] items;

    // Methods
    public PageTabsControl()
    {
        this.InitializeComponent();

        // The rename and remove menu acts on the selected tab, and pageTabs_MouseDown selects the
        // tab under a right-click first.
        this.pageTabs.ContextMenuStrip = this.contextMenuSchedule;

        this.loadedViews = new List<TimelineView>();

        // Matches the label to the tab area: white when visual styles render, otherwise the tab
        // control's own colour.
        if (System.Windows.Forms.Application.RenderWithVisualStyles)
        {
            this.noScheduleLabel.BackColor = System.Drawing.Color.White;
        }
        else
        {
            this.noScheduleLabel.BackColor = this.pageTabs.BackColor;
        }

        // Cap on how many views LoadView keeps in loadedViews; it is read once here, so a later
        // change to the setting does not reach this control.
        this.maxLoadedViews = SOLMERENRoster.AppSettings.Default.MaxNbLoadedSchedules;

        // Subscription happens only at run time, not when the designer hosts the control; each
        // ItemHolder message then reaches OnItemsChanged.
        if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
        {
            ServiceLocator.GetService().Resolve<IMessageChannel>().Subscribe<ItemHolder>(new System.Action<ItemHolder>(this.OnItemsChanged));
        }

        // Both handlers only record stack traces in disposeTrace for the diagnostics in
        // GetSelectedPage.
        this.pageTabs.Disposed += new System.EventHandler(this.pageTabs_Disposed);

        this.pageTabs.HandleDestroyed += new System.EventHandler(this.pageTabs_HandleDestroyed);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The context menu belongs to this container, so disposing components disposes the
            // menu too.
            if (this.components != null)
                this.components.Dispose();
        }
        base.Dispose(disposing);
    }


    /// <summary>
    /// Rename sets the tab text from the session name after the dialog returns OK, then calls
    /// SetModified(true) on the current document.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageTabsControl));
        this.contextMenuSchedule = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.menuRenameSchedule = new System.Windows.Forms.ToolStripMenuItem();
        this.menuRemoveSchedule = new System.Windows.Forms.ToolStripMenuItem();
        this.noScheduleLabel = new TabLinkLabel();
        this.pageTabs = new System.Windows.Forms.TabControl();
        this.contextMenuSchedule.SuspendLayout();
        this.SuspendLayout();
        // 
        // contextMenuSchedule
        // 
        resources.ApplyResources(this.contextMenuSchedule, "contextMenuSchedule");
        this.contextMenuSchedule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuRenameSchedule,
        this.menuRemoveSchedule});
        this.contextMenuSchedule.Name = "contextMenuSchedule";

        // 
        // menuPrintSchedule
        // 
        resources.ApplyResources(this.menuRenameSchedule, "menuPrintSchedule");
        this.menuRenameSchedule.Name = "menuPrintSchedule";
        this.menuRenameSchedule.Click += new System.EventHandler((object sender, System.EventArgs e) =>
        {
            using (RenameDialog dialog = new RenameDialog())
            {
                if (dialog.ShowWindowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (this.pageTabs.SelectedTab != null)
                        this.pageTabs.SelectedTab.Text = this.GetSelectedPage().GetSession().GetName();
                    this.GetDocument().SetModified(true);
                }
            }
        });
        // 
        // menuRemoveSchedule
        // 
        resources.ApplyResources(this.menuRemoveSchedule, "menuRemoveSchedule");
        this.menuRemoveSchedule.Image = ImageResources.ResourceBitmap31();
        this.menuRemoveSchedule.Name = "menuRemoveSchedule";
        this.menuRemoveSchedule.Click += new System.EventHandler(this.menuRemoveSchedule_Click);
        // 
        // noScheduleLabel
        // 
        resources.ApplyResources(this.noScheduleLabel, "noScheduleLabel");
        this.noScheduleLabel.Image = ImageResources.ResourceBitmap22();
        this.noScheduleLabel.Name = "noScheduleLabel";
        this.noScheduleLabel.SetTabHeight(620);
        this.noScheduleLabel.SetTabWidth(340);
        this.noScheduleLabel.TabStop = true;
        this.noScheduleLabel.Click += new System.EventHandler(this.noScheduleLabel_Click);
        // 
        // tabControlSchedules
        // 
        resources.ApplyResources(this.pageTabs, "tabControlSchedules");
        this.pageTabs.Name = "tabControlSchedules";
        this.pageTabs.SelectedIndex = 0;
        this.pageTabs.SelectedIndexChanged += new System.EventHandler(this.pageTabs_SelectedIndexChanged);
        this.pageTabs.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.pageTabs_Selecting);
        this.pageTabs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pageTabs_MouseDown);
        // 
        // SchedulesForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Transparent;
        this.Controls.Add(this.noScheduleLabel);
        this.Controls.Add(this.pageTabs);
        this.Name = "SchedulesForm";
        this.contextMenuSchedule.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    /// <summary>
    /// Adds a handler without a lock. It reads the delegate, combines it with the handler, and
    /// stores the result only if the field still holds what was read. If another thread changed the
    /// field in between, the loop retries with the new value.
    /// </summary>
    public void AddContentChanged(PageContentChangedHandler handler)
    {

        for (; ; )
        {
            PageContentChangedHandler current = this.contentChanged;
            PageContentChangedHandler combined = (PageContentChangedHandler)System.Delegate.Combine(current, handler);

            PageContentChangedHandler previous = System.Threading.Interlocked.CompareExchange<PageContentChangedHandler>(ref this.contentChanged, combined, current);

            // Reference equality means no other thread swapped the field, so the combined delegate
            // is now stored.
            if ((object)previous == (object)current)
                break;
        }
    }

    /// <summary>
    /// Same retry loop as AddContentChanged. Removing a handler that was never added leaves the
    /// delegate as it was, so the exchange succeeds and the loop ends after one pass.
    /// </summary>
    public void RemoveContentChanged(PageContentChangedHandler handler)
    {
        for (; ; )
        {
            PageContentChangedHandler current = this.contentChanged;
            PageContentChangedHandler remaining = (PageContentChangedHandler)System.Delegate.Remove(current, handler);

            PageContentChangedHandler previous = System.Threading.Interlocked.CompareExchange<PageContentChangedHandler>(ref this.contentChanged, remaining, current);

            if ((object)previous == (object)current)
                break;
        }
    }

    /// <summary>
    /// The shift types the views show (the filter), or null for all.
    /// </summary>
    public TimeBlock[] GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// Returns the same array as GetItems.
    /// </summary>
    public TimeBlock[] GetSelectedBlocks()
    {
        return this.items;
    }

    /// <summary>
    /// Flags every view to lay out its labels and item panels again on its next LoadView, after the
    /// time, date or currency settings changed.
    /// </summary>
    public void LoadTypesFromSettings()
    {
        // Sets both flags on every view, loaded or not, so the next LoadView of each view calls
        // ClearItems and then ResetLayout.
        foreach (System.Windows.Forms.TabPage page in this.pageTabs.TabPages)
        {
            TimelineView view = page.Controls[0] as TimelineView;
            view.SetHasPending(true);
            view.SetIsUpdating(true);
        }
    }

    /// <summary>
    /// Removes every tab (the document closed) and shows the link that adds a schedule.
    /// </summary>
    public void RemoveAllTabs()
    {
        // The flag stops Selecting and SelectedIndexChanged from calling LoadView or
        // UpdateSelection while the pages vanish one by one.
        this.suppressTabEvents = true;
        this.loadedViews.Clear();
        while (this.pageTabs.TabPages.Count > 0)
        {
            // Always takes the first page, because the collection shrinks on each Remove;
            // disposing the page also disposes its view.
            System.Windows.Forms.TabPage page = this.pageTabs.TabPages[0];
            this.pageTabs.TabPages.Remove(page);
            page.Dispose();
        }
        this.suppressTabEvents = false;
        // With no tabs left, the add-schedule link is shown again.
        this.ShowNoScheduleLabel();
    }

    public void SetItems(TimeBlock[] value)
    {
        this.items = value;
    }

    private Document2 GetDocument()
    {
        return MainForm.GetCurrentDocument();
    }

    /// <summary>
    /// Only when load is true are the rules prepared (if the group has no shifts), the view rebuilt
    /// and, if select is also true, the page selected; select alone does nothing.
    /// </summary>
    public void AddTab(RosterGroup group, bool load, bool select)
    {
        System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(group.GetName());
        // Tag holds one resource marker, then a second marker followed by the page's control count
        // (1 once the view is added); GetSelectedPage puts the Tag into its error text.
        page.Tag = ResourceStrings.grv(2000401946);
        #pragma warning disable 219
        // Reading Handle makes the native tab control exist before the Insert and the selection
        // below; the value itself is unused, hence the suppressed warning.
        System.IntPtr handle = this.pageTabs.Handle;
        #pragma warning restore 219
        TimelineView view = new TimelineView(group);
        page.Controls.Add(view);
        page.Tag = ResourceStrings.grv(2000401924) + page.Controls.Count;
        // Inserts at the group's position among its host's groups, so tab order follows group
        // order; for example, the third group goes in at index 2.
        this.pageTabs.TabPages.Insert(EnumerableExtensions.IndexOfItem<RosterGroup>(group.GetHost().GetGroups(), group), page);
        if (load)
        {
            if (!group.HasShifts())
            {
                PayCalculator.PrepareRosterRules(group);
            }
            view.Rebuild(true);
            if (select)
            {
                this.pageTabs.SelectedTab = page;
            }
        }
        // The link is hidden even when load is false.
        this.HideNoScheduleLabel();
    }

    public void SelectTab(RosterGroup group)
    {
        // Refuses to work on a disposed control; the exception text says whether disposal is still
        // under way.
        if (this.IsDisposed || this.Disposing)
            throw new System.Exception(ResourceStrings.grv(2000401969) + this.Disposing);

        #pragma warning disable 219
        System.IntPtr handle = this.pageTabs.Handle;
        #pragma warning restore 219
        foreach (System.Windows.Forms.TabPage page in this.pageTabs.TabPages)
        {
            // A page without a view cannot be matched. The exception reports the page text, the
            // tab count and whether the link label is shown, rather than failing on Controls[0].
            if (page.Controls.Count == 0)
            {
                bool labelShown = this.Controls.Contains(this.noScheduleLabel);
                throw new System.InvalidOperationException(string.Format(ResourceStrings.grv(2000402006), page.Text, this.pageTabs.TabPages.Count, labelShown));
            }
            TimelineView view = page.Controls[0] as TimelineView;
            // Match is by reference to the group, and the first match wins.
            if (view.GetSession() == group)
            {
                this.pageTabs.SelectedTab = page;
                // Called directly as well, because assigning the page that is already selected
                // raises no Selecting event.
                this.LoadView(view);
                break;
            }
        }
    }

    public void Redraw()
    {
        // Recolours rows in every view, whether or not it is loaded.
        foreach (System.Windows.Forms.TabPage page in this.pageTabs.TabPages)
        {
            TimelineView view = page.Controls[0] as TimelineView;
            view.RefreshRowColors();
        }
    }

    /// <summary>
    /// Flags only the first view of the group as updating, so its next LoadView clears its items;
    /// nothing happens if no page shows the group.
    /// </summary>
    public void ActivatePage(RosterGroup group)
    {
        TimelineView view = null;
        foreach (System.Windows.Forms.TabPage page in this.pageTabs.TabPages)
        {
            view = page.Controls[0] as TimelineView;
            if (view.GetSession() != group)
                continue;
            view.SetIsUpdating(true);
            break;
        }
    }

    /// <summary>
    /// Flags every view for ResetLayout on its next LoadView.
    /// </summary>
    public void RefreshLayout()
    {
        foreach (System.Windows.Forms.TabPage page in this.pageTabs.TabPages)
        {
            TimelineView view = page.Controls[0] as TimelineView;
            view.SetHasPending(true);
        }
    }

    /// <summary>
    /// Flags the group's view as busy, so its next LoadView does a full Rebuild and skips the other
    /// refresh steps.
    /// </summary>
    public void RefreshGroup(RosterGroup group)
    {
        TimelineView view = null;
        foreach (System.Windows.Forms.TabPage page in this.pageTabs.TabPages)
        {
            view = page.Controls[0] as TimelineView;
            if (view.GetSession() != group)
                continue;
            view.SetIsBusy(true);
            break;
        }
    }

    public TimelineView GetSelectedPage()
    {
        // Returns null when there are no tabs or none is selected.
        if (this.pageTabs.TabCount > 0 && this.pageTabs.SelectedTab != null)
        {
            if (this.pageTabs.SelectedTab.Controls.Count == 0)
            {
                // The error text names the current document's current group when both exist.
                string groupName = MainForm.GetCurrentDocument() != null && MainForm.GetCurrentDocument().GetCurrentGroup() != null ? MainForm.GetCurrentDocument().GetCurrentGroup().GetName() : ResourceStrings.grv(2000401812);
                string format = ResourceStrings.grv(2000401798);
                throw new System.InvalidOperationException(string.Format(format, this.pageTabs.SelectedTab.Text, groupName, this.pageTabs.TabCount, this.pageTabs.SelectedTab.Tag, this.pageTabs.SelectedTab.IsDisposed, this.pageTabs.SelectedTab.IsHandleCreated, this.pageTabs.IsDisposed, this.disposeTrace));
            }
            else
                return this.pageTabs.SelectedTab.Controls[0] as TimelineView;
        }
        return null;
    }

    /// <summary>
    /// Frees the content of views that show another group, whose group has shifts and is syncing,
    /// and that have dropped out of loadedViews. The views are gathered first and released in a
    /// second pass.
    /// </summary>
    private void ReleaseInactiveViews(RosterGroup group)
    {
        List<TimelineView> toRelease = new List<TimelineView>();
        foreach (System.Windows.Forms.TabPage page in this.pageTabs.TabPages)
        {
            TimelineView view = page.Controls[0] as TimelineView;
            if (view.GetSession() == group)
                continue;
            if (view.GetSession().HasShifts() && view.GetIsSyncing() && !this.loadedViews.Contains(view))
                toRelease.Add(view);
        }
        foreach (TimelineView view in toRelease)
            view.ReleaseContent();
    }

    private void LoadView(TimelineView view)
    {
        // A null view is ignored. The view's group gets pay rules unless it both has shifts and is
        // locked; the previous and next groups get them only when they have neither shifts nor a
        // lock.
        if (view != null)
        {
            if (!view.GetSession().HasShifts() || !view.GetSession().IsLocked())
            {
                PayCalculator.PrepareRosterRules(view.GetSession());
            }

            RosterGroup previous = view.GetSession().GetPreviousGroup();
            if (previous != null)
            {
                if (!previous.HasShifts() && !previous.IsLocked())
                {
                    PayCalculator.PrepareRosterRules(previous);
                }
            }
            RosterGroup next = view.GetSession().GetNextGroup();
            if (next != null)
            {
                if (!next.HasShifts() && !next.IsLocked())
                {
                    PayCalculator.PrepareRosterRules(next);
                }
            }
            // Moves the view to the end of the most-recent list. With maxLoadedViews 3, loading D
            // into [A,B,C] gives [A,B,C,D], an excess of 1, so A is dropped, leaving [B,C,D].
            // Loading C then gives [B,D,C] with no excess.
            this.loadedViews.Remove(view);
            this.loadedViews.Add(view);
            int excess = this.loadedViews.Count - this.maxLoadedViews;
            if (excess > 0)
            {
                this.loadedViews.RemoveRange(0, excess);
            }
            // Runs after trimming, so a view just dropped from the list is released now, unless it
            // shows the current group.
            this.ReleaseInactiveViews(view.GetSession());
            // A busy view gets a full Rebuild, and the return skips the clear, row-refresh and
            // layout steps.
            if (view.GetIsBusy())
            {
                view.Rebuild(true);
                return;
            }
            if (view.GetIsUpdating())
            {
                view.ClearItems();
            }
            // Refreshes the first shift's row only when that shift has entries.
            if (view.GetSession().GetFirstShift().GetAllEntries().Count > 0)
            {
                view.RefreshRow(view.GetSession().GetFirstShift());
            }
            if (view.GetHasPending())
            {
                view.ResetLayout();
            }
        }
    }

    private void noScheduleLabel_Click(object sender, System.EventArgs e)
    {
        // The link goes away only if the document has at least one group afterwards, whatever the
        // dialog returned.
        using (ScheduleDialog dialog = new ScheduleDialog())
        {
            dialog.ShowWindowDialog();
            if (this.GetDocument().GetGroups().Length > 0)
            {
                this.HideNoScheduleLabel();
            }
        }
    }

    private void HideNoScheduleLabel()
    {
        this.Controls.Remove(this.noScheduleLabel);
    }

    private void ShowNoScheduleLabel()
    {
        // Added only once, so repeated calls neither duplicate the control nor move it;
        // BringToFront keeps it drawn above pageTabs.
        if (!this.Controls.Contains(this.noScheduleLabel))
        {
            this.noScheduleLabel.Location = new System.Drawing.Point(20, 40);
            this.Controls.Add(this.noScheduleLabel);
            this.noScheduleLabel.BringToFront();
        }
    }

    private void pageTabs_Selecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
    {
        // Loads the view of the page about to be selected; a null page is ignored.
        if (e.TabPage != null)
        {
            if (!this.suppressTabEvents)
            {
                this.LoadView(e.TabPage.Controls[0] as TimelineView);
            }
        }
    }

    private void pageTabs_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if (!this.suppressTabEvents)
        {
            this.UpdateSelection();
        }
    }

    /// <summary>
    /// Loads and filters the selected view and tells content-changed subscribers which group is now
    /// shown, or null when no page is selected. Nothing happens when there is no current document.
    /// </summary>
    private void UpdateSelection()
    {
        if (this.GetDocument() != null)
        {
            RosterGroup group = null;
            TimelineView view = this.GetSelectedPage();
            if (view != null)
            {
                group = view.GetSession();
                this.LoadView(view);
                view.FilterVisibleItems(this.GetItems());
            }
            this.OnContentChanged(new ItemEventArgs(group));
        }
    }

    private void pageTabs_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // Selects the tab under the pointer on a right-click, so rename and remove act on that
        // tab; the loop keeps scanning after a hit.
        if (e.Button == System.Windows.Forms.MouseButtons.Right)
        {
            for (int index = 0; index < this.pageTabs.TabCount; index++)
            {
                if (this.pageTabs.GetTabRect(index).Contains(e.Location))
                {
                    this.pageTabs.SelectedTab = this.pageTabs.TabPages[index];
                }
            }
        }
    }

    private void menuRemoveSchedule_Click(object sender, System.EventArgs e)
    {
        TimelineView view = this.GetSelectedPage();
        string message = ResourceStrings.grv(2000401723);
        // The selected group's name fills the confirmation message; on OK the removal runs as a
        // RemoveScheduleCommand through CommandHistory before the tab is taken away.
        if (view != null && MessageDialogs.ShowWithButtons(message, System.Windows.Forms.MessageBoxButtons.OKCancel, new string[] {
                    view.GetSession().GetName()
                }) == System.Windows.Forms.DialogResult.OK)
        {
            RemoveScheduleCommand command = new RemoveScheduleCommand(view.GetSession());
            CommandHistory.GetInstance().Execute(command);
            this.RemoveSelectedTab();
        }
        System.GC.Collect();
        // Checked whether or not anything was removed.
        if (this.pageTabs.TabPages.Count == 0)
        {
            this.ShowNoScheduleLabel();
        }
    }

    /// <summary>
    /// Needs a selected tab. Both selection events are detached while the page is removed, so the
    /// control's own reselection neither loads nor reports views. Selecting is reattached before
    /// the new index is set, and SelectedIndexChanged only after UpdateSelection, which is called
    /// once by hand.
    /// </summary>
    private void RemoveSelectedTab()
    {
        System.Windows.Forms.TabPage page = this.pageTabs.SelectedTab;
        this.loadedViews.Remove(page.Controls[0] as TimelineView);
        page.Tag = ResourceStrings.grv(2000401701);
        // Removing the tab at index 2 selects index 1. Removing index 0 gives -1, so the tab
        // control's own choice is kept.
        int previousIndex = this.pageTabs.SelectedIndex - 1;
        this.pageTabs.SelectedIndexChanged -= new System.EventHandler(this.pageTabs_SelectedIndexChanged);
        this.pageTabs.Selecting -= new System.Windows.Forms.TabControlCancelEventHandler(this.pageTabs_Selecting);
        this.pageTabs.TabPages.Remove(page);
        this.pageTabs.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.pageTabs_Selecting);
        if (previousIndex >= 0)
        {
            this.pageTabs.SelectedIndex = previousIndex;
        }
        this.UpdateSelection();
        this.pageTabs.SelectedIndexChanged += new System.EventHandler(this.pageTabs_SelectedIndexChanged);
        // Disposed last, after the selection has moved off it.
        page.Dispose();
    }

    protected void OnContentChanged(ItemEventArgs args)
    {
        if (this.contentChanged != null)
        {
            this.contentChanged.Invoke(this, args);
        }
    }

    /// <summary>
    /// Stores the new filter and applies it to the selected view at once; other views receive it
    /// through UpdateSelection when they are selected.
    /// </summary>
    private void OnItemsChanged(ItemHolder holder)
    {
        this.SetItems(holder.GetItems());
        if (this.GetSelectedPage() != null)
        {
            this.GetSelectedPage().FilterVisibleItems(this.GetItems());
        }
    }

    private void pageTabs_Disposed(object sender, System.EventArgs e)
    {
        // Replaces any earlier record with the trace of this disposal.
        this.disposeTrace = ResourceStrings.grv(2000401751) + System.Environment.StackTrace + ResourceStrings.grv(2000401735);
    }

    private void pageTabs_HandleDestroyed(object sender, System.EventArgs e)
    {
        // Appends to whatever is already recorded, so traces from both events can be kept.
        this.disposeTrace = this.disposeTrace + ResourceStrings.grv(2000401780) + System.Environment.StackTrace + ResourceStrings.grv(2000401765);
    }



}
