using SOLMERENRoster.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// The main window's info panel: lists the document's holidays (appointments) that fall in the range picked
/// in its header, and opens them for editing. (Version B called this panel RosterView.)
/// </summary>
internal sealed class RosterForm2 : UserControl {
	private System.ComponentModel.IContainer components;
	private OwnerDrawListView courseListView;
	private ColumnHeader columnHeaderDate;
	private ColumnHeader columnHeaderCourse;
	private ColumnHeader columnHeaderLocation;
	private Panel panelControls;
	private DateRangePicker dateRangeControl;
	private Label labelDateRange;
	private ContextMenuStrip contextMenuStrip1;
	private ToolStripMenuItem newToolStripMenuItem;
	private ToolStripMenuItem editToolStripMenuItem;
    /// <summary>
    /// Backing store for the virtual list. Its count must match VirtualListSize, because
    /// RetrieveVirtualItem indexes into it.
    /// </summary>
    private List<Appointment> courses;
	private Color BackColour1 = Settings.Default.AppBackColour1;
	private Color BackColour2 = Settings.Default.AppBackColour2;

	public RosterForm2() {
		InitializeComponent();
        courses = new List<Appointment>();
        InitializeUI();

        // Any change to the range selection rebuilds the list. This is hooked up after
        // InitializeUI, so the initial selection made there does not trigger a refresh through
        // this handler.
        dateRangeControl.AddValueChanged((a, e) => ListAppointmentsInRange());

        // Repaints use BackColour1/2, which are kept in step through this handler.
        Settings.Default.SettingChanging += new System.Configuration.SettingChangingEventHandler(Default_SettingChanging);
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.panelControls = new System.Windows.Forms.Panel();
        this.dateRangeControl = new DateRangePicker();
        this.labelDateRange = new System.Windows.Forms.Label();
        this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.courseListView = new OwnerDrawListView();
        this.columnHeaderDate = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
        this.columnHeaderCourse = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
        this.columnHeaderLocation = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
        this.panelControls.SuspendLayout();
        this.contextMenuStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelControls
        // 
        this.panelControls.BackColor = System.Drawing.Color.Transparent;
        this.panelControls.Controls.Add(this.dateRangeControl);
        this.panelControls.Controls.Add(this.labelDateRange);
        this.panelControls.Dock = System.Windows.Forms.DockStyle.Top;
        this.panelControls.Location = new System.Drawing.Point(0, 0);
        this.panelControls.Name = "panelControls";
        this.panelControls.Size = new System.Drawing.Size(561, 32);
        this.panelControls.TabIndex = 10;
        // 
        // dateRangeControl
        // 
        this.dateRangeControl.BackColor = System.Drawing.Color.Transparent;
        this.dateRangeControl.Location = new System.Drawing.Point(85, 3);
        this.dateRangeControl.Name = "dateRangeControl";
        this.dateRangeControl.SetSelectedIndex(-1);
        this.dateRangeControl.Size = new System.Drawing.Size(477, 26);
        this.dateRangeControl.TabIndex = 10;
        // 
        // labelDateRange
        // 
        this.labelDateRange.AutoSize = true;
        this.labelDateRange.BackColor = System.Drawing.Color.Transparent;
        this.labelDateRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelDateRange.ForeColor = System.Drawing.Color.RoyalBlue;
        this.labelDateRange.Location = new System.Drawing.Point(6, 11);
        this.labelDateRange.Name = "labelDateRange";
        this.labelDateRange.Size = new System.Drawing.Size(46, 13);
        this.labelDateRange.TabIndex = 0;
        // 
        // contextMenuStrip1
        // 
        this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.newToolStripMenuItem,
        this.editToolStripMenuItem});
        this.contextMenuStrip1.Name = "contextMenuStrip1";
        this.contextMenuStrip1.Size = new System.Drawing.Size(130, 48);
        this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
        // 
        // newToolStripMenuItem
        // 
        this.newToolStripMenuItem.Name = "newToolStripMenuItem";
        this.newToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
        this.newToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
        // 
        // editToolStripMenuItem
        // 
        this.editToolStripMenuItem.Name = "editToolStripMenuItem";
        this.editToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
        this.editToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
        // 
        // courseListView
        // 
        this.courseListView.SetAutoSizeSuppressed(false);
        this.courseListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeaderDate,
        this.columnHeaderCourse,
        this.columnHeaderLocation});
        this.courseListView.ContextMenuStrip = this.contextMenuStrip1;
        this.courseListView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.courseListView.SetDrawFlags(ColumnSizing.Default);
        this.courseListView.FullRowSelect = true;
        this.courseListView.GridLines = true;
        this.courseListView.Location = new System.Drawing.Point(0, 32);
        this.courseListView.Name = "courseListView";
        this.courseListView.OwnerDraw = true;
        this.courseListView.Size = new System.Drawing.Size(561, 103);
        this.courseListView.TabIndex = 9;
        this.courseListView.UseCompatibleStateImageBehavior = false;
        this.courseListView.View = System.Windows.Forms.View.Details;
        this.courseListView.VirtualMode = true;
        this.courseListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.courseListView_MouseDoubleClick);
        this.courseListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.courseListView_ColumnClick);
        this.courseListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler((a, e) => {
        if (e.ItemIndex < this.courses.Count) {
                Appointment listCourse = this.courses[e.ItemIndex];
                ListViewItem listItem = new ListViewItem(
                    new string[] { 
                    DateTimeExtensions.ToFormattedDate(listCourse.GetDate(), DateFormat.Short),
                    listCourse.GetTitle(), 
                    listCourse.GetDescription() });

                listItem.Tag = listCourse;
                e.Item = listItem;
            }
        });
        // 
        // columnHeaderDate
        // 
        this.columnHeaderDate.Width = 100;
        // 
        // columnHeaderCourse
        // 
        this.columnHeaderCourse.Width = 93;
        // 
        // columnHeaderLocation
        // 
        this.columnHeaderLocation.Width = 200;
        // 
        // RosterForm2
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.courseListView);
        this.Controls.Add(this.panelControls);
        this.Name = "RosterForm2";
        this.Size = new System.Drawing.Size(561, 135);
        this.panelControls.ResumeLayout(false);
        this.panelControls.PerformLayout();
        this.contextMenuStrip1.ResumeLayout(false);
        this.ResumeLayout(false);

	}
	#endregion

    /// <summary>
    /// Gets the height of the control bar
    /// </summary>
    public int GetHeaderHeight() {
        return panelControls.Height;
    }

    /// <summary>
    /// Gets the date range control in this instance
    /// </summary>
    public DateRangePicker GetDateRangePicker() {
        return dateRangeControl;
    }

    /// <summary>
    /// Clears the appointment list
    /// </summary>
    public void ClearAppointments() {
        // In virtual mode the size is what the view draws from, so it is zeroed along with the
        // backing list (a virtual list holds no items of its own; Mono refuses Items.Clear on one).
        courseListView.VirtualListSize = 0;
        courses.Clear();
    }

	/// <summary>
	/// Lists the current document's appointments that fall in the picked range. The period
	/// ranges are measured against the current schedule period, with each appointment's date
	/// standing for both its start and its end.
	/// </summary>
	public void ListAppointmentsInRange() {
        // Every exit path below must reach EndUpdate, including the early return.
        courseListView.BeginUpdate();
        courses.Clear();

        Document2 dataSource = MainForm.GetCurrentDocument();
        // An index of -1 means no range is chosen. With no document there is nothing to list
        // either.
        if(dateRangeControl.GetSelectedIndex() == -1 || dataSource == null) {
            courseListView.EndUpdate();
            this.courseListView.VirtualListSize = 0;
            return;
        }

        RosterGroup period = dataSource.GetCurrentGroup();
        BookingStatus range = dateRangeControl.GetSelectedKind();
        // Without a current period, periodStart is MinValue and periodEnd is MaxValue, so the
        // period ranges match nothing.
        DateTime periodEnd = period != null ? period.GetLastDate() : DateTime.MaxValue;
        DateTime periodStart = period != null ? period.GetFirstDate() : DateTime.MinValue;

        foreach(Appointment c in dataSource.GetActiveAppointments()) {
            DateTime date = c.GetDate().Date;
            if(     range == BookingStatus.All
                || (range == BookingStatus.Future && date >= periodEnd)
                || (range == BookingStatus.Past && date <= periodStart)
                || (range == BookingStatus.InPeriod && date >= periodEnd && date <= periodStart)
                || (range == BookingStatus.NotEnded && date >= periodStart)
                || (range == BookingStatus.Custom && date >= dateRangeControl.GetStartDate() && date <= dateRangeControl.GetEndDate()))
            {
                courses.Add(c);
            }
        }

        // The size is set only after the backing list is complete, so every index the view asks
        // for exists.
        this.courseListView.VirtualListSize = courses.Count;  
        courseListView.EndUpdate();
	}

    /// <summary>
    /// The presets are the ones the booking editor offers, and the period range is picked.
    /// </summary>
    private void InitializeUI() {
        Dictionary<BookingStatus, string> ranges = new Dictionary<BookingStatus, string>();
        ranges.Add(BookingStatus.All, ResourceStrings.grv(2000309842));
        ranges.Add(BookingStatus.InPeriod, ResourceStrings.grv(2000309852));
        ranges.Add(BookingStatus.Future, ResourceStrings.grv(2000309838));
        ranges.Add(BookingStatus.Custom, ResourceStrings.grv(2000309880));

        dateRangeControl.LoadPresets(ranges);
        dateRangeControl.SetSelectedIndex(1);
    }

	/// <summary>
	/// Sorts the listView when there is a column header click
	/// </summary>
	private void courseListView_ColumnClick(object sender, ColumnClickEventArgs e) {
        courseListView.BeginUpdate();

        bool ascending = false;
        // None counts as ascending, so the first click sorts descending and each later click flips
        // the order.
        if(courseListView.Sorting == SortOrder.Ascending || courseListView.Sorting == SortOrder.None) {
            courseListView.Sorting = SortOrder.Descending;
            ascending = false;
        } else {
            courseListView.Sorting = SortOrder.Ascending;
            ascending = true;
        }

        // Multiplying the comparison by -1 reverses the order without needing a second comparer.
        int iSort = ascending ? 1 : -1;

		//Sort By Date
        if(e.Column == 0) {
            // The sort is applied to the backing list. The view reads rows from that list by
            // index.
            this.courses.Sort(delegate(Appointment first, Appointment second) {
                return iSort * first.GetDate().CompareTo(second.GetDate());
            });

		//Sort By Title
        } else if(e.Column == 1) {
            this.courses.Sort(delegate(Appointment first, Appointment second) {
                // Comparison ignores case. For example, "solmeren" and "SOLMEREN" sort as equal.
                return iSort * String.Compare(first.GetTitle(), second.GetTitle(), true);
            });

		//Sort By Description
        } else if(e.Column == 2) {   
            this.courses.Sort(delegate(Appointment first, Appointment second) {
                return iSort * String.Compare(first.GetDescription(), second.GetDescription(), true);
            });
        }

        courseListView.EndUpdate();
	}

    private void MenuItem_Click(object sender, EventArgs e) {
        if(sender == editToolStripMenuItem) {
            using(AppointmentForm form = new AppointmentForm(GetSelectedCourse()))
                form.ShowWindowDialog();
        } else if(sender == newToolStripMenuItem) {
            WorkflowActions.RunNoOperation();
        }
    }

    /// <summary>
    /// Returns the first selected row's appointment, or null when nothing is selected.
    /// </summary>
    private Appointment GetSelectedCourse() {
        Appointment c = null;
        if(courseListView.SelectedIndices.Count > 0) {
            c = courseListView.Items[courseListView.SelectedIndices[0]].Tag as Appointment;
        }
        return c;
    }

	/// <summary>
	/// Displays the context menu for the appointment list view
	/// if an item is under the cursor
	/// </summary>
    private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
        // If no item is found under the cursor, the menu does not open.
        Point p = courseListView.PointToClient(Cursor.Position);
        if(courseListView.GetItemAt(p.X, p.Y) == null) {
			e.Cancel = true;
			return;
		}

		editToolStripMenuItem.Enabled = GetSelectedCourse() != null;
	}

    private void courseListView_MouseDoubleClick(object sender, MouseEventArgs e) {
        // Double-click opens the editor only for a single selection.
        if(courseListView.SelectedIndices.Count == 1) {
            MenuItem_Click(editToolStripMenuItem, null);
        }
    }

    /// <summary>
    /// Handles the Settings changed event
    /// Updates the backcolour of the control bar
    /// </summary>
    private void Default_SettingChanging(object sender, System.Configuration.SettingChangingEventArgs e) {
        // NewValue is cast to the type expected for each setting name. Any other setting is
        // ignored.
        if(e.SettingName == "AppBackColour1") {
            BackColour1 = (Color)e.NewValue;
        } else if(e.SettingName == "AppBackColour2") {
            BackColour2 = (Color)e.NewValue;
        }
    }

    /// <summary>
    /// Colours in the control bar
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e) {
        base.OnPaintBackground(e);
        // This skips painting when the control or the bar has no size, since a zero-height
        // gradient rectangle is not drawn.
        if(Width > 0 && panelControls.Height > 0) {
            Graphics g = e.Graphics;

            // The 90 degree angle gives a top-to-bottom gradient from BackColour1 to BackColour2
            // across the bar.
            using(Brush b = new LinearGradientBrush(
            new Rectangle(0, 0, Width, panelControls.Height),
            BackColour1, BackColour2,
            90F))
                g.FillRectangle(b, new Rectangle(0, 0, Width, panelControls.Height));
        }
    }
}
