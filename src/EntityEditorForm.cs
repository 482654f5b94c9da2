using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Editor for one tracked item at a time. The tree on the left lists days and their items, and the
/// tabs edit the selected item. Edits go into m_pendingChanges, are moved into m_committedChanges
/// on commit, and reach CommandHistory as one undoable command.
/// </summary>
internal sealed class EntityEditorForm : ValidatingUserControl, IRosterView
{
    private TrackedItem m_currentItem;
    private ChangeLog m_committedChanges;
    private ChangeLog m_pendingChanges;
    private TimelinePanel m_timelinePanel;
    private EntryEditorPanel m_entryEditor;
    private bool m_isSwitchingTabs;
    private ListEditor<TrackedItem> m_listEditor;
    private ChangeKind m_changeKinds;
    private ChangeFlags m_changeFlags;
    private bool m_isShown;
    private Folder m_rosterData;
    /// <summary>
    /// Lists the tabs already loaded for the current item. It is cleared when the item changes, so
    /// tabs load again lazily.
    /// </summary>
    private List<TabPage> m_loadedTabs = new List<TabPage>(3);

    private IContainer components;
    private TabControl tabControl;
    private TabPage tabList;
    private TabPage tabTimeline;
    private TabPage tabDetails;
    private Panel panelTree;
    private TreeView treeView;
    private TableLayoutPanel tableLayout;

    public EntityEditorForm(TrackedItem item, NavigationTarget target)
    {
        InitializeComponent();

        GetHostForm().FormBorderStyle = FormBorderStyle.Sizable;
        GetHostForm().AutoSize = false;
        this.Dock = DockStyle.Fill;
        GetHostForm().MinimumSize = new Size(825, 50);
        GetHostForm().SetResizable(true);

        m_currentItem = item;
        SetRosterData(item.Source.GetGroup());
        SetPadding(default(Padding));

        m_entryEditor = new EntryEditorPanel();
        m_entryEditor.SetCurrentEntry(m_currentItem);
        m_entryEditor.SetController(this);
        m_entryEditor.CollectControls(GetHelpStrings(), GetControls());
        m_entryEditor.Dock = DockStyle.Fill;
        tabDetails.Controls.Add(m_entryEditor);

        m_timelinePanel = new TimelinePanel();
        m_timelinePanel.Dock = DockStyle.Fill;
        m_timelinePanel.SetModel(m_currentItem);
        m_timelinePanel.SetContext(this);
        tabTimeline.Controls.Add(m_timelinePanel);

        m_listEditor = new ListEditor<TrackedItem>();
        m_listEditor.SetItem(m_currentItem);
        m_listEditor.SetController(this);
        m_listEditor.Dock = DockStyle.Fill;
        tabList.Controls.Add(m_listEditor);

        TabPage initialTab = null;
        switch (target)
        {
            case NavigationTarget.Timeline:
                initialTab = tabTimeline;
                break;
            case NavigationTarget.List:
                initialTab = tabList;
                break;
            case NavigationTarget.Details:
                initialTab = tabDetails;
                break;
        }

        // Change logs must exist before any tab loads or a save is attempted.
        ResetChangeLogs();
        // A target outside the three cases leaves initialTab null.
        tabControl.SelectedTab = initialTab;
        ShowCurrentItem();
        PopulateTree();
        treeView.ExpandAll();

        // This is attached after the first tab has loaded, so only the tabs the user actually
        // visits get loaded.
        tabControl.Selecting += (sender, e) =>
        {
            if (!m_loadedTabs.Contains(e.TabPage))
                LoadTab(e.TabPage);
        };

        // Only the inner loop breaks, so the outer loop keeps scanning the remaining days after a
        // match. This is harmless because the item is selected once.
        foreach (TreeNode dayNode in treeView.Nodes)
        {
            foreach (TreeNode itemNode in dayNode.Nodes)
            {
                if (itemNode.Tag == (object)m_currentItem)
                {
                    treeView.SelectedNode = itemNode;
                    break;
                }
            }
        }

        treeView.Select();
        // The selection handlers are attached after the initial selection, so selecting the
        // starting node does not trigger the unsaved-changes prompt or a reload.
        treeView.AfterSelect += OnTreeAfterSelect;
        treeView.BeforeSelect += OnTreeBeforeSelect;

        // OnTreeAfterSelect ignores selections until the host is shown.
        GetHostForm().Shown += (sender, e) => { m_isShown = true; };
        tabControl.Deselecting += OnTabDeselecting;
    }

