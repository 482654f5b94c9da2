/*
 * Shows three owner-drawn, virtual-mode list views on tabs, for selection entries, team items and
 * availability entries, next to an info panel and a picture box. Each view holds no rows of its
 * own: PopulateItems and SetEvents fill the backing lists and set VirtualListSize. The
 * RetrieveVirtualItem handlers then build row i from element i of the matching list. Header clicks
 * sort a backing list in place, and double-clicks pass the selected element's booking or account
 * to WorkflowActions. The background paints a gradient whose two colours follow the application
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal sealed class RosterPanel : UserControl
{
    #region Member Fields

    private System.ComponentModel.IContainer components;
    private TabControl SelectorTabControl;
    private TabPage StaffTabPage;
    private OwnerDrawListView StaffListView;
    private ColumnHeader StaffLastNameHeader;
    private ColumnHeader StaffFirstNameHeader;
    private ColumnHeader StaffTypeHeader;
    private TabPage TeamTabPage;
    private OwnerDrawListView TeamListView;
    private ColumnHeader TeamNameHeader;
    private ColumnHeader TeamCategoryHeader;
    private ColumnHeader TeamAmountHeader;
    private SplitContainer SelectorSplitContainer;
    private RosterForm2 WLSearch;
    private PictureBox StaffImageView;
    private TabPage SubTabPage;
    private OwnerDrawListView SubListView;
    private ColumnHeader SubNameHeader;
    private ColumnHeader SubAvailabilityHeader;
    /// <summary>
    /// Backing list for StaffListView; index i is row i, so this list and the view's
    /// VirtualListSize must change together.
    /// </summary>
    private List<INotifyChanged> Selections;
    /// <summary>
    /// Backing list for TeamListView, kept in step with its VirtualListSize in the same way.
    /// </summary>
    private List<GroupItem> TeamStaff;
    /// <summary>
    /// Backing list for SubListView; SetEvents replaces it with the caller's list rather than
    /// copying it.
    /// </summary>
    private List<ScheduleOptions> SubAvailability;
    /// <summary>
    /// Back colour for staff and team rows that are neither assigned nor a preference.
    /// </summary>
    private Color MathsColour = Color.Tomato;

    /// <summary>
    /// Start and end colours of the background gradient; the SettingChanging handler and
    /// ReloadColours keep them current.
    /// </summary>
    private Color StartColour = SOLMERENRoster.Properties.Settings.Default.AppBackColour1;
    private Color EndColour = SOLMERENRoster.Properties.Settings.Default.AppBackColour2;

    #endregion // Member Fields

    #region Constructor

    public RosterPanel()
    {
        InitializeComponent();

        Selections = new List<INotifyChanged>();
        TeamStaff = new List<GroupItem>();
        SubAvailability = new List<ScheduleOptions>();

        // The images are added in order, so indices 0, 1 and 2 refer to them, and both views share
        // index 2 for their second column.
        ImageList teamImageList = new ImageList();
        teamImageList.Images.Add(ImageResources.ResourceBitmap72());
        teamImageList.Images.Add(ImageResources.ResourceBitmap63());
        teamImageList.Images.Add(ImageResources.ResourceBitmap39());
        teamImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;

        StaffListView.Columns[0].ImageIndex = 1;
        StaffListView.Columns[1].ImageIndex = 2;
        StaffListView.SetImageList(teamImageList);

        TeamListView.Columns[0].ImageIndex = 0;
        TeamListView.Columns[1].ImageIndex = 2;
        TeamListView.SetImageList(teamImageList);

        // SettingChanging is raised before the new value is stored, so the handler reads
        // e.NewValue rather than the setting itself, then invalidates the tab control so it
        // repaints.
        SOLMERENRoster.Properties.Settings.Default.SettingChanging += (a, e) =>
        {
            if (e.SettingName == "AppBackColour1")
            {
                StartColour = (Color)e.NewValue;
                SelectorTabControl.Invalidate();
            }
            else if (e.SettingName == "AppBackColour2")
            {
                EndColour = (Color)e.NewValue;
                SelectorTabControl.Invalidate();
            }
        };
    }

    #endregion // Constructor

    #region Destructor

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion // Destructor

    #region Layout

    /// <summary>
    /// Builds the child controls and applies their localized resources. Each RetrieveVirtualItem
    /// lambda indexes straight into its backing list, so VirtualListSize must never exceed that
    /// list's count. For a template group longer than 7 days, the first column also shows the
    /// schedule's sort order. Each row's Tag holds its booking or session. TeamListView reuses the
    /// tab control's double-click handler.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RosterPanel));
        this.SelectorSplitContainer = new System.Windows.Forms.SplitContainer();
        this.SelectorTabControl = new System.Windows.Forms.TabControl();
        this.StaffTabPage = new System.Windows.Forms.TabPage();
        this.StaffListView = new OwnerDrawListView();
        this.StaffLastNameHeader = new System.Windows.Forms.ColumnHeader();
        this.StaffFirstNameHeader = new System.Windows.Forms.ColumnHeader();
        this.StaffTypeHeader = new System.Windows.Forms.ColumnHeader();
        this.TeamTabPage = new System.Windows.Forms.TabPage();
        this.TeamListView = new OwnerDrawListView();
        this.TeamNameHeader = new System.Windows.Forms.ColumnHeader();
        this.TeamCategoryHeader = new System.Windows.Forms.ColumnHeader();
        this.TeamAmountHeader = new System.Windows.Forms.ColumnHeader();
        this.SubTabPage = new System.Windows.Forms.TabPage();
        this.SubListView = new OwnerDrawListView();
        this.SubNameHeader = new System.Windows.Forms.ColumnHeader();
        this.SubAvailabilityHeader = new System.Windows.Forms.ColumnHeader();
        this.StaffImageView = new System.Windows.Forms.PictureBox();
        this.WLSearch = new RosterForm2();
        this.SelectorSplitContainer.Panel1.SuspendLayout();
        this.SelectorSplitContainer.Panel2.SuspendLayout();
        this.SelectorSplitContainer.SuspendLayout();
        this.SelectorTabControl.SuspendLayout();
        this.StaffTabPage.SuspendLayout();
        this.TeamTabPage.SuspendLayout();
        this.SubTabPage.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.StaffImageView)).BeginInit();
        this.SuspendLayout();
        // 
        // SelectorSplitContainer
        // 
        resources.ApplyResources(this.SelectorSplitContainer, "SelectorSplitContainer");
        this.SelectorSplitContainer.Name = "SelectorSplitContainer";
        // 
        // SelectorSplitContainer.Panel1
        // 
        resources.ApplyResources(this.SelectorSplitContainer.Panel1, "SelectorSplitContainer.Panel1");
        this.SelectorSplitContainer.Panel1.Controls.Add(this.SelectorTabControl);
        // 
        // SelectorSplitContainer.Panel2
        // 
        resources.ApplyResources(this.SelectorSplitContainer.Panel2, "SelectorSplitContainer.Panel2");
        this.SelectorSplitContainer.Panel2.Controls.Add(this.StaffImageView);
        this.SelectorSplitContainer.Panel2.Controls.Add(this.WLSearch);
        this.SelectorSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SelectorSplitContainer_SplitterMoved);
        // 
        // SelectorTabControl
        // 
        resources.ApplyResources(this.SelectorTabControl, "SelectorTabControl");
        this.SelectorTabControl.Controls.Add(this.StaffTabPage);
        this.SelectorTabControl.Controls.Add(this.TeamTabPage);
        this.SelectorTabControl.Controls.Add(this.SubTabPage);
        this.SelectorTabControl.Name = "SelectorTabControl";
        this.SelectorTabControl.SelectedIndex = 0;
        this.SelectorTabControl.DoubleClick += new System.EventHandler(this.SelectorTabControl_DoubleClick);
        // 
        // StaffTabPage
        // 
        resources.ApplyResources(this.StaffTabPage, "StaffTabPage");
        this.StaffTabPage.Controls.Add(this.StaffListView);
        this.StaffTabPage.Name = "StaffTabPage";
        this.StaffTabPage.UseVisualStyleBackColor = true;
        // 
        // StaffListView
        // 
        resources.ApplyResources(this.StaffListView, "StaffListView");
        this.StaffListView.AllowColumnReorder = true;
        this.StaffListView.SetAutoSizeSuppressed(false);
        this.StaffListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.StaffLastNameHeader,
        this.StaffFirstNameHeader,
        this.StaffTypeHeader});
        this.StaffListView.SetDrawFlags(ColumnSizing.Default);
        this.StaffListView.FullRowSelect = true;
        this.StaffListView.GridLines = true;
        this.StaffListView.SetImageList(null);
        this.StaffListView.MultiSelect = false;
        this.StaffListView.Name = "StaffListView";
        this.StaffListView.OwnerDraw = true;
        this.StaffListView.UseCompatibleStateImageBehavior = false;
        this.StaffListView.View = System.Windows.Forms.View.Details;
        this.StaffListView.VirtualMode = true;
        this.StaffListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.StaffHeader_Click);
        this.StaffListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler((a, e) =>
            {
                var select = Selections[e.ItemIndex];
                var staff = select.GetSelection().GetItem();

                string[] itemColumns = new string[3];

                if (staff.GetSchedule().GetGroup().IsTemplate())
                {
                    if (staff.GetSchedule().GetGroup().GetDayCount() > 7)
                    {
                        itemColumns[0] = String.Format(ResourceStrings.GetString(2000320239), staff.GetSchedule().GetDateText(), staff.GetSchedule().GetSortOrder(), staff.GetTitle());
                    }
                    else
                    {
                        itemColumns[0] = String.Format(ResourceStrings.GetString(2000320001), staff.GetSchedule().GetDateText(), staff.GetTitle());
                    }
                }
                else
                {
                    itemColumns[0] = String.Format(ResourceStrings.GetString(2000320001), DateTimeExtensions.ToFormattedDate(staff.GetSchedule().GetDate(), DateFormat.Short), staff.GetTitle());
                }

                itemColumns[1] = select.GetDescription();
                itemColumns[2] = select.GetId().ToString();

                var item = new ListViewItem(itemColumns);
                item.Tag = staff;

                if (!select.IsAssigned() && !select.IsPreference())
                {
                    item.BackColor = MathsColour;
                }

                e.Item = item;
            });
        this.StaffListView.DoubleClick += (a, e) =>
            {
                if (StaffListView.SelectedIndices.Count > 0)
                {
                    var staff = Selections[StaffListView.SelectedIndices[0]].GetSelection().GetItem();

                    WorkflowActions.ExecuteShiftOperation(staff, OpenMode.Edit);
                }
            };
        // 
        // StaffLastNameHeader
        // 
        resources.ApplyResources(this.StaffLastNameHeader, "StaffLastNameHeader");
        // 
        // StaffFirstNameHeader
        // 
        resources.ApplyResources(this.StaffFirstNameHeader, "StaffFirstNameHeader");
        // 
        // StaffTypeHeader
        // 
        resources.ApplyResources(this.StaffTypeHeader, "StaffTypeHeader");
        // 
        // TeamTabPage
        // 
        resources.ApplyResources(this.TeamTabPage, "TeamTabPage");
        this.TeamTabPage.Controls.Add(this.TeamListView);
        this.TeamTabPage.Name = "TeamTabPage";
        this.TeamTabPage.UseVisualStyleBackColor = true;
        // 
        // TeamListView
        // 
        resources.ApplyResources(this.TeamListView, "TeamListView");
        this.TeamListView.AllowColumnReorder = true;
        this.TeamListView.SetAutoSizeSuppressed(false);
        this.TeamListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.TeamNameHeader,
        this.TeamCategoryHeader,
        this.TeamAmountHeader});
        this.TeamListView.SetDrawFlags(ColumnSizing.Default);
        this.TeamListView.FullRowSelect = true;
        this.TeamListView.GridLines = true;
        this.TeamListView.SetImageList(null);
        this.TeamListView.MultiSelect = false;
        this.TeamListView.Name = "TeamListView";
        this.TeamListView.OwnerDraw = true;
        this.TeamListView.UseCompatibleStateImageBehavior = false;
        this.TeamListView.View = System.Windows.Forms.View.Details;
        this.TeamListView.VirtualMode = true;
        this.TeamListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.TeamHeader_Click);
        this.TeamListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler((a, e) =>
            {
                var team = TeamStaff[e.ItemIndex];
                var account = team.GetAccount().GetSession();
                string[] itemColumns = { account.GetOwnerName(), team.GetDescription(), team.GetId().ToString() };
                var item = new ListViewItem(itemColumns);
                item.Tag = account;

                if (!team.IsAssigned() && !team.IsPreference())
                {
                    item.BackColor = MathsColour;
                }

                e.Item = item;
            });
        this.TeamListView.DoubleClick += this.SelectorTabControl_DoubleClick;
        // 
        // TeamNameHeader
        // 
        resources.ApplyResources(this.TeamNameHeader, "TeamNameHeader");
        // 
        // TeamCategoryHeader
        // 
        resources.ApplyResources(this.TeamCategoryHeader, "TeamCategoryHeader");
        // 
        // TeamAmountHeader
        // 
        resources.ApplyResources(this.TeamAmountHeader, "TeamAmountHeader");
        // 
        // SubTabPage
        // 
        resources.ApplyResources(this.SubTabPage, "SubTabPage");
        this.SubTabPage.Controls.Add(this.SubListView);
        this.SubTabPage.Name = "SubTabPage";
        this.SubTabPage.UseVisualStyleBackColor = true;
        // 
        // SubListView
        // 
        resources.ApplyResources(this.SubListView, "SubListView");
        this.SubListView.SetAutoSizeSuppressed(false);
        this.SubListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.SubNameHeader,
        this.SubAvailabilityHeader});
        this.SubListView.SetDrawFlags(ColumnSizing.Default);
        this.SubListView.FullRowSelect = true;
        this.SubListView.SetImageList(null);
        this.SubListView.Name = "SubListView";
        this.SubListView.OwnerDraw = true;
        this.SubListView.UseCompatibleStateImageBehavior = false;
        this.SubListView.View = System.Windows.Forms.View.Details;
        this.SubListView.VirtualMode = true;
        this.SubListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.SubHeader_Click);
        this.SubListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler((a, e) =>
            {
                var select = SubAvailability[e.ItemIndex];
                var staff = select.GetAnchor();

                string[] itemColumns = new string[2];

                if (staff.GetSchedule().GetGroup().IsTemplate())
                {
                    if (staff.GetSchedule().GetGroup().GetDayCount() > 7)
                    {
                        itemColumns[0] = String.Format(ResourceStrings.GetString(2000320239), staff.GetSchedule().GetDateText(), staff.GetSchedule().GetSortOrder(), staff.GetTitle());
                    }
                    else
                    {
                        itemColumns[0] = String.Format(ResourceStrings.GetString(2000320001), staff.GetSchedule().GetDateText(), staff.GetTitle());
                    }
                }
                else
                {
                    itemColumns[0] = String.Format(ResourceStrings.GetString(2000320001), DateTimeExtensions.ToFormattedDate(staff.GetSchedule().GetDate(), DateFormat.Short), staff.GetTitle());
                }

                itemColumns[1] = String.Format(ResourceStrings.GetString(2000320049), select.GetRatio());

                var item = new ListViewItem(itemColumns);
                item.Tag = staff;

                e.Item = item;
            });
        this.SubListView.DoubleClick += new System.EventHandler(this.SubListView_DoubleClick);
        // 
        // SubNameHeader
        // 
        resources.ApplyResources(this.SubNameHeader, "SubNameHeader");
        // 
        // SubAvailabilityHeader
        // 
        resources.ApplyResources(this.SubAvailabilityHeader, "SubAvailabilityHeader");
        // 
        // StaffImageView
        // 
        resources.ApplyResources(this.StaffImageView, "StaffImageView");
        this.StaffImageView.Image = ImageResources.ResourceBitmap26();
        this.StaffImageView.Name = "StaffImageView";
        this.StaffImageView.TabStop = false;
        // 
        // WLSearch
        //
        resources.ApplyResources(this.WLSearch, "WLSearch");
        this.WLSearch.Name = "WLSearch";
        // 
        // SelectorControl
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Transparent;
        this.Controls.Add(this.SelectorSplitContainer);
        this.Name = "SelectorControl";
        this.SelectorSplitContainer.Panel1.ResumeLayout(false);
        this.SelectorSplitContainer.Panel2.ResumeLayout(false);
        this.SelectorSplitContainer.ResumeLayout(false);
        this.SelectorTabControl.ResumeLayout(false);
        this.StaffTabPage.ResumeLayout(false);
        this.TeamTabPage.ResumeLayout(false);
        this.SubTabPage.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.StaffImageView)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion // Layout

    #region Accessors

    public RosterForm2 GetInfoPanel()
    {
        return WLSearch;
    }

    public PictureBox GetLogoBox()
    {
        return StaffImageView;
    }

    #endregion // Accessors

    #region Control Methods

    /// <summary>
    /// Reads both colours from the settings again, without waiting for a change event, and repaints
    /// the tab control and the info panel's date range picker.
    /// </summary>
    public void ReloadColours()
    {
        StartColour = SOLMERENRoster.Properties.Settings.Default.AppBackColour1;
        EndColour = SOLMERENRoster.Properties.Settings.Default.AppBackColour2;
        SelectorTabControl.Invalidate();
        GetInfoPanel().GetDateRangePicker().Invalidate();
    }

    public void ClearPersonAndGroupItems()
    {
        // The sizes drop to zero before the backing lists are emptied, so no retrieval can ask for
        // a row that the emptied lists no longer hold.
        StaffListView.VirtualListSize = 0;
        TeamListView.VirtualListSize = 0;
        // A virtual list holds no items of its own, and Mono refuses Items.Clear on one.
        if (!StaffListView.VirtualMode)
            StaffListView.Items.Clear();
        if (!TeamListView.VirtualMode)
            TeamListView.Items.Clear();
        Selections.Clear();
        TeamStaff.Clear();
    }

    public void ClearEventItems()
    {
        SubListView.VirtualListSize = 0;
        if (!SubListView.VirtualMode)
            SubListView.Items.Clear();
        SubAvailability.Clear();
    }

    /// <summary>
    /// Rebuilds the staff and team views from the registers. staffCount is the sum of GetCount over
    /// every register, dummies included, because a dummy is counted before it is skipped. A
    /// register that is an INotifyChanged goes to Selections, one that is a GroupItem goes to
    /// TeamStaff, and any other is only counted.
    /// </summary>
    public void PopulateItems(List<ComponentBase> registers, out uint staffCount)
    {
        ClearPersonAndGroupItems();

        uint totalPriority = 0;

        Dictionary<Booking2, string> selectionDifferences = new Dictionary<Booking2, string>();
        Dictionary<WorkspaceSession, string> staffMathsDifferences = new Dictionary<WorkspaceSession, string>();

        foreach (ComponentBase select in registers)
        {
            uint priority = select.GetCount();
            totalPriority += priority;

            if (select.IsDummy())
            {
                continue;
            }

            INotifyChanged r = select as INotifyChanged;
            GroupItem team = null;

            if (r != null)
            {
                Booking2 booking = r.GetSelection().GetItem();
                Selections.Add(r);

                if (!selectionDifferences.ContainsKey(booking))
                {
                    selectionDifferences.Add(booking, String.Empty);
                }
                // Descriptions are collected per booking, each followed by a newline; two entries
                // "A" and "B" for one booking give "A", newline, "B", newline.
                selectionDifferences[booking] = selectionDifferences[booking] + select.GetDescription() + Environment.NewLine;
            }
            else if ((team = select as GroupItem) != null)
            {
                WorkspaceSession account = team.GetAccount().GetSession();

                if (!staffMathsDifferences.ContainsKey(account))
                {
                    staffMathsDifferences.Add(account, String.Empty);
                }
                // The same collection per session, for team items.
                staffMathsDifferences[account] = staffMathsDifferences[account] + select.GetDescription() + Environment.NewLine;
                TeamStaff.Add(team);
            }
        }

        staffCount = totalPriority;
        // Records how far the resizing got: it stays false if the team assignment threw and is
        // true if the staff assignment threw. Its value goes into the wrapped exception's message.
        bool exceptionOccurred = false;

        try
        {
            TeamListView.VirtualListSize = TeamStaff.Count;

            exceptionOccurred = true;

            StaffListView.VirtualListSize = Selections.Count;
        }
        catch (NullReferenceException x)
        {
            ErrorLog.LogException(x);
            string exceptionString = String.Format(ResourceStrings.GetString(2000320168), TeamStaff.Count, TeamListView.VirtualListSize, Selections.Count, StaffListView.VirtualListSize, exceptionOccurred);
            AggregateFailureException exception = new AggregateFailureException(exceptionString);
            exception.GetInnerExceptions().Add(x);
            throw exception;
        }

        // Runs only after both views are sized, and hands the per-booking and per-session
        // description texts to the main form's selection.
        MainForm.GetInstance().GetSelection().DisplayQualificationMathsDifferences(selectionDifferences, staffMathsDifferences);
    }

    /// <summary>
    /// The caller's list becomes the backing list itself, so a header sort later reorders that same
    /// list.
    /// </summary>
    public void SetEvents(List<ScheduleOptions> availabilities)
    {
        ClearEventItems();
        SubAvailability = availabilities;
        SubListView.VirtualListSize = SubAvailability.Count;
    }

    private void SelectorSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
    {
        // Passing true also repaints the child controls after the split moves.
        SelectorSplitContainer.Panel1.Invalidate(true);
    }

    /// <summary>
    /// Toggles the sort. From None or Ascending it goes to Descending with Direction -1, so the
    /// first click sorts descending. The column index picks the comparison. Only the backing list
    /// is reordered, and the virtual rows are rebuilt from it.
    /// </summary>
    private void StaffHeader_Click(object sender, ColumnClickEventArgs e)
    {
        bool ascending;
        EntryRowSorter sorter = new EntryRowSorter();
        ascending = false;

        if (StaffListView.Sorting == SortOrder.Ascending || StaffListView.Sorting == SortOrder.None)
        {
            StaffListView.Sorting = SortOrder.Descending;
            ascending = false;
        }
        else
        {
            StaffListView.Sorting = SortOrder.Ascending;
            ascending = true;
        }

        StaffListView.BeginUpdate();
        sorter.Direction = ascending ? 1 : -1;

        if (e.Column == 0)
        {
            Selections.Sort(sorter.CompareByDate);
        }
        else if (e.Column == 1)
        {
            Selections.Sort(sorter.CompareByDescription);
        }
        else if (e.Column == 2)
        {
            Selections.Sort(sorter.CompareById);
        }

        StaffListView.EndUpdate();
    }

    /// <summary>
    /// Uses the same toggle as the staff header, but refreshes the view after each sort instead of
    /// wrapping it in BeginUpdate and EndUpdate.
    /// </summary>
    private void TeamHeader_Click(object sender, ColumnClickEventArgs e)
    {
        bool ascending;
        GroupRowSorter sorter = new GroupRowSorter();
        ascending = false;

        if (TeamListView.Sorting == SortOrder.Ascending || TeamListView.Sorting == SortOrder.None)
        {
            TeamListView.Sorting = SortOrder.Descending;
            ascending = false;
        }
        else
        {
            TeamListView.Sorting = SortOrder.Ascending;
            ascending = true;
        }

        sorter.Direction = ascending ? 1 : -1;

        if (e.Column == 0)
        {
            TeamStaff.Sort(sorter.CompareByName);
            TeamListView.Refresh();
            return;
        }

        if (e.Column == 1)
        {
            TeamStaff.Sort(sorter.CompareByDescription);
            TeamListView.Refresh();
            return;
        }

        if (e.Column == 2)
        {
            TeamStaff.Sort(sorter.CompareById);
            TeamListView.Refresh();
        }
    }

    /// <summary>
    /// Shared by the tab control and TeamListView; it acts only when a team row is selected, and
    /// opens that row's session details.
    /// </summary>
    private void SelectorTabControl_DoubleClick(object sender, EventArgs e)
    {
        if (TeamListView.SelectedIndices.Count > 0)
        {
            WorkspaceSession account = TeamStaff[TeamListView.SelectedIndices[0]].GetAccount().GetSession();
            WorkflowActions.ExecuteEmployeeOperation(account, OpenTarget.Details);
        }
    }

    /// <summary>
    /// Opens the selected availability row's anchor booking for editing.
    /// </summary>
    private void SubListView_DoubleClick(object sender, EventArgs e)
    {
        if (SubListView.SelectedIndices.Count > 0)
        {
            Booking2 staff = SubAvailability[SubListView.SelectedIndices[0]].GetAnchor();
            WorkflowActions.ExecuteShiftOperation(staff, OpenMode.Edit);
        }
    }

    /// <summary>
    /// Only columns 0 and 1 have a comparison; a click on any other column still flips Sorting but
    /// leaves the order as it was.
    /// </summary>
    private void SubHeader_Click(object sender, ColumnClickEventArgs e)
    {
        bool ascending;
        MemberRowSorter sorter = new MemberRowSorter();
        ascending = false;

        if (SubListView.Sorting == SortOrder.Ascending || SubListView.Sorting == SortOrder.None)
        {
            SubListView.Sorting = SortOrder.Descending;
            ascending = false;
        }
        else
        {
            SubListView.Sorting = SortOrder.Ascending;
            ascending = true;
        }

        SubListView.BeginUpdate();
        sorter.Direction = ascending ? 1 : -1;

        if (e.Column == 0)
        {
            SubAvailability.Sort(sorter.CompareByDate);
        }
        else if (e.Column == 1)
        {
            SubAvailability.Sort(sorter.CompareByValue);
        }

        SubListView.EndUpdate();
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        base.OnPaintBackground(e);

        // A LinearGradientBrush cannot be built on an empty rectangle, so painting is skipped when
        // the width or the info panel's header height is zero.
        if (this.Width > 0 && GetInfoPanel().GetHeaderHeight() > 0)
        {
            Graphics graphics = e.Graphics;
            // At an angle of 90 degrees the gradient runs from StartColour at the top to EndColour
            // at the bottom of the header strip.
            using (Brush brush = new LinearGradientBrush(new Rectangle(0, 0, this.Width, GetInfoPanel().GetHeaderHeight()), StartColour, EndColour, 90f))
            {
                graphics.FillRectangle(brush, new Rectangle(0, 0, this.Width, GetInfoPanel().GetHeaderHeight()));
            }
        }
    }

    #endregion // Control Methods

    #region Sorters

    /// <summary>
    /// Comparisons for TeamStaff; Direction is 1 for ascending and -1 for descending, and it
    /// multiplies each result.
    /// </summary>
    private sealed class GroupRowSorter
    {
        public int Direction;

        public int CompareByName(GroupItem a, GroupItem b)
        {
            return Direction * String.Compare(a.GetAccount().GetSession().GetOwnerName(), b.GetAccount().GetSession().GetOwnerName());
        }

        public int CompareByDescription(GroupItem a, GroupItem b)
        {
            return Direction * String.Compare(a.GetDescription(), b.GetDescription());
        }

        /// <summary>
        /// Equal ids give 0; otherwise the &lt;= test acts as &lt;. With ids 3 and 5 and Direction
        /// -1, the result is -1 × -1 = 1, so 5 sorts before 3.
        /// </summary>
        public int CompareById(GroupItem a, GroupItem b)
        {
            int result;

            if (a.GetId() == b.GetId())
            {
                result = 0;
            }
            else if (a.GetId() <= b.GetId())
            {
                result = -1;
            }
            else
            {
                result = 1;
            }

            return Direction * result;
        }
    }

    /// <summary>
    /// Comparisons for SubAvailability, weighted by Direction like the other sorters.
    /// </summary>
    private sealed class MemberRowSorter
    {
        public int Direction;

        public int CompareByDate(ScheduleOptions a, ScheduleOptions b)
        {
            return Direction * DayRecord.CompareByDate(a.GetAnchor().GetSchedule(), b.GetAnchor().GetSchedule());
        }

        public int CompareByValue(ScheduleOptions a, ScheduleOptions b)
        {
            int result;

            if (a.GetRatio() == b.GetRatio())
            {
                result = 0;
            }
            else if (!(a.GetRatio() > b.GetRatio()))
            {
                result = -1;
            }
            else
            {
                result = 1;
            }

            return Direction * result;
        }
    }

    /// <summary>
    /// Comparisons for Selections; dates are compared through each selection's booking schedule.
    /// </summary>
    private sealed class EntryRowSorter
    {
        public int Direction;

        public int CompareByDate(INotifyChanged a, INotifyChanged b)
        {
            return Direction * DayRecord.CompareByDate(a.GetSelection().GetItem().GetSchedule(), b.GetSelection().GetItem().GetSchedule());
        }

        public int CompareByDescription(INotifyChanged a, INotifyChanged b)
        {
            return Direction * String.Compare(a.GetDescription(), b.GetDescription());
        }

        public int CompareById(INotifyChanged a, INotifyChanged b)
        {
            int result;

            if (a.GetId() == b.GetId())
            {
                result = 0;
            }
            else if (a.GetId() <= b.GetId())
            {
                result = -1;
            }
            else
            {
                result = 1;
            }

            return Direction * result;
        }
    }

    #endregion // Sorters
}
