using SOLMERENRoster.Properties;
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// UserControl that lists courses
/// </summary>
internal sealed class RosterView : UserControl {
	private System.ComponentModel.IContainer components;
	private OwnerDrawListView courseListView;
	private ColumnHeader columnHeaderDate;
	private ColumnHeader columnHeaderCourse;
	private ColumnHeader columnHeaderLocation;
	private Panel panelControls;
	private DateRangeFilterControl dateRangeControl;
	private PictureBox pictureBox2;
	private Label labelDateRange;
	private ContextMenuStrip contextMenuStrip1;
	private ToolStripMenuItem newToolStripMenuItem;
	private ToolStripMenuItem editToolStripMenuItem;
	private ToolStripMenuItem deleteToolStripMenuItem;
    /// <summary>
    /// Backing store for the virtual list. Its count must match VirtualListSize, because
    /// RetrieveVirtualItem indexes into it.
    /// </summary>
    private List<Attachment2> courses;
	private Color BackColour1 = Settings.Default.AppBackColour1;
	private Color BackColour2 = Settings.Default.AppBackColour2;
	/// <summary>
	/// Constructs new RosterView
	/// </summary>
	public RosterView() {
		InitializeComponent();
        courses = new List<Attachment2>();
        InitializeUI();

        ImageList img = new ImageList();
        img.Images.Add(Resources2.LoadBitmap31());
        img.Images.Add(Resources2.LoadBitmap29());
        img.ColorDepth = ColorDepth.Depth32Bit;
        
		// Date gets the first image and Location gets the second. Course has no header image.
		courseListView.Columns[0].ImageIndex = 0;
        courseListView.Columns[2].ImageIndex = 1;
        courseListView.SetSmallImages(img);

        // Any change to the range selection rebuilds the list. This is hooked up after
        // InitializeUI, so the initial selection made there does not trigger a refresh through
        // this handler.
        dateRangeControl.AddValueChanged((a, e) => RefreshEntries());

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

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.panelControls = new System.Windows.Forms.Panel();
        this.dateRangeControl = new DateRangeFilterControl();
        this.pictureBox2 = new System.Windows.Forms.PictureBox();
        this.labelDateRange = new System.Windows.Forms.Label();
        this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.courseListView = new OwnerDrawListView();
        this.columnHeaderDate = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
        this.columnHeaderCourse = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
        this.columnHeaderLocation = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
        this.panelControls.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
        this.contextMenuStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelControls
        // 
        this.panelControls.BackColor = System.Drawing.Color.Transparent;
        this.panelControls.Controls.Add(this.dateRangeControl);
        this.panelControls.Controls.Add(this.pictureBox2);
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
        // pictureBox2
        // 
        this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
        this.pictureBox2.Image = Resources2.LoadBitmap20();
        this.pictureBox2.Location = new System.Drawing.Point(58, 8);
        this.pictureBox2.Name = "pictureBox2";
        this.pictureBox2.Size = new System.Drawing.Size(16, 16);
        this.pictureBox2.TabIndex = 9;
        this.pictureBox2.TabStop = false;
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
        this.labelDateRange.Text = "Course";
        // 
        // contextMenuStrip1
        // 
        this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.newToolStripMenuItem,
        this.editToolStripMenuItem,
        this.deleteToolStripMenuItem});
        this.contextMenuStrip1.Name = "contextMenuStrip1";
        this.contextMenuStrip1.Size = new System.Drawing.Size(130, 70);
        this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
        // 
        // newToolStripMenuItem
        // 
        this.newToolStripMenuItem.Image = Resources2.LoadBitmap21();
        this.newToolStripMenuItem.Name = "newToolStripMenuItem";
        this.newToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
        this.newToolStripMenuItem.Text = "New Course";
        this.newToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
        // 
        // editToolStripMenuItem
        // 
        this.editToolStripMenuItem.Name = "editToolStripMenuItem";
        this.editToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
        this.editToolStripMenuItem.Text = "Edit";
        this.editToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
        // 
        // deleteToolStripMenuItem
        // 
        this.deleteToolStripMenuItem.Image = Resources2.LoadBitmap22();
        this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
        this.deleteToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
        this.deleteToolStripMenuItem.Text = "Delete";
        this.deleteToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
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
        this.courseListView.SetDrawFlags(ListViewStyle.Themed);
        this.courseListView.FullRowSelect = true;
        this.courseListView.GridLines = true;
        this.courseListView.SetSmallImages(null);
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
                Attachment2 listCourse = this.courses[e.ItemIndex];
                ListViewItem listItem = new ListViewItem(
                    new string[] { 
                    DateTimeExtensions.ToFormattedDate(listCourse.gpi(), DateFormat.Day),
                    listCourse.gpm(), 
                    listCourse.gpk().Replace(Context.v6, string.Empty) });

                listItem.Tag = listCourse;
                e.Item = listItem;
            }
        });
        this.courseListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.courseListView_KeyDown);
        // 
        // columnHeaderDate
        // 
        this.columnHeaderDate.Text = "Date";
        this.columnHeaderDate.Width = 100;
        // 
        // columnHeaderCourse
        // 
        this.columnHeaderCourse.Text = "Course";
        this.columnHeaderCourse.Width = 93;
        // 
        // columnHeaderLocation
        // 
        this.columnHeaderLocation.Text = "Location";
        this.columnHeaderLocation.Width = 200;
        // 
        // CourseListPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.courseListView);
        this.Controls.Add(this.panelControls);
        this.Name = "CourseListPanel";
        this.Size = new System.Drawing.Size(561, 135);
        this.panelControls.ResumeLayout(false);
        this.panelControls.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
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
    public DateRangeFilterControl GetDateFilter() {
        return dateRangeControl;
    }

    /// <summary>
    /// Clears the course list
    /// </summary>
    public void ClearEntries() {
        courseListView.Items.Clear();
        // In virtual mode the size is what the view draws from, so it is zeroed along with the
        // items and the backing list.
        courseListView.VirtualListSize = 0;
        courses.Clear();
    }

	/// <summary>
	/// Retrieves the courses and loads the listview
	/// </summary>
	public void RefreshEntries() {
        // Every exit path below must reach EndUpdate, including both early returns.
        courseListView.BeginUpdate();
        courseListView.Items.Clear();
        courses.Clear();

        EntityCatalog dataSource = MainForm.GetCurrentDocument();
        // An index of -1 means no range is chosen. With no document there is nothing to list
        // either.
        if(dateRangeControl.GetSelectedIndex() == -1 || dataSource == null) {
            courseListView.EndUpdate();
            this.courseListView.VirtualListSize = 0;
            return;
        }

        Folder course = dataSource.GetSelectedEntry();
        CategoryKey range = dateRangeControl.GetSelectedKey();
        bool allTime, todayOnly, onOrAfter, onOrBefore, betweenRange, customRange;
        allTime = todayOnly = onOrAfter = onOrBefore = betweenRange = customRange = false;
        // Each range key sets exactly one flag. An unknown key falls back to all-time.
        switch(range) {
            case CategoryKey.AllTime: { allTime = true; break; }
            case CategoryKey.BetweenRange: { betweenRange = true; break; }
            case CategoryKey.OnOrAfter: { onOrAfter = true; break; }
            case CategoryKey.Today: { todayOnly = true; break; }
            case CategoryKey.OnOrBefore: { onOrBefore = true; break; }
            case CategoryKey.CustomRange: { customRange = true; break; }
            default: { allTime = true; break; }
        }

        // Every range except all-time and custom is measured from the selected folder, so without
        // one nothing can be listed.
        if(course == null && (!allTime && !customRange)) {
            courseListView.EndUpdate();
            this.courseListView.VirtualListSize = 0;
            return;
        }

        // Today is used whenever the folder gives no dates.
        DateTime courseStart = DateTime.Today.Date;
        DateTime courseEnd = DateTime.Today.Date;

        //Get the real current values if there is a current course
        if(course != null && course.Records().Length > 0) {
            courseStart = course.EndDate();
            courseEnd = course.Records()[course.Records().Length - 1].dft();
        } else {
            //If there is no course, use today for the values
            betweenRange = false;
            onOrAfter = false;
            onOrBefore = false;
            todayOnly = false;
        }

        foreach(Attachment2 c in dataSource.GetActiveAttachments()) {
            // Folder-relative ranges only match while the folder is not loaded. Custom compares
            // against the control's own start and end dates, inclusive at both ends.
            if(     allTime
                || (onOrAfter && c.gpi() >= courseStart && course.IsLoaded() == false)
                || (todayOnly && c.gpi() >= courseEnd && course.IsLoaded() == false)
                || (onOrBefore && c.gpi() <= courseStart && course.IsLoaded() == false)
                || (betweenRange && c.gpi() >= courseStart && c.gpi() <= courseEnd && course.IsLoaded() == false)
                || (customRange && c.gpi() >= dateRangeControl.GetStartDate() && c.gpi() <= dateRangeControl.GetEndDate()))
            {
                courses.Add(c);
            }
        }

        // The size is set only after the backing list is complete, so every index the view asks
        // for exists.
        this.courseListView.VirtualListSize = courses.Count;  
        courseListView.EndUpdate();
	}

    private void InitializeUI() {
        // Each key maps to the text shown in the range control. The order of adding is the order
        // displayed.
        Dictionary<CategoryKey, string> ranges = new Dictionary<CategoryKey, string>();
        ranges.Add(CategoryKey.AllTime, "Today and Future");
        ranges.Add(CategoryKey.BetweenRange, "Today and Past");
        ranges.Add(CategoryKey.OnOrAfter, "Last 7 Days");
        ranges.Add(CategoryKey.Today, "This Week");
        ranges.Add(CategoryKey.OnOrBefore, "Last Week");
        ranges.Add(CategoryKey.CustomRange, "Custom Range");

        dateRangeControl.BindCategories(ranges);
        // Index 2 is the third entry added above.
        dateRangeControl.SetSelectedIndex(2);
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
            this.courses.Sort(delegate(Attachment2 first, Attachment2 second) {
                return iSort * first.gpi().CompareTo(second.gpi());
            });

		//Sort By Course
        } else if(e.Column == 1) {
            this.courses.Sort(delegate(Attachment2 first, Attachment2 second) {
                // Comparison ignores case. For example, "solmeren" and "SOLMEREN" sort as equal.
                return iSort * String.Compare(first.gpm(), second.gpm(), true);
            });

		//Sort By Location
        } else if(e.Column == 2) {   
            this.courses.Sort(delegate(Attachment2 first, Attachment2 second) {
                return iSort * String.Compare(first.gpk(), second.gpk(), true);
            });
        }

        courseListView.EndUpdate();
	}

    private void MenuItem_Click(object sender, EventArgs e) {
        if(sender == deleteToolStripMenuItem) {
            Delete();
        } else if(sender == editToolStripMenuItem) {
            using(EntryEditorForm form = new EntryEditorForm(GetSelectedCourse()))
                form.ShowHostDialog();
        } else if(sender == newToolStripMenuItem) {
            DeleteConfirmation.ShowMainDialog();
        }
    }

    /// <summary>
    /// Returns the first selected row's course, or null when nothing is selected.
    /// </summary>
    private Attachment2 GetSelectedCourse() {
        Attachment2 c = null;
        if(courseListView.SelectedIndices.Count > 0) {
            c = courseListView.Items[courseListView.SelectedIndices[0]].Tag as Attachment2;
        }
        return c;
    }

	/// <summary>
	/// Displays the context menu for the course list view
	/// if an item is under the cursor
	/// </summary>
    private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
        // The cursor point is shifted up 16 pixels before hit-testing. If no item is found there,
        // the menu does not open.
        Point p = courseListView.PointToClient(Cursor.Position);
        if(courseListView.GetItemAt(p.X, p.Y - 16) == null) {
			e.Cancel = true;
			return;
		}

        deleteToolStripMenuItem.Enabled = courseListView.SelectedIndices.Count > 0;
        editToolStripMenuItem.Enabled = courseListView.SelectedIndices.Count == 1;

        // These assignments overwrite the count-based ones above, so enabling depends only on
        // there being a selected course.
        Attachment2 selectedCourse = GetSelectedCourse();
        deleteToolStripMenuItem.Enabled = selectedCourse != null;
		editToolStripMenuItem.Enabled = selectedCourse != null;
	}

    private void courseListView_MouseDoubleClick(object sender, MouseEventArgs e) {
        // Double-click opens the editor only for a single selection.
        if(courseListView.SelectedIndices.Count == 1) {
            MenuItem_Click(editToolStripMenuItem, null);
        }
    }

    /// <summary>
    /// Deletes Courses in Course List View
    /// Prompts the user to confirm the delete
    /// </summary>
    private void Delete() {
        // Nothing is removed unless rows are selected and the user answers OK.
        if(courseListView.SelectedIndices.Count > 0 && MessageDialogs.ShowQuestion("Delete selected courses?", MessageBoxButtons.OKCancel, new string[0]) == DialogResult.OK) {
            List<Attachment2> toDelete = new List<Attachment2>(courseListView.SelectedIndices.Count);
            // Selected indices map directly into courses because the list view is virtual.
            foreach(int index in courseListView.SelectedIndices) {
                toDelete.Add(courses[index]);
            }

            var b = new oc(toDelete, MainForm.GetCurrentDocument());
            // The delete runs through the command history rather than directly.
            CommandHistory.GetInstance().ExecuteCommand(b);
        }
    }

    /// <summary>
    /// Deletes Courses in Course List View
	/// Prompts the user to confirm the delete
    /// </summary>
    private void courseListView_KeyDown(object sender, KeyEventArgs e) {
        if(e.KeyCode == Keys.Delete) {
            Delete();
        }
    }

    /// <summary>
    /// Handles the Settings changed event
    /// Updates the backcolour of the control bar and the
    /// date format of the range control
    /// </summary>
    private void Default_SettingChanging(object sender, System.Configuration.SettingChangingEventArgs e) {
        // NewValue is cast to the type expected for each setting name. Any other setting is
        // ignored.
        if(e.SettingName == "AppBackColour1") {
            BackColour1 = (Color)e.NewValue;
        } else if(e.SettingName == "AppBackColour2") {
            BackColour2 = (Color)e.NewValue;
        } else if(e.SettingName == "Theme") {
            dateRangeControl.SetDateFormat((bool)e.NewValue);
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
