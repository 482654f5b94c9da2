using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// A control listing the entries of a booking together with their availability
/// </summary>
internal sealed partial class ItemListForm2 : TextFormatPanel
{
	#region Data Members

	//designer 
	private System.ComponentModel.IContainer components;
	private OwnerDrawListView lvStaff;
	private ColumnHeader chName;
	private ColumnHeader chCard;
	private ColumnHeader chProfile;
	private ColumnHeader chContracted;
	private ColumnHeader chAvailable;
	private ColumnHeader chAnnual;
	private System.Windows.Forms.Button btnProfileFilter;

    //a function called whenever an item is selected
    private StaffSelectedDelegate onStaffSelected;

    //the document the entries belong to
    private Document2 config;

    //any staff object currently selected in the list
    private List<ListViewItem> selectableItems;

    //the profiles shown/hidden
    private List<Account> profilesFiltered;

    //the form used to filter by profile
    private Form profilesForm;

    //done loading data in... it shouldn't raise more events
    private bool allDataLoaded;

	//column indexes... for sorting purposes in the delegate
	private SortColumn sortedColumn;

	#endregion

	#region Constructor

	/// <summary>
    /// Constructs the entry availability view
	/// </summary>
	public ItemListForm2()
	{
		//required for the designer
		InitializeComponent();

		//no data loaded initially
        allDataLoaded = false;

        //initial sizes
	    lvStaff.MaximumSize = new Size(470, 360);

		//the selectable items
		selectableItems = new List<ListViewItem>();

        //the profiles
        profilesFiltered = new List<Account>();
	} 

	#endregion

	#region Public Methods

	/// <summary>
	/// Adds a new event handler for when an item is selected in the list 
	/// </summary>
    /// <param name="value">the event handler</param>
	public void AddSelectionChanged(StaffSelectedDelegate value)
	{
		// Delegates combine, so a handler added twice is called twice per selection change.
		onStaffSelected += value;
	}

	/// <summary>
	/// Removes the event handler for when an item is selected in the list  
	/// </summary>
    /// <param name="value">the event handler</param>
	public void RemoveSelectionChanged(StaffSelectedDelegate value)
	{
		// Removes one registration of the handler; a handler that was never added leaves the list
		// as it was.
		onStaffSelected -= value;
	}

	/// <summary>
	/// Loads a specified booking in this view
	/// </summary>
	/// <param name="roster">the booking currently loaded in the client</param>
    /// <param name="defaultEntry">the default (initially selected) entry</param>
	/// <param name="config">the document holding the profiles</param>
    public void Populate(Booking2 roster, WorkspaceSession defaultEntry, Document2 config)
	{
        // Kept for the profile filter form and for enabling the filter button.
        this.config = config;

        //make the color-bar image list
        ImageList colorsList = new ImageList();
        // Order matters: the drawing code uses index 0 for the card marker, index 1 for the
        // positive marker and index 2 for the other one.
        colorsList.Images.Add(ImageResources.ResourceBitmap01());
        colorsList.Images.Add(ImageResources.ResourceBitmap66());
        colorsList.Images.Add(ImageResources.ResourceBitmap31());
        colorsList.ColorDepth = ColorDepth.Depth32Bit;

        //update the list with the new bars
        lvStaff.SetImageList(colorsList);
        // The draw handler reads markers from SmallImageList, so this assignment is the one it
        // depends on.
        lvStaff.SmallImageList = colorsList;
        lvStaff.SetDrawFlags(ColumnSizing.IconColumn);

        //asign the dynamic drawing function
        lvStaff.DrawSubItem += delegate(object sender, DrawListViewSubItemEventArgs e)
        {
            //the entry to display
            WorkspaceSession current = e.Item.Tag as WorkspaceSession;
            // Stays null for column 1 when the entry is not enabled, which ends in default
            // drawing.
            Image overlay = null;

            //show it selected
            if (current != null)
            {
                //don't draw the normal owner draw stuff... we'll draw it ourselves
                e.DrawDefault = false;
                // Painted first so the selection fill below covers it.
                e.DrawBackground();

                //focused or not
                if (e.Item.Selected && e.Item.Focused && lvStaff.Focused)
                {
                    // Full highlight only while the list itself has focus; otherwise a selected
                    // row gets a neutral fill, which keeps it visible because HideSelection is
                    // off.
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
                }
                else if (e.Item.Selected)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(236, 233, 216)), e.Bounds);
                }

