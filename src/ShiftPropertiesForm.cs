/*
 * Hosts an editor for one booking of a roster group. A tree of days and their active bookings sits
 * beside three tabs: timeline, items and entries. The child editor on each tab reports edits
 * through IEditorView.AddPendingChanges. This ORs flags into pendingKinds, which says what data
 * changed, and pendingStates, which says what must be refreshed. CommitChanges saves through the
 * selected tab into pendingChanges, refreshes the affected views, and, when recording, moves those
 * changes into committedChanges and records them in CommandHistory. Tabs are filled lazily on
 * first visit and tracked in initializedTabs, and isNavigating suppresses change marking while a
 * tab is filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SOLMERENRoster.Properties;

internal sealed class ShiftPropertiesForm : ValidatedUserControl, IEditorView {
    private Booking2 booking;
    /// <summary>
    /// Holds the batch that is recorded in CommandHistory; it is rebuilt by ResetChangeLists after
    /// each recording.
    /// </summary>
    private ItemSource committedChanges;
    /// <summary>
    /// The selected tab saves its edits here; when the user discards edits, End is called on it
    /// instead of recording it.
    /// </summary>
    private ItemSource pendingChanges;
    private TimelinePanel2 timelinePanel;
    private EntryEditorForm entryEditor;
    /// <summary>
    /// True while InitializeTab fills a tab, so that MarkPending ignores changes raised by the
    /// filling itself.
    /// </summary>
    private bool isNavigating;
    private ItemPanel<Booking2> itemPanel;
    /// <summary>
    /// Flags for which tab's data changed; TrySaveCurrentTab and the BeforeSelect prompt read them.
    /// </summary>
    private ChangeKind pendingKinds;
    /// <summary>
    /// Flags for which views need refreshing after a save; only CommitChanges clears them.
    /// </summary>
    private ButtonState pendingStates;
    /// <summary>
    /// Stays false until the window's Shown event, so tree selections made before then do not
    /// rebind the editors.
    /// </summary>
    private bool isShown;
    private IContainer components;
    private TabControl tabControl;
    private TabPage itemsTab;
    private TabPage timelineTab;
    private TabPage entriesTab;
    private Panel treePanel;
    private TreeView tree;
    private TableLayoutPanel layoutPanel;
    private RosterGroup rosterGroup;
    private List<TabPage> initializedTabs = new List<TabPage>(3);

    public ShiftPropertiesForm(Booking2 booking, OpenMode mode) {
        TabPage used;
        this.InitializeComponent();
        HiddenLayout.Place(this);
        this.layoutPanel.Dock = DockStyle.Fill;
        this.treePanel.Dock = DockStyle.Fill;
        this.tree.Dock = DockStyle.Fill;
        this.tabControl.Dock = DockStyle.Fill;
        this.GetWindow().FormBorderStyle = FormBorderStyle.Sizable;
        this.GetWindow().AutoSize = false;
        this.GetWindow().AutoSizeMode = AutoSizeMode.GrowOnly;
        this.Dock = DockStyle.Fill;
        this.GetWindow().MinimumSize = new Size(825, 400);
        this.GetWindow().Size = Settings.Default.ShiftPropertiesFormSize;
        this.GetWindow().ApplyBannerBackground(true);
        this.booking = booking;
        this.SetRosterData(booking.GetSchedule().GetGroup());
        this.SetContentPadding(default(Padding));

        // The three child editors are created and bound to this booking before ResetEditState,
        // which initializes the selected tab and so calls into them.
        this.entryEditor = new EntryEditorForm();
        this.entryEditor.SetCurrentEntity(this.booking);
        this.entryEditor.SetSession(this);
        this.entryEditor.BindControls(this.GetTooltipTexts(), this.GetValidatedControls());
        this.entryEditor.Dock = DockStyle.Fill;
        this.entriesTab.Controls.Add(this.entryEditor);

        this.timelinePanel = new TimelinePanel2();
        this.timelinePanel.Dock = DockStyle.Fill;
        this.timelinePanel.SetSchedule(this.booking);
        this.timelinePanel.SetContext(this);
        this.timelineTab.Controls.Add(this.timelinePanel);

        this.itemPanel = new ItemPanel<Booking2>();
        this.itemPanel.SetContext(this.booking);
        this.itemPanel.SetViewSettings(this);
        this.itemPanel.Dock = DockStyle.Fill;
        this.itemsTab.Controls.Add(this.itemPanel);

        used = null;
        switch (mode) {
            case OpenMode.Items:
                used = this.itemsTab;
                break;
            case OpenMode.Timeline:
                used = this.timelineTab;
                break;
            case OpenMode.Entries:
                used = this.entriesTab;
                break;
            default:
                break;
        }
        this.ResetChangeLists();
        this.tabControl.SelectedTab = used;
        this.ResetEditState();
        this.LoadTreeView();
        this.tree.ExpandAll();
        // Lazy initialization on first visit. WinForms raises Deselecting before Selecting, so the
        // tab being left is committed first, and a failed commit cancels the switch before this
        // handler runs.
        this.tabControl.Selecting += delegate (object sender, TabControlCancelEventArgs args) {
            if (!this.initializedTabs.Contains(args.TabPage)) {
                this.InitializeTab(args.TabPage);
            }
        };
        // The matching node is selected before the AfterSelect handler is attached, so this
        // programmatic selection does not reload the editors.
        foreach (TreeNode groupNode in this.tree.Nodes) {
            foreach (TreeNode node in groupNode.Nodes) {
                if (node.Tag == this.booking) {
                    this.tree.SelectedNode = node;
                    break;
                }
            }
        }
        this.tree.Select();
        this.tree.AfterSelect += new TreeViewEventHandler(this.Tree_AfterSelect);
        // Runs only when the user moves to another booking node while changes are pending. Yes
        // commits and records them, No ends the pending changes, and Cancel keeps the current
        // selection. A failed commit also cancels the move.
        this.tree.BeforeSelect += delegate (object sender, TreeViewCancelEventArgs args) {
            if ((args.Node != null) && (args.Node.Tag is Booking2) && (this.pendingKinds != 0)) {
                DialogResult result = MessageDialogs.ShowWithButtons(ResourceStrings.grv(2000309313), MessageBoxButtons.YesNoCancel, new string[0]);
                if (result == DialogResult.Cancel) {
                    args.Cancel = true;
                    return;
                }
                if (result == DialogResult.Yes) {
                    if (!this.CommitChanges(true, false)) {
                        args.Cancel = true;
                        return;
                    }
                    if (this.committedChanges.ItemCount() > 0) {
                        CommandHistory.GetInstance().Record(this.committedChanges);
                    }
                } else if (result == DialogResult.No && this.pendingChanges.ItemCount() > 0) {
                    this.pendingChanges.End();
                    // The node text is reread so that the tree shows the booking's title after the
                    // pending changes are ended.
                    this.UpdateNodeText(this.booking);
                }
            }
        };
        this.GetWindow().Shown += new EventHandler(this.Window_Shown);
        this.tabControl.Deselecting += new TabControlCancelEventHandler(this.TabControl_Deselecting);
    }

    RosterGroup IEditorView.GetSchedule() { return this.GetRosterData(); }
    ToolTip IEditorView.GetToolTip() { return this.GetToolTip4(); }
    void IEditorView.AddPendingChanges(ChangeKind kind, ButtonState state) { this.MarkPending(kind, state); }

    public ToolTip GetToolTip4() {
        return this.GetToolTip2();
    }

    public bool GetIsNavigating() {
        return this.isNavigating;
    }

    public void SetIsNavigating(bool val) {
        this.isNavigating = val;
    }

    public RosterGroup GetRosterData() {
        return this.rosterGroup;
    }

    private void SetRosterData(RosterGroup value) {
        this.rosterGroup = value;
    }

    public ItemSource GetPendingRemovals() {
        return this.pendingChanges;
    }

    /// <summary>
    /// While a tab is being initialized, flags are dropped; otherwise they accumulate, and the
    /// button from GetHelpButton is enabled.
    /// </summary>
    public void MarkPending(ChangeKind kind, ButtonState state) {
        if (!this.GetIsNavigating()) {
            this.pendingKinds |= kind;
            this.pendingStates |= state;
            this.GetHelpButton().Enabled = true;
        }
    }

    /// <summary>
    /// Clearing initializedTabs forces every tab to be filled again for the current booking, but
    /// only the selected tab is filled now. pendingStates is left untouched here.
    /// </summary>
    private void ResetEditState() {
        string[] args = new string[2];
        args[0] = this.booking.GetTitle();
        args[1] = this.booking.GetSchedule().GetDateLabel();
        this.MasterFormTitle = this.FormatMessage(ResourceStrings.grv(2000389366), args);
        this.initializedTabs.Clear();
        this.InitializeTab(this.tabControl.SelectedTab);
        this.pendingKinds = 0;
        this.GetHelpButton().Enabled = false;
    }

    /// <summary>
    /// Replaces both lists with empty ones; the committed list's label is built from the booking
    /// title and date label.
    /// </summary>
    private void ResetChangeLists() {
        string[] args = new string[2];
        args[0] = this.booking.GetTitle();
        args[1] = this.booking.GetSchedule().GetDateLabel();
        this.committedChanges = new ItemSource(LocalizedText.GetTextUnflagged(ResourceStrings.grv(2000338899), args));
        this.pendingChanges = new ItemSource(ResourceStrings.grv(2000389344));
    }

    /// <summary>
    /// BeginUpdate/EndUpdate suppress repainting while the nodes are scanned; only the first
    /// matching node under each day is renamed.
    /// </summary>
    private void UpdateNodeText(Booking2 entry) {
        this.tree.BeginUpdate();
        foreach (TreeNode groupNode in this.tree.Nodes) {
            foreach (TreeNode node in groupNode.Nodes) {
                if (node.Tag == entry) {
                    node.Text = entry.GetTitle();
                    break;
                }
            }
        }
        this.tree.EndUpdate();
    }

    /// <summary>
    /// Builds two levels: day nodes tagged with their DayRecord, and child nodes tagged with each
    /// active Booking2. Template themes use the compact date format.
    /// </summary>
    private void LoadTreeView() {
        this.tree.BeginUpdate();
        this.tree.Nodes.Clear();
        DateFormat format = this.GetTheme().IsTemplate() ? DateFormat.Compact : DateFormat.Full;
        foreach (DayRecord day in this.booking.GetSchedule().GetGroup().GetShifts()) {
            TreeNode node = new TreeNode(day.FormatDate(format));
            node.Tag = day;
            foreach (Booking2 entry in day.GetActiveEntries()) {
                TreeNode node2 = new TreeNode(entry.GetTitle());
                node2.Tag = entry;
                node.Nodes.Add(node2);
            }
            this.tree.Nodes.Add(node);
        }
        this.tree.EndUpdate();
    }

    /// <summary>
    /// Day nodes are ignored; only a booking node rebinds all three editors, after which the edit
    /// state and change lists start fresh.
    /// </summary>
    private void Tree_AfterSelect(object sender, TreeViewEventArgs e) {
        if ((e.Node != null) && ((e.Node.Tag is Booking2) && this.isShown)) {
            this.booking = e.Node.Tag as Booking2;
            this.timelinePanel.SetSchedule(this.booking);
            this.itemPanel.SetContext(this.booking);
            this.entryEditor.SetCurrentEntity(this.booking);
            this.ResetEditState();
            this.ResetChangeLists();
        }
    }

    protected override bool ValidateControlCore(Control control, out string error) {
        return this.entryEditor.ValidateControl(control, out error);
    }

    /// <summary>
    /// OK commits with closing set, and a failed save cancels the close. Cancel ends the pending
    /// changes. The size is saved and the tab contents are disposed only if the close goes ahead.
    /// </summary>
    protected override void OnWindowClosing(FormClosingEventArgs args) {
        base.OnWindowClosing(args);
        if (this.GetDialogResult() == DialogResult.OK) {
            if (!this.CommitChanges(true, true)) {
                args.Cancel = true;
            }
        } else if (this.GetDialogResult() == DialogResult.Cancel) {
            this.pendingChanges.End();
        }
        if (this.committedChanges.ItemCount() > 0) {
            CommandHistory.GetInstance().Record(this.committedChanges);
        }
        if (!args.Cancel) {
            Settings.Default.ShiftPropertiesFormSize = this.GetWindow().Size;
            ComboHelper.ClearControlsAndDispose(this.itemsTab.Controls);
            ComboHelper.ClearControlsAndDispose(this.entriesTab.Controls);
            ComboHelper.ClearControlsAndDispose(this.timelineTab.Controls);
        }
    }

    protected override void OnApplyClicked() {
        base.OnApplyClicked();
        // The button stays enabled when the save fails, so the user can retry.
        this.GetHelpButton().Enabled = !this.CommitChanges(true, false);
    }

    /// <summary>
    /// The result is whether the selected tab saved. With record set and a successful save, the
    /// pending changes are folded into committedChanges and recorded, the lists are reset and
    /// pendingKinds is cleared.
    /// </summary>
    private bool CommitChanges(bool record, bool closing) {
        bool flag = this.TrySaveCurrentTab(this.pendingChanges);
        // Refreshing is skipped only when closing with a successful save. For example,
        // closing=true with flag=true skips it, while closing=false refreshes even after a failed
        // save. Only views already initialized are refreshed.
        if (!closing || (closing && !flag)) {
            if (this.HasState(ButtonState.Entries) && this.initializedTabs.Contains(this.entriesTab)) {
                this.entryEditor.RefreshView();
            }
            if (this.HasState(ButtonState.Timeline) && this.initializedTabs.Contains(this.timelineTab)) {
                this.timelinePanel.RebuildLayout();
            }
            if (this.HasState(ButtonState.NodeText)) {
                this.UpdateNodeText(this.booking);
            }
            if (this.HasState(ButtonState.Title)) {
                string[] args = new string[2];
                args[0] = this.booking.GetTitle();
                args[1] = this.booking.GetSchedule().GetDateLabel();
                this.MasterFormTitle = this.FormatMessage(ResourceStrings.grv(2000389366), args);
            }
            this.pendingStates = 0;
        }
        if (record && flag) {
            if (this.pendingChanges.ItemCount() > 0) {
                foreach (PendingChange change in this.pendingChanges.Items()) {
                    this.committedChanges.ProcessFirst(change);
                }
            }
            if (this.committedChanges.ItemCount() > 0) {
                CommandHistory.GetInstance().Record(this.committedChanges);
            }
            this.ResetChangeLists();
            this.pendingKinds = 0;
        }
        return flag;
    }

    /// <summary>
    /// Only the selected tab is saved, and only if its change flag is set. For example, the
    /// timeline tab with no Timeline flag returns true without saving.
    /// </summary>
    private bool TrySaveCurrentTab(ItemSource changes) {
        TabPage page = this.tabControl.SelectedTab;
        if ((page == this.entriesTab) && this.HasChange(ChangeKind.Entries)) {
            return this.entryEditor.TrySave(changes);
        }
        if ((page == this.itemsTab) && this.HasChange(ChangeKind.Items)) {
            return this.itemPanel.SubmitChanges(changes);
        }
        return (page != this.timelineTab) || !this.HasChange(ChangeKind.Timeline) || this.timelinePanel.ValidateAndCommit(changes);
    }

    /// <summary>
    /// Items are filled with registry descriptors whose IsMetric is false; a page that is none of
    /// the three tabs throws.
    /// </summary>
    private void InitializeTab(TabPage page) {
        this.isNavigating = true;
        if (page == this.timelineTab) {
            this.timelinePanel.RebuildLayout();
        } else if (page == this.itemsTab) {
            this.itemPanel.Populate(TypeRegistry.GetRegistry().Values.Where(descriptor => !descriptor.IsMetric()).ToList());
        } else if (page == this.entriesTab) {
            this.entryEditor.RefreshView();
        } else {
            throw new ArgumentException(ResourceStrings.grv(2000399488) + page.Name);
        }
        this.initializedTabs.Add(page);
        this.isNavigating = false;
    }

    /// <summary>
    /// pendingStates is a set of bit flags; any overlap with state counts as set.
    /// </summary>
    private bool HasState(ButtonState state) {
        return (this.pendingStates & state) > 0;
    }

    private bool HasChange(ChangeKind kind) {
        return (this.pendingKinds & kind) > 0;
    }

    protected override void Dispose(bool disposing) {
        if (disposing && (this.components != null)) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the tree in column 0 and the tab control in column 1 of the table. Layout stays
    /// suspended until every control is configured.
    /// </summary>
    private void InitializeComponent() {
        ComponentResourceManager manager = new ComponentResourceManager(typeof(ShiftPropertiesForm));
        this.tabControl = new TabControl();
        this.timelineTab = new TabPage();
        this.itemsTab = new TabPage();
        this.entriesTab = new TabPage();
        this.treePanel = new Panel();
        this.tree = new TreeView();
        this.layoutPanel = new TableLayoutPanel();
        this.tabControl.SuspendLayout();
        this.treePanel.SuspendLayout();
        this.layoutPanel.SuspendLayout();
        this.SuspendLayout();
        manager.ApplyResources(this.tabControl, ResourceStrings.grv(2000389123));
        this.tabControl.Controls.Add(this.timelineTab);
        this.tabControl.Controls.Add(this.itemsTab);
        this.tabControl.Controls.Add(this.entriesTab);
        this.tabControl.Name = ResourceStrings.grv(2000389123);
        this.tabControl.SelectedIndex = 0;
        manager.ApplyResources(this.timelineTab, ResourceStrings.grv(2000389179));
        this.timelineTab.Name = ResourceStrings.grv(2000389179);
        this.timelineTab.UseVisualStyleBackColor = true;
        manager.ApplyResources(this.itemsTab, ResourceStrings.grv(2000399406));
        this.itemsTab.Name = ResourceStrings.grv(2000399406);
        this.itemsTab.UseVisualStyleBackColor = true;
        manager.ApplyResources(this.entriesTab, ResourceStrings.grv(2000399266));
        this.entriesTab.ForeColor = Color.Black;
        this.entriesTab.Name = ResourceStrings.grv(2000399266);
        this.entriesTab.UseVisualStyleBackColor = true;
        manager.ApplyResources(this.treePanel, ResourceStrings.grv(2000389156));
        this.treePanel.BackColor = Color.Lavender;
        this.treePanel.Controls.Add(this.tree);
        this.treePanel.Name = ResourceStrings.grv(2000389156);
        manager.ApplyResources(this.tree, ResourceStrings.grv(2000389200));
        this.tree.Name = ResourceStrings.grv(2000389200);
        manager.ApplyResources(this.layoutPanel, ResourceStrings.grv(2000320124));
        this.layoutPanel.BackColor = Color.Transparent;
        this.layoutPanel.Controls.Add(this.treePanel, 0, 0);
        this.layoutPanel.Controls.Add(this.tabControl, 1, 0);
        this.layoutPanel.Name = ResourceStrings.grv(2000320124);
        manager.ApplyResources(this, ResourceStrings.grv(2000292391));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.layoutPanel);
        this.MinimumSize = new Size(825, 34);
        this.Name = ResourceStrings.grv(2000389187);
        this.tabControl.ResumeLayout(false);
        this.treePanel.ResumeLayout(false);
        this.layoutPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    private void Window_Shown(object sender, EventArgs e) {
        this.isShown = true;
    }

    /// <summary>
    /// Saves the tab being left without recording; if the save fails, the user stays on that tab.
    /// </summary>
    private void TabControl_Deselecting(object sender, TabControlCancelEventArgs e) {
        if (!this.CommitChanges(false, false)) {
            e.Cancel = true;
        }
    }
}
