using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SOLMERENRoster.Properties;

/// <summary>
/// This user control contains the board panel, the top labels, the time labels, and all logic to display and initialize the components.
/// </summary>
internal sealed class TimelineView : TextFormatPanel
{
    /// <summary>
    /// Horizontal offset of the top labels, in pixels.
    /// </summary>
    private const int TopLabelOffset = 55;

    /// <summary>
    /// Extra space added to each column, in pixels.
    /// </summary>
    private const int ColumnGap = 4;

    // Scroll messages and commands.
    private const uint WmHScroll = 0x0114;
    /// <summary>
    /// These are the Win32 WM_HSCROLL and WM_VSCROLL messages. On the horizontal bar, line up and
    /// line down act as line left and line right.
    /// </summary>
    private const uint WmVScroll = 0x0115;
    private const int SbLineUp = 0;
    private const int SbLineDown = 1;

    /// <summary>
    /// Stores the roster group that is displayed in the current control.
    /// </summary>
    private RosterGroup rosterGroup;

    /// <summary>
    /// Stores the current start hour of the board.
    /// </summary>
    private int startHour;

    /// <summary>
    /// Stores the current end hour of the board.
    /// </summary>
    private int endHour;

    /// <summary>
    /// True if the board uses the compact column width; otherwise, false.
    /// </summary>
    private bool compactMode;

    //
    // UI components
    //
    private System.ComponentModel.IContainer components;
    private TimelinePanel boardPanel;
    private System.Windows.Forms.Panel timePanel;
    private System.Windows.Forms.Panel topLabelPanel;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.LinkLabel emptyBoardLink;
    private System.Windows.Forms.ContextMenuStrip contextMenu;
    private System.Windows.Forms.ToolStripMenuItem deleteDayMenuItem;
    private System.Windows.Forms.ToolStripMenuItem categoryReportFilteredMenuItem;
    private System.Windows.Forms.ToolStripMenuItem categoryReportMenuItem;
    private System.Windows.Forms.ToolStripMenuItem runTimeTaskMenuItem;
    private System.Windows.Forms.ToolStripMenuItem runDefaultMenuItem;
    private System.Windows.Forms.ToolStripSeparator separatorStart;
    private System.Windows.Forms.ToolStripSeparator separatorMiddle;
    private System.Windows.Forms.ToolStripSeparator separatorEnd;
    private System.Windows.Forms.ToolStripMenuItem coverageMenuItem;

    //
    // Logic components
    //
    /// <summary>
    /// True if the board is busy; otherwise, false.
    /// </summary>
    private bool isBusy;

    /// <summary>
    /// True if the board is updating; otherwise, false.
    /// </summary>
    private bool isUpdating;

    /// <summary>
    /// True if the board has pending changes; otherwise, false.
    /// </summary>
    private bool hasPending;

    /// <summary>
    /// True if the board is being rebuilt; otherwise, false.
    /// </summary>
    private bool isSyncing;

    /// <summary>
    /// Initializes a new instance of the TimelineView class.
    /// </summary>
    /// <param name="group">The roster group of the displayed board.</param>
    public TimelineView(RosterGroup group)
    {
        InitializeComponent();

        Dock = DockStyle.Fill;
        // The panels' places were kept under hidden resource names: the day labels along the
        // top, the hours down the left and the board filling the rest.
        topLabelPanel.Height = 27;
        timePanel.Width = TopLabelOffset;
        topLabelPanel.Dock = DockStyle.Top;
        timePanel.Dock = DockStyle.Left;
        boardPanel.Dock = DockStyle.Fill;
        rosterGroup = group;

        toolTip.Popup += new PopupEventHandler(OnToolTipPopup);
        // The board stays busy until the first Rebuild completes, and ReleaseContent sets it busy
        // again.
        SetIsBusy(true);

        // Regular column width.
        compactMode = false;

        // Each DragOver on the board can scroll it by one line.
        boardPanel.DragOver += new System.Windows.Forms.DragEventHandler((sender, e) => ScrollOnDrag(e));

        // Detach the empty board link until needed.
        topLabelPanel.Controls.Remove(emptyBoardLink);

        // Initialize the hour range.
        startHour = ConfiguredStartHour();
        endHour = ConfiguredEndHour();
        SetIsSyncing(false);
    }

    #region Get and Set Methods

    /// <summary>
    /// Gets the board panel.
    /// </summary>
    public Panel GetCanvas()
    {
        return boardPanel;
    }

    /// <summary>
    /// Gets the roster group.
    /// </summary>
    public RosterGroup GetSession()
    {
        return this.rosterGroup;
    }

    /// <summary>
    /// Returns true if the board is busy; otherwise, false.
    /// </summary>
    public bool GetIsBusy()
    {
        return this.isBusy;
    }

    /// <summary>
    /// Sets whether the board is busy.
    /// </summary>
    /// <param name="value">True if the board is busy; otherwise, false.</param>
    public void SetIsBusy(bool value)
    {
        this.isBusy = value;
    }

    /// <summary>
    /// Returns true if the board is updating; otherwise false.
    /// </summary>
    public bool GetIsUpdating()
    {
        return this.isUpdating;
    }

    /// <summary>
    /// Sets whether the board is updating.
    /// </summary>
    public void SetIsUpdating(bool value)
    {
        this.isUpdating = value;
    }

    /// <summary>
    /// Returns true if the board has pending changes.
    /// </summary>
    public bool GetHasPending()
    {
        return hasPending;
    }

    /// <summary>
    /// Sets whether the board has pending changes.
    /// </summary>
    public void SetHasPending(bool value)
    {
        hasPending = value;
    }

    /// <summary>
    /// Returns true if the board uses the compact column width; otherwise, false.
    /// </summary>
    public bool GetCompactMode()
    {
        return compactMode;
    }