                //the colors
                switch (e.ColumnIndex)
                {
                    // Column 1 holds an empty sub-item, so the marker is its only content.
                    case 1:
                    {
                        if (current.IsLocked() == true)
                        {
                            overlay = lvStaff.SmallImageList.Images[0];
                        }

                        break;
                    }
                    case 2:
                    {

                        // Column 2 gets image 1 when its text is MessageTextFive.
                        if (e.SubItem.Text == MessageTexts.MessageTextFive)
                        {
                            overlay = lvStaff.SmallImageList.Images[1];
                        }
                        else
                        {
                            overlay = lvStaff.SmallImageList.Images[2];
                        }

                        break;
                    }
                    case 3:
                    case 4:
                    {
                        // These columns test MessageTextSix, the opposite of column 2: a "Six"
                        // value here gets the same marker as a "Five" value there.
                        if (e.SubItem.Text == MessageTexts.MessageTextSix)
                        {
                            overlay = lvStaff.SmallImageList.Images[1];
                        }
                        else
                        {
                            overlay = lvStaff.SmallImageList.Images[2];
                        }

                        break;
                    }
                    // Columns 0 and 5 show text only; returning here skips the DrawDefault reset
                    // below.
                    default:
                    {
                        //draw the text only
                        e.DrawText();
                        return;
                    }
                }

