/*
 * Draws one day record as a small bordered gradient tile at a given position, showing the record's
 * date in compact or full form depending on its group. Hovering reverses the gradient, a click
 * makes the record the selected scope and a double-click shows its details. A context menu routes
 * to delete confirmation, details, a report, or a mark command run through the command history.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class PersonTile : GradientLabel {

    private DayRecord _TBTimetableRow;
    private ContextMenuStrip myMenu;
    private ToolStripMenuItem mainItem;
    private ToolStripMenuItem heightItem;
    private ToolStripMenuItem widthItem;
    private ToolStripMenuItem decItem;
    private ToolStripMenuItem incItem;
    private System.ComponentModel.IContainer components;

    public PersonTile(int left, int top, DayRecord tr) {
        InitializeComponent();
        SetGradientStart(Color.Gray);
        SetGradientEnd(Color.LightGray);
        this._TBTimetableRow = tr;
        // The record must be stored before RefreshText, which reads it to build the tile's text.
        RefreshText();
        Location = new Point(left, top);
    }

    public void RefreshText() {
        // A record whose group is abbreviated gets the compact date format; any other record gets
        // the full one.
        if (_TBTimetableRow.GetGroup().IsAbbreviated()) {
            Text = _TBTimetableRow.FormatDateWith(DateFormat.Compact);
            return;
        }
        Text = _TBTimetableRow.FormatDateWith(DateFormat.Full);
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Mouse enter and mouse leave both swap the two gradient colours and repaint, so a leave that
    /// follows an enter restores the original order.
    /// </summary>
    private void InitializeComponent() {
        SuspendLayout();
        Size = new Size(100, 25);
        BackColor = Color.Ivory;
        Font = new Font(Libraries.ArialName, 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        TextAlign = ContentAlignment.MiddleCenter;
        BorderStyle = BorderStyle.FixedSingle;
        MouseEnter += delegate {
            Color temp = GetGradientStart();
            SetGradientStart(GetGradientEnd());
            SetGradientEnd(temp);
            Invalidate();
        };
        MouseLeave += delegate {
            Color temp = GetGradientStart();
            SetGradientStart(GetGradientEnd());
            SetGradientEnd(temp);
            Invalidate();
        };
        MouseClick += delegate {
            ItemListOps.SetSelectedScope(_TBTimetableRow);
            Focus();
        };
        DoubleClick += delegate {
            DeleteConfirmation.ShowDayDetails(_TBTimetableRow);
        };
        ResumeLayout(false);
        PerformLayout();
        CreateContextMenuStrip();
    }

    private void CreateContextMenuStrip() {
        mainItem = new ToolStripMenuItem(Libraries.RecalcLocations);
        mainItem.Click += delegate {
            DeleteConfirmation.ConfirmDeleteDay(_TBTimetableRow);
        };
        mainItem.Image = Resources2.LoadBitmap30();
        heightItem = new ToolStripMenuItem(Libraries.ResetVerticalSpace);
        heightItem.Click += MarkItem_Click;
        heightItem.Image = Resources2.LoadBitmap01();
        widthItem = new ToolStripMenuItem(Libraries.ResetHorizontalSpace);
        widthItem.Click += MarkItem_Click;
        widthItem.Image = Resources2.LoadBitmap48();
        decItem = new ToolStripMenuItem(Libraries.DecDuty);
        decItem.Click += delegate {
            DeleteConfirmation.ShowDayDetails(_TBTimetableRow);
        };
        decItem.Image = Resources2.LoadBitmap09();
        incItem = new ToolStripMenuItem(Libraries.IncDuty);
        incItem.Click += delegate {
            DeleteConfirmation.ShowDayReport(_TBTimetableRow);
        };
        incItem.Image = Resources2.LoadBitmap59();
        myMenu = new ContextMenuStrip();
        myMenu.Items.AddRange(new ToolStripItem[] { incItem, heightItem, widthItem, mainItem, decItem });
        myMenu.Name = "ctxMnuTimetable";
        myMenu.Size = new Size(153, 48);
        ContextMenuStrip = myMenu;
    }

    /// <summary>
    /// heightItem sends up = true and widthItem, the other item wired to this handler, sends false;
    /// the change goes through CommandHistory rather than acting on the record directly.
    /// </summary>
    private void MarkItem_Click(object sender, EventArgs e) {
        bool up = sender == heightItem;
        MarkEventArgs args = new MarkEventArgs(_TBTimetableRow, up);
        CommandHistory.GetInstance().ExecuteCommand(args);
    }
}