    /// <summary>
    /// Sets whether the board uses the compact column width, and resizes the columns.
    /// </summary>
    public void SetCompactMode(bool value)
    {
        compactMode = value;
        ApplyColumnWidth();
    }

    /// <summary>
    /// Returns true if the board is being rebuilt.
    /// </summary>
    public bool GetIsSyncing()
    {
        return isSyncing;
    }

    /// <summary>
    /// Sets whether the board is being rebuilt.
    /// </summary>
    private void SetIsSyncing(bool value)
    {
        isSyncing = value;
    }
    #endregion

    #region Additional Methods

    /// <summary>
    /// Returns the width of each column in pixels.
    /// </summary>
    private int ColumnWidth()
    {
        // Compact mode takes the width from GetHeaderHeight instead of GetRowHeight, and SetCompactMode re-applies it
        // to existing rows.
        if (compactMode == false)
            return rosterGroup.GetHost().GetSettings().GetRowHeight();
        else
            return rosterGroup.GetHost().GetSettings().GetHeaderHeight();
    }

    /// <summary>
    /// Returns the height of each hour in pixels.
    /// </summary>
    private int HourHeight()
    {
        return rosterGroup.GetHost().GetSettings().GetPixelsPerHour();
    }

    /// <summary>
    /// Returns the configured earliest start time hour of the board.
    /// </summary>
    private int ConfiguredStartHour()
    {
        return rosterGroup.GetHost().GetSettings().GetReportHours().GetStartHour();
    }

    /// <summary>
    /// Returns the configured end time hour of the board.
    /// </summary>
    private int ConfiguredEndHour()
    {
        int hour;
        TimeWindow window = rosterGroup.GetHost().GetSettings().GetReportHours();
        hour = window.GetEndHour();
        // Any minutes past the end hour round the end up to the next full hour, so 17:30 gives 18.
        if (rosterGroup.GetHost().GetSettings().GetReportHours().GetEndMinute() > 0)
            ++hour;

        return hour;
    }

    /// <summary>
    /// Rebuilds the whole board display.
    /// </summary>
    /// <param name="showStatus">True to show the busy status while rebuilding.</param>
    public void Rebuild(bool showStatus)
    {
        // Without a roster group nothing is built and the flags stay unchanged.
        if (rosterGroup == null)
        {
            return;
        }

        SetIsSyncing(true);
        try
        {
            // ClearBusyStatus sits in the finally block, so redraw and the cursor are restored
            // even if the rebuild throws.
            if (showStatus)
                ShowBusyStatus();

            // Temporarily reset the scroller bar to default.
            Point scroll = boardPanel.AutoScrollPosition;
            // Children are laid out with the scroll position at the origin so their Location
            // values are absolute, since WinForms offsets child locations by the current scroll.
            // The getter returns negative offsets and the setter takes positive ones, so the saved
            // point is negated when it is restored.
            boardPanel.AutoScrollPosition = new Point(0, 0);

            // Get current configurations.
            TimeWindow window = ScheduleHelpers.SummarizeDay(rosterGroup);
            // The board covers the day's own hours widened to include the configured window, with
            // a partial end hour rounded up. Example: a configured 8:00 to 17:30 gives end 18, and
            // a day running 6:00 to 16:00 then shows 6 to 18.
            int start = window.GetStartHour();
            int end = window.GetEndHour();
            if (window.GetEndMinute() > 0) ++end;

            // Store current start and end time hour.
            startHour = start > ConfiguredStartHour() ? ConfiguredStartHour() : start;
            endHour = end < ConfiguredEndHour() ? ConfiguredEndHour() : end;

            // Remove all contents of the panel.
            int column = 0;
            boardPanel.SuspendLayout();
            topLabelPanel.SuspendLayout();
            // The link is detached before the panels are cleared, which keeps it out of the
            // clearing so UpdateEmptyBoardLink can add it back.
            emptyBoardLink.Parent = null;
            ComboHelper.ClearControlsAndDispose(boardPanel.Controls);
            ComboHelper.ClearControlsAndDispose(topLabelPanel.Controls);
            ComboHelper.ClearControlsAndDispose(timePanel.Controls);

            // Add a spacer so that the top labels do not get too close to the left.
            Label spacer = new Label();
            spacer.Size = new Size(TopLabelOffset, topLabelPanel.Height);
            topLabelPanel.Controls.Add(spacer);

            // Populate the panel with the new configuration.
            foreach (DayRecord day in rosterGroup.GetShifts())
            {
                // The row that contains the items.
                DropTarget row = new DropTarget(day, column, 0);
                row.BackColor = (column % 2 == 0) ? rosterGroup.GetHost().GetSettings().GetPrimaryColor() : rosterGroup.GetHost().GetSettings().GetSecondaryColor();
                row.ContextMenuStrip = contextMenu;

                // Set size and location.
                row.Size = new Size(ColumnWidth() + ColumnGap, (endHour + 1 - startHour) * HourHeight());
                row.Location = new Point(column * (ColumnWidth() + ColumnGap), 0);

                // Add and fill the items of the row.
                FillRow(row, startHour);

                boardPanel.Controls.Add(row);
                row.SendToBack();

                ++column;

                // Create the top label of the row.
                ItemLabel label = new ItemLabel(TopLabelOffset + column * (ColumnWidth() + ColumnGap), 0, day);
                // The location given in the constructor is replaced by RepositionControls at the
                // end of Rebuild.
                label.Size = new Size(ColumnWidth(), 25);
                label.ContextMenuStrip = contextMenu;

                topLabelPanel.Controls.Add(label);
            }

            // Add the empty board link and the time labels.
            UpdateEmptyBoardLink();
            BuildTimeLabels(startHour, endHour);

            // Restore scroll position.
            boardPanel.AutoScrollPosition = new Point(-scroll.X, -scroll.Y);
            boardPanel.ResumeLayout();
            topLabelPanel.ResumeLayout();

            // Reset the panel status.
            SetIsBusy(false);
            RepositionControls();
        }
        finally
        {
            if (showStatus)
                ClearBusyStatus();
        }
    }