    public ToolTip HelpTooltip
    {
        get { return GetToolTipComponent(); }
    }

    public bool IsSwitchingTabs
    {
        get { return m_isSwitchingTabs; }
    }

    public void SetSwitchingTabs(bool value)
    {
        m_isSwitchingTabs = value;
    }

    public Folder RosterData
    {
        get { return m_rosterData; }
    }

    private void SetRosterData(Folder data)
    {
        m_rosterData = data;
    }

    public ChangeLog GetPendingEdits()
    {
        return m_pendingChanges;
    }

    /// <summary>
    /// Changes raised while a tab is being loaded are ignored, so filling in controls does not
    /// count as a user edit.
    /// </summary>
    public void MarkChanged(ChangeKind kind, ChangeFlags flags)
    {
        if (!IsSwitchingTabs)
        {
            m_changeKinds |= kind;
            m_changeFlags |= flags;
            GetHelpButton().Enabled = true;
        }
    }

    /// <summary>
    /// Reloads the selected tab for the current item and resets the dirty state.
    /// </summary>
    private void ShowCurrentItem()
    {
        SetHostText(string.Format(Strings.Get(607438281), m_currentItem.Label, m_currentItem.Source.GetDisplayDate()));
        m_loadedTabs.Clear();
        LoadTab(tabControl.SelectedTab);
        m_changeKinds = ChangeKind.None;
        GetHelpButton().Enabled = false;
    }

    private void ResetChangeLogs()
    {
        m_committedChanges = new ChangeLog(Strings.Get(607437843) + m_currentItem.Label);
        m_pendingChanges = new ChangeLog(Strings.Get(607449015));
    }

    private void UpdateItemNodeText(TrackedItem item)
    {
        treeView.BeginUpdate();
        foreach (TreeNode dayNode in treeView.Nodes)
        {
            foreach (TreeNode itemNode in dayNode.Nodes)
            {
                if (itemNode.Tag == (object)item)
                {
                    itemNode.Text = item.Label;
                    break;
                }
            }
        }
        treeView.EndUpdate();
    }

    private void PopulateTree()
    {
        treeView.BeginUpdate();
        treeView.Nodes.Clear();

        // The day label format depends on whether the context is loaded.
        DateFormat format = GetContext().IsLoaded ? DateFormat.DayMonth : DateFormat.WeekdayDayMonth;
        foreach (DayRecord day in m_currentItem.Source.GetGroup().Records)
        {
            TreeNode dayNode = new TreeNode(day.FormatDateWith(format));
            dayNode.Tag = day;
            foreach (TrackedItem entry in day.GetEntries())
            {
                TreeNode itemNode = new TreeNode(entry.Label);
                itemNode.Tag = entry;
                dayNode.Nodes.Add(itemNode);
            }
            treeView.Nodes.Add(dayNode);
        }

        treeView.EndUpdate();
    }

    /// <summary>
    /// Before the user leaves an item with unsaved edits: Cancel keeps the current item, Yes
    /// commits (and stays put if the save fails), and No undoes the pending edits.
    /// </summary>
    private void OnTreeBeforeSelect(object sender, TreeViewCancelEventArgs e)
    {
        if (e.Node != null && e.Node.Tag is TrackedItem && m_changeKinds != ChangeKind.None)
        {
            DialogResult res = MessageDialogs.ShowQuestion(Strings.Get(607513708), MessageBoxButtons.YesNoCancel, new string[0]);
            if (res == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }

            if (res == DialogResult.Yes)
            {
                if (!ApplyPendingChanges(true, false))
                {
                    e.Cancel = true;
                    return;
                }

                if (m_committedChanges.Count > 0)
                    CommandHistory.GetInstance().RecordCommand(m_committedChanges);
            }
            else if (res == DialogResult.No && m_pendingChanges.Count > 0)
            {
                m_pendingChanges.Undo();
                UpdateItemNodeText(m_currentItem);
            }
        }
    }

    private void OnTreeAfterSelect(object sender, TreeViewEventArgs e)
    {
        if (e.Node != null && e.Node.Tag is TrackedItem && m_isShown)
        {
            m_currentItem = e.Node.Tag as TrackedItem;
            m_timelinePanel.SetModel(m_currentItem);
            m_listEditor.SetItem(m_currentItem);
            m_entryEditor.SetCurrentEntry(m_currentItem);
            ShowCurrentItem();
            ResetChangeLogs();
        }
    }

