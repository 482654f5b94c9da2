/*
 * Acts as a thin draggable bar whose vertical position encodes an integer value between a minimum
 * and a maximum, with a floating text label kept centred above or below it on the given panel.
 * Dragging with the left button shifts the value by the mouse's vertical movement, clamps it,
 * moves the bar and raises two notifications. Value-changed handlers run on every accepted
 * SetValue, and user-dragged handlers run only after a drag. The handler lists are kept in
 * delegate fields updated with compare-and-swap loops.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ValueSlider : Label {
    private int mousePos;
    private int vertOffset;
    private Label mouseLabel;
    private BarEventHandler Resized;
    private BarEventHandler Resizing;
    private int lowerLimit;
    private int upperLimit;
    private bool vertical;
    private int vertShiftPri;
    private int vertShiftSec;

    /// <summary>
    /// Starts at value 0 in the range 0 to 300; Updating places the bar's top at the value plus
    /// initOffset.
    /// </summary>
    public ValueSlider(bool vert, int initOffset, Control panel) {
        Height = 5;
        mousePos = 0;
        SetMinimum(0);
        SetMaximum(300);

        SetDraggable(vert);
        vertOffset = initOffset;

        // Create a label for the mouse
        mouseLabel = new Label();
        mouseLabel.AutoSize = true;
        mouseLabel.BackColor = Color.White;
        mouseLabel.Name = "mouseLabel";
        mouseLabel.Size = new Size(37, 13);
        mouseLabel.Parent = panel;
        mouseLabel.BringToFront();

        // Event handlers for position change
        MouseMove += Resizer_MouseMove;
        SizeChanged += TimetableRowResizer_SizeChanged;

        MouseEnter += delegate { Cursor = Cursors.Hand; };
        Updating();
    }

    /// <summary>
    /// Retries the combine until no other thread has replaced Resized between the read and the
    /// exchange, so concurrent subscriptions are not lost; the other three methods follow the same
    /// pattern.
    /// </summary>
    public void AddUserDragged(BarEventHandler ev) {
        BarEventHandler tmp = Resized;
        BarEventHandler comparand;
        do {
            comparand = tmp;
            BarEventHandler combined = (BarEventHandler)Delegate.Combine(comparand, ev);
            tmp = System.Threading.Interlocked.CompareExchange(ref Resized, combined, comparand);
        } while (tmp != comparand);
    }

    public void RemoveUserDragged(BarEventHandler ev) {
        BarEventHandler tmp = Resized;
        BarEventHandler comparand;
        do {
            comparand = tmp;
            BarEventHandler combined = (BarEventHandler)Delegate.Remove(comparand, ev);
            tmp = System.Threading.Interlocked.CompareExchange(ref Resized, combined, comparand);
        } while (tmp != comparand);
    }

    public void AddValueChanged(BarEventHandler ev) {
        BarEventHandler tmp = Resizing;
        BarEventHandler comparand;
        do {
            comparand = tmp;
            BarEventHandler combined = (BarEventHandler)Delegate.Combine(comparand, ev);
            tmp = System.Threading.Interlocked.CompareExchange(ref Resizing, combined, comparand);
        } while (tmp != comparand);
    }

    public void RemoveValueChanged(BarEventHandler ev) {
        BarEventHandler tmp = Resizing;
        BarEventHandler comparand;
        do {
            comparand = tmp;
            BarEventHandler combined = (BarEventHandler)Delegate.Remove(comparand, ev);
            tmp = System.Threading.Interlocked.CompareExchange(ref Resizing, combined, comparand);
        } while (tmp != comparand);
    }

    public int GetValue() {
        return mousePos;
    }

    /// <summary>
    /// Values outside the range are ignored without notice, so nothing moves and no handler runs.
    /// </summary>
    public void SetValue(int v) {
        if (v <= GetMaximum() && v >= GetMinimum()) {
            mousePos = v;
            Updating();
            RaiseValueChanged(new PointerArgs(mousePos, this));
        }
    }

    public int GetMinimum() {
        return lowerLimit;
    }

    public void SetMinimum(int v) {
        lowerLimit = v;
    }

    public int GetMaximum() {
        return upperLimit;
    }

    public void SetMaximum(int v) {
        upperLimit = v;
    }

    public string GetLabelText() {
        return mouseLabel.Text;
    }

    public void SetLabelText(string s) {
        mouseLabel.Text = s;
        // The label auto-sizes, so new text changes its width and the label must be recentred.
        TimetableRowResizer_SizeChanged(null, null);
    }

    public bool GetDraggable() {
        return vertical;
    }

    private void SetDraggable(bool v) {
        vertical = v;
    }

    public int GetSpacingBefore() {
        return vertShiftPri;
    }

    public void SetSpacingBefore(int v) {
        vertShiftPri = v;
    }

    public int GetSpacingAfter() {
        return vertShiftSec;
    }

    public void SetSpacingAfter(int v) {
        vertShiftSec = v;
    }

    public Font GetLabelFont() {
        return mouseLabel.Font;
    }

    public void SetLabelFont(Font v) {
        mouseLabel.Font = v;
    }

    private void Resizer_MouseMove(object sender, MouseEventArgs e) {
        // e.Y is relative to the bar's top and so is the offset from the current value; for
        // example, value 100 and e.Y of -7 give 93. A zero offset raises nothing.
        if ((e.Button & MouseButtons.Left) != 0 && e.Y != 0) {
            // Determine the new position.
            int value = mousePos + e.Y;
            // Clamping first means SetValue always accepts the value, so a drag past the limits
            // pins the value at them instead of being dropped.
            if (value < GetMinimum()) {
                value = GetMinimum();
            } else if (value > GetMaximum()) {
                value = GetMaximum();
            }
            SetValue(value);
            RaiseUserDragged(new PointerArgs(mousePos, this));
        }
    }

    private void Updating() {
        Point topLeft = Location;
        Location = new Point(topLeft.X, mousePos + (vertOffset));

        // Above 25, the label sits 25 pixels above the value, otherwise 5 pixels below it; for
        // example, 40 gives Y 15 and 10 gives Y 15. Its X centres it on the bar: a bar width of
        // 100 and a label width of 37 give an offset of 31.
        if (mousePos > 25) {
            mouseLabel.Location = new Point((Location.X + ((Width - mouseLabel.Width) / 2)), (mousePos - 25));
        } else {
            mouseLabel.Location = new Point((Location.X + ((Width - mouseLabel.Width) / 2)), (mousePos + 5));
        }
    }

    private void TimetableRowResizer_SizeChanged(object sender, EventArgs e) {
        mouseLabel.Location = new Point((Location.X + ((Width - mouseLabel.Width) / 2)), mouseLabel.Location.Y);
    }

    protected void RaiseUserDragged(PointerArgs args) {
        if (Resized != null) {
            Resized(this, args);
        }
    }

    protected void RaiseValueChanged(PointerArgs args) {
        if (Resizing != null) {
            Resizing(this, args);
        }
    }
}