    /// <summary>
    /// Positions the top labels and time labels according to the current scroll position.
    /// </summary>
    public void RepositionControls()
    {
        int index = 0;

        // Repositioning top labels.
        topLabelPanel.SuspendLayout();
        timePanel.SuspendLayout();
        foreach (Control control in topLabelPanel.Controls)
        {
            if (control is ItemLabel)
            {
                // AutoScrollPosition.X is zero or negative, so the labels in their separate panel
                // move left with the board when it scrolls horizontally. Example: index 2, width
                // 120 and a scroll of 50 give 55 + 248 − 50 = 253. The spacer is not an ItemLabel,
                // so it neither moves nor counts toward the index.
                control.Location = new Point(TopLabelOffset + index * (ColumnWidth() + ColumnGap) + boardPanel.AutoScrollPosition.X, 2);
                ++index;
            }
        }

        // Recalculate current hours per label.
        int hoursPerLabel = GetSession().GetHost().GetSettings().GetGapSize();

        // Repositioning time labels.
        index = 0;
        // Every control in timePanel must be an EmployeeLabel or this cast throws. BuildTimeLabels
        // only adds EmployeeLabel controls after clearing the panel.
        foreach (EmployeeLabel label in timePanel.Controls)
        {
            // The 10-pixel offset matches the top margin of item panels in FillRow, so each label
            // lines up with its hour. Example: HourHeight 40, two hours per label and index 3 give
            // 10 + 240 = 250.
            label.Location = new Point(0, 10 + index * HourHeight() * hoursPerLabel + boardPanel.AutoScrollPosition.Y);
            ++index;
        }

        // Resume layout and adjust the scroll position.
        topLabelPanel.ResumeLayout();
        timePanel.ResumeLayout();
        // The getter returns negative offsets, and Math.Abs turns them into the positive values
        // the setter expects. This re-applies the current position of the view itself.
        this.AutoScrollPosition = new Point(Math.Abs(this.AutoScrollPosition.X), Math.Abs(this.AutoScrollPosition.Y));
    }

    /// <summary>
    /// Relays out the item panel that shows the given item.
    /// </summary>
    /// <param name="item">The item to relay out.</param>
    public void DetachItem(Booking2 item)
    {
        foreach (Control control in boardPanel.Controls)
        {
            DropTarget row = control as DropTarget;
            // break only leaves the inner loop, so other rows with the same day are still
            // searched.
            if (row != null && row.GetSource() == item.GetSchedule())
            {
                foreach (Control child in row.Controls)
                {
                    ItemListPanel panel = child as ItemListPanel;
                    if (panel != null && panel.GetWorkspace() == item)
                    {
                        panel.RebuildLayout();
                        break;
                    }
                }
            }
        }

        // Once done, reposition the top labels and the time labels.
        RepositionControls();
    }

    /// <summary>
    /// Relays out all item panels that show one of the given items.
    /// </summary>
    /// <param name="items">The items to relay out.</param>
    public void DetachItems(List<Booking2> items)
    {
        foreach (Control control in boardPanel.Controls)
        {
            if (control is DropTarget)
            {
                foreach (Control child in control.Controls)
                {
                    ItemListPanel panel = child as ItemListPanel;
                    if (panel != null && items.Contains(panel.GetWorkspace()))
                    {
                        panel.RebuildLayout();
                    }
                }
            }
        }

        RepositionControls();
    }

    /// <summary>
    /// Relays out all item panels of the board.
    /// </summary>
    public void ClearItems()
    {
        // Reset the scroller pane.
        Point scroll = boardPanel.AutoScrollPosition;
        boardPanel.AutoScrollPosition = new Point(0, 0);
        boardPanel.SuspendLayout();

        foreach (Control control in boardPanel.Controls)
        {
            if (control is DropTarget)
            {
                foreach (Control child in control.Controls)
                {
                    ItemListPanel panel = child as ItemListPanel;
                    if (panel != null)
                    {
                        panel.RebuildLayout();
                    }
                }
            }
        }
        boardPanel.ResumeLayout();

        // Restore scroll position.
        boardPanel.AutoScrollPosition = new Point(-scroll.X, -scroll.Y);

        // Once done, reposition the labels and reset the updating state.
        RepositionControls();
        // Updating is cleared only after every panel has been laid out again.
        SetIsUpdating(false);
    }

    /// <summary>
    /// Resets the background color of all rows.
    /// </summary>
    public void RefreshRowColors()
    {
        foreach (Control control in boardPanel.Controls)
        {
            DropTarget row = control as DropTarget;
            if (row == null)
            {
                continue;
            }

            // Even and odd start rows alternate between GetPrimaryColor and GetSecondaryColor.
            row.BackColor = (row.GetStartRow() % 2 == 0) ? rosterGroup.GetHost().GetSettings().GetPrimaryColor() : rosterGroup.GetHost().GetSettings().GetSecondaryColor();
        }
        RepositionControls();
    }

    /// <summary>
    /// Refills the rows of the given days.
    /// </summary>
    public void RefreshRows(List<DayRecord> days)
    {
        boardPanel.SuspendLayout();
        foreach (DayRecord day in days)
        {
            RefreshRow(day);
        }
        boardPanel.ResumeLayout();
    }