    /// <summary>
    /// Field validation is handed to the details editor.
    /// </summary>
    protected override bool ValidateField(Control control, out string message)
    {
        return m_entryEditor.ValidateControl(control, out message);
    }

    /// <summary>
    /// OK commits, and a failed save keeps the form open. Cancel rolls back the pending edits.
    /// Child controls are disposed only if the close goes ahead.
    /// </summary>
    protected override void OnHostClosing(FormClosingEventArgs e)
    {
        base.OnHostClosing(e);

        if (GetDialogResult() == DialogResult.OK)
        {
            if (!ApplyPendingChanges(true, true))
                e.Cancel = true;
        }
        else if (GetDialogResult() == DialogResult.Cancel)
        {
            m_pendingChanges.Undo();
        }

        if (m_committedChanges.Count > 0)
            CommandHistory.GetInstance().RecordCommand(m_committedChanges);

        if (!e.Cancel)
        {
            ControlExtensions.ClearAndDisposeControls(tabList.Controls);
            ControlExtensions.ClearAndDisposeControls(tabDetails.Controls);
            ControlExtensions.ClearAndDisposeControls(tabTimeline.Controls);
        }
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        GetHelpButton().Enabled = !ApplyPendingChanges(true, false);
    }

    /// <summary>
    /// Saves the selected tab into the pending log and refreshes the views affected by
    /// m_changeFlags. When closing after a successful save, the refresh is skipped because the
    /// views are about to be disposed. When commit is true, pending changes are moved to the
    /// committed log and recorded.
    /// </summary>
    private bool ApplyPendingChanges(bool commit, bool isClosing)
    {
        bool saved = SaveSelectedTab(m_pendingChanges);

        if (!isClosing || !saved)
        {
            if (HasChangeFlag(ChangeFlags.EntryView) && m_loadedTabs.Contains(tabDetails))
                m_entryEditor.RefreshView();

            if (HasChangeFlag(ChangeFlags.Timeline) && m_loadedTabs.Contains(tabTimeline))
                m_timelinePanel.RebuildTimeline();

            if (HasChangeFlag(ChangeFlags.ItemLabel))
                UpdateItemNodeText(m_currentItem);

            if (HasChangeFlag(ChangeFlags.Title))
                SetHostText(string.Format(Strings.Get(607438281), m_currentItem.Label, m_currentItem.Source.GetDisplayDate()));

            m_changeFlags = ChangeFlags.None;
        }

        if (commit && saved)
        {
            if (m_pendingChanges.Count > 0)
            {
                foreach (Change change in m_pendingChanges.Changes)
                    m_committedChanges.Add(change);
            }

            if (m_committedChanges.Count > 0)
                CommandHistory.GetInstance().RecordCommand(m_committedChanges);

            // New logs are created after recording, so the same changes are never recorded twice.
            ResetChangeLogs();
            m_changeKinds = ChangeKind.None;
        }

        return saved;
    }

    /// <summary>
    /// Only the visible tab is saved, and only if it has changes of its own kind. If there is
    /// nothing to save, the result is true.
    /// </summary>
    private bool SaveSelectedTab(ChangeLog log)
    {
        TabPage selected = tabControl.SelectedTab;

        if (selected == tabDetails && HasChangeKind(ChangeKind.Entry))
            return m_entryEditor.TrySave(log);

        if (selected == tabList && HasChangeKind(ChangeKind.List))
            return m_listEditor.TrySave(log);

        return selected != tabTimeline || !HasChangeKind(ChangeKind.Timeline) || m_timelinePanel.ApplyChanges(log);
    }

    private void LoadTab(TabPage page)
    {
        // This flag silences MarkChanged while controls are being filled.
        m_isSwitchingTabs = true;

        if (page == tabTimeline)
        {
            m_timelinePanel.RebuildTimeline();
        }
        else if (page == tabList)
        {
            m_listEditor.SetDisplayOptions(Registry.GetTypeInfoMap().Values.Where(options => !options.IsHidden()).ToList());
        }
        else if (page == tabDetails)
        {
            m_entryEditor.RefreshView();
        }
        else
        {
            // Only the three known tabs can be loaded.
            throw new ArgumentException(Strings.Get(607446208) + page.Name);
        }

        m_loadedTabs.Add(page);
        m_isSwitchingTabs = false;
    }

    private bool HasChangeFlag(ChangeFlags flag)
    {
        return (m_changeFlags & flag) != 0;
    }

    private bool HasChangeKind(ChangeKind kind)
    {
        return (m_changeKinds & kind) != 0;
    }