                //drawing
                if (overlay != null)
                {
                    // Centres the marker horizontally, e.g. X 100, width 60, image 16 gives 100 +
                    // 22 = 122; it is drawn at the top of the cell.
                    int offset = (int)(e.SubItem.Bounds.X + (e.SubItem.Bounds.Width - overlay.Width) / 2.0);
                    e.Graphics.DrawImage(overlay, offset, e.SubItem.Bounds.Y);
                    return;
                }
            }

            //we have nothing to draw... let the default property handle it
            e.DrawDefault = true;
        };

		// Repainting is suspended until EndUpdate while the rows are added.
		lvStaff.BeginUpdate();
		lvStaff.Visible = true;

		//used to locate the default entry
		int i = 0, staffIndex = 0;

		//the entries sorted by name
        var entries = roster.GetSchedule().GetProperties().GetEntries().ToList();
        // Sorted by name so the row order, and with it the index counted in i, follows the names.
        entries.Sort(RowComparers.CompareByName);

		//the entries
        foreach (var entry in entries)
		{
            // Entries the booking already contains are skipped before i is incremented, so i stays
            // equal to the row index.
            if (roster.ContainsEntry(entry) == true)
            {
                continue;
            }

            bool isContract = entry.GetOwnerSchema().IsContract(roster);
            TimeWindow annualLeave = entry.GetOwnerRoot().GetAnnualLeave(roster);
            bool isOnAnnualLeave = annualLeave.IsUnset();
            // Always false for a template period, which has no real dates.
            bool isTokenAvailable = roster.GetSchedule().GetProperties().IsTemplate() == false && entry.GetOwner().HasItemSpanning(roster.GetPeriod());

            // One value per column; indices 2 to 4 hold MessageTextFive or MessageTextSix, which
            // the drawing and ItemComparer compare against.
            string[] subItems = new string[6] {
                entry.GetOwnerName(),
                string.Empty,
                isContract == true ? MessageTexts.MessageTextFive : MessageTexts.MessageTextSix,
                isOnAnnualLeave == true ? MessageTexts.MessageTextFive : MessageTexts.MessageTextSix,
                isTokenAvailable == true ? MessageTexts.MessageTextFive : MessageTexts.MessageTextSix,
                entry.GetOwnerLayout().GetName()
            };

            //create the new list item
            ListViewItem lvi = new ListViewItem(subItems);
            
            //set the text colors
            if (entry.IsLocked() == true || isOnAnnualLeave == true || isTokenAvailable == true)
            {
                // Red colours the whole row and takes precedence; orange only marks the contract
                // cell, and only when no red condition holds.
                lvi.ForeColor = Color.Red;
            }
            else if (isContract == false)
            {
                lvi.SubItems[2].ForeColor = Color.Orange;
            }

            //be sure to update the link to both!
			lvi.Tag = entry;
            // The Tag is read back by the drawing, the selection handler and ItemComparer.
            lvStaff.Items.Add(lvi);

            //use this item as the default
            if (defaultEntry == entry)
            {
                // Reference comparison; when no row matches, staffIndex stays 0 and the first row
                // is selected.
                staffIndex = i;
            }
            
            // Every row is also kept in selectableItems so the profile filter can bring back rows
            // it hid.
            ++i;

            //make sure to also add the entry to the selectible list
            //we need it to filter out the items when the profile filter happens
            selectableItems.Add(lvi);
		}

		lvStaff.EndUpdate();

		//select the default entry
		if (lvStaff.Items.Count > 0)
		{
			// allDataLoaded is still false during the first load, so this selection is not
			// reported to handlers.
			lvStaff.Items[staffIndex].Selected = true;
		}
		else
		{
			// Reached when every entry was skipped; the list is left empty.
		}

        // From here on, selection changes and filter checks are handled.
        allDataLoaded = true;
        // The filter is only offered when the document has profiles.
        this.btnProfileFilter.Enabled = config.GetProfiles().Length > 0;
	}

	#endregion

    #region Events

    /// <summary>
    /// Updates the selection made by the end user for the current entry
    /// </summary>
    /// <param name="sender">the sender object</param>
    /// <param name="e">the event params</param>
	private void VisibleMoved(object sender, EventArgs e)
	{
        //the current entry
        if (allDataLoaded == true)
        {
            // SelectedIndexChanged also fires when a selection is cleared, so handlers can receive
            // null.
            WorkspaceSession selectedEntry = null;

            if (lvStaff.SelectedIndices.Count > 0)
            {
                WorkspaceSession entry = lvStaff.SelectedItems[0].Tag as WorkspaceSession;
                selectedEntry = entry;
            }

            if (onStaffSelected != null)
            {
                onStaffSelected(this, new ValueEventArgs<WorkspaceSession>(selectedEntry));
            }
        }
	}

    /// <summary>
    /// Displays the form allowing the user to filter the entries
    /// </summary>
    /// <param name="sender">the sender object</param>
    /// <param name="e">the event params</param>
	private void btnProfileFilter_Click(object sender, System.EventArgs e)
    {
        //create the form if it doesn't exist yet
        if (profilesForm == null || profilesForm.IsDisposed == true)
        {
            // A shown, non-modal form is disposed when the user closes it, so it is rebuilt from
            // profilesFiltered.
            this.InitializeProfileFilterForm();
        }

        //make sure to bring it to the front always if it already exists
        if (profilesForm.Visible == false)
        {
            profilesForm.Show(this);
        }
        else
        {
            profilesForm.BringToFront();
        }
    }

    /// <summary>
    /// Creates the form listing the profiles to filter by
    /// </summary>
    private void InitializeProfileFilterForm()
    {
        profilesForm = new Form();
        profilesForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        profilesForm.Text = FormatLabel(ResourceStrings.GetString(2000317367), new string[0]);
        profilesForm.AutoSize = true;
        profilesForm.AutoSizeMode = AutoSizeMode.GrowAndShrink;

        //the list of profiles
        CheckedListBox profilesList = new CheckedListBox();
        profilesList.CheckOnClick = true;
        profilesList.Size = new Size(200, 300);
        profilesForm.Controls.Add(profilesList);

        profilesList.BeginUpdate();
        profilesList.Items.Clear();

        foreach (Account profile in config.GetProfiles())
        {
            // Initial check states come from profilesFiltered, so a rebuilt form keeps earlier
            // choices.
            profilesList.Items.Add(new SelectableItem<Account>(profile, profile.GetName()), profilesFiltered.Contains(profile));
        }

        profilesList.EndUpdate();
        // Attached after the items are added so the initial check states do not trigger filtering.
        profilesList.ItemCheck += new ItemCheckEventHandler(profileFilterOnItemCheck);
    }

	/// <summary>
    /// Filters the entries in this control as per the selected profiles
	/// </summary>
    /// <param name="sender">the sender object</param>
    /// <param name="e">the event params</param>
    private void profileFilterOnItemCheck(object sender, ItemCheckEventArgs e)
    {
        //bail out
        if (allDataLoaded == false)
        {
            return;
        }

        //the item that was checked
        CheckedListBox senderControl = sender as CheckedListBox;
        // ItemCheck fires before the state changes, which is why e.NewValue is used instead of the
        // box's checked items.
        SelectableItem<Account> obj = senderControl.Items[e.Index] as SelectableItem<Account>;

        if (e.NewValue == CheckState.Checked)
        {
            profilesFiltered.Add(obj.GetValue());
        }
        else
        {
            profilesFiltered.Remove(obj.GetValue());
        }

        //now evaluate all the entries against the selected profiles
        var items = selectableItems.FindAll(item =>
            {
                ReportFilter filter = (item.Tag as WorkspaceSession).GetOwner();

                foreach (Account profile in profilesFiltered)
                {
                    if (filter.GetFilteredGroups().Any(group => group.GetContent() == profile) == false)
                    {
                        return false;
                    }
                }

                return true;
            });

        lvStaff.BeginUpdate();
        // Rows are rebuilt from selectableItems, so hidden rows return in load order.
        lvStaff.Items.Clear();
        lvStaff.Items.AddRange(items.ToArray());
        lvStaff.EndUpdate();
    }

	/// <summary>
    /// Organises the list by the selected column
	/// </summary>
    /// <param name="sender">the sender object</param>
    /// <param name="e">the event params</param>
	private void lvStaff_ColumnClick(object sender, ColumnClickEventArgs e)
	{
		// Any other column, such as the name, falls back to sorting by owner name.
		sortedColumn = SortColumn.None;
		if (e.Column == chContracted.Index)
		{
			sortedColumn = SortColumn.Contracted;
		}
        else if (e.Column == chAvailable.Index)
        {
            sortedColumn = SortColumn.Available;
        }
        else if (e.Column == chAnnual.Index)
		{
			sortedColumn = SortColumn.Annual;
		}
        else if (e.Column == chCard.Index)
		{
			sortedColumn = SortColumn.Card;
		}
        else if (e.Column == chProfile.Index)
        {
            sortedColumn = SortColumn.Profile;
        }

		//evaluate the sorting order
		bool reverseSort = false;
		// The direction flips on every click, whichever column was clicked; the first click gives
		// Descending.
		if (lvStaff.Sorting == SortOrder.Ascending ||
			lvStaff.Sorting == SortOrder.None)
		{
			lvStaff.Sorting = SortOrder.Descending;

			reverseSort = false;
		}
		else
		{
			lvStaff.Sorting = SortOrder.Ascending;

			reverseSort = true;
		}
		
		//now sort
		lvStaff.ListViewItemSorter = new ItemComparer(sortedColumn, reverseSort);
	}

    #endregion

    #region Private Methods

    /// <summary>
    /// Clears up the resources used by this control
    /// </summary>
    /// <param name="disposing">true when disposing managed resources</param>
    protected override void Dispose(bool disposing)
	{
        //dispose the designer items
        if (disposing && components != null)
        {
            components.Dispose();
        }

        //clear the button hook for the profile form
        if (disposing && profilesForm != null && profilesForm.IsDisposed == false)
        {
            // The filter form is a separate top-level form outside components, so it is disposed
            // here.
            profilesForm.Dispose();
        }

        //continue as usual
        base.Dispose(disposing);
	}

	/// <summary>
    /// Loads the GUI for this form
	/// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemListForm2));
        this.lvStaff = new OwnerDrawListView();
        this.chName = new System.Windows.Forms.ColumnHeader();
        this.chCard = new System.Windows.Forms.ColumnHeader();
        this.chProfile = new System.Windows.Forms.ColumnHeader();
        this.chContracted = new System.Windows.Forms.ColumnHeader();
        this.chAvailable = new System.Windows.Forms.ColumnHeader();
        this.chAnnual = new System.Windows.Forms.ColumnHeader();
        this.btnProfileFilter = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lvStaff
        // 
        this.lvStaff.SetAutoSizeSuppressed(false);
        this.lvStaff.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.chName,
        this.chCard,
        this.chProfile,
        this.chContracted,
        this.chAvailable,
        this.chAnnual});
        this.lvStaff.SetDrawFlags(ColumnSizing.Constant);
        this.lvStaff.FullRowSelect = true;
        this.lvStaff.SetImageList(null);
        this.lvStaff.HideSelection = false;
        resources.ApplyResources(this.lvStaff, "lvStaff");
        this.lvStaff.MultiSelect = false;
        this.lvStaff.Name = "lvStaff";
        this.lvStaff.OwnerDraw = true;
        this.lvStaff.UseCompatibleStateImageBehavior = false;
        this.lvStaff.View = System.Windows.Forms.View.Details;
        this.lvStaff.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvStaff_ColumnClick);
        this.lvStaff.SelectedIndexChanged += new System.EventHandler(this.VisibleMoved);
        // 
        // chName
        // 
        resources.ApplyResources(this.chName, "chName");
        // 
        // chCard
        // 
        resources.ApplyResources(this.chCard, "chCard");
        // 
        // chProfile
        // 
        resources.ApplyResources(this.chProfile, "chProfile");
        // 
        // chContracted
        // 
        resources.ApplyResources(this.chContracted, "chContracted");
        // 
        // chAvailable
        // 
        resources.ApplyResources(this.chAvailable, "chAvailable");
        // 
        // chAnnual
        // 
        resources.ApplyResources(this.chAnnual, "chAnnual");
        // 
        // btnProfileFilter
        // 
        resources.ApplyResources(this.btnProfileFilter, "btnProfileFilter");
        this.btnProfileFilter.Name = "btnProfileFilter";
        this.btnProfileFilter.UseVisualStyleBackColor = true;
        this.btnProfileFilter.Click += new System.EventHandler(this.btnProfileFilter_Click);
        // 
        // AvailabilityView
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.btnProfileFilter);
        this.Controls.Add(this.lvStaff);
        this.Name = "AvailabilityView";
        this.ResumeLayout(false);

    }

	#endregion

    #region Nested Types

    /// <summary>
    /// Compares two list items as per the sorted column
    /// </summary>
    private sealed class ItemComparer : System.Collections.IComparer
    {
        //the column to sort by
        private SortColumn column;

        //whether the natural order is kept
        private bool reverseSort;

        /// <summary>
        /// Constructs the comparer
        /// </summary>
        /// <param name="column">the column to sort by</param>
        /// <param name="reverseSort">whether the natural order is kept</param>
        public ItemComparer(SortColumn column, bool reverseSort)
        {
            this.column = column;
            this.reverseSort = reverseSort;
        }

        /// <summary>
        /// Compares two list items
        /// </summary>
        /// <param name="x">the first item</param>
        /// <param name="y">the second item</param>
        /// <returns>the comparison result</returns>
        public int Compare(object x, object y)
        {
            ListViewItem lhsItem = (ListViewItem)x;
            ListViewItem rhsItem = (ListViewItem)y;
            WorkspaceSession lhs = (WorkspaceSession)lhsItem.Tag;
            WorkspaceSession rhs = (WorkspaceSession)rhsItem.Tag;
            int result = 0;

            if (column == SortColumn.None)
            {
                result = lhs.GetOwnerName().CompareTo(rhs.GetOwnerName());
            }
            else if (column == SortColumn.Annual)
            {
                result = lhs.GetOwnerLayout() > rhs.GetOwnerLayout() ? -1 : 1;
            }
            else if (column == SortColumn.Profile)
            {
                result = lhsItem.SubItems[2].Text.CompareTo(rhsItem.SubItems[2].Text);
            }
            else if (column == SortColumn.Contracted)
            {
                result = lhsItem.SubItems[3].Text.CompareTo(rhsItem.SubItems[3].Text);
            }
            else if (column == SortColumn.Available)
            {
                result = lhsItem.SubItems[4].Text.CompareTo(rhsItem.SubItems[4].Text);
            }
            else if (column == SortColumn.Card)
            {
                // For booleans false sorts before true.
                result = lhs.IsLocked().CompareTo(rhs.IsLocked());
            }

            if (reverseSort == false)
            {
                // With reverseSort false the natural result is negated, giving descending order.
                return result * -1;
            }

            return result;
        }
    }

    #endregion
}