    /// <summary>
    /// Refills the row of the given day.
    /// </summary>
    public void RefreshRow(DayRecord day)
    {
        // Update the hour range.
        UpdateHourRange();

        // Save current scroll position.
        DropTarget row;
        // UpdateHourRange has run first, so FillRow places panels against the new startHour.
        Point scroll = boardPanel.AutoScrollPosition;
        boardPanel.AutoScrollPosition = new Point(0, 0);

        foreach (Control control in boardPanel.Controls)
        {
            row = control as DropTarget;
            if (row != null && row.GetSource() == day)
            {
                FillRow(row, startHour);
                break;
            }
        }

        boardPanel.AutoScrollPosition = new Point(-scroll.X, -scroll.Y);

        InputFilters.Initialize();
    }

    /// <summary>
    /// Replaces the tooltips of all item panels and cells.
    /// </summary>
    public void DisplayQualificationMathsDifferences(Dictionary<Booking2, string> itemTips, Dictionary<WorkspaceSession, string> cellTips)
    {
        // Remove all original tooltips.
        toolTip.RemoveAll();

        // Every item panel and cell gets a tooltip: the dictionary text when present, otherwise
        // the fallback text. OnToolTipPopup tells the two apart by that text.
        foreach (Control control in boardPanel.Controls)
        {
            DropTarget row = control as DropTarget;
            if (row == null)
            {
                continue;
            }

            foreach (Control child in row.Controls)
            {
                ItemListPanel panel = child as ItemListPanel;
                if (panel == null)
                {
                    continue;
                }

                foreach (Control inner in panel.Controls)
                {
                    DraggableCell cell = inner as DraggableCell;
                    if (cell == null)
                    {
                        continue;
                    }

                    if (cellTips.ContainsKey(cell.GetRoster()))
                    {
                        toolTip.SetToolTip(cell, cellTips[cell.GetRoster()]);
                    }
                    else
                    {
                        toolTip.SetToolTip(cell, MessageTexts.MessageTextNine);
                    }
                }

                if (itemTips.ContainsKey(panel.GetWorkspace()))
                {
                    toolTip.SetToolTip(panel, itemTips[panel.GetWorkspace()]);
                }
                else
                {
                    toolTip.SetToolTip(panel, MessageTexts.MessageTextNine);
                }
            }
        }
    }

    /// <summary>
    /// Selects all item panels in the board.
    /// </summary>
    /// <returns>The list of all item panels in the board.</returns>
    public List<ItemListPanel> GetPanels()
    {
        List<ItemListPanel> panels = new List<ItemListPanel>();

        foreach (Control control in boardPanel.Controls)
        {
            if (!(control is DropTarget))
            {
                continue;
            }

            foreach (Control child in control.Controls)
            {
                if (child is ItemListPanel)
                {
                    panels.Add(child as ItemListPanel);
                }
            }
        }

        return panels;
    }

    /// <summary>
    /// Collapses every expanded item panel (a click on one panel expands only that one).
    /// </summary>
    public void ClearSelection()
    {
        GetPanels().ForEach(panel => panel.TryCollapse(true));
    }

    /// <summary>
    /// Rebuilds the board after its time scale changed.
    /// </summary>
    public void Recalculate(bool showStatus)
    {
        Rebuild(showStatus);
    }

    /// <summary>
    /// Lays out the labels and the item panels again after the time, date or currency settings
    /// changed.
    /// </summary>
    public void ApplyFilter()
    {
        ResetLayout();
        ClearItems();
    }

    /// <summary>
    /// Rebuilds the labels after the settings were reset to their defaults.
    /// </summary>
    public void RefreshContent()
    {
        ResetLayout();
    }

    /// <summary>
    /// Rebuilds the time labels and refreshes the top labels.
    /// </summary>
    public void ResetLayout()
    {
        BuildTimeLabels(startHour, endHour);
        RepositionControls();

        foreach (Control control in topLabelPanel.Controls)
        {
            if (control is ItemLabel)
            {
                (control as ItemLabel).UpdateText();
            }
        }

        SetHasPending(false);
    }
    #endregion

    #region Customized Functions

    /// <summary>
    /// Shows the wait cursor and the busy status text.
    /// </summary>
    public void ShowBusyStatus()
    {
        // Stop redrawing the board.
        ControlRedraw.SuspendRedraw(this);

        // Redraw stays suspended until ClearBusyStatus, and callers pair the two in a finally
        // block.
        MainForm.GetInstance().Cursor = Cursors.WaitCursor;
        MainForm.GetInstance().GetStatusLabel().Text = FormatLabel(ResourceStrings.grv(2000308437), new string[0]);

        // Immediate display changes.
        InputFilters.Initialize();
    }

    /// <summary>
    /// Restores the cursor and clears the status text.
    /// </summary>
    public void ClearBusyStatus()
    {
        // Restore redrawing.
        ControlRedraw.ResumeRedraw(this);

        // Restore status bar.
        MainForm.GetInstance().GetStatusLabel().Text = string.Empty;
        MainForm.GetInstance().Cursor = Cursors.Default;
    }

    /// <summary>
    /// Removes all content of the board.
    /// </summary>
    public void ReleaseContent()
    {
        SetIsBusy(true);
        SetIsSyncing(false);

        // Clear all panels.
        emptyBoardLink.Parent = null;
        ComboHelper.ClearControlsAndDispose(boardPanel.Controls);
        ComboHelper.ClearControlsAndDispose(topLabelPanel.Controls);
        ComboHelper.ClearControlsAndDispose(timePanel.Controls);

        this.Tag = ResourceStrings.grv(2000308423);
    }

    /// <summary>
    /// Shows only the item panels whose style is in the given list.
    /// </summary>
    /// <param name="styles">The styles to show, or null to show all.</param>
    public void FilterVisibleItems(TimeBlock[] styles)
    {
        List<ItemListPanel> panels;
        foreach (DropTarget row in boardPanel.Controls.OfType<DropTarget>())
        {
            panels = row.Controls.OfType<ItemListPanel>().ToList();
            foreach (ItemListPanel panel in panels)
            {
                // A null filter shows every panel.
                panel.Visible = styles == null || styles.Contains(panel.GetWorkspace().GetStyle());
            }
        }
    }

