/*
 * A label that shows one employee of a shift and serves both as a drag source and as a drop target
 * inside an ItemListPanel parent. Dragging a cell registers it with SelectionState2 and hands it
 * to WinForms DoDragDrop. When a drag enters another cell, SelectionState2 validates the
 * assignment, the target turns red, orange or green and a status message is written; dropping
 * passes the target cell to the panel's DropItemOn. A context menu offers removal, block toggling,
 * time-range editing and three open actions, and the state-changing actions go through
 * CommandHistory commands. Most handlers reach the panel through Parent, so the cell has to sit
 * inside an ItemListPanel before the user interacts with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

internal sealed class DraggableCell : System.Windows.Forms.Label
{

    #region [ Private ]
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Built in BuildContextMenu and attached as the cell's ContextMenuStrip; OnContextMenuOpening
    /// walks its Items on every opening to reset their enabled flags.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip contextMenu;
    /// <summary>
    /// Its Click handler, OnShowDetailsClick, removes this cell's employee from the panel, and the
    /// item is bound to the Delete key.
    /// </summary>
    private System.Windows.Forms.ToolStripMenuItem showDetailsMenuItem;
    /// <summary>
    /// Its text and image are reassigned from the owner's IsBlocked state on each opening, so the
    /// text given in BuildContextMenu is replaced before display.
    /// </summary>
    private System.Windows.Forms.ToolStripMenuItem toggleMenuItem;
    /// <summary>
    /// The three open items share OnOpenMenuClick, which tells them apart by comparing the sender
    /// by reference.
    /// </summary>
    private System.Windows.Forms.ToolStripMenuItem openFirstMenuItem;
    private System.Windows.Forms.ToolStripMenuItem openThirdMenuItem;
    private System.Windows.Forms.ToolStripMenuItem openSecondMenuItem;
    private System.Windows.Forms.ToolStripMenuItem editTimeRangeMenuItem;
    #endregion

    /// <summary>
    /// The cell of one employee of a shift at (x, y): the employee's name on a transparent
    /// background, which ApplyBackColor restores after drag feedback. The shift is the parent
    /// ItemListPanel's.
    /// </summary>
    public DraggableCell(int x, int y, WorkspaceSession roster, Booking2 booking)
    {
        // InitializeComponent only wires handlers and builds the menu, and none of that reads the
        // roster yet, so it can run before SetRoster.
        InitializeComponent();
        SetRoster(roster);
        // Stores Transparent as the resting colour; ApplyBackColor copies it into BackColor, while
        // drag feedback later writes BackColor directly and leaves this stored value alone.
        SetBackColor(Color.Transparent);
        ApplyBackColor();
        Location = new Point(x, y);
        Text = roster.GetOwnerName();
    }

    #region [ Windows フォーム デザイナで生成されたコード ]
    /// <summary>
    /// Disposes components only when called with disposing true, not from a finalizer, then lets
    /// the Label base release the control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {

        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// A left-button drag starts only when IsLocked() is false, the list is not read-only,
    /// ContainsEmployee holds and IsBlocked is false. DoDragDrop blocks until the drop ends, and a None
    /// result resets the selection display. Double-click collapses the list before opening the
    /// fourth view. The context menu is built after layout resumes.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.Size = new System.Drawing.Size(50, 20);
        this.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        //---ドラッグ＆ドロップで移動を可能にする
        this.AllowDrop = true;

        this.DragLeave += new System.EventHandler((sender, e) => SelectionState2.InvokeSafely(this.ResetDropHighlight));
        this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnCellDragEnter); ;
        this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnCellDragDrop);

        //---本体をドラッグしてドラッグアンドドロップで移動する
        this.MouseMove += new System.Windows.Forms.MouseEventHandler((sender, e) =>
        {
            //ボタンが押されていない時はドラッグしない
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
                return;
            if (this.GetRoster().IsLocked())
                return;
            if (this.GetItemList().IsReadOnly())
                return;
            if (!WorkflowActions.ContainsEmployee(this.GetRoster()))
                return;
            if (this.GetRoster().GetOwnerRoot().IsBlocked(this.GetItemList().GetWorkspace()))
                return;

            SelectionState2.SelectNode(this);
            System.Windows.Forms.DragDropEffects dde = this.DoDragDrop(
                this,
                System.Windows.Forms.DragDropEffects.Move | System.Windows.Forms.DragDropEffects.Scroll);
            if (dde == DragDropEffects.None)
            {
                SelectionState2.ResetDisplay();
            }
        });
        this.MouseDown += new System.Windows.Forms.MouseEventHandler((sender, e) => ActiveSelection.SelectSlot(this.GetRoster()));
        this.DoubleClick += new System.EventHandler((sender, e) =>
        {
            this.GetItemList().TryCollapse(true);
            WorkflowActions.ExecuteEmployeeOperation(this.GetRoster(), OpenTarget.Fourth);
        });
        this.MouseLeave += new System.EventHandler(this.OnCellMouseLeave);

        this.ResumeLayout(false);
        this.PerformLayout();

        this.BuildContextMenu();
    }
    /// <summary>
    /// Creates six menu items and a separator, in the order toggle, edit range, remove, separator,
    /// then open first, second and third, and attaches the strip to the cell.
    /// </summary>
    private void BuildContextMenu()
    {
        this.showDetailsMenuItem = new System.Windows.Forms.ToolStripMenuItem(LocalizedText.LookupTextOther(
            ResourceStrings.grv(2000318410), new string[0]));
        // The Delete shortcut reaches OnShowDetailsClick, which repeats the lock, read-only and
        // ContainsEmployee checks itself but not the IsBlocked check that feeds canEdit.
        this.showDetailsMenuItem.ShortcutKeys = Keys.Delete;
        this.showDetailsMenuItem.Image = ImageResources.ResourceBitmap68();
        this.showDetailsMenuItem.Click += new System.EventHandler(this.OnShowDetailsClick);
        // Uses the same text key as the remove item; OnContextMenuOpening swaps in one of two
        // MessageTexts strings before the menu shows.
        this.toggleMenuItem = new System.Windows.Forms.ToolStripMenuItem(LocalizedText.LookupTextOther(
            ResourceStrings.grv(2000318410), new string[0]));
        this.toggleMenuItem.Click += new System.EventHandler(this.OnToggleClick);
        this.editTimeRangeMenuItem = new System.Windows.Forms.ToolStripMenuItem(LocalizedText.LookupTextOther(
            ResourceStrings.grv(2000318452), new string[0]));
        // Ctrl+E opens the time-range dialog.
        this.editTimeRangeMenuItem.ShortcutKeys = Keys.E | Keys.Control;
        this.editTimeRangeMenuItem.Image = ImageResources.ResourceBitmap69();
        this.editTimeRangeMenuItem.Click += new System.EventHandler((sender, e) =>
        {
            // The guards are repeated here, so they apply whether the handler is reached by a
            // click or through Ctrl+E; they are the drag guards plus IsCurrentShiftOwner and
            // CanAssignShift.
            Booking2 workspace = this.GetItemList().GetWorkspace();
            if (this.GetRoster().IsLocked()
                || this.GetItemList().IsReadOnly()
                || this.GetRoster().GetOwnerRoot().IsBlocked(workspace))
            {
                return;
            }
            if (!WorkflowActions.ContainsEmployee(this.GetRoster()))
            {
                return;
            }
            if (!WorkflowActions.IsCurrentShiftOwner(workspace))
            {
                return;
            }
            if (!ShiftWarningChecks.CanAssignShift(this.GetRoster(), this.GetItemList().GetWorkspace()))
            {
                return;
            }
            // The owner's current slot in this workspace seeds the dialog.
            TimeWindow range = this.GetRoster().GetOwnerRoot().GetSlot(workspace);
            ScheduleEditForm form = new ScheduleEditForm(workspace, this.GetRoster(), range, workspace, true);
            // The finally block disposes the form whether the dialog returns OK, is cancelled or
            // throws; only OK creates a command.
            try
            {
                DialogResult result = form.ShowWindowDialog();
                if (result == DialogResult.OK)
                {
                    TimeWindow newRange = form.GetRange();
                    // The new range is applied by a command executed through the CommandHistory
                    // singleton rather than written directly, the same path OnToggleClick uses.
                    TimeRangeEditCommand command = new TimeRangeEditCommand(this.GetRoster(), workspace, newRange);
                    CommandHistory.GetInstance().Execute(command);
                }
            }
            finally
            {
                if (form != null) ((IDisposable)form).Dispose();
            }
        });
        this.openFirstMenuItem = new System.Windows.Forms.ToolStripMenuItem(LocalizedText.LookupTextOther(
            ResourceStrings.grv(2000318438), new string[0]));
        this.openFirstMenuItem.Image = ImageResources.ResourceBitmap18();
        this.openFirstMenuItem.Click += new System.EventHandler(this.OnOpenMenuClick);
        this.openThirdMenuItem = new System.Windows.Forms.ToolStripMenuItem(LocalizedText.LookupTextOther(
            ResourceStrings.grv(2000318224), new string[0]));
        this.openThirdMenuItem.Click += new System.EventHandler(this.OnOpenMenuClick);
        this.openThirdMenuItem.Image = ImageResources.ResourceBitmap08();
        this.openSecondMenuItem = new System.Windows.Forms.ToolStripMenuItem(LocalizedText.LookupTextOther(
            ResourceStrings.grv(2000318210), new string[0]));
        this.openSecondMenuItem.Image = ImageResources.ResourceBitmap50();
        this.openSecondMenuItem.Click += new System.EventHandler(this.OnOpenMenuClick);
        this.contextMenu = new System.Windows.Forms.ContextMenuStrip();
        this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
        // Closing the menu collapses the list; the null check covers a cell whose parent is not an
        // ItemListPanel.
        this.contextMenu.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler((sender, e) =>
        {
            if (this.GetItemList() != null)
            {
                this.GetItemList().TryCollapse(true);
            }
        });
        this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toggleMenuItem,
        this.editTimeRangeMenuItem,
        this.showDetailsMenuItem,
        new System.Windows.Forms.ToolStripSeparator(),
        this.openFirstMenuItem,
        this.openSecondMenuItem,
        this.openThirdMenuItem,
        });
        // Initial strip size; the strip is attached to the cell below, so a right-click opens it.
        this.contextMenu.Size = new System.Drawing.Size(153, 48);
        this.ContextMenuStrip = this.contextMenu;
    }
    #endregion
    #region METHOD : GetItemList
    /// <summary>
    /// Returns null when there is no parent or the parent is another control type; only
    /// OnCellMouseLeave and the menu Closing handler test for that.
    /// </summary>
    private ItemListPanel GetItemList()
    {
        return Parent as ItemListPanel;
    }
    #endregion

    #region METHOD : OnMouseDown
    /// <summary>
    /// Takes focus on any button press so OnPaint draws the focus rectangle; base.OnMouseDown then
    /// raises the MouseDown event, which selects the slot.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        Focus();
        base.OnMouseDown(e);
    }

    #endregion

    #region METHOD : OnEnter
    /// <summary>
    /// Repaints so that OnPaint adds the focus rectangle once focus arrives.
    /// </summary>
    protected override void OnEnter(EventArgs e)
    {
        Invalidate();
        base.OnEnter(e);
    }

    #endregion
    #region METHOD : OnLeave
    /// <summary>
    /// Repaints so that OnPaint drops the focus rectangle once focus leaves.
    /// </summary>
    protected override void OnLeave(EventArgs e)
    {
        Invalidate();
        base.OnLeave(e);
    }

    #endregion
    #region METHOD : OnPaint
    /// <summary>
    /// The focus rectangle sits 2 px inside the client area; at the initial 50x20 size that is
    /// 46x16 at (2, 2).
    /// </summary>
    protected override void OnPaint(PaintEventArgs pe)
    {
        base.OnPaint(pe);

        if (Focused)
        {
            var rect = ClientRectangle;
            rect.Inflate(-2, -2);
            ControlPaint.DrawFocusRectangle(pe.Graphics, rect);
        }
    }
    #endregion

    #region FIELD : backColor
    /// <summary>
    /// The resting colour that ApplyBackColor restores; set only through SetBackColor, which the
    /// constructor calls.
    /// </summary>
    private Color backColor;

    #endregion
    #region FIELD : roster
    /// <summary>
    /// The employee entry this cell shows; set once in the constructor and read by every guard,
    /// menu action and command.
    /// </summary>
    private WorkspaceSession roster;

    #endregion
    #region METHOD : GetBackColor and SetBackColor
    public Color GetBackColor()
    {
        DraggableCell self = this;
        return self.backColor;
    }

    private void SetBackColor(Color value)
    {
        backColor = value;
    }

    #endregion
    #region METHOD : GetRoster and SetRoster
    public WorkspaceSession GetRoster()
    {
        DraggableCell self = this;
        return self.roster;
    }

    private void SetRoster(WorkspaceSession value)
    {
        roster = value;
    }

    #endregion
    #region METHOD : ApplyBackColor
    /// <summary>
    /// Public so that code outside the cell can restore the resting colour after red, orange or
    /// green drag feedback.
    /// </summary>
    public void ApplyBackColor()
    {
        DraggableCell self = this;
        self.BackColor = GetBackColor();
    }

    #endregion
    #region METHOD : OnCellMouseLeave
    /// <summary>
    /// Collapses the parent layout when the pointer leaves, and does nothing without an
    /// ItemListPanel parent.
    /// </summary>
    private void OnCellMouseLeave(object sender, EventArgs e)
    {
        if (this.GetItemList() != null)
        {
            this.GetItemList().CollapseLayout();
        }
    }

    #endregion
    /// <summary>
    /// canEdit uses the same conditions as dragging, apart from ContainsEmployee. When
    /// ContainsEmployee fails, every item is disabled, including toggle and the open items. The
    /// toggle's text and icon are picked from the current IsBlocked state each time the menu opens.
    /// </summary>
    private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
    {
        bool canEdit = !(this.GetRoster().IsLocked()
            || this.GetItemList().IsReadOnly()
            || this.GetRoster().GetOwnerRoot().IsBlocked(this.GetItemList().GetWorkspace()));
        // Everything is re-enabled first because Enabled persists from the previous opening;
        // without this, items disabled last time would stay disabled.
        foreach (ToolStripItem i in this.contextMenu.Items)
        {
            i.Enabled = true;
        }
        this.showDetailsMenuItem.Enabled = canEdit;
        this.editTimeRangeMenuItem.Enabled = canEdit;
        if (!WorkflowActions.ContainsEmployee(this.GetRoster()))
        {
            foreach (ToolStripItem i in this.contextMenu.Items)
            {
                i.Enabled = false;
            }
        }
        if (this.GetRoster().GetOwnerRoot().IsBlocked(this.GetItemList().GetWorkspace()))
        {
            this.toggleMenuItem.Text = MessageTexts.MessageTextTwo;
            this.toggleMenuItem.Image = ImageResources.ResourceBitmap71();
        }
        else
        {
            this.toggleMenuItem.Text = MessageTexts.MessageTextOne;
            this.toggleMenuItem.Image = ImageResources.ResourceBitmap62();
        }
    }

    #region METHOD : OnOpenMenuClick
    /// <summary>
    /// Collapses the list before dispatching; a sender that matches none of the three open items
    /// gets only the collapse.
    /// </summary>
    private void OnOpenMenuClick(object sender, EventArgs e)
    {
        this.GetItemList().TryCollapse(true);
        if ((object)sender == (object)this.openThirdMenuItem)
        {
            WorkflowActions.ExecuteEmployeeOperation(this.GetRoster(), OpenTarget.Third);
            return;
        }
        if ((object)sender == (object)this.openFirstMenuItem)
        {
            WorkflowActions.ExecuteEmployeeOperation(this.GetRoster(), OpenTarget.First);
            return;
        }
        if ((object)sender == (object)this.openSecondMenuItem)
        {
            WorkflowActions.ExecuteEmployeeOperation(this.GetRoster(), OpenTarget.Second);
        }
    }

    #endregion
    #region METHOD : OnShowDetailsClick
    /// <summary>
    /// Each failed guard returns silently, so a refused removal gives the user no feedback; when
    /// all pass, the panel's RemoveEmployee receives this cell.
    /// </summary>
    private void OnShowDetailsClick(object sender, EventArgs e)
    {
        if (this.GetRoster().IsLocked())
        {
            return;
        }
        if (this.GetItemList().IsReadOnly())
        {
            return;
        }
        if (!WorkflowActions.ContainsEmployee(this.GetRoster()))
        {
            return;
        }
        this.GetItemList().RemoveEmployee(this);
    }

    #endregion
    #region METHOD : OnToggleClick
    private void OnToggleClick(object sender, EventArgs e)
    {
        // The command carries the opposite of the current IsBlocked state.
        bool toggled = !this.GetRoster().GetOwnerRoot().IsBlocked(this.GetItemList().GetWorkspace());
        // For example, an owner that is blocked now gives toggled = false, matching the toggle
        // text chosen when the menu opened.
        ToggleCommand command = new ToggleCommand(this.GetRoster(), this.GetItemList().GetWorkspace(), toggled);
        CommandHistory.GetInstance().Execute(command);
    }

    #endregion
    #region METHOD : OnCellDragDrop
    /// <summary>
    /// This cell is the drop target; the dragged employee is whatever SelectionState2 currently
    /// holds, and the panel call runs through InvokeSafely.
    /// </summary>
    private void OnCellDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
    {
        SelectionState2.InvokeSafely(this.DropOnParent);
    }

    /// <summary>
    /// Effect and colour are set here on entry only; DragLeave clears the colour back to
    /// Transparent and collapses the layout.
    /// </summary>
    private void OnCellDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
    {
        Action updateFeedback = () =>
        {
            // With no current employee in SelectionState2 the drop is refused and the status line
            // is emptied.
            if (SelectionState2.GetCurrentEmployee() == null)
            {
                e.Effect = DragDropEffects.None;
                MainForm.GetInstance().GetStatusLabel().Text = string.Empty;
                return;
            }

            bool isWarning;
            // An empty string means the assignment is allowed; isWarning then chooses orange over
            // green for an allowed assignment that carries a warning.
            string errorMessage = SelectionState2.ValidateAssignment(this, out isWarning);
            WorkspaceSession dragged = SelectionState2.GetCurrentEmployee();
            // HasSelectedDay chooses between two message templates, both for the refusal text and
            // for the acceptance text.
            bool Ctrl = SelectionState2.HasSelectedDay();
            if (errorMessage != string.Empty)
            {
                e.Effect = DragDropEffects.None;

                if (dragged != null)
                {
                    MainForm.GetInstance().GetStatusLabel().Text = (Ctrl ?
                        LocalizedText.GetTextUnflagged(ResourceStrings.grv(2000318396), new string[] { dragged.GetOwnerName(), this.GetRoster().GetOwnerName(), errorMessage })
                        : LocalizedText.GetTextUnflagged(ResourceStrings.grv(2000318386), new string[] { dragged.GetOwnerName(), this.GetRoster().GetOwnerName(), errorMessage }));
                }
                this.BackColor = Color.Red;
            }
            else
            {
                e.Effect = DragDropEffects.Move;

                if (dragged != null)
                {
                    MainForm.GetInstance().GetStatusLabel().Text = (Ctrl ?
                        LocalizedText.GetTextUnflagged(ResourceStrings.grv(2000318424), new string[] { dragged.GetOwnerName(), this.GetRoster().GetOwnerName() })
                        : LocalizedText.GetTextUnflagged(ResourceStrings.grv(2000318382), new string[] { dragged.GetOwnerName(), this.GetRoster().GetOwnerName() }));
                }
                if (isWarning)
                {
                    this.BackColor = Color.Orange;
                }
                else
                {
                    // Green (34, 199, 34) marks a clean assignment, as red marks a refusal and
                    // orange a warning.
                    this.BackColor = Color.FromArgb(34, 199, 34);
                }
            }
        };

        SelectionState2.InvokeSafely(updateFeedback);
    }
    #endregion

    #region METHOD : DropOnParent
    /// <summary>
    /// Passes this cell to the parent panel as the drop target.
    /// </summary>
    private void DropOnParent()
    {
        ItemListPanel panel = GetItemList();
        DraggableCell cell = this;
        panel.DropItemOn(cell);
    }

    #endregion
    #region METHOD : ResetDropHighlight
    /// <summary>
    /// Sets Transparent directly rather than calling ApplyBackColor; the two match as long as the
    /// stored resting colour is Transparent.
    /// </summary>
    private void ResetDropHighlight()
    {
        DraggableCell self = this;
        self.BackColor = Color.Transparent;
        GetItemList().CollapseLayout();
    }
    #endregion
}
