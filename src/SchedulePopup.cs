/*
 * A draggable panel that draws one roster group's days as columns of hourly time bars. Each
 * booking gets a status box, coloured by the owner's request state and checked when the owner's
 * schema selects it. The constructor stores the session and group, limits the size for long
 * groups, draws once and wires dragging on the top strip. LoadModel later rebinds to another
 * session and refreshes the existing bars and boxes in place. Clicking the header or the body
 * hides the control.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal sealed class SchedulePopup : UserControl, IPopupHost
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel pHeader;
    private System.Windows.Forms.Label lblName;
    private System.Windows.Forms.Panel pBottom;
    private System.Windows.Forms.Panel pTop;
    private bool dragging;
    private Point dragCursorPoint;
    private RosterGroup member;
    private WorkspaceSession settings;

    public SchedulePopup(WorkspaceSession settings, RosterGroup member)
    {
        InitializeComponent();
        SetModel(settings);
        SetSettings(member);
        // More than seven days caps the width at 370 and turns on scrolling in the body.
        if (member.GetDayCount() > 7)
        {
            this.MaximumSize = new Size(370, 0);
            this.MinimumSize = new Size(100, 350);
            this.pBottom.AutoScroll = true;
        }
        DrawShifts();
        lblName.Text = settings.GetOwnerName();
        pTop.MouseDown += (s, e) =>
        {
            dragging = true;
            // Records the grab point in pTop's coordinates. pTop is docked at the control's
            // top-left, so these equal the control's own coordinates.
            dragCursorPoint = new Point(e.X, e.Y);
        };
        pTop.MouseUp += (s, e) => 
        {
            dragging = false; 
        };
        pTop.MouseMove += (s, e) =>
        {

            if (dragging)
            {
                // Moving by the cursor's offset from the grab point keeps the grabbed pixel under
                // the cursor. The result is converted into Parent coordinates, so the control must
                // have a parent.
                Point dragOffset = new Point(e.X - dragCursorPoint.X,
                                             e.Y - dragCursorPoint.Y);
                this.Location = Parent.PointToClient(
                    this.PointToScreen(dragOffset));
            }
        };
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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.pHeader = new System.Windows.Forms.Panel();
        this.lblName = new System.Windows.Forms.Label();
        this.pBottom = new System.Windows.Forms.Panel();
        this.pTop = new System.Windows.Forms.Panel();
        this.pHeader.SuspendLayout();
        this.SuspendLayout();
        // 
        // pHeader
        // 
        this.pHeader.BackColor = System.Drawing.Color.LemonChiffon;
        this.pHeader.Controls.Add(this.lblName);
        this.pHeader.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pHeader.Location = new System.Drawing.Point(0, 102);
        this.pHeader.Name = "pHeader";
        this.pHeader.Size = new System.Drawing.Size(268, 23);
        this.pHeader.TabIndex = 0;
        this.pHeader.MouseClick += new System.Windows.Forms.MouseEventHandler(pHeader_Click);
        // 
        // lblName
        // 
        this.lblName.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblName.ForeColor = System.Drawing.Color.RoyalBlue;
        this.lblName.Location = new System.Drawing.Point(0, 0);
        this.lblName.Name = "lblName";
        this.lblName.Size = new System.Drawing.Size(268, 23);
        this.lblName.TabIndex = 0;
        this.lblName.Text = "Virtual";
        this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // pBottom
        // 
        this.pBottom.AutoSize = true;
        this.pBottom.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.pBottom.BackColor = System.Drawing.Color.White;
        this.pBottom.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pBottom.Location = new System.Drawing.Point(0, 14);
        this.pBottom.Name = "pBottom";
        this.pBottom.Size = new System.Drawing.Size(268, 88);
        this.pBottom.TabIndex = 1;
        this.pBottom.MouseClick += new System.Windows.Forms.MouseEventHandler(pHeader_Click);
        // 
        // pTop
        // 
        this.pTop.BackColor = System.Drawing.Color.RoyalBlue;
        this.pTop.Cursor = System.Windows.Forms.Cursors.NoMove2D;
        this.pTop.Dock = System.Windows.Forms.DockStyle.Top;
        this.pTop.Location = new System.Drawing.Point(0, 0);
        this.pTop.Name = "pTop";
        this.pTop.Size = new System.Drawing.Size(268, 14);
        this.pTop.TabIndex = 0;
        // 
        // VirtualMemberControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.Controls.Add(this.pBottom);
        this.Controls.Add(this.pHeader);
        this.Controls.Add(this.pTop);
        this.Name = "VirtualMemberControl";
        this.Size = new System.Drawing.Size(268, 125);
        this.pHeader.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    public RosterGroup GetSettings()
    {
        return this.member;
    }

    public void SetSettings(RosterGroup member)
    {
        this.member = member;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public WorkspaceSession Model()
    {
        return this.settings;
    }

    private void SetModel(WorkspaceSession settings)
    {
        this.settings = settings;
    }

    /// <summary>
    /// Does not rebuild anything. Only the existing TimeRangeBar children of the body and their
    /// StatusLabel children are updated, so the days and bookings shown stay those drawn by
    /// DrawShifts.
    /// </summary>
    public void LoadModel(WorkspaceSession settings)
    {
        this.SetModel(settings);
        this.lblName.Text = settings.GetOwnerName();
        foreach (Control ctrl in this.pBottom.Controls)
        {
            TimeRangeBar tray = ctrl as TimeRangeBar;
            if (tray == null)
                continue;
            DayRecord day = tray.GetSchedule();
            tray.ApplyRange(this.Model().GetOwnerSchema().GetDayRange(day));
            foreach (Control ctrl2 in tray.Controls)
            {
                StatusLabel box = ctrl2 as StatusLabel;
                if (box != null)
                {
                    box.ApplyTheme(this.Model().GetOwner().GetRequestState(box.GetCell().GetPeriod()));
                    bool added = this.Model().GetOwnerSchema().IsSelected(box.GetCell());
                    box.SetChecked(added);
                }
            }
        }
    }

    private void DrawShifts()
    {
        int padding = 5;
        int gap = 5;
        int width = 40;
        int interval = 15;
        int traysize = 40;
        int vcellheight = 10;
        int vcellpad = 5;
        int r = 0;

        // The hour span covers both the group's day summary and the host's time window, and an end
        // with minutes rounds up. For example, a summary of 8:00–16:30 and a window of 7–18 give
        // minH 7 and maxH 18 (17 after rounding, then raised to 18).
        TimeWindow viewTime = ScheduleHelpers.SummarizeDay(GetSettings());
        int minH = viewTime.GetStartHour();
        TimeWindow mTime = GetSettings().GetHost().GetSettings().GetTimeWindow();
        int maxH = viewTime.GetEndHour();
        if (viewTime.GetEndMinute() > 0) maxH++;
        if (minH > mTime.GetStartHour()) minH = mTime.GetStartHour();
        if (maxH < mTime.GetEndHour()) maxH = mTime.GetEndHour();

        this.pBottom.SuspendLayout();
        // Empties the body first, so each drawing starts without earlier labels or bars.
        ComboHelper.DisposeAll(this.pBottom.Controls);
        Font font = new Font("Microsoft Sans Serif", 5, (FontStyle)((System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((byte)(238)));
        TimeRangeBar previoustray = null;
        foreach (DayRecord day in GetSettings().GetShifts())
        {
            Label lbl = new Label();
            lbl.Text = day.FormatDate(DateFormat.ShortDay);
            // Column r puts its header at x = 45 + 45r and its bar at x = 46 + 45r. For example,
            // the third day (r = 2) has its bar at x = 136.
            lbl.Location = new Point(padding + traysize + r * (width + vcellpad), gap);
            lbl.Size = new Size(width, interval);
            lbl.BackColor = Color.Beige;
            lbl.BorderStyle = BorderStyle.FixedSingle;
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            pBottom.Controls.Add(lbl);

            // Each bar spans from minH to the summary's end, not to maxH, at 10 pixels per hour. A
            // 9.5-hour span is 95 pixels tall.
            TimeWindow pTime = new TimeWindow(day.GetDate(), minH, 0, viewTime.GetEndHour(), viewTime.GetEndMinute());
            TimeRangeBar tray = new TimeRangeBar(day, pTime, vcellheight, true);
            tray.Size = new Size(width + 2, (int)(pTime.GetDurationHours() * vcellheight));
            int Y = interval + gap + 1;
            int X = r * (width + gap) + traysize + padding + 1;
            tray.Location = new Point(X, Y);
            tray.Enabled = false;

            pBottom.Controls.Add(tray);
            tray.ApplyRange(Model().GetOwnerSchema().GetDayRange(day));
            tray.SetRowFilter(this);
            tray.SetNextBar(previoustray);
            previoustray = tray;

            // Each inner list becomes one sub-column 40 / count wide. With three lists, each box
            // is 13 wide and list n starts at x = 1 + 14n.
            List<List<Booking2>> sA = AssignmentPartitioner.GroupNonOverlapping(day);
            int n = 0;
            int total = sA.Count;
            foreach (List<Booking2> stack in sA)
            {
                int i = 0;
                foreach (Booking2 shift in stack)
                {
                    bool added = Model().GetOwnerSchema().IsSelected(shift);
                    StatusLabel shiftBox = new StatusLabel(added, shift);
                    shiftBox.Width = width / total;
                    int X2 = 1 + n * (width / total + 1);
                    int Y2 = 0;
                    // A booking with no start day set is placed by its start time and sized by its
                    // full length. One that starts on this day runs to the end of the day. One
                    // that belongs to another day starts at the top, sized by its hours past the
                    // end hour. For example, a 9:30 start with minH 7 gives y = 25.
                    if (!shift.GetPeriod().IsStartDaySet())
                    {
                        shiftBox.Height = (int)(shift.GetHours() * vcellheight);
                        Y2 = (int)((shift.GetPeriod().GetStartHour() + shift.GetPeriod().GetStartMinute() / 60.0 - minH) * vcellheight);
                    } else if (shift.GetSchedule() == day) 
                    {
                        shiftBox.Height = (int)(shift.GetPeriod().HoursUntilEndOfDay() * vcellheight);
                        Y2 = (int)((shift.GetPeriod().GetStartHour() + shift.GetPeriod().GetStartMinute() / 60.0 - minH) * vcellheight);
                    } else 
                    {
                        shiftBox.Height = (int)(shift.GetPeriod().HoursPastEndHour() * vcellheight);
                    }
                    // Each later booking in the same list moves down 2 more pixels; the third
                    // moves down 4.
                    Y2 += 2 * i;
                    shiftBox.Location = new Point(X2, Y2);
                    tray.Controls.Add(shiftBox);
                    i++;
                    shiftBox.ApplyTheme(Model().GetOwner().GetRequestState(shift.GetPeriod()));
                }
                n++;
            }
            r++;
        }
        //add left labels
        List<string> times = ScheduleHelpers.HourLabels(minH);
        int j = 0;
        // Adds one label per hour from minH through maxH inclusive, 10 pixels apart, taking the
        // texts in order from the HourLabels list.
        for (int v = minH; v < maxH + 1; v++)
        {
            EmployeeLabel lbl = new EmployeeLabel(
                padding, interval + gap + (v - minH) * vcellheight, 
                times[j++]);
            lbl.Size = new Size(traysize, vcellheight);
            lbl.Font = font;
            this.pBottom.Controls.Add(lbl);
        }
        this.pBottom.ResumeLayout();
        // The shared font is freed only when the control is disposed, because the hour labels keep
        // using it.
        this.Disposed += (s, e) => font.Dispose();
    }

    private void pHeader_Click(object sender, MouseEventArgs e)
    {
        this.Hide();
    }
}