    /// <summary>
    /// Repositions the labels when the board is scrolled.
    /// </summary>
    private void OnPanelScroll(object sender, ScrollEventArgs e)
    {
        RepositionControls();
    }

    /// <summary>
    /// Repositions the labels when the board is painted.
    /// </summary>
    private void OnPanelPaint(object sender, PaintEventArgs e)
    {
        // This also runs on every paint, so the labels follow scroll changes that do not raise
        // Scroll, such as setting AutoScrollPosition in code.
        RepositionControls();
    }

    /// <summary>
    /// Resizes all columns and item panels according to the current column width.
    /// </summary>
    private void ApplyColumnWidth()
    {
        try
        {
            ShowBusyStatus();

            // Reset the scroll pane.
            Point scroll = boardPanel.AutoScrollPosition;
            boardPanel.AutoScrollPosition = new Point(0, 0);
            boardPanel.SuspendLayout();

            int column = 0;

            // Resize the top labels.
            topLabelPanel.SuspendLayout();
            foreach (Control control in topLabelPanel.Controls)
            {
                if (!(control is ItemLabel))
                {
                    continue;
                }

                // Only ItemLabel widths change, so the spacer keeps TopLabelOffset.
                control.Size = new Size(ColumnWidth(), control.Size.Height);
            }
            topLabelPanel.ResumeLayout();

            // Resize the rows and their item panels.
            foreach (Control control in boardPanel.Controls)
            {
                DropTarget row = control as DropTarget;
                if (row != null)
                {
                    row.SuspendLayout();
                    // Columns are numbered by enumeration order, so rows must stay in the order
                    // Rebuild added them.
                    row.Location = new Point(column * (ColumnWidth() + ColumnGap), row.Location.Y);
                    row.Size = new Size(ColumnWidth() + ColumnGap, row.Size.Height);

                    foreach (Control child in row.Controls)
                    {
                        ItemListPanel panel = child as ItemListPanel;
                        if (panel != null)
                        {
                            // Recomputes the layout FillRow made, using the stored group index and
                            // group count. GetEndRow is only divided by when the row has panels,
                            // and in that case FillRow has set it to at least 1.
                            int left = panel.GetPendingCount() * (ColumnWidth() / row.GetEndRow());
                            panel.Location = new Point(left, panel.Location.Y);
                            panel.Size = new Size((ColumnWidth() / row.GetEndRow()) - 1, panel.Size.Height);
                        }
                    }

                    row.ResumeLayout();
                }
                column++;
            }

            // Reset scroll bar position.
            boardPanel.ResumeLayout();
            boardPanel.AutoScrollPosition = new Point(-scroll.X, -scroll.Y);

            // Reset display.
            RepositionControls();
        }
        finally
        {
            ClearBusyStatus();
        }
    }

    /// <summary>
    /// Fills the row with item panels.
    /// </summary>
    private void FillRow(DropTarget row, int firstHour)
    {
        row.SuspendLayout();
        // The row is emptied first, so refilling never leaves panels from the previous layout
        // behind.
        row.Controls.Remove(emptyBoardLink);
        ComboHelper.ClearControlsAndDispose(row.Controls);
        DayRecord day = row.GetSource();
        List<List<Booking2>> groups = AssignmentPartitioner.GroupNonOverlapping(day);
        int column = 0;
        int count = groups.Count;

        // The group count is stored on the row because ApplyColumnWidth divides by GetEndRow to
        // recompute panel widths. It must match the groups laid out here.
        row.SetEndRow(count);

        foreach (List<Booking2> group in groups)
        {
            foreach (Booking2 item in group)
            {
                // Initialize the item panel.
                ItemListPanel panel = new ItemListPanel(item);
                // Uses the same visibility rule as FilterVisibleItems: a null filter shows every
                // panel, otherwise only panels whose style is in the list are shown.
                panel.Visible = MainForm.GetInstance().GetRosterView().GetItems() == null || MainForm.GetInstance().GetRosterView().GetItems().Contains(item.GetStyle());
                panel.SuspendLayout();
                // Each non-overlapping group gets an equal integer share of the column width, less
                // one pixel of spacing. Example: width 120 and 3 groups give shares of 40, so
                // panels are 39 wide at left 0, 40 and 80. count is never 0 here, because this
                // body only runs when groups exist.
                panel.Width = (ColumnWidth() / count) - 1;
                // The group index is stored on the panel so ApplyColumnWidth can recompute its
                // left edge without regrouping.
                panel.SetPendingCount(column);

                // Calculate the position of the item.
                int top = 10;
                int left = column * (ColumnWidth() / count);

                // Only the first two cases move the panel down from the top margin. In the last
                // case top stays 10, so the panel begins at firstHour and its height comes from
                // HoursPastEndHour.
                if (item.GetPeriod().IsStartDaySet() == false)
                {
                    // Height is the duration in pixels less 1, which leaves a one-pixel gap
                    // between stacked panels. Example: 2.5 hours at 40 pixels gives 99. The cast
                    // drops any fractional pixel.
                    panel.Height = (int)(item.GetHours() * HourHeight()) - 1;
                    // Top is the 10-pixel margin plus the start time's distance from firstHour.
                    // The minute is divided as a double, so 9:30 counts as 9.5 rather than 9.
                    // Example: firstHour 7, start 9:30 and HourHeight 40 give 10 + 2.5 × 40 = 110.
                    top += (int)((item.GetPeriod().GetStartHour() + ((double)item.GetPeriod().GetStartMinute() / (double)60) - firstHour) * HourHeight());
                }
                else if (item.GetSchedule() == day)
                {
                    panel.Height = (int)(item.GetPeriod().HoursUntilEndOfDay() * HourHeight()) - 1;
                    top += (int)((item.GetPeriod().GetStartHour() + ((double)item.GetPeriod().GetStartMinute() / (double)60) - firstHour) * HourHeight());
                }
                else
                {
                    panel.Height = (int)(item.GetPeriod().HoursPastEndHour() * HourHeight()) - 1;
                }

                // Add the item panel to the row.
                row.Controls.Add(panel);
                panel.Location = new Point(left, top);
                panel.RebuildLayout();
                panel.ResumeLayout();
            }
            ++column;
        }

        row.ResumeLayout();
    }

