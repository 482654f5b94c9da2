/*
 * Splits itself into a tabbed set of three virtual-mode list views on the left and a RosterView on
 * the right, and paints a two-colour gradient header band behind them. LoadItems filters and
 * partitions Binding objects into member rows and group rows, sizes the first two lists, and
 * passes per-item concatenated text maps to the main form's document selection. LoadSlots fills
 * the third list with occupancy statistics the same way. The lists store no items: each
 * RetrieveVirtualItem handler builds a ListViewItem from the row list at the requested index, so
 * sorting a row list in a column-click handler is what reorders the display. Double-clicks open
 * the selected row's shift or employee through DeleteConfirmation.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using SOLMERENRoster.Properties;
using System.Configuration;
using System.Drawing.Drawing2D;

internal sealed class RosterPanel : UserControl
{
    private IContainer components;
    private TabControl tabs;
    private TabPage changesPage;
    private OwnerDrawListView changesList;
    private ColumnHeader changesShiftColumn;
    private ColumnHeader changesDetailColumn;
    private ColumnHeader changesValueColumn;
    private TabPage employeeChangesPage;
    private OwnerDrawListView employeeChangesList;
    private ColumnHeader employeeNameColumn;
    private ColumnHeader employeeDetailColumn;
    private ColumnHeader employeeValueColumn;
    private SplitContainer splitContainer;
    private RosterView rosterView;
    private PictureBox gripBox;
    private TabPage hoursPage;
    private OwnerDrawListView hoursList;
    private ColumnHeader hoursShiftColumn;
    private ColumnHeader hoursValueColumn;
    /// <summary>
    /// Each row list pairs with one list view's VirtualListSize, and the two must change together,
    /// because the retrieval handlers index the row list directly with the requested item index.
    /// </summary>
    private List<MemberRow> memberRows;
    private List<GroupRow> groupRows;
    private List<OccupancyStatistics> slotRows;
    /// <summary>
    /// Background for member and group rows whose __nfa07d7b95bc726a567321943 and
    /// __n72e255d38249d1e7465a2c9c flags are both false.
    /// </summary>
    private Color warningColour = System.Drawing.Color.Tomato;
    /// <summary>
    /// Top and bottom colours of the header gradient, seeded from settings and replaced by
    /// ReloadColours or OnSettingChanging.
    /// </summary>
    private Color backColour1 = Settings.Default.AppBackColour1;
    private Color backColour2 = Settings.Default.AppBackColour2;

    public RosterPanel()
    {
        InitializeComponent();
        memberRows = new List<MemberRow>();
        groupRows = new List<GroupRow>();
        slotRows = new List<OccupancyStatistics>();
        // One image list is shared by two lists, and its indexes follow the add order below (0, 1,
        // 2). It is attached after InitializeComponent because that method sets both lists' small
        // images to null. The value columns get no image.
        ImageList columnImages = new ImageList();
        columnImages.Images.Add(Resources2.LoadBitmap64());
        columnImages.Images.Add(Resources2.LoadBitmap58());
        columnImages.Images.Add(Resources2.LoadBitmap37());
        columnImages.ColorDepth = ColorDepth.Depth32Bit;
        changesList.Columns[0].ImageIndex = 1;
        changesList.Columns[1].ImageIndex = 2;
        changesList.SetSmallImages(columnImages);
        employeeChangesList.Columns[0].ImageIndex = 0;
        employeeChangesList.Columns[1].ImageIndex = 2;
        employeeChangesList.SetSmallImages(columnImages);
        // Lets colour edits made elsewhere reach this control without a call to ReloadColours.
        Settings.Default.SettingChanging += OnSettingChanging;
    }

    /// <summary>
    /// Designer components are released only on explicit disposal; the base call then disposes the
    /// child controls.
    /// </summary>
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

    /// <summary>
    /// Builds the control tree with layout suspended until every property is set. All three lists
    /// are owner-drawn, virtual, detail views. The employee list's retrieval handler shows the
    /// roster's employee name, the row text and the value, tags the item with the roster, and
    /// applies the same warning rule as OnRetrieveChangesItem. Double-clicking the hours list opens
    /// the selected slot's tracked item as a shift.
    /// </summary>
    private void InitializeComponent()
    {
        tabs = new TabControl();
        changesPage = new TabPage();
        changesList = new OwnerDrawListView();
        changesShiftColumn = new ColumnHeader();
        changesDetailColumn = new ColumnHeader();
        changesValueColumn = new ColumnHeader();
        employeeChangesPage = new TabPage();
        employeeChangesList = new OwnerDrawListView();
        employeeNameColumn = new ColumnHeader();
        employeeDetailColumn = new ColumnHeader();
        employeeValueColumn = new ColumnHeader();
        hoursPage = new TabPage();
        hoursList = new OwnerDrawListView();
        hoursShiftColumn = new ColumnHeader();
        hoursValueColumn = new ColumnHeader();
        splitContainer = new SplitContainer();
        gripBox = new PictureBox();
        rosterView = new RosterView();
        tabs.SuspendLayout();
        changesPage.SuspendLayout();
        employeeChangesPage.SuspendLayout();
        hoursPage.SuspendLayout();
        splitContainer.Panel1.SuspendLayout();
        splitContainer.Panel2.SuspendLayout();
        splitContainer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)gripBox).BeginInit();
        SuspendLayout();

        tabs.Controls.Add(changesPage);
        tabs.Controls.Add(employeeChangesPage);
        tabs.Controls.Add(hoursPage);
        tabs.Dock = DockStyle.Fill;
        tabs.Location = new Point(0, 0);
        tabs.Name = Strings.atg(607476276);
        tabs.SelectedIndex = 0;
        tabs.Size = new Size(537, 156);
        tabs.TabIndex = 5;
        tabs.DoubleClick += new EventHandler(OnEmployeeChangesDoubleClick);

        changesPage.Controls.Add(changesList);
        changesPage.Location = new Point(4, 22);
        changesPage.Name = Strings.atg(607476309);
        changesPage.Padding = new Padding(3);
        changesPage.Size = new Size(529, 130);
        changesPage.TabIndex = 0;
        changesPage.Text = Strings.atg(607476348);
        changesPage.UseVisualStyleBackColor = true;

        changesList.AllowColumnReorder = true;
        changesList.SetAutoSizeSuppressed(false);
        changesList.Columns.AddRange(new ColumnHeader[] { changesShiftColumn, changesDetailColumn, changesValueColumn });
        changesList.Dock = DockStyle.Fill;
        changesList.SetDrawFlags(ListViewStyle.Themed);
        changesList.FullRowSelect = true;
        changesList.GridLines = true;
        changesList.SetSmallImages(null);
        changesList.Location = new Point(3, 3);
        changesList.MultiSelect = false;
        changesList.Name = Strings.atg(607476324);
        changesList.OwnerDraw = true;
        changesList.Size = new Size(523, 124);
        changesList.TabIndex = 0;
        changesList.UseCompatibleStateImageBehavior = false;
        changesList.View = View.Details;
        changesList.VirtualMode = true;
        changesList.ColumnClick += new ColumnClickEventHandler(OnChangesColumnClick);
        changesList.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(OnRetrieveChangesItem);
        changesList.DoubleClick += new EventHandler(OnChangesDoubleClick);

        changesShiftColumn.Text = Strings.atg(607484168);
        changesShiftColumn.Width = 144;

        changesDetailColumn.Text = Strings.atg(607476408);
        changesDetailColumn.Width = 307;

        changesValueColumn.Text = Strings.atg(607508135);
        changesValueColumn.Width = 50;

        employeeChangesPage.Controls.Add(employeeChangesList);
        employeeChangesPage.Location = new System.Drawing.Point(4, 22);
        employeeChangesPage.Name = Strings.atg(607476394);
        employeeChangesPage.Padding = new System.Windows.Forms.Padding(3);
        employeeChangesPage.Size = new Size(529, 130);
        employeeChangesPage.TabIndex = 1;
        employeeChangesPage.Text = Strings.atg(607476438);
        employeeChangesPage.UseVisualStyleBackColor = true;

        employeeChangesList.AllowColumnReorder = true;
        employeeChangesList.SetAutoSizeSuppressed(false);
        employeeChangesList.Columns.AddRange(new ColumnHeader[] { employeeNameColumn, employeeDetailColumn, employeeValueColumn });
        employeeChangesList.Dock = System.Windows.Forms.DockStyle.Fill;
        employeeChangesList.SetDrawFlags(ListViewStyle.Themed);
        employeeChangesList.FullRowSelect = true;
        employeeChangesList.GridLines = true;
        employeeChangesList.SetSmallImages(null);
        employeeChangesList.Location = new System.Drawing.Point(3, 3);
        employeeChangesList.MultiSelect = false;
        employeeChangesList.Name = Strings.atg(607476467);
        employeeChangesList.OwnerDraw = true;
        employeeChangesList.Size = new Size(523, 124);
        employeeChangesList.TabIndex = 1;
        employeeChangesList.UseCompatibleStateImageBehavior = false;
        employeeChangesList.View = System.Windows.Forms.View.Details;
        employeeChangesList.VirtualMode = true;
        employeeChangesList.ColumnClick += new ColumnClickEventHandler(OnEmployeeChangesColumnClick);
        employeeChangesList.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(delegate (object sender, RetrieveVirtualItemEventArgs e)
        {
            GroupRow row = groupRows[e.ItemIndex];
            StaffRoster roster = row.__n797277ff8ca3c0586f0b21aa().ccv();
            string[] texts = new string[] { roster.GetEmployeeName(), row.__nc38d950efc49e2bd1e41ae2b(), row.__ncf27e226a290028f9ddcd748().ToString() };

            ListViewItem item = new ListViewItem(texts);
            item.Tag = roster;
            if (!row.__nfa07d7b95bc726a567321943() && !row.__n72e255d38249d1e7465a2c9c())
            {
                item.BackColor = warningColour;
            }
            e.Item = item;
        });
        employeeChangesList.DoubleClick += new EventHandler(OnEmployeeChangesDoubleClick);

        employeeNameColumn.Text = Strings.atg(607478474);
        employeeNameColumn.Width = 144;

        employeeDetailColumn.Text = Strings.atg(607476408);
        employeeDetailColumn.Width = 307;

        employeeValueColumn.Text = Strings.atg(607508135);
        employeeValueColumn.Width = 50;

        hoursPage.Controls.Add(hoursList);
        hoursPage.Location = new System.Drawing.Point(4, 22);
        hoursPage.Name = Strings.atg(607477012);
        hoursPage.Padding = new System.Windows.Forms.Padding(3);
        hoursPage.Size = new Size(529, 130);
        hoursPage.TabIndex = 2;
        hoursPage.Text = Strings.atg(607477054);
        hoursPage.UseVisualStyleBackColor = true;

        hoursList.SetAutoSizeSuppressed(false);
        hoursList.Columns.AddRange(new ColumnHeader[] { hoursShiftColumn, hoursValueColumn });
        hoursList.Dock = DockStyle.Fill;
        hoursList.SetDrawFlags(ListViewStyle.Themed);
        hoursList.FullRowSelect = true;
        hoursList.SetSmallImages(null);
        hoursList.Location = new Point(3, 3);
        hoursList.Name = Strings.atg(607477025);
        hoursList.OwnerDraw = true;
        hoursList.Size = new Size(523, 124);
        hoursList.TabIndex = 0;
        hoursList.UseCompatibleStateImageBehavior = false;
        hoursList.View = View.Details;
        hoursList.VirtualMode = true;
        hoursList.ColumnClick += new ColumnClickEventHandler(OnHoursColumnClick);
        hoursList.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(OnRetrieveHoursItem);
        hoursList.DoubleClick += new EventHandler(delegate (object sender, EventArgs e) {
            if (hoursList.SelectedIndices.Count > 0)
            {
                TrackedItem tracked = slotRows[hoursList.SelectedIndices[0]].elv();
                DeleteConfirmation.EditShiftWith(tracked, NavigationTarget.Shift);
            }
        });

        hoursShiftColumn.Text = Strings.atg(607484168);
        hoursShiftColumn.Width = 144;

        hoursValueColumn.Text = Strings.atg(607477067);
        hoursValueColumn.Width = 86;

        splitContainer.Dock = DockStyle.Fill;
        splitContainer.Location = new System.Drawing.Point(0, 0);
        splitContainer.Name = Strings.atg(607477112);
        splitContainer.Panel1.Controls.Add(tabs);
        splitContainer.Panel2.Controls.Add(gripBox);
        splitContainer.Panel2.Controls.Add(rosterView);
        splitContainer.Size = new System.Drawing.Size(1113, 156);
        splitContainer.SplitterDistance = 537;
        splitContainer.SplitterWidth = 2;
        splitContainer.TabIndex = 0;
        splitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(OnSplitterMoved);

        gripBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        gripBox.Image = Resources2.LoadBitmap25();
        gripBox.Location = new System.Drawing.Point(549, 9);
        gripBox.Name = Strings.atg(607477091);
        gripBox.Size = new System.Drawing.Size(16, 16);
        gripBox.TabIndex = 1;
        gripBox.TabStop = false;

        rosterView.Dock = System.Windows.Forms.DockStyle.Fill;
        rosterView.Location = new System.Drawing.Point(0, 0);
        rosterView.Name = Strings.atg(607477131);
        rosterView.Size = new Size(574, 156);
        rosterView.TabIndex = 0;

        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.Transparent;
        this.Controls.Add(splitContainer);
        this.Name = Strings.atg(607477125);
        this.Size = new Size(1113, 156);
        tabs.ResumeLayout(false);
        changesPage.ResumeLayout(false);
        employeeChangesPage.ResumeLayout(false);
        hoursPage.ResumeLayout(false);
        splitContainer.Panel1.ResumeLayout(false);
        splitContainer.Panel2.ResumeLayout(false);
        splitContainer.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)gripBox).EndInit();
        ResumeLayout(false);
    }

    /// <summary>
    /// OnPaintBackground and ReloadColours reach the RosterView through this accessor.
    /// </summary>
    public RosterView GetSummaryPanel()
    {
        return rosterView;
    }

    public PictureBox GetLogoBox()
    {
        return gripBox;
    }

    /// <summary>
    /// Re-reads both colours from the stored settings and also repaints the date filter, which
    /// OnSettingChanging does not do.
    /// </summary>
    public void ReloadColours()
    {
        backColour1 = Settings.Default.AppBackColour1;
        backColour2 = Settings.Default.AppBackColour2;
        tabs.Invalidate();
        GetSummaryPanel().GetDateFilter().Invalidate();
    }

    /// <summary>
    /// Virtual sizes are zeroed before the row lists are emptied, so neither list can ask for an
    /// index in a list that no longer holds it.
    /// </summary>
    public void ClearMembers()
    {
        changesList.VirtualListSize = 0;
        employeeChangesList.VirtualListSize = 0;
        changesList.Items.Clear();
        employeeChangesList.Items.Clear();
        memberRows.Clear();
        groupRows.Clear();
    }

    /// <summary>
    /// Same order as ClearMembers: shrink the list first, then drop the rows.
    /// </summary>
    public void ClearSlots()
    {
        hoursList.VirtualListSize = 0;
        hoursList.Items.Clear();
        slotRows.Clear();
    }

    /// <summary>
    /// Returns in total the sum of __nbefb7981ee3f6e93d3386c01 over every binding that passes
    /// __n3dee6490b064147b67955bc1, including flagged ones that are not listed. For example,
    /// included values 2, 5 and 3 where the 5 has __nfa07d7b95bc726a567321943 true give a total of
    /// 10 and two rows.
    /// </summary>
    public void LoadItems(List<Binding> bindings, out uint total)
    {
        Binding binding = default(Binding);
        ClearMembers();
        uint sum = 0;
        uint value;
        Dictionary<TrackedItem, string> memberTexts = new Dictionary<TrackedItem, string>();
        Dictionary<StaffRoster, string> groupTexts = new Dictionary<StaffRoster, string>();
        foreach (Binding current in bindings)
        {
            binding = current;
            if (!binding.__n3dee6490b064147b67955bc1())
            {
                continue;
            }
            value = binding.__nbefb7981ee3f6e93d3386c01();
            // The value is added before the flag check, so flagged bindings still count. Addition
            // on uint wraps on overflow in the default unchecked context.
            sum += value;
            if (!binding.__nfa07d7b95bc726a567321943())
            {
                // A binding that is neither a MemberRow nor a GroupRow counts toward the total but
                // is shown in no list.
                if (binding is MemberRow)
                {
                    TrackedItem tracked = (binding as MemberRow).__na73d6a11acc2117b2c21f81c().fgg();
                    memberRows.Add(binding as MemberRow);
                    // The first binding for a key starts from an empty string, so the append below
                    // always finds the key.
                    if (!memberTexts.ContainsKey(tracked))
                    {
                        memberTexts.Add(tracked, string.Empty);
                    }
                    // Texts are appended in input order, each followed by the separator string;
                    // two rows with texts A and B give A, separator, B, separator.
                    memberTexts[tracked] = memberTexts[tracked] + binding.__nc38d950efc49e2bd1e41ae2b() + Strings.atg(607515660);
                }
                else if (binding is GroupRow)
                {
                    StaffRoster roster = (binding as GroupRow).__n797277ff8ca3c0586f0b21aa().ccv();
                    if (!groupTexts.ContainsKey(roster))
                    {
                        groupTexts.Add(roster, string.Empty);
                    }
                    groupTexts[roster] = groupTexts[roster] + binding.__nc38d950efc49e2bd1e41ae2b() + Strings.atg(607515660);
                    groupRows.Add(binding as GroupRow);
                }
            }
        }
        total = sum;
        // Records which of the two assignments was reached, so the error message shows where the
        // failure happened.
        bool employeeSizeSet = false;
        try
        {
            employeeChangesList.VirtualListSize = groupRows.Count;
            employeeSizeSet = true;
            changesList.VirtualListSize = memberRows.Count;
        }
        catch (NullReferenceException ex)
        {
            // The failure is logged and then rethrown as an ErrorReport that carries the row
            // counts and list sizes. The row lists stay filled even when the sizes were not set.
            ErrorLogger.LogError(ex);
            string message = string.Format(
                Strings.atg(607477163),
                groupRows.Count, employeeChangesList.VirtualListSize, memberRows.Count, changesList.VirtualListSize, employeeSizeSet);
            ErrorReport report = new ErrorReport(message);
            report.div().Add(ex);
            throw report;
        }
        // The text maps are handed on only after both virtual sizes have been set.
        MainForm.GetInstance().GetDocumentSelection().fiz(memberTexts, groupTexts);
    }

    /// <summary>
    /// Stores the caller's list itself, so later column sorts reorder the caller's list too.
    /// ClearSlots empties the list already held, so passing that same instance back leaves it
    /// empty.
    /// </summary>
    public void LoadSlots(List<OccupancyStatistics> slots)
    {
        ClearSlots();
        slotRows = slots;
        hoursList.VirtualListSize = slotRows.Count;
    }

    /// <summary>
    /// This event runs before the new value is stored, which is why it reads e.NewValue instead of
    /// Settings.Default. Names other than the two checked are ignored.
    /// </summary>
    private void OnSettingChanging(object sender, SettingChangingEventArgs e)
    {
        if (e.SettingName == Strings.atg(607481460))
        {
            backColour1 = (Color)e.NewValue;
            tabs.Invalidate();
        }
        else if (e.SettingName == Strings.atg(607481503))
        {
            backColour2 = (Color)e.NewValue;
            tabs.Invalidate();
        }
    }


    // ************************************************************ E V E N T   H A N D L E R ************************************************************

    // <summary>
    // User has moved the splitter between the tabs and the timeline. This causes us to 
    // redraw the tab panel
    // </summary>
    private void OnSplitterMoved(object sender, SplitterEventArgs e)
    {
        // Passing true also invalidates child controls, so the tabs repaint at their new width.
        splitContainer.Panel1.Invalidate(true);
    }

    // <summary>
    // Changes viewer. This event handler handles the user's click on a column 
    // </summary>
    private void OnChangesColumnClick(object sender, ColumnClickEventArgs e)
    {
        // Sort order is one toggle shared by all columns: None or Ascending becomes Descending,
        // and Descending becomes Ascending. The first click on any column therefore sorts
        // descending, and clicking a different column next sorts it ascending.
        bool ascending = false;

        if (changesList.Sorting == System.Windows.Forms.SortOrder.Ascending || changesList.Sorting == System.Windows.Forms.SortOrder.None)
        {
            changesList.Sorting = System.Windows.Forms.SortOrder.Descending;
            ascending = false;
        }
        else
        {
            changesList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            ascending = true;
        }
        changesList.BeginUpdate();
        // The comparers below multiply by this value, so -1 reverses every result.
        int direction = ascending ? 1 : -1;

        if (e.Column == 0)
        {

            memberRows.Sort(
                delegate (MemberRow x, MemberRow y)
                {
                    // Rows are ordered by the date of each tracked item's source.
                    return direction * DayRecord.CompareByDate(x.__na73d6a11acc2117b2c21f81c().fgg().Source(), y.__na73d6a11acc2117b2c21f81c().fgg().Source());
                }
            );
        }
        else if (e.Column == 1)
        {
            memberRows.Sort(
                delegate (MemberRow x, MemberRow y)
                {
                    return direction * string.Compare(x.__nc38d950efc49e2bd1e41ae2b(), y.__nc38d950efc49e2bd1e41ae2b());
                }
            );
        }
        else if (e.Column == 2)
        {
            memberRows.Sort(
                delegate (MemberRow x, MemberRow y)
                {
                    // Ties return 0 before the ternary, which never yields 0, so equal values stay
                    // equal in either direction. List.Sort is not stable, so tied rows may change
                    // order.
                    if (x.__ncf27e226a290028f9ddcd748() == y.__ncf27e226a290028f9ddcd748())
                        return 0;
                    return direction * (x.__ncf27e226a290028f9ddcd748() > y.__ncf27e226a290028f9ddcd748() ? 1 : -1);
                });
        }
        // The list keeps no items, so the redraw after EndUpdate fetches the rows again in their
        // new order.
        changesList.EndUpdate();
    }

    // <summary>
    // Subscription-specific changes viewer. This event handler handles the user's click on a column.
    // </summary>
    private void OnEmployeeChangesColumnClick(object sender, ColumnClickEventArgs e)
    {
        // Uses the same shared toggle as the changes list: the first click sorts descending.
        bool ascending = false;

        if (employeeChangesList.Sorting == System.Windows.Forms.SortOrder.Ascending || employeeChangesList.Sorting == System.Windows.Forms.SortOrder.None)
        {
            employeeChangesList.Sorting = System.Windows.Forms.SortOrder.Descending;
            ascending = false;
        }
        else
        {
            employeeChangesList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            ascending = true;
        }
        employeeChangesList.BeginUpdate();
        int direction = ascending ? 1 : -1;

        if (e.Column == 0)
        {
            groupRows.Sort(
                delegate (GroupRow x, GroupRow y)
                {
                    // Sorts by the employee name of each row's roster using culture-sensitive
                    // string comparison.
                    return direction * string.Compare(x.__n797277ff8ca3c0586f0b21aa().ccv().GetEmployeeName(), y.__n797277ff8ca3c0586f0b21aa().ccv().GetEmployeeName());
                }
            );

        }
        else if (e.Column == 1)
        {
            groupRows.Sort(
                delegate (GroupRow x, GroupRow y)
                {
                    return direction * string.Compare(x.__nc38d950efc49e2bd1e41ae2b(), y.__nc38d950efc49e2bd1e41ae2b());
                }
            );

        }
        else if (e.Column == 2)
        {
            groupRows.Sort(
                delegate (GroupRow x, GroupRow y)
                {
                    if (x.__ncf27e226a290028f9ddcd748() == y.__ncf27e226a290028f9ddcd748())
                        return 0;
                    return direction * (x.__ncf27e226a290028f9ddcd748() > y.__ncf27e226a290028f9ddcd748() ? 1 : -1);
                });
        }
        employeeChangesList.EndUpdate();
    }

    // <summary>
    // Event handler for a double click on a change in the changes viewer
    // </summary>
    private void OnChangesDoubleClick(object sender, EventArgs e)
    {
        // Only the first selected index is used, and MultiSelect is off for this list.
        if (changesList.SelectedIndices.Count > 0)
        {
            TrackedItem tracked = memberRows[changesList.SelectedIndices[0]].__na73d6a11acc2117b2c21f81c().fgg();
            DeleteConfirmation.EditShiftWith(tracked, NavigationTarget.Shift);
        }
    }

    // <summary>
    // Event handler for a double click on a change in the subscription-specific changes viewer
    // </summary>
    private void OnEmployeeChangesDoubleClick(object sender, EventArgs e)
    {
        if (employeeChangesList.SelectedIndices.Count > 0)
        {
            // Opens the row's roster for editing, not the shift.
            StaffRoster roster = groupRows[employeeChangesList.SelectedIndices[0]].__n797277ff8ca3c0586f0b21aa().ccv();
            DeleteConfirmation.EditEmployeeWith(roster, ItemAction2.Edit);
        }
    }

    // <summary>
    // The event handler that handles requests for changes viewer items
    // </summary>
    private void OnRetrieveChangesItem(object sender, RetrieveVirtualItemEventArgs e)
    {
        // For the first column: when the source's group dbv() is true, the source's own date text
        // is used, and the sort index is added when dcj() exceeds 7. For example, 9 picks the
        // three-argument format and 7 the two-argument one. Otherwise the date is formatted short.
        MemberRow row = memberRows[e.ItemIndex];
        TrackedItem tracked = row.__na73d6a11acc2117b2c21f81c().fgg();
        string[] texts = new string[3];
        if (tracked.Source().GetGroup().dbv())
        {
                if (tracked.Source().GetGroup().dcj() > 7)
                    texts[0] = string.Format(Strings.atg(607477245), tracked.Source().FormatDateText(), tracked.Source().GetSortIndex(), tracked.Label());
                else
                    texts[0] = string.Format(Strings.atg(607477223), tracked.Source().FormatDateText(), tracked.Label());
        }
        else
        {
            texts[0] = string.Format(Strings.atg(607477223), DateTimeExtensions.ToFormattedDate(tracked.Source().GetDate(), DateFormat.Short), tracked.Label());
        }
        texts[1] = row.__nc38d950efc49e2bd1e41ae2b();
        texts[2] = row.__ncf27e226a290028f9ddcd748().ToString();

        ListViewItem item = new ListViewItem(texts);
        // The tag is the tracked item, while the employee list tags its items with the roster.
        item.Tag = tracked;
        if (!row.__nfa07d7b95bc726a567321943() && !row.__n72e255d38249d1e7465a2c9c())
        {
            item.BackColor = warningColour;
        }
        e.Item = item;
    }

    // <summary>
    // The event handler that handles requests for working hours changes viewer items
    // </summary>
    private void OnRetrieveHoursItem(object sender, RetrieveVirtualItemEventArgs e)
    {
        // Uses the same first-column rule as OnRetrieveChangesItem, and the second column formats
        // elr(). No warning colour is applied here.
        OccupancyStatistics slot = slotRows[e.ItemIndex];
        TrackedItem tracked = slot.elv();
        string[] texts = new string[2];
        if (tracked.Source().GetGroup().dbv())
        {
            if (tracked.Source().GetGroup().dcj() > 7)
                texts[0] = string.Format(Strings.atg(607477245), tracked.Source().FormatDateText(), tracked.Source().GetSortIndex(), tracked.Label());
            else
                texts[0] = string.Format(Strings.atg(607477223), tracked.Source().FormatDateText(), tracked.Label());
        }
        else
        {
            texts[0] = string.Format(Strings.atg(607477223), DateTimeExtensions.ToFormattedDate(tracked.Source().GetDate(), DateFormat.Short), tracked.Label());
        }
        texts[1] = string.Format(Strings.atg(607476759), slot.elr());

        ListViewItem item = new ListViewItem(texts);
        item.Tag = tracked;
        e.Item = item;
    }

    // <summary>
    // Working hours changes viewer. This event handler handles the user's click on a column 
    // </summary>
    private void OnHoursColumnClick(object sender, ColumnClickEventArgs e)
    {
        // Same shared descending-first toggle; column 0 sorts by source date and column 1 by
        // elr().
        bool ascending = false;

        if (hoursList.Sorting == System.Windows.Forms.SortOrder.Ascending || hoursList.Sorting == System.Windows.Forms.SortOrder.None)
        {
            hoursList.Sorting = System.Windows.Forms.SortOrder.Descending;
            ascending = false;
        }
        else
        {
            hoursList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            ascending = true;
        }
        hoursList.BeginUpdate();
        int direction = ascending ? 1 : -1;

        if (e.Column == 0)
        {
            slotRows.Sort(
                delegate (OccupancyStatistics x, OccupancyStatistics y)
                {
                    return direction * DayRecord.CompareByDate(x.elv().Source(), y.elv().Source());
                }
            );
        }
        else if (e.Column == 1)
        {
            slotRows.Sort(
                delegate (OccupancyStatistics x, OccupancyStatistics y)
                {
                    if (x.elr() == y.elr())
                        return 0;
                    return direction * (x.elr() > y.elr() ? 1 : -1);
                }
            );
        }
        hoursList.EndUpdate();
    }

    // <summary>
    // Draws the background of the control
    // </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        // The normal background is painted first, then the gradient over the full width and the
        // header height of the RosterView. The gradient is skipped when either size is zero,
        // because a gradient brush cannot be built on an empty rectangle.
        base.OnPaintBackground(e);
        if (Width > 0 && GetSummaryPanel().GetHeaderHeight() > 0)
        {
            Graphics graphics = e.Graphics;
            // An angle of 90 runs the gradient from backColour1 at the top to backColour2 at the
            // bottom.
            using (Brush brush = new LinearGradientBrush(new Rectangle(0, 0, Width, GetSummaryPanel().GetHeaderHeight()),
                backColour1, backColour2, 90))
            {
                graphics.FillRectangle(brush, new Rectangle(0, 0, Width, GetSummaryPanel().GetHeaderHeight()));
            }
        }
    }
}