    /// <summary>
    /// Leaving a tab validates and saves it into the pending log without committing. A failure
    /// keeps the user on that tab.
    /// </summary>
    private void OnTabDeselecting(object sender, TabControlCancelEventArgs e)
    {
        if (!ApplyPendingChanges(false, false))
            e.Cancel = true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.tabControl = new TabControl();
        this.tabTimeline = new TabPage();
        this.tabList = new TabPage();
        this.tabDetails = new TabPage();
        this.panelTree = new Panel();
        this.treeView = new TreeView();
        this.tableLayout = new TableLayoutPanel();
        this.tabControl.SuspendLayout();
        this.panelTree.SuspendLayout();
        this.tableLayout.SuspendLayout();
        this.SuspendLayout();
        // 
        // tabControl
        // 
        this.tabControl.Controls.Add(this.tabTimeline);
        this.tabControl.Controls.Add(this.tabList);
        this.tabControl.Controls.Add(this.tabDetails);
        this.tabControl.Dock = DockStyle.Fill;
        this.tabControl.Location = new Point(178, 3);
        this.tabControl.MinimumSize = new Size(645, 0);
        this.tabControl.Name = Strings.Get(607437831);
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new Size(687, 444);
        this.tabControl.TabIndex = 0;
        // 
        // tabTimeline
        // 
        this.tabTimeline.AutoScroll = true;
        this.tabTimeline.Location = new Point(4, 22);
        this.tabTimeline.Name = Strings.Get(607437871);
        this.tabTimeline.Padding = new Padding(3);
        this.tabTimeline.Size = new Size(679, 418);
        this.tabTimeline.TabIndex = 1;
        this.tabTimeline.Text = Strings.Get(607437914);
        this.tabTimeline.UseVisualStyleBackColor = true;
        // 
        // tabList
        // 
        this.tabList.AutoScroll = true;
        this.tabList.Location = new Point(4, 22);
        this.tabList.Name = Strings.Get(607446829);
        this.tabList.Padding = new Padding(3);
        this.tabList.Size = new Size(679, 418);
        this.tabList.TabIndex = 0;
        this.tabList.Text = Strings.Get(607469476);
        this.tabList.UseVisualStyleBackColor = true;
        // 
        // tabDetails
        // 
        this.tabDetails.ForeColor = Color.Black;
        this.tabDetails.Location = new Point(4, 22);
        this.tabDetails.Name = Strings.Get(607446534);
        this.tabDetails.Padding = new Padding(3);
        this.tabDetails.Size = new Size(679, 418);
        this.tabDetails.TabIndex = 2;
        this.tabDetails.Text = Strings.Get(607446582);
        this.tabDetails.UseVisualStyleBackColor = true;
        // 
        // panelTree
        // 
        this.panelTree.BackColor = Color.Lavender;
        this.panelTree.Controls.Add(this.treeView);
        this.panelTree.Dock = DockStyle.Fill;
        this.panelTree.Location = new Point(3, 3);
        this.panelTree.Name = Strings.Get(607437897);
        this.panelTree.Size = new Size(169, 444);
        this.panelTree.TabIndex = 2;
        // 
        // treeView
        // 
        this.treeView.Dock = DockStyle.Fill;
        this.treeView.Location = new Point(0, 0);
        this.treeView.Name = Strings.Get(607437893);
        this.treeView.Size = new Size(169, 444);
        this.treeView.TabIndex = 0;
        // 
        // tableLayout
        // 
        this.tableLayout.BackColor = Color.Transparent;
        this.tableLayout.ColumnCount = 2;
        this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 175F));
        this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayout.Controls.Add(this.panelTree, 0, 0);
        this.tableLayout.Controls.Add(this.tabControl, 1, 0);
        this.tableLayout.Dock = DockStyle.Fill;
        this.tableLayout.Location = new Point(0, 0);
        this.tableLayout.MinimumSize = new Size(813, 0);
        this.tableLayout.Name = Strings.Get(607476812);
        this.tableLayout.RowCount = 1;
        this.tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.tableLayout.Size = new Size(868, 450);
        this.tableLayout.TabIndex = 1;
        // 
        // EntityEditorForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.AutoSize = false;
        this.Controls.Add(this.tableLayout);
        this.MinimumSize = new Size(825, 34);
        this.Name = Strings.Get(607437942);
        this.Padding = new Padding(0, 0, 15, 0);
        this.Size = new Size(883, 450);
        this.tabControl.ResumeLayout(false);
        this.panelTree.ResumeLayout(false);
        this.tableLayout.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