    /// <summary>
    /// Updates the hour range of the board according to its current content.
    /// </summary>
    private void UpdateHourRange()
    {
        // Recalculate according to the configuration first.
        int start;
        TimeWindow window = ScheduleHelpers.SummarizeDay(rosterGroup);
        start = window.GetStartHour();
        int end = window.GetEndHour();
        if (window.GetEndMinute() > 0) ++end;
        if (start > ConfiguredStartHour()) start = ConfiguredStartHour();
        if (end < ConfiguredEndHour()) end = ConfiguredEndHour();

        // Moving the start earlier pushes every existing panel down by the hours gained, and
        // moving it later gives a negative shift. Example: a start changing from 8 to 6 at 40
        // pixels shifts panels by 80.
        int shift = (startHour - start) * HourHeight();
        // Rows and labels are only touched when the range changes; otherwise the stored hours are
        // simply set again.
        if (shift != 0 || endHour != end)
        {
            DropTarget row;
            foreach (Control control in boardPanel.Controls)
            {
                row = control as DropTarget;
                if (row == null)
                {
                    continue;
                }

                row.SuspendLayout();
                // Rebuild uses the same height formula: one hour more than end minus start, so the
                // last hour gets a full slot. Example: 6 to 18 at 40 pixels gives 13 × 40 = 520.
                row.Size = new Size(ColumnWidth() + ColumnGap, (end + 1 - start) * HourHeight());

                // Shift each item panel.
                foreach (Control child in row.Controls)
                {
                    if (child is ItemListPanel)
                        child.Location = new Point(child.Location.X, child.Location.Y + shift);
                }

                row.ResumeLayout();
            }

            // Rebuild all time labels.
            BuildTimeLabels(start, end);

            // Update stored current hours.
            startHour = start;
            endHour = end;

            RepositionControls();
            return;
        }

        startHour = start;
        endHour = end;
    }

    /// <summary>
    /// Displays the time labels beside the board.
    /// </summary>
    /// <param name="start">Start hour of the labels.</param>
    /// <param name="end">End hour of the labels.</param>
    private void BuildTimeLabels(int start, int end)
    {
        if (rosterGroup == null)
        {
            return;
        }

        // Recalculate current hours per label.
        int hoursPerLabel = GetSession().GetHost().GetSettings().GetGapSize();

        // Remove all time labels.
        ComboHelper.ClearControlsAndDispose(timePanel.Controls);

        bool use24Hour = Settings.Default.Use24HTime;

        // Create the hours list according to the current configurations.
        List<string> labels = ScheduleHelpers.HourLabels(start);

        int labelIndex = 0;
        // The loop steps by hoursPerLabel, which must be at least 1 or the loop never ends. labels
        // needs at least end − start + 1 entries, because labelIndex advances with hour. Example:
        // 6 to 18 with two hours per label gives 7 labels, each two hours tall.
        for (int hour = start; hour < end + 1; )
        {
            // This is the same vertical formula as in RepositionControls, since hour − start
            // equals index × hoursPerLabel.
            EmployeeLabel label = new EmployeeLabel(0, 10 + ((hour - start) * HourHeight()), labels[labelIndex]);
            labelIndex += hoursPerLabel;
            label.Size = new Size(label.Width, HourHeight() * hoursPerLabel);

            if (!use24Hour)
            {
                label.Font = new System.Drawing.Font(ResourceStrings.grv(2000318658), 7F);
            }
            timePanel.Controls.Add(label);
            hour += hoursPerLabel;
        }
    }

