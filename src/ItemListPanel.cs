/*
 * Shows one booking's entries as a vertical stack of DraggableCell rows under a title label, and
 * acts as a context-menu host and drag-and-drop target for that booking. RebuildLayout sorts the
 * entries by the static sort mode that every panel shares, places the cells, and measures text to
 * decide whether the panel must grow. GrowToFit and TryCollapse then switch between a saved
 * collapsedSize and a larger size as the mouse clicks, drags over or leaves the panel. Menu
 * actions and drops build command objects and run them through CommandHistory instead of changing
 * the booking directly. Drag validation and drops both read the shared SelectionState2 selection,
 * so they depend on what it holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class ItemListPanel : TextFormatPanel
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ContextMenuStrip contextMenu;
    private ToolStripMenuItem lockMenuItem;
    private ToolStripMenuItem deleteMenuItem;
    private ToolStripMenuItem detailsMenuItem;
    private ToolStripMenuItem activateMenuItem;
    private ToolStripMenuItem colourMenuItem;
    private ToolStripSeparator separator2;
    private ToolStripSeparator separator3;
    private ToolStripMenuItem scheduleMenuItem;
    private ToolStripMenuItem sortMenuItem;
    private ToolStripMenuItem sortByNameMenuItem;
    private ToolStripMenuItem sortCustomMenuItem;
    private ToolStripMenuItem sortByRankMenuItem;
    private ToolStripMenuItem reportMenuItem;
    private ToolStripMenuItem assignMenuItem;
    private ToolStripSeparator separator1;
    private ToolStripMenuItem groupsMenuItem;
    /// <summary>
    /// The booking this panel shows. It is set once in the constructor, and its lock state,
    /// entries, title, colour and notes are read from it.
    /// </summary>
    private Booking2 booking;
    private Label titleLabel;
    private Color invalidColor = Color.Red;
    private Color currentColor = Color.Orange;
    /// <summary>
    /// True from a GrowToFit call until a TryCollapse call succeeds. RebuildLayout also sets it
    /// back to false.
    /// </summary>
    private bool expanded;
    /// <summary>
    /// The size before the panel grew. A Width of 0 means no size is saved, and RebuildLayout,
    /// GrowToFit and TryCollapse all test for that.
    /// </summary>
    private Size collapsedSize;
    /// <summary>
    /// Set by RebuildLayout when the rows do not fit, so the margin was clamped, or when the
    /// measured text is more than 10 px wider than the panel.
    /// </summary>
    private bool needsExpand;
    /// <summary>
    /// When true, TryCollapse returns without shrinking, even when the collapse is forced.
    /// </summary>
    private bool keepExpanded;
    /// <summary>
    /// Widest measured owner name or title text from the last RebuildLayout. It is at least the
    /// panel width at that time.
    /// </summary>
    private int requiredWidth;
    /// <summary>
    /// Makes Custom the sort order before any panel is laid out.
    /// </summary>
    static ItemListPanel()
    {
        SetSortMode(EmployeeSortOrder.Custom);
    }
    /// <summary>
    /// Shared by every panel and read on each RebuildLayout.
    /// </summary>
    private static EmployeeSortOrder sortMode;
    private Color baseColor;
    private int pendingCount;

    public ItemListPanel(Booking2 pkmnCollection)
    {
        // The menu and event handlers read this.booking only when they run, so assigning it after
        // InitializeComponent is enough.
        this.InitializeComponent();
        this.booking = pkmnCollection;
    }
    protected override void Dispose (bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the menu and wires its handlers. Each time the menu opens, it recomputes the lock
    /// item's text and icon and which items are enabled. Groups is enabled only when the project
    /// has at least one group. If the user is not the current shift owner, every item is disabled,
    /// overriding the earlier states. DragLeave puts back the stored base colour, shows a status
    /// line for the dragged employee, and tries to collapse. MouseLeave also collapses the panel
    /// and clears the status text.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemListPanel));
        this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.lockMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separator1 = new System.Windows.Forms.ToolStripSeparator();
        this.scheduleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.detailsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.reportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separator2 = new System.Windows.Forms.ToolStripSeparator();
        this.assignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.groupsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.activateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separator3 = new System.Windows.Forms.ToolStripSeparator();
        this.colourMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.sortMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.sortByNameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.sortCustomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.sortByRankMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.contextMenu.SuspendLayout();
        this.SuspendLayout();

        this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lockMenuItem,
            this.deleteMenuItem,
            this.separator1,
            this.scheduleMenuItem,
            this.detailsMenuItem,
            this.reportMenuItem,
            this.separator2,
            this.assignMenuItem,
            this.groupsMenuItem,
            this.activateMenuItem,
            this.separator3,
            this.colourMenuItem,
            this.sortMenuItem});
        this.contextMenu.Name = ResourceStrings.GetString(2000319658);
        resources.ApplyResources(this.contextMenu, ResourceStrings.GetString(2000308941));
        this.contextMenu.Opening += (object a, System.ComponentModel.CancelEventArgs e) =>
        {
            if (!this.IsReadOnly())
            {
                this.lockMenuItem.Text = MessageTexts.MessageTextThree;
                this.lockMenuItem.Image = ImageResources.ResourceBitmap01();
            }
            else
            {
                this.lockMenuItem.Text = MessageTexts.MessageTextFour;
                this.lockMenuItem.Image = ImageResources.ResourceBitmap52();
            }
            this.activateMenuItem.Enabled = !this.IsReadOnly();
            this.deleteMenuItem.Enabled = !this.IsReadOnly();
            this.assignMenuItem.Enabled = !this.IsReadOnly();
            this.groupsMenuItem.Enabled = !this.IsReadOnly() && this.booking.GetSchedule().GetProject().GetGroups().ToArray().Length > 0;
            if (!WorkflowActions.IsCurrentShiftOwner(this.booking))
            {
                foreach (ToolStripItem item in this.contextMenu.Items)
                {
                    item.Enabled = false;
                }
            }
        };

        this.lockMenuItem.Image = ImageResources.ResourceBitmap01();
        this.lockMenuItem.Name = ResourceStrings.GetString(2000318285);
        resources.ApplyResources(this.lockMenuItem, ResourceStrings.GetString(2000318285));
        this.lockMenuItem.Click += (object a, System.EventArgs e) =>
        {
            RevertableAction action = new RevertableAction(this.booking, !this.booking.IsLocked());
            CommandHistory.GetInstance().Execute(action);
        };

        this.deleteMenuItem.Image = ImageResources.ResourceBitmap31();
        this.deleteMenuItem.Name = ResourceStrings.GetString(2000308962);
        resources.ApplyResources(this.deleteMenuItem, ResourceStrings.GetString(2000308962));
        this.deleteMenuItem.Click += this.HandleDeleteClick;

        this.separator1.Name = ResourceStrings.GetString(2000314053);
        resources.ApplyResources(this.separator1, ResourceStrings.GetString(2000314053));
        this.scheduleMenuItem.Image = ImageResources.ResourceBitmap67();
        this.scheduleMenuItem.Name = ResourceStrings.GetString(2000308756);
        resources.ApplyResources(this.scheduleMenuItem, ResourceStrings.GetString(2000308756));
        this.scheduleMenuItem.Click += this.HandleOpenClick;

        this.detailsMenuItem.Image = ImageResources.ResourceBitmap08();
        this.detailsMenuItem.Name = ResourceStrings.GetString(2000308790);
        resources.ApplyResources(this.detailsMenuItem, ResourceStrings.GetString(2000308790));
        this.detailsMenuItem.Click += this.HandleOpenClick;

        this.reportMenuItem.Image = ImageResources.ResourceBitmap50();
        this.reportMenuItem.Name = ResourceStrings.GetString(2000313945);
        resources.ApplyResources(this.reportMenuItem, ResourceStrings.GetString(2000313945));
        this.reportMenuItem.Click += this.HandleOpenClick;

        this.separator2.Name = ResourceStrings.GetString(2000318295);
        resources.ApplyResources(this.separator2, ResourceStrings.GetString(2000318295));
        this.assignMenuItem.Name = ResourceStrings.GetString(2000308772);
        resources.ApplyResources(this.assignMenuItem, ResourceStrings.GetString(2000308772));
        this.assignMenuItem.Click += this.HandleAssignClick;

        this.groupsMenuItem.Image = ImageResources.ResourceBitmap44();
        this.groupsMenuItem.Name = ResourceStrings.GetString(2000308830);
        resources.ApplyResources(this.groupsMenuItem, ResourceStrings.GetString(2000308830));
        this.groupsMenuItem.DropDownOpening += (object a, System.EventArgs e) =>
        {
            this.groupsMenuItem.DropDownItems.Clear();
            foreach (ItemContainer eventSociety in this.booking.GetSchedule().GetProject().GetGroups().ToArray())
            {
                ToolStripMenuItem item = new ToolStripMenuItem(eventSociety.GetTitle());
                item.Tag = eventSociety;
                item.Click += this.HandleGroupClick;
                this.groupsMenuItem.DropDownItems.Add(item);
            }
        };

        this.activateMenuItem.Image = ImageResources.ResourceBitmap45();
        this.activateMenuItem.Name = ResourceStrings.GetString(2000308857);
        resources.ApplyResources(this.activateMenuItem, ResourceStrings.GetString(2000308857));
        this.activateMenuItem.Click += this.HandleActivateClick;

        this.separator3.Name = ResourceStrings.GetString(2000318088);
        resources.ApplyResources(this.separator3, ResourceStrings.GetString(2000318088));
        this.colourMenuItem.Image = ImageResources.ResourceBitmap29();
        this.colourMenuItem.Name = ResourceStrings.GetString(2000308631);
        resources.ApplyResources(this.colourMenuItem, ResourceStrings.GetString(2000308631));
        this.colourMenuItem.Click += (object a, System.EventArgs e) =>
        {
            using (ColorDialog colorDialog = new ColorDialog())
            {
                colorDialog.CustomColors = SettingsManager.GetCustomColours();
                if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SettingsManager.SetCustomColours(colorDialog.CustomColors);
                    ColourSwapCommand action = new ColourSwapCommand(booking, colorDialog.Color);
                    CommandHistory.GetInstance().Execute(action);
                }
            }
        };

        this.sortMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sortByNameMenuItem,
            this.sortCustomMenuItem,
            this.sortByRankMenuItem});
        this.sortMenuItem.Name = ResourceStrings.GetString(2000308622);
        resources.ApplyResources(this.sortMenuItem, ResourceStrings.GetString(2000308622));
        this.sortByNameMenuItem.Name = ResourceStrings.GetString(2000308646);
        resources.ApplyResources(this.sortByNameMenuItem, ResourceStrings.GetString(2000308646));
        this.sortByNameMenuItem.Click += this.HandleSortClick;
        this.sortCustomMenuItem.Name = ResourceStrings.GetString(2000308699);
        resources.ApplyResources(this.sortCustomMenuItem, ResourceStrings.GetString(2000308699));
        this.sortCustomMenuItem.Click += this.HandleSortClick;
        this.sortByRankMenuItem.Name = ResourceStrings.GetString(2000308686);
        resources.ApplyResources(this.sortByRankMenuItem, ResourceStrings.GetString(2000308686));
        this.sortByRankMenuItem.Click += this.HandleSortClick;

        this.AllowDrop = true;
        resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = Color.RoyalBlue;
        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.ContextMenuStrip = this.contextMenu;
        this.Name = ResourceStrings.GetString(2000308704);

        this.DragDrop += (object a, DragEventArgs e) =>
        {
            SelectionState2.InvokeSafely(() =>
            {
                this.CompleteDrop();
            });
        };
        
        this.DragEnter += this.HandleDragEnter;

        this.DragLeave += (object a, System.EventArgs e) =>
        {
            this.BackColor = this.GetBackColor();
            string status = string.Empty;
            WorkspaceSession session = SelectionState2.GetCurrentEmployee();
            if (session != null)
            {
                string status_ = ResourceStrings.GetString(2000308503);
                string[] statusArgs = { session.GetOwnerName() };
                status = this.FormatTitle(status_, statusArgs);
            }
            MainForm.GetInstance().GetStatusLabel().Text = status;
            this.CollapseLayout();
        };

        this.DoubleClick += this.HandleDoubleClick;
        this.MouseClick += this.HandleMouseClick;

        this.MouseEnter += (object a, System.EventArgs e) =>
        {
            MainForm.GetInstance().GetStatusLabel().Text = string.Empty;
        };

        this.MouseLeave += (object a, System.EventArgs e) =>
        {
            this.CollapseLayout();
            MainForm.GetInstance().GetStatusLabel().Text = string.Empty;
        };
        this.contextMenu.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    public static EmployeeSortOrder GetSortMode ()
    {
        return sortMode;
    }

    /// <summary>
    /// Changes only the stored order. Panels use the new order the next time RebuildLayout runs.
    /// </summary>
    public static void SetSortMode (EmployeeSortOrder sort)
    {
        sortMode = sort;
    }

    /// <summary>
    /// Returns the booking colour saved at the last RebuildLayout, not the current BackColor, which
    /// drag highlighting changes. Handlers use it to put back the normal colour.
    /// </summary>
    public Color GetBackColor ()
    {
        return this.baseColor;
    }

    private void SetBackColor (Color color)
    {
        this.baseColor = color;
    }

    public int GetPendingCount ()
    {
        return this.pendingCount;
    }

    public void SetPendingCount (int ind)
    {
        this.pendingCount = ind;
    }

    /// <summary>
    /// The shift of this panel.
    /// </summary>
    public Booking2 GetWorkspace ()
    {
        return this.booking;
    }

    /// <summary>
    /// Read-only means the booking is locked. This controls the menu's enabled states and the lock
    /// icon on the title.
    /// </summary>
    public bool IsReadOnly ()
    {
        return this.booking.IsLocked();
    }

    /// <summary>
    /// Recreates every row cell and the title label, then records whether the panel needs to grow
    /// when it is later clicked or dragged over.
    /// </summary>
    public void RebuildLayout ()
    {
        // size is the height in px given to each row in the spacing sum, and sep is the gap above
        // the first row.
        int size = 20;
        int sep = 10;
        this.SuspendLayout();
        ComboHelper.ClearControls(this.Controls);
        // Goes back to the saved smaller size first, so margins are computed from the unexpanded
        // height.
        if (this.collapsedSize.Width != 0)
        {
            this.Size = this.collapsedSize;
        }
        // Spreads the free height over count+1 gaps. With Height 130 and 4 entries: (130-80-10)/5
        // = 8. With 6 entries: (130-120-10)/7 = 0, which is clamped to 5 below. With no entries
        // the divisor is 1, giving 120.
        int insideMargin = (this.Height - (this.booking.GetEntries().Count * size) - sep) / (this.booking.GetEntries().Count + 1);
        if (insideMargin < 5)
        {
            insideMargin = 5;
            this.needsExpand = true;
        }
        // Sorts the list returned by GetEntries with the shared order. Any unlisted order falls
        // back to sorting by name.
        switch (GetSortMode())
        {
            case EmployeeSortOrder.ByName:
                this.booking.GetEntries().Sort(new Comparison<WorkspaceSession>(RowComparers.CompareByName));
                break;
            case EmployeeSortOrder.ByRank:
                this.booking.GetEntries().Sort(new Comparison<WorkspaceSession>(RowComparers.CompareByRank));
                break;
            case EmployeeSortOrder.Custom:
                this.booking.GetEntries().Sort(RowComparers.CreateComparer(this.booking));
                break;
            default:
                this.booking.GetEntries().Sort(new Comparison<WorkspaceSession>(RowComparers.CompareByName));
                break;
        }
        int i = 0;
        int myWidth = this.Width;
        using (Graphics grapher = Graphics.FromHwnd(this.Handle))
        {
            foreach (WorkspaceSession session in this.booking.GetEntries())
            {
                // The row top is sep + i*size + (i+1)*margin. With a margin of 8, row 0 is at 18
                // and row 1 at 46, 28 px apart.
                DraggableCell prb = new DraggableCell(0, sep + (i * size) + ((i + 1) * insideMargin), session, this.booking);
                prb.Size = new System.Drawing.Size(this.Size.Width, prb.Size.Height);
                this.Controls.Add(prb);
                i++;
                // myWidth starts at the panel width and only grows, so it ends as the widest owner
                // name or the panel width.
                var size_ = grapher.MeasureString(session.GetOwnerName(), this.Font);
                float width = size_.Width;
                if (width > myWidth)
                {
                    myWidth = (int)width;
                }
            }
            // A new title label and its handlers are made on every rebuild.
            this.titleLabel = new Label();
            this.titleLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.titleLabel.Text = string.Format(ResourceStrings.GetString(2000301920), this.booking.GetTitle(), this.booking.GetEntries().Count);
            this.titleLabel.Size = new System.Drawing.Size(this.Width, 15);
            this.titleLabel.Anchor = (AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.titleLabel.BackColor = Color.Ivory;
            this.titleLabel.DoubleClick += this.HandleDoubleClick;
            this.titleLabel.MouseLeave += this.HandleTitleMouseLeave;

            this.titleLabel.Click += this.HandleTitleClick;

            var place = grapher.MeasureString(this.titleLabel.Text, this.Font);
            float place_ = place.Width;
            if (place_ > myWidth)
            {
                myWidth = (int)place_;
            }
            this.titleLabel.Paint += this.HandleTitlePaint;

        }
        // needsExpand is set only when the text is more than 10 px wider than the panel, but
        // requiredWidth keeps the full measured width.
        if (myWidth > this.Width + (10))
        {
            this.needsExpand = true;
        }
        this.requiredWidth = myWidth;
        if (this.IsReadOnly())
        {
            this.titleLabel.Image = ImageResources.ResourceBitmap01();
        }
        this.Controls.Add(this.titleLabel);
        // Saves the colour before applying it, so later drag and menu handlers can put it back
        // with GetBackColor.
        this.SetBackColor(this.booking.GetColor());
        this.BackColor = this.GetBackColor();
        this.ResumeLayout();
        // The size was just reset to collapsedSize, so the panel counts as not expanded.
        this.expanded = false;
    }

    private void HandleTitleMouseLeave (object sender, EventArgs e)
    {
        this.CollapseLayout();
    }

    private void HandleDoubleClick (object sender, EventArgs e)
    {
        this.TryCollapse(true);
        WorkflowActions.ExecuteShiftOperation(this.booking, OpenMode.Details);
    }
    /// <summary>
    /// Makes this booking the only selected row, grows the panel if needed, and moves focus to the
    /// title.
    /// </summary>
    private void HandleMouseClick (object sender, MouseEventArgs e)
    {
        MainForm.GetInstance().GetSelection().ClearSelection();
        ActiveSelection.SelectRow(this.GetWorkspace());
        this.GrowToFit();
        this.titleLabel.Focus();
    }

    /// <summary>
    /// Returns at once if the panel is already expanded or RebuildLayout found no need to grow. The
    /// target height is (entries+1)*25, so with 6 entries it is 175. If the current height is 130,
    /// the panel grows to 175. The current size is saved in collapsedSize before resizing. If a
    /// different size is already saved, the panel is only marked expanded.
    /// </summary>
    public void GrowToFit()
    {
        if (this.expanded || !this.needsExpand)
        {
            return;
        }
        if (this.collapsedSize.Width == 0 || this.Size == this.collapsedSize)
        {
            int linHeight = 20;
            int desired = (this.booking.GetEntries().Count + 1) * (5 + linHeight);
            int width = (this.requiredWidth > this.Width? this.requiredWidth : this.Width);
            if (desired < this.Height)
            {
                desired = this.Height;
            }
            bool grow = (desired > this.Height) || (this.requiredWidth > this.Width);
            this.collapsedSize = this.Size;
            this.expanded = true;
            if (grow)
            {
                this.Size = new System.Drawing.Size(width, desired);
            }
        }
        else
        {
            this.expanded = true;
        }
    }

    public void CollapseLayout()
    {
        this.TryCollapse(false);
    }

    /// <summary>
    /// A normal collapse happens only when the cursor is outside the client area and a size has
    /// been saved. force skips both checks. Setting collapsedSize to zero makes the next GrowToFit
    /// record a new size.
    /// </summary>
    public void TryCollapse(bool force)
    {
        if (this.expanded)
        {
            System.Drawing.Point mouse = this.PointToClient(System.Windows.Forms.Cursor.Position);
            
            if ((!this.ClientRectangle.Contains(mouse) && this.collapsedSize.Width != 0) || force)
            {
                if (this.keepExpanded)
                {
                    return;
                }
                this.expanded = false;
                this.SuspendLayout();
                this.Size = this.collapsedSize;
                this.collapsedSize = new System.Drawing.Size(0, 0);
                this.ResumeLayout(true);
            }
        }
    }
    /// <summary>
    /// Runs inside SelectionState2.InvokeSafely. With no dragged employee the drop is refused. A
    /// non-empty validation error refuses it, turns the panel red and puts the error in the status
    /// text. Otherwise the panel turns orange when isCurrent is true, or the base colour at alpha
    /// 128, then grows and accepts a Move.
    /// </summary>
    private void HandleDragEnter (object sender, DragEventArgs e)
    {
        SelectionState2.InvokeSafely(() =>
        {
            WorkspaceSession session = SelectionState2.GetCurrentEmployee();
            if (session == null)
            {
                e.Effect = DragDropEffects.None;
                MainForm.GetInstance().GetStatusLabel().Text = string.Empty;
                return;
            }
            bool isCurrent;
            string error = SelectionState2.ValidateDayAssignment(this, out isCurrent);
            if (error != string.Empty)
            {
                e.Effect = DragDropEffects.None;
                this.BackColor = this.invalidColor;
                string status_ = ResourceStrings.GetString(2000308945);
                string[] statusArgs = { session.GetOwnerName(), this.booking.GetTitle(), error };
                MainForm.GetInstance().GetStatusLabel().Text = this.FormatTitle(status_, statusArgs);
                return;
            }
            if (isCurrent)
            {
                this.BackColor = this.currentColor;
            }
            else
            {
                this.BackColor = Color.FromArgb(128, this.GetBackColor());
            }
            this.GrowToFit();
            e.Effect = DragDropEffects.Move;
            string transfer_ = ResourceStrings.GetString(2000308931);
            string[] transfer__ = { session.GetOwnerName(), this.booking.GetTitle() };
            MainForm.GetInstance().GetStatusLabel().Text = this.FormatTitle(transfer_, transfer__);
        });
    }

    /// <summary>
    /// Checks the dragged employee against this booking into cost[1]. When the drag came from
    /// another panel, it also checks the dropped-on cell's roster in that panel into cost[0]. If
    /// both pass, one DualSession carries both parts and both costs. Every outcome resets the
    /// display, restores the cell colour and collapses.
    /// </summary>
    public void DropItemOn(DraggableCell box)
    {
        ItemListPanel from = SelectionState2.GetSelectedDay();
        WorkspaceSession session = SelectionState2.GetCurrentEmployee();
        TimeWindow[] cost = new TimeWindow[2];
        bool _;
        if (this.CheckAssignment(session, SelectionState2.GetSelectedShift(), out cost[1], out _))
        {
            if (from != null && !from.CheckAssignment(box.GetRoster(), this.booking, out cost[0], out _))
            {
                SelectionState2.ResetDisplay();
                box.ApplyBackColor();
                this.CollapseLayout();
                return;
            }
            Booking2 prev = from != null? from.GetWorkspace() : null;
            DualSession move = new DualSession(this.booking, prev, box.GetRoster(), session, cost);
            CommandHistory.GetInstance().Execute(move);
        }
        SelectionState2.ResetDisplay();
        box.ApplyBackColor();
        this.CollapseLayout();
    }

    /// <summary>
    /// Passes this panel's booking and the target booking to AssignmentRules.PromptForAssignment,
    /// which fills the time window and the current flag.
    /// </summary>
    private bool CheckAssignment(WorkspaceSession pokemon, Booking2 to, out TimeWindow result, out bool current)
    {
        WorkspaceSession poke = pokemon;
        return AssignmentRules.PromptForAssignment(poke, this.booking, to, out result, out current);
    }
    /// <summary>
    /// Returns null, after resetting the display and colour, when there is no dragged employee, the
    /// employee is already in this booking, or the check fails. When forcedMove is true the command
    /// is only built and returned, which lets HandleGroupClick batch several. Otherwise it is
    /// executed, the UI is reset, and a notice is shown when current is false.
    /// </summary>
    public AssignmentCommand BuildDropCommand(bool forcedMove)
    {
        WorkspaceSession session = SelectionState2.GetCurrentEmployee();
        if (session == null || this.booking.ContainsEntry(session))
        {
            SelectionState2.ResetDisplay();
            this.CollapseLayout();
            this.BackColor = this.GetBackColor();
            return null;
        }
        TimeWindow cost;
        bool current;
        if (!this.CheckAssignment(session, SelectionState2.GetSelectedShift(), out cost, out current))
        {
            SelectionState2.ResetDisplay();
            this.CollapseLayout();
            this.BackColor = this.GetBackColor();
            return null;
        }
        Booking2 prev = SelectionState2.GetSelectedShift();
        AssignmentCommand moveIn = new AssignmentCommand(this.GetWorkspace(), prev, session, cost);
        if (!forcedMove)
        {
            CommandHistory.GetInstance().Execute(moveIn);
            if (!current)
            {
                // The window comes from the session's owner root for this booking, and its start
                // and end fill the notice.
                TimeWindow currCost = session.GetOwnerRoot().GetWindowFor(this.booking);
                string status_ = ResourceStrings.GetString(2000338576);
                string[] statusArgs = { session.GetOwnerName(), this.booking.GetTitle(), currCost.FormatStart(), currCost.FormatEnd() };
                string status = this.FormatTitle(status_, statusArgs);
                this.ShowNotification(status);
            }
            SelectionState2.ResetDisplay();
            this.BackColor = this.GetBackColor();
            this.CollapseLayout();
        }
        return moveIn;
    }

    /// <summary>
    /// The old and new modes go into a StateTransition run by CommandHistory. An unknown sender
    /// leaves the order as Custom.
    /// </summary>
    private void HandleSortClick (object sender, EventArgs e)
    {
        EmployeeSortOrder order = EmployeeSortOrder.Custom;
        if (sender == this.sortByNameMenuItem)
        {
            order = EmployeeSortOrder.ByName;
        }
        else if (sender == this.sortCustomMenuItem)
        {
            order = EmployeeSortOrder.Custom;
        }
        else if (sender == this.sortByRankMenuItem)
        {
            order = EmployeeSortOrder.ByRank;
        }
        StateTransition sort = new StateTransition(GetSortMode(), order);
        CommandHistory.GetInstance().Execute(sort);
    }

    /// <summary>
    /// Checks the lock and ownership again, because the menu's Opening handler only disables items.
    /// </summary>
    private void HandleDeleteClick (object sender, EventArgs e)
    {
        if (this.GetWorkspace().IsLocked())
        {
            return;
        }
        if (!WorkflowActions.IsCurrentShiftOwner(this.GetWorkspace()))
        {
            return;
        }
        WorkflowActions.DeleteShift(this.booking);
    }

    /// <summary>
    /// Does nothing when BuildFromSelection returns null. The command is given null as the previous
    /// booking.
    /// </summary>
    private void HandleAssignClick (object sender, EventArgs e)
    {
        BookingSlot bank = AssignmentRules.BuildFromSelection(this.GetWorkspace());
        if (bank != null)
        {
            AssignmentCommand bankTo = new AssignmentCommand(this.GetWorkspace(), null, bank.GetBooking(), bank.GetWindow());
            CommandHistory.GetInstance().Execute(bankTo);
        }
    }

    /// <summary>
    /// Schedule, Details and Report share this handler, and the sender decides the open mode.
    /// </summary>
    private void HandleOpenClick (object sender, EventArgs e)
    {
        object from = sender;
        if (from == this.scheduleMenuItem)
        {
            WorkflowActions.ExecuteShiftOperation(this.booking, OpenMode.Schedule);
            return;
        }
        else if (sender == this.detailsMenuItem)
        {
            WorkflowActions.ExecuteShiftOperation(this.booking, OpenMode.Details);
            return;
        }
        else if (sender == this.reportMenuItem)
        {
            WorkflowActions.ExecuteShiftOperation(this.booking, OpenMode.Report);
            return;
        }
    }

    private void HandleActivateClick (object sender, EventArgs e)
    {
        AppointmentActivation start = new AppointmentActivation(this.GetWorkspace());
        CommandHistory.GetInstance().Execute(start);
    }

    /// <summary>
    /// For each group member, finds the project session whose owner is that member. It skips
    /// members with no session or already in this booking. Each remaining session is put into the
    /// shared selection as the Tag of a ListViewItem, then validated and built like a forced drop.
    /// All commands go into one ItemSource, which runs only if it holds at least one. The notice
    /// reports added versus group size, for example 3 and 5.
    /// </summary>
    private void HandleGroupClick (object sender, EventArgs e)
    {
        ItemContainer soc = (ItemContainer)(((ToolStripMenuItem)sender).Tag);
        string item_ = ResourceStrings.GetString(2000308481);
        string[] item__ = { soc.GetTitle(), booking.GetTitle() };
        ItemSource eventShipment = new ItemSource(this.FormatTitle(item_, item__));
        foreach (ReportFilter member in soc.GetEntries())
        {
            WorkspaceSession here = this.booking.GetSchedule().GetProject().GetSessions().FirstOrDefault(session => session.GetOwner() == member);
            if (here != null && !this.booking.ContainsEntry(here))
            {
                var item = new System.Windows.Forms.ListViewItem();
                item.Tag = here;
                SelectionState2.SelectItem(item);
                bool current;
                if (SelectionState2.ValidateDayAssignment(this, out current) == string.Empty)
                {
                    AssignmentCommand trade = this.BuildDropCommand(true);
                    if (trade != null)
                    {
                        eventShipment.ProcessFirst(trade);
                    }
                }
            }
        }
        if (eventShipment.ItemCount() > 0)
        {
            CommandHistory.GetInstance().Execute(eventShipment);
        }
        string status_ = ResourceStrings.GetString(2000338562);
        string[] statusArgs = { eventShipment.ItemCount().ToString(), soc.GetEntries().Count.ToString() };
        this.ShowNotification(this.FormatTitle(status_, statusArgs));
    }

    /// <summary>
    /// The cell's employee leaves this shift.
    /// </summary>
    public void RemoveEmployee (DraggableCell box)
    {
        // Goes through CommandHistory like the other changes, then clears the shared drag display.
        AddPayCommand popup = new AddPayCommand(this.booking, box.GetRoster());
        CommandHistory.GetInstance().Execute(popup);
        SelectionState2.ResetDisplay();
    }

    /// <summary>
    /// Places the popup at this panel's position in the grandparent's coordinates. If the space to
    /// the right is smaller than x, the popup is shifted left by its own width. For example, with a
    /// canvas 800 px wide and x at 500, 300 &lt; 500, so it opens to the left.
    /// </summary>
    private void ShowNotification (string status)
    {
        NotificationPopup2 message = new NotificationPopup2((Control) this.Parent.Parent, status, MessageKind.Information, 3000);
        Panel notifier = MainForm.GetInstance().GetSelection().GetCanvas();
        System.Drawing.Point double_ = this.Parent.Parent.PointToClient(this.Parent.PointToScreen(this.Location));
        int positionX = double_.X;
        int positionY = double_.Y;
        if (notifier.Width - positionX < positionX)
        {
            positionX -= message.Width;
        }
        message.Location = new System.Drawing.Point(positionX, positionY);
        message.Show();
    }

    /// <summary>
    /// Shows the notes only for clicks in the top-left 10×10 px, where HandleTitlePaint draws the 7
    /// px marker. Every click is then handled as a normal panel click.
    /// </summary>
    private void HandleTitleClick (object sender, EventArgs e)
    {
        string toQuery = this.booking.GetNotes();
        if (!string.IsNullOrEmpty(toQuery))
        {
            System.Drawing.Point mouse = this.PointToClient(System.Windows.Forms.Cursor.Position);
            if (mouse.X <= 10 && mouse.Y <= 10)
            {
                this.ShowNotification(toQuery);
            }
        }
        this.HandleMouseClick(sender, null);
    }

    /// <summary>
    /// Draws a blue corner triangle as a marker when the booking has notes.
    /// </summary>
    private void HandleTitlePaint (object sender, PaintEventArgs e)
    {

        if (!string.IsNullOrEmpty(this.booking.GetNotes()))
        {
            using (SolidBrush brush = new SolidBrush(Color.Blue))
            {
                System.Drawing.Point[] places = new System.Drawing.Point[3];
                places[0] = new System.Drawing.Point(0, 0);
                places[1] = new System.Drawing.Point(7, 0);
                places[2] = new System.Drawing.Point(0, 7);
                e.Graphics.FillPolygon(brush, places);
            }
        }
    }
    /// <summary>
    /// Takes the non-forced path, so BuildDropCommand runs the command and resets the UI itself.
    /// </summary>
    private void CompleteDrop ()
    {
        AssignmentCommand piece = this.BuildDropCommand(false);
    }
}