    /// <summary>
    /// Displays the link in the first row if the board has no entries, and removes it otherwise.
    /// </summary>
    private void UpdateEmptyBoardLink()
    {
        DayRecord[] days = rosterGroup.GetShifts();
        // A day counts as having entries when either its active entries or its full entry list is
        // non-empty.
        bool hasEntries = days.Any(day => day.GetActiveEntries().Length > 0 || day.GetAllEntries().Count > 0);

        // The link only ever lives in the first row. The loop always stops at the first
        // DropTarget, removing the link when entries exist and adding it at (20, 20) when none do.
        foreach (Control control in boardPanel.Controls)
        {
            if (control is DropTarget)
            {
                if (control.Controls.Contains(emptyBoardLink))
                {
                    if (hasEntries == false)
                    {
                        break;
                    }

                    control.Controls.Remove(emptyBoardLink);
                    break;
                }
                else
                {
                    if (hasEntries == true)
                    {
                        break;
                    }

                    emptyBoardLink.Location = new Point(20, 20);
                    control.Controls.Add(emptyBoardLink);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Displays the custom tool tips.
    /// </summary>
    private void OnToolTipPopup(object sender, PopupEventArgs e)
    {
        // Display different title depending on the control.
        string title = string.Empty;
        if (e.AssociatedControl is ItemListPanel)
        {
            title = FormatLabel(ResourceStrings.grv(2000308474), new string[] { (e.AssociatedControl as ItemListPanel).GetWorkspace().GetTitle() });
        }
        else if (e.AssociatedControl is DraggableCell)
        {
            DraggableCell cell = e.AssociatedControl as DraggableCell;
            // A DraggableCell is expected directly inside an ItemListPanel, which is where
            // DisplayQualificationMathsDifferences finds them. Any other parent makes this cast
            // null and the call throws.
            title = FormatLabel(ResourceStrings.grv(2000308452), new string[] { cell.GetRoster().GetOwnerName(), cell.GetRoster().GetOwnerRoot().GetSlot((cell.Parent as ItemListPanel).GetWorkspace()).FormatRange() });
        }

        if (title != string.Empty)
        {
            toolTip.ToolTipTitle = title;
        }

        // Align tool tip with displaying icon.
        if (toolTip.GetToolTip(e.AssociatedControl) == MessageTexts.MessageTextNine)
        {
            // Controls carrying the fallback text from DisplayQualificationMathsDifferences show the
            // Info icon, and any specific tooltip shows Warning.
            toolTip.ToolTipIcon = ToolTipIcon.Info;
        }
        else
        {
            toolTip.ToolTipIcon = ToolTipIcon.Warning;
        }
    }

    /// <summary>
    /// Scroll the board when the dragged object reaches the end of the panel.
    /// </summary>
    /// <param name="e">The drag and drop event arguments.</param>
    private void ScrollOnDrag(DragEventArgs e)
    {
        Point position = this.PointToClient(Cursor.Position);
        // Vertical edges are checked before horizontal ones, so one DragOver scrolls at most one
        // line in one direction. Scrolling goes on while DragOver keeps firing within 10 pixels of
        // an edge.
        if (position.Y + 10 > boardPanel.Height)
        {
            NativeMethods.SendMessage(boardPanel.Handle, WmVScroll, (IntPtr)SbLineDown, (IntPtr)0);
        }
        else if (position.Y < boardPanel.Top + 10)
        {
            NativeMethods.SendMessage(boardPanel.Handle, WmVScroll, (IntPtr)SbLineUp, (IntPtr)0);
        }
        else if (position.X + 10 > boardPanel.Width)
        {
            NativeMethods.SendMessage(boardPanel.Handle, WmHScroll, (IntPtr)SbLineDown, (IntPtr)0);
        }
        else if (position.X < boardPanel.Left + 10)
        {
            NativeMethods.SendMessage(boardPanel.Handle, WmHScroll, (IntPtr)SbLineUp, (IntPtr)0);
        }
    }

    /// <summary>
    /// Runs the default action for the first shift when the link is clicked.
    /// </summary>
    private void OnEmptyBoardLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        WorkflowActions.RunDefault(this.rosterGroup.GetFirstShift());
    }

    /// <summary>
    /// Runs the action of the clicked context menu item for the day it was opened on.
    /// </summary>
    private void OnMenuItemClick(object sender, EventArgs e)
    {
        ToolStripMenuItem item = (ToolStripMenuItem)sender;

        // Get the day of the control the context menu was opened on.
        DayRecord day = null;
        // Rows and top labels share contextMenu, so SourceControl tells which day the menu was
        // opened on.
        ContextMenuStrip menu = item.Owner as ContextMenuStrip;
        if (menu != null)
        {
            Control source = menu.SourceControl;
            DropTarget row = source as DropTarget;
            if (row != null) day = row.GetSource();
            else
            {
                ItemLabel label = source as ItemLabel;
                if (label != null) day = label.GetItem();
            }
        }

        if (day == null)
        {
            throw new InvalidOperationException(ResourceStrings.grv(2000308246) + item != null ? ResourceStrings.grv(2000308263) : item.Text);
        }

        if (sender == runDefaultMenuItem)
        {
            WorkflowActions.RunDefault(day);
        }
        else if (sender == runTimeTaskMenuItem)
        {
            WorkflowActions.RunTimeTask(day);
        }
        else if (sender == categoryReportFilteredMenuItem || sender == categoryReportMenuItem)
        {
            // The second argument is true only for the filtered report item.
            CategoryReport report = new CategoryReport(day, sender == categoryReportFilteredMenuItem);
            CommandHistory.GetInstance().Execute(report);
        }
        else if (sender == deleteDayMenuItem)
        {
            WorkflowActions.DeleteDay(day);
        }
        else if (sender == coverageMenuItem)
        {
            ReportRequest request = day.GetGroup().GetHost().GetSettings().GetPageSetup();
            request.GetLayout().SetState(day);
            request.GetLayout().SetLevel(1);
            MainWindowLauncher.Open(day.GetGroup(), request, ReportKind.Coverage, ViewKind.CoverageView);
        }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out the child controls.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimelineView));
        this.timePanel = new System.Windows.Forms.Panel();
        this.topLabelPanel = new System.Windows.Forms.Panel();
        this.emptyBoardLink = new System.Windows.Forms.LinkLabel();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.boardPanel = new TimelinePanel();
        this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.deleteDayMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separatorStart = new System.Windows.Forms.ToolStripSeparator();
        this.categoryReportFilteredMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.categoryReportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separatorMiddle = new System.Windows.Forms.ToolStripSeparator();
        this.runDefaultMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separatorEnd = new System.Windows.Forms.ToolStripSeparator();
        this.runTimeTaskMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.coverageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.topLabelPanel.SuspendLayout();
        this.contextMenu.SuspendLayout();
        this.SuspendLayout();
        // 
        // timePanel
        // 
        resources.ApplyResources(this.timePanel, ResourceStrings.grv(2000308306));
        this.timePanel.BackColor = System.Drawing.Color.FloralWhite;
        this.timePanel.Name = ResourceStrings.grv(2000308306);
        this.toolTip.SetToolTip(this.timePanel, resources.GetString(ResourceStrings.grv(2000308317)));
        // 
        // topLabelPanel
        // 
        resources.ApplyResources(this.topLabelPanel, ResourceStrings.grv(2000308340));
        this.topLabelPanel.BackColor = System.Drawing.Color.FloralWhite;
        this.topLabelPanel.Controls.Add(this.emptyBoardLink);
        this.topLabelPanel.Name = ResourceStrings.grv(2000308340);
        this.toolTip.SetToolTip(this.topLabelPanel, resources.GetString(ResourceStrings.grv(2000308326)));
        // 
        // emptyBoardLink
        // 
        resources.ApplyResources(this.emptyBoardLink, ResourceStrings.grv(2000402328));
        this.emptyBoardLink.BackColor = System.Drawing.Color.Transparent;
        this.emptyBoardLink.Cursor = System.Windows.Forms.Cursors.Hand;
        this.emptyBoardLink.ForeColor = System.Drawing.Color.Blue;
        this.emptyBoardLink.Image = ImageResources.ResourceBitmap64();
        this.emptyBoardLink.Name = ResourceStrings.grv(2000402328);
        this.emptyBoardLink.TabStop = true;
        this.toolTip.SetToolTip(this.emptyBoardLink, resources.GetString(ResourceStrings.grv(2000402319)));
        this.emptyBoardLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnEmptyBoardLinkClicked);
        // 
        // toolTip
        // 
        this.toolTip.AutoPopDelay = 3000;
        this.toolTip.InitialDelay = 1000;
        this.toolTip.ReshowDelay = 1000;
        // 
        // boardPanel
        // 
        resources.ApplyResources(this.boardPanel, ResourceStrings.grv(2000402346));
        this.boardPanel.AllowDrop = true;
        this.boardPanel.BackColor = System.Drawing.Color.WhiteSmoke;
        this.boardPanel.Name = ResourceStrings.grv(2000402346);
        this.toolTip.SetToolTip(this.boardPanel, resources.GetString(ResourceStrings.grv(2000402397)));
        this.boardPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnPanelScroll);
        this.boardPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelPaint);
        // 
        // contextMenu
        // 
        resources.ApplyResources(this.contextMenu, ResourceStrings.grv(2000402428));
        this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.deleteDayMenuItem,
        this.separatorStart,
        this.categoryReportFilteredMenuItem,
        this.categoryReportMenuItem,
        this.separatorMiddle,
        this.runDefaultMenuItem,
        this.separatorEnd,
        this.runTimeTaskMenuItem,
        this.coverageMenuItem});
        this.contextMenu.Name = ResourceStrings.grv(2000402428);
        this.toolTip.SetToolTip(this.contextMenu, resources.GetString(ResourceStrings.grv(2000402409)));
        // 
        // deleteDayMenuItem
        // 
        resources.ApplyResources(this.deleteDayMenuItem, ResourceStrings.grv(2000402178));
        this.deleteDayMenuItem.Image = ImageResources.ResourceBitmap31();
        this.deleteDayMenuItem.Name = ResourceStrings.grv(2000402178);
        this.deleteDayMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
        // 
        // separatorStart
        // 
        resources.ApplyResources(this.separatorStart, ResourceStrings.grv(2000318295));
        this.separatorStart.Name = ResourceStrings.grv(2000318295);
        // 
        // categoryReportFilteredMenuItem
        // 
        resources.ApplyResources(this.categoryReportFilteredMenuItem, ResourceStrings.grv(2000402230));
        this.categoryReportFilteredMenuItem.Image = ImageResources.ResourceBitmap01();
        this.categoryReportFilteredMenuItem.Name = ResourceStrings.grv(2000402230);
        this.categoryReportFilteredMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
        // 
        // categoryReportMenuItem
        // 
        resources.ApplyResources(this.categoryReportMenuItem, ResourceStrings.grv(2000402219));
        this.categoryReportMenuItem.Image = ImageResources.ResourceBitmap52();
        this.categoryReportMenuItem.Name = ResourceStrings.grv(2000402219);
        this.categoryReportMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
        // 
        // separatorMiddle
        // 
        resources.ApplyResources(this.separatorMiddle, ResourceStrings.grv(2000318088));
        this.separatorMiddle.Name = ResourceStrings.grv(2000318088);
        // 
        // runDefaultMenuItem
        // 
        resources.ApplyResources(this.runDefaultMenuItem, ResourceStrings.grv(2000402242));
        this.runDefaultMenuItem.Image = ImageResources.ResourceBitmap64();
        this.runDefaultMenuItem.Name = ResourceStrings.grv(2000402242);
        this.runDefaultMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
        // 
        // separatorEnd
        // 
        resources.ApplyResources(this.separatorEnd, ResourceStrings.grv(2000314053));
        this.separatorEnd.Name = ResourceStrings.grv(2000314053);
        // 
        // runTimeTaskMenuItem
        // 
        resources.ApplyResources(this.runTimeTaskMenuItem, ResourceStrings.grv(2000402289));
        this.runTimeTaskMenuItem.Image = ImageResources.ResourceBitmap08();
        this.runTimeTaskMenuItem.Name = ResourceStrings.grv(2000402289);
        this.runTimeTaskMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
        // 
        // coverageMenuItem
        // 
        resources.ApplyResources(this.coverageMenuItem, ResourceStrings.grv(2000310573));
        this.coverageMenuItem.Name = ResourceStrings.grv(2000310573);
        this.coverageMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
        // 
        // TimelineView
        // 
        resources.ApplyResources(this, ResourceStrings.grv(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.boardPanel);
        this.Controls.Add(this.timePanel);
        this.Controls.Add(this.topLabelPanel);
        this.Name = ResourceStrings.grv(2000402282);
        this.toolTip.SetToolTip(this, resources.GetString(ResourceStrings.grv(2000321674)));
        this.topLabelPanel.ResumeLayout(false);
        this.contextMenu.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion
}
