/*
 * Hosts the roster view of one workspace session: a grid with one or two rows per time block and
 * one column per day, a client list, and labels for the pay total, the roster cost and the cost of
 * the selected shifts. The DerivedStore passed to SetContext supplies the session and roster group
 * that almost every method reads, so SetContext must run before any refresh. HandleRefresh
 * rebuilds the client list and the grid. InitialiseRosterForm builds the grid fully once, then
 * only restyles and re-costs its cells until the week filter clears _headerFormat. Menu items,
 * double-clicks and the lock checkbox build commands, run them through the context's command
 * processor, then refresh the grid and notify the context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// This is the main roster window for managing the staff's shifts.
/// </summary>
internal sealed class RosterForm : TextFormatPanel, IFormHost
{
    /// <summary>
    /// Owns the context menu, which is created with this container, so disposing the container in
    /// Dispose also releases the menu.
    /// </summary>
    private IContainer components;
    private Label _selectedShiftCostLabel;
    private Label _selectedShiftCaptionLabel;
    private DataGridView _rosterDataGrid;
    private Label _clientsCaptionLabel;
    private ListBox _rosterClientListBox;
    private Label _costLabel;
    private Label _costCaptionLabel;
    private ContextMenuStrip _shiftContextMenu;
    private ToolStripMenuItem _allocateMenuItem;
    private ToolStripMenuItem _editMenuItem;
    private ToolStripMenuItem _addPayMenuItem;
    private PictureBox _imageLabel;
    /// <summary>
    /// Mirrors the session's locked state. HandleRefresh copies IsLocked into it, and a user toggle
    /// runs a ToggleStateCommand.
    /// </summary>
    private CheckBox _availableJobExists;
    private ComboBox ShiftsPerWeekComboBox;
    private Label _weekCaptionLabel;
    private Panel PayPeriodHeaderPanel;
    private Label _payrollTaxCaptionLabel;
    private Label _totalPayCostLabel;
    /// <summary>
    /// Holds two images. Index 0 is shown while the session is locked and index 1 while it is not.
    /// </summary>
    private ImageList _imageList;

    /// <summary>
    /// False means the next InitialiseRosterForm rebuilds every row and column; true means it only
    /// refreshes the existing cells and costs. It becomes true after a full build and false again
    /// when the week filter changes.
    /// </summary>
    private bool _headerFormat;
    /// <summary>
    /// Source of the session and roster group; it stays null until SetContext is called.
    /// </summary>
    private DerivedStore _context;

    #region Constructor and destructor

    /// <summary>
    /// Constructor of the roster form.
    /// </summary>
    public RosterForm()
    {
        // The controls must exist before the grid height, the image list and the extra handler
        // below can use them.
        InitializeComponents();
        HiddenLayout.Place(this, 360, 308);
        _rosterDataGrid.Height = 290;
        _imageList = new ImageList();
        _imageList.Images.Add(ImageResources.ResourceBitmap01());
        _imageList.Images.Add(ImageResources.ResourceBitmap52());
        // This second CheckedChanged handler is attached after the one wired in
        // InitializeComponents, so on a toggle the ToggleStateCommand runs first and the change
        // notification follows.
        _availableJobExists.CheckedChanged += new System.EventHandler(AvailableJobsToggled);
    }

    /// <summary>
    /// Destructor of the roster form.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose( bool disposing )
    {
        // Owned components are released only on an explicit Dispose, not on the finalizer path.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose( disposing );
    }

    #endregion

    #region Component designer

    /// <summary>
    /// Creates each control, applies its resources, sets properties and wires events. Layout is
    /// suspended for the whole build and resumed at the end, so the controls are not laid out one
    /// at a time.
    /// </summary>
    private void InitializeComponents()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(RosterForm));
        _selectedShiftCostLabel = new Label();
        _selectedShiftCaptionLabel = new Label();
        _rosterDataGrid = new DataGridView();
        _shiftContextMenu = new ContextMenuStrip(components);
        _allocateMenuItem = new ToolStripMenuItem();
        _editMenuItem = new ToolStripMenuItem();
        _addPayMenuItem = new ToolStripMenuItem();
        _clientsCaptionLabel = new Label();
        _rosterClientListBox = new ListBox();
        _costLabel = new Label();
        _costCaptionLabel = new Label();
        _imageLabel = new PictureBox();
        _availableJobExists = new CheckBox();
        ShiftsPerWeekComboBox = new ComboBox();
        _weekCaptionLabel = new Label();
        PayPeriodHeaderPanel = new Panel();
        _payrollTaxCaptionLabel = new Label();
        _totalPayCostLabel = new Label();
        ((ISupportInitialize)_rosterDataGrid).BeginInit();
        _shiftContextMenu.SuspendLayout();
        ((ISupportInitialize)_imageLabel).BeginInit();
        PayPeriodHeaderPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // _selectedShiftCostLabel
        // 
        resources.ApplyResources(_selectedShiftCostLabel, ResourceStrings.GetString(2000318079));
        _selectedShiftCostLabel.Name = ResourceStrings.GetString(2000318079);
        // 
        // _selectedShiftCaptionLabel
        // 
        resources.ApplyResources(_selectedShiftCaptionLabel, ResourceStrings.GetString(2000321921));
        _selectedShiftCaptionLabel.Name = ResourceStrings.GetString(2000321921);
        // 
        // _rosterDataGrid
        // 
        resources.ApplyResources(_rosterDataGrid, ResourceStrings.GetString(2000318061));
        _rosterDataGrid.AllowDrop = true;
        _rosterDataGrid.AllowUserToAddRows = false;
        _rosterDataGrid.AllowUserToDeleteRows = false;
        _rosterDataGrid.AllowUserToResizeColumns = false;
        _rosterDataGrid.AllowUserToResizeRows = false;
        _rosterDataGrid.BackgroundColor = Color.White;
        _rosterDataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        // Right-clicking a cell opens the shift menu. CellMouseDown runs first and adjusts the
        // selection so that the menu acts on the clicked cell.
        _rosterDataGrid.ContextMenuStrip = _shiftContextMenu;
        _rosterDataGrid.Name = ResourceStrings.GetString(2000318061);
        // The grid is read-only, so shifts change only through the menu items and the double-click
        // handler, which open dialogs and run commands.
        _rosterDataGrid.ReadOnly = true;
        _rosterDataGrid.RowHeadersVisible = false;
        _rosterDataGrid.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(_rosterDataGrid_CellMouseDoubleClick);
        _rosterDataGrid.CellMouseDown += new DataGridViewCellMouseEventHandler(_rosterDataGrid_CellMouseDown);
        _rosterDataGrid.CellPainting += new DataGridViewCellPaintingEventHandler(_rosterDataGrid_CellPainting);
        _rosterDataGrid.SelectionChanged += new System.EventHandler(_rosterDataGrid_SelectionChanged);
        // 
        // _shiftContextMenu
        // 
        resources.ApplyResources(_shiftContextMenu, ResourceStrings.GetString(2000317824));
        _shiftContextMenu.Items.AddRange(new ToolStripItem[] {
            _allocateMenuItem,
            _editMenuItem,
            _addPayMenuItem});
        _shiftContextMenu.Name = ResourceStrings.GetString(2000317824);
        // Before the menu is shown, Opening enables or disables the three items based on the
        // current selection.
        _shiftContextMenu.Opening += new CancelEventHandler(_shiftContextMenu_Opening);
        // 
        // _allocateMenuItem
        // 
        resources.ApplyResources(_allocateMenuItem, ResourceStrings.GetString(2000317883));
        _allocateMenuItem.Name = ResourceStrings.GetString(2000317883);
        _allocateMenuItem.Click += new System.EventHandler(AllocateShift);
        // 
        // _editMenuItem
        // 
        resources.ApplyResources(_editMenuItem, ResourceStrings.GetString(2000317910));
        _editMenuItem.Name = ResourceStrings.GetString(2000317910);
        _editMenuItem.Click += new System.EventHandler(EditShiftAllocation);
        // 
        // _addPayMenuItem
        // 
        resources.ApplyResources(_addPayMenuItem, ResourceStrings.GetString(2000317941));
        _addPayMenuItem.Name = ResourceStrings.GetString(2000317941);
        _addPayMenuItem.Click += new System.EventHandler(_addPayMenuItem_Click);
        // 
        // _clientsCaptionLabel
        // 
        resources.ApplyResources(_clientsCaptionLabel, ResourceStrings.GetString(2000322430));
        _clientsCaptionLabel.ForeColor = Color.RoyalBlue;
        _clientsCaptionLabel.Name = ResourceStrings.GetString(2000322430);
        // 
        // _rosterClientListBox
        // 
        resources.ApplyResources(_rosterClientListBox, ResourceStrings.GetString(2000317724));
        // Owner drawn so that _rosterClientListBox_DrawItem can colour each client by its active
        // state.
        _rosterClientListBox.DrawMode = DrawMode.OwnerDrawFixed;
        _rosterClientListBox.FormattingEnabled = true;
        _rosterClientListBox.Name = ResourceStrings.GetString(2000317724);
        _rosterClientListBox.DrawItem += new DrawItemEventHandler(_rosterClientListBox_DrawItem);
        // 
        // _costLabel
        // 
        resources.ApplyResources(_costLabel, ResourceStrings.GetString(2000317744));
        _costLabel.Name = ResourceStrings.GetString(2000317744);
        // 
        // _costCaptionLabel
        // 
        resources.ApplyResources(_costCaptionLabel, ResourceStrings.GetString(2000317738));
        _costCaptionLabel.Name = ResourceStrings.GetString(2000317738);
        // 
        // _imageLabel
        // 
        resources.ApplyResources(_imageLabel, ResourceStrings.GetString(2000317791));
        _imageLabel.Name = ResourceStrings.GetString(2000317791);
        _imageLabel.TabStop = false;
        // 
        // _availableJobExists
        // 
        resources.ApplyResources(_availableJobExists, ResourceStrings.GetString(2000317775));
        _availableJobExists.Name = ResourceStrings.GetString(2000317775);
        _availableJobExists.UseVisualStyleBackColor = true;
        _availableJobExists.CheckedChanged += new System.EventHandler(_available_jobs_CheckedChanged);
        // 
        // ShiftsPerWeekComboBox
        // 
        resources.ApplyResources(ShiftsPerWeekComboBox, ResourceStrings.GetString(2000317823));
        // DropDownList allows only the entries that BuildWeekFilter adds to be picked.
        ShiftsPerWeekComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        ShiftsPerWeekComboBox.FormattingEnabled = true;
        ShiftsPerWeekComboBox.Name = ResourceStrings.GetString(2000317823);
        // 
        // _weekCaptionLabel
        // 
        resources.ApplyResources(_weekCaptionLabel, ResourceStrings.GetString(2000292361));
        _weekCaptionLabel.Name = ResourceStrings.GetString(2000292361);
        // 
        // PayPeriodHeaderPanel
        // 
        resources.ApplyResources(PayPeriodHeaderPanel, ResourceStrings.GetString(2000317590));
        // The week combo box and its caption sit inside this panel, so hiding the panel hides the
        // whole week filter.
        PayPeriodHeaderPanel.Controls.Add(ShiftsPerWeekComboBox);
        PayPeriodHeaderPanel.Controls.Add(_weekCaptionLabel);
        PayPeriodHeaderPanel.Name = ResourceStrings.GetString(2000317590);
        // 
        // _payrollTaxCaptionLabel
        // 
        resources.ApplyResources(_payrollTaxCaptionLabel, ResourceStrings.GetString(2000322553));
        _payrollTaxCaptionLabel.Name = ResourceStrings.GetString(2000322553);
        // 
        // _totalPayCostLabel
        // 
        resources.ApplyResources(_totalPayCostLabel, ResourceStrings.GetString(2000317577));
        _totalPayCostLabel.Name = ResourceStrings.GetString(2000317577);
        // 
        // RosterForm
        // 
        resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.Transparent;
        this.Controls.Add(_totalPayCostLabel);
        this.Controls.Add(_payrollTaxCaptionLabel);
        this.Controls.Add(PayPeriodHeaderPanel);
        this.Controls.Add(_imageLabel);
        this.Controls.Add(_availableJobExists);
        this.Controls.Add(_rosterDataGrid);
        this.Controls.Add(_selectedShiftCaptionLabel);
        this.Controls.Add(_costLabel);
        this.Controls.Add(_clientsCaptionLabel);
        this.Controls.Add(_rosterClientListBox);
        this.Controls.Add(_selectedShiftCostLabel);
        this.Controls.Add(_costCaptionLabel);
        this.Name = ResourceStrings.GetString(2000317627);
        ((ISupportInitialize)_rosterDataGrid).EndInit();
        _shiftContextMenu.ResumeLayout(false);
        ((ISupportInitialize)_imageLabel).EndInit();
        PayPeriodHeaderPanel.ResumeLayout(false);
        PayPeriodHeaderPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    #region Get and Set

    /// <summary>
    /// Getter for the context of the roster form.
    /// </summary>
    public DerivedStore GetContext()
    {
        return _context;
    }

    /// <summary>
    /// Setter for the context of the roster form.
    /// </summary>
    /// <param name="context"></param>
    public void SetContext(DerivedStore context)
    {
        _context = context;
    }

    /// <summary>
    /// Getter for the roster data of the roster form.
    /// </summary>
    public WorkspaceSession GetRosterData()
    {
        // Relies on SetContext having been called; with a null context this call throws a
        // NullReferenceException.
        return GetContext().GetSession();
    }

    /// <summary>
    /// Getter for the schedule of the roster form.
    /// </summary>
    public RosterGroup GetSchedule()
    {
        return GetContext().GetRosterGroup();
    }

    #endregion

    #region Functions

    /// <summary>
    /// Requests a refresh of the client list and the roster.
    /// </summary>
    public void RequestRefresh()
    {
        // Asks for both the client list and the grid to be rebuilt.
        HandleRefresh(ButtonState.Clients | ButtonState.Roster);
    }

    /// <summary>
    /// Refreshes the parts of the roster form named by the changes.
    /// </summary>
    /// <param name="changes"></param>
    public void HandleRefresh(ButtonState changes)
    {
        // ButtonState is used as a set of bits, and each part is refreshed only when its bit is
        // present. ButtonState.None refreshes neither part but still updates the lock display
        // below.
        if ((changes & ButtonState.Clients) > 0)
        {
            InitialiseClientListBox();
        }

        if ((changes & ButtonState.Roster) > 0)
        {
            InitialiseRosterForm();
            // Clears any selection left over from before the rebuild, so no cell is selected after
            // a roster refresh.
            _rosterDataGrid.ClearSelection();
        }

        // Setting Checked raises CheckedChanged only when the value actually differs, and that
        // then runs both checkbox handlers. _available_jobs_CheckedChanged skips its command while
        // the context reports that it is performing operations.
        _availableJobExists.Checked = GetRosterData().IsLocked();
        _imageLabel.Image = _imageList.Images[GetRosterData().IsLocked() ? 0 : 1];
    }

    /// <summary>
    /// Builds the week filter of the roster header.
    /// </summary>
    public void BuildWeekFilter()
    {
        // Counts the seven-day blocks needed to cover GetDayCount(), rounding up. For example, 10
        // gives 2, 14 gives 2 and 15 gives 3.
        int dates_in_pay_period = (int)Math.Ceiling(GetSchedule().GetDayCount() / 7.0);

        // With seven days or fewer there is nothing to filter, so no items are added and the panel
        // stays hidden. For 15 days the list gets an all-weeks entry plus three week entries, four
        // items in all.
        if (dates_in_pay_period > 1)
        {
            ShiftsPerWeekComboBox.Items.Add(FormatLabel(ResourceStrings.GetString(2000317649), new string[0]));

            // Week entries are numbered from 1. Combo index k (k ≥ 1) selects week k, which
            // InitialiseRosterForm matches to days that fall k-1 whole weeks after the creation
            // date.
            for (int i = 0; i < dates_in_pay_period; ++i)
            {
                ShiftsPerWeekComboBox.Items.Add(FormatLabel(ResourceStrings.GetString(2000317635), new string[] { (i + 1).ToString() }));
            }

            // Index 0, the first item added, shows every day.
            ShiftsPerWeekComboBox.SelectedIndex = 0;

            // Switching week changes the set of columns, so the handler clears _headerFormat to
            // force a full rebuild before refreshing.
            ShiftsPerWeekComboBox.SelectedIndexChanged += delegate
            {
                _headerFormat = false;
                RequestRefresh();
            };
        }

        PayPeriodHeaderPanel.Visible = dates_in_pay_period > 1;
    }

    /// <summary>
    /// Checks whether the field is valid.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="errorMessage"></param>
    /// <returns></returns>
    public bool ValidateControl(Control sender, out string errorMessage)
    {
        // The message is always empty here, so every control passes validation.
        errorMessage = string.Empty;

        return errorMessage == string.Empty;
    }

    /// <summary>
    /// Shows the name error message.
    /// </summary>
    /// <param name="x"></param>
    public void ShowInfo(string x)
    {
        // Shows the given text in a warning dialog.
        MessageDialogs.ShowWarning( x );
    }

    public void ResetState()
    {
    }

    /// <summary>
    /// Intialises the client list box.
    /// </summary>
    private void InitialiseClientListBox()
    {
        // BeginUpdate and EndUpdate bracket the clear and refill so that the list is redrawn once.
        _rosterClientListBox.BeginUpdate();
        _rosterClientListBox.Items.Clear();

        List<ComponentBase> clients = MainForm.GetInstance().GetRosterItems( GetRosterData() );

        clients.ForEach( c => { uint id = c.GetId(); } );

        // Each client is shown as its display name, a separator, and then either a fixed active
        // text or its own status text. The colour is applied later in
        // _rosterClientListBox_DrawItem.
        ComboHelper.AddToListBox( _rosterClientListBox, clients,
            c => c.GetDisplayName() + ResourceStrings.GetString(2000305254) + (c.IsActive() ? MessageTexts.MessageTextSeven : c.GetStatusText()),
            null, false );

        _rosterClientListBox.EndUpdate();
    }

    /// <summary>
    /// Initialises the roster form.
    /// </summary>
    private void InitialiseRosterForm()
    {
        float roster_cost,
              payroll_tax_rate;
        decimal payroll_tax;

        roster_cost = 0.0f;
        // Computes the pay total for the whole roster group and session. The decimal result is
        // shown with the currency symbol from the settings.
        payroll_tax = PayCalculator.CalculateEntryPay(GetSchedule(), GetRosterData(), out payroll_tax_rate);

        _totalPayCostLabel.Text = string.Format(
            ResourceStrings.GetString(2000317645), SOLMERENRoster.Properties.Settings.Default.CurrencySymbol, payroll_tax
            );

        // After the first full build only cell contexts, styles and costs are updated, and the row
        // and column layout stays as it was.
        if (_headerFormat)
        {
            InitialiseMyRosterFormHeadings(out roster_cost);
            _costLabel.Text = string.Format( ResourceStrings.GetString(2000320049), roster_cost );

            UpdateSelectedShiftsCost();
            return;
        }

        // Marks the layout as built, so later refreshes take the shorter path above until the week
        // filter clears the flag.
        _headerFormat = true;
        roster_cost = 0;
        // Column 0 holds the time block labels, so day columns start at index 1.
        int col = 1;

        _rosterDataGrid.Columns.Clear();
        _rosterDataGrid.Rows.Clear();

        // Time blocks are sorted by their primary text, which fixes the order of the rows.
        List<TimeBlock> rates = new List<TimeBlock>(
                GetSchedule().GetHost().GetTimeBlocks().OrderBy(rate => rate.GetPrimaryText())
            );

        // Fill in the headers for the table
        _rosterDataGrid.Columns.Add(FormatLabel(ResourceStrings.GetString(2000317664), new string[0]), FormatLabel(ResourceStrings.GetString(2000317458), new string[0]));
        _rosterDataGrid.Columns[0].Width = 130;

        int row = 0;
        DayRecord[] days = GetSchedule().GetShifts();

        // When a week is chosen, only days whose distance from the creation date falls in that
        // week are kept. For example, index 2 keeps days 7 to 13 days after the creation date,
        // since 7/7 and 13/7 both give 1.
        if (ShiftsPerWeekComboBox.Visible && ShiftsPerWeekComboBox.SelectedIndex > 0)
        {
            List<DayRecord> temp_days = new List<DayRecord>();

            foreach (DayRecord day in days)
            {
                if ((day.GetDate() - GetSchedule().GetCreatedDate()).Days / 7 == ShiftsPerWeekComboBox.SelectedIndex - 1)
                {
                    temp_days.Add(day);
                }
            }

            days = temp_days.ToArray();
        }

        // A time block gets two rows if any kept day has an entry in that block, and one row
        // otherwise.
        for (int i = 0; i < rates.Count; ++i)
        {
            bool has_shift = false;

            foreach (DayRecord day in days)
            {
                if (day.GetAllEntries().Find(entry => entry.GetStyle() == rates[i]) != null)
                {
                    has_shift = true;
                    break;
                }
            }

            int row_count = has_shift ? 2 : 1;

            for (int j = 0; j < row_count; ++j)
            {
                _rosterDataGrid.Rows.Add();

                DataGridViewCell cell = _rosterDataGrid.Rows[row].Cells[0];

                // The first of two rows is the primary row and gets an extra suffix on its label.
                // A lone row and the second of two rows get the plain label.
                if (j == 0 && row_count == 2)
                {
                    cell.Value = rates[i].GetSecondaryText() + ResourceStrings.GetString(2000336555) + FormatLabel(ResourceStrings.GetString(2000301898), new string[0]);
                }
                else
                {
                    cell.Value = rates[i].GetSecondaryText();
                }

                cell.Style.BackColor = rates[i].GetBarColor();
                cell.Style.ForeColor = Color.Black;
                // Two rows of 20 pixels give a block with shifts the same 40-pixel height as a
                // block with a single row.
                _rosterDataGrid.Rows[row].Height = has_shift ? 20 : 40;

                // The CellInfo tag on column 0 tells each day cell in the row which time block it
                // belongs to and whether it is the primary row.
                CellInfo info = new CellInfo();
                info.SetRate(rates[i]);
                info.SetPrimary(row_count == 2 && j == 0);
                cell.Tag = info;

                // The row index runs across all blocks, so it always points at the row just added.
                ++row;
            }
        }

        _rosterDataGrid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

        foreach (DayRecord day in days)
        {
            // Days of a template group show only the weekday; other days show the weekday and the
            // date.
            DateFormat format = day.GetGroup().IsTemplate() ? DateFormat.WeekdayOnly : DateFormat.WeekdayAndDate;
            string header_name = DateTimeExtensions.ToFormattedDate( day.GetDate(), format );

            // The column name is the day's date label, which InitialiseMyRosterFormHeadings later
            // uses to find the day again. Each cell in these columns must be an ItemCell, since
            // the cast below throws otherwise.
            _rosterDataGrid.Columns.Add(new RosterColumn()
            {
                Name = day.GetDateLabel(),
                HeaderText = header_name,
            });

            _rosterDataGrid.Columns[col].Width = 95;
            _rosterDataGrid.Columns[col].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Sorting is turned off so the rows always stay in time block order.
            _rosterDataGrid.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Set the contents of the right columns
            for (int j = 0; j < _rosterDataGrid.Rows.Count; ++j)
            {
                CellInfo info = (CellInfo)_rosterDataGrid.Rows[j].Cells[0].Tag;

                ItemCell itemCell = (ItemCell)_rosterDataGrid.Rows[j].Cells[col];

                // Primary rows link any entry of the block and are marked locked. They are pinned
                // when that entry's schedule belongs to a different group than the day, and
                // pinning blocks edit, allocate and pay. Other rows look only at active entries.
                if (info.IsPrimary())
                {
                    itemCell.SetLinkedEntry(day.GetAllEntries().FirstOrDefault(entry => entry.GetStyle() == info.GetRate()));
                    itemCell.SetLocked(true);
                    itemCell.SetPinned( itemCell.GetLinkedEntry() != null &&
                        itemCell.GetLinkedEntry().GetSchedule().GetGroup() != day.GetGroup()
                    );
                }
                else
                {
                    itemCell.SetLinkedEntry(day.GetActiveEntries().FirstOrDefault(entry => entry.GetStyle() == info.GetRate()));
                }

                if ( itemCell.GetLinkedEntry() != null)
                {
                    // A found context marks the cell as having context, which stops the edit,
                    // allocate and double-click actions from acting on it.
                    itemCell.SetContext( GetRosterData().GetOwner().FindContext( itemCell.GetLinkedEntry().GetPeriod() ) );
                }

                itemCell.SetGroup(day);
                itemCell.SetRosterSource(this);

                itemCell.RefreshStyle();
            }

            // The roster cost sums the day cost of every shown day, so with a week filter it
            // covers only that week.
            roster_cost += GetRosterData().GetOwnerRoot().GetDayCost( day );

            ++col;
        }

        _costLabel.Text = ScheduleHelpers.FormatTime( roster_cost );
        // The selected-shift label is recomputed because the cells it reads were just replaced.
        UpdateSelectedShiftsCost();
    }

    /// <summary>
    /// Restyles the existing item cells and re-sums the cost per column. Column col is matched to
    /// the day in GetSchedule().GetShifts() whose date label equals the column name.
    /// </summary>
    private void InitialiseMyRosterFormHeadings(out float roster_cost)
    {
        roster_cost = 0;

        // Starts at column 1 to skip the label column. Each column's day cost is added once, after
        // its cells are restyled. First throws if no day's date label matches the column name, so
        // the columns must come from the current schedule's days.
        for (int col = 1; col < _rosterDataGrid.ColumnCount; ++col)
        {
            for (int j = 0; j < _rosterDataGrid.RowCount; ++j)
            {
                ItemCell itemCell = (ItemCell)_rosterDataGrid.Rows[j].Cells[col];

                // The context is looked up again because allocations may have changed since the
                // cell was built.
                if (itemCell.GetLinkedEntry() != null)
                {
                    itemCell.SetContext( GetRosterData().GetOwner().FindContext( itemCell.GetLinkedEntry().GetPeriod() ) );
                }

                itemCell.RefreshStyle();
            }

            // Get the cost in a single column
            roster_cost = roster_cost + GetRosterData().GetOwnerRoot().GetDayCost( GetSchedule().GetShifts().First( d => d.GetDateLabel() == _rosterDataGrid.Columns[col].Name ) );
        }
    }

    private void AvailableJobsToggled(object sender, EventArgs e)
    {
        // Sends a roster change with no button flags to the context. It runs on every checkbox
        // change, after _available_jobs_CheckedChanged.
        GetContext().NotifyChanged( ChangeKind.Roster, ButtonState.None );
    }

    /// <summary>
    /// Update the cost of all manually selected shifts.
    /// </summary>
    private void UpdateSelectedShiftsCost()
    {
        // Sums over the distinct selected shifts that belong to the session: for each one it adds
        // its time window hours minus its time block's hours. For example, a 9-hour window on an
        // 8-hour block adds 1. Several cells linked to the same shift count it only once.
        float cost = 0.0f;
        int count = 0;
        List<Booking2> shifts = new List<Booking2>();

        foreach ( DataGridViewCell cell in _rosterDataGrid.SelectedCells )
        {
            if ( cell is ItemCell )
            {
                Booking2 shift = ((ItemCell)cell).GetLinkedEntry();

                if ( shift != null && !shifts.Contains( shift ) && shift.ContainsEntry( GetRosterData() ) )
                {
                    cost += GetRosterData().GetOwnerRoot().GetTimeWindow( shift ).GetDurationHours() - shift.GetStyle().GetHours();
                    shifts.Add( shift );
                    ++count;
                }
            }
        }

        // When no qualifying shift is selected, the label is cleared rather than set to zero.
        if ( count == 0 )
        {
            _selectedShiftCostLabel.Text = string.Empty;
            return;
        }

        _selectedShiftCostLabel.Text = ScheduleHelpers.FormatTime( cost );
    }

    /// <summary>
    /// Allocates the selected shift.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void AllocateShift( object sender, EventArgs e )
    {
        // Reads the first selected cell. The menu item is enabled only with exactly one selected
        // cell, and the double-click path checks the same, so index 0 exists on those paths.
        ItemCell itemCell = _rosterDataGrid.SelectedCells[0] as ItemCell;

        // Cells with no entry, with a context, or pinned are left alone.
        if ( itemCell == null || itemCell.GetLinkedEntry() == null ||
            itemCell.HasContext() || itemCell.IsPinned() )
        {
            return;
        }

        string msg = string.Empty;
        // The window stays Empty unless a default window is found below.
        TimeWindow window = TimeWindow.Empty();

        // The checks run in order: a locked shift, then a locked roster, then a missing default
        // window. The first one that fails supplies the warning.
        if ( itemCell.GetLinkedEntry().IsLocked() )
        {
            msg = ResourceStrings.GetString(2000317468);
        }
        else if ( GetRosterData().IsLocked() )
        {
            msg = ResourceStrings.GetString(2000317454);
        }
        else
        {
            window = GetRosterData().GetOwnerRoot().GetDefaultWindow( itemCell.GetLinkedEntry() );

            if ( window.IsUnset() )
            {
                msg = ResourceStrings.GetString(2000317496);
            }
            else
            {
                // A default window longer than the host's maximum shift is cut short at the end.
                // For example, a 600-minute window with a 480-minute limit has an excess of 120,
                // so its end moves 120 minutes earlier.
                int max_minutes = GetSchedule().GetHost().GetLimits().GetMaxShiftMinutes();
                int excess_minutes = window.GetDurationMinutes() - max_minutes;

                if ( excess_minutes > 0 )
                {
                    window.SetEnd( window.GetEnd().AddMinutes( -excess_minutes ) );
                }
            }
        }

        // Any warning stops the allocation before the dialog opens.
        if ( msg != string.Empty )
        {
            MessageDialogs.ShowWarningFormatted( msg, new string[0] );
            return;
        }

        // The dialog starts from the trimmed default window. The null argument, unlike in
        // EditShiftAllocation, passes no existing entry.
        ScheduleEditForm form = new ScheduleEditForm( itemCell.GetLinkedEntry(), GetRosterData(), window, null, true );

        try
        {
            // Only an OK result creates a command, and the range chosen in the dialog becomes the
            // new allocation.
            if ( form.ShowWindowDialog() == DialogResult.OK )
            {
                TimeWindow range = form.GetRange();
                AssignmentCommand command = new AssignmentCommand( itemCell.GetLinkedEntry(), null, GetRosterData(), range );

                GetContext().GetCommandProcessor().Execute( command );
                // ChangesSecondSlot decides whether the change notification also carries the
                // Settings flag.
                InitialiseFormAfterEdit( command.ChangesSecondSlot() );
            }
        }
        finally
        {
            // The dialog is disposed in finally, so it is released even if the command throws.
            form.Dispose();
        }
    }

    /// <summary>
    /// Edit the shift allocation.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void EditShiftAllocation( object sender, EventArgs e )
    {
        ItemCell selectedItemCell = _rosterDataGrid.SelectedCells[0] as ItemCell;

        // Editing requires the shift to already belong to the session, which is the reverse of the
        // condition for allocating.
        if ( selectedItemCell == null || selectedItemCell.GetLinkedEntry() == null ||
            selectedItemCell.HasContext() || selectedItemCell.IsPinned() ||
            !selectedItemCell.GetLinkedEntry().ContainsEntry( GetRosterData() ) )
        {
            return;
        }

        // ShiftWarningChecks can veto the edit, and then the method returns without opening the
        // dialog.
        if ( !ShiftWarningChecks.CanAssignShift( GetRosterData(), selectedItemCell.GetLinkedEntry() ) )
        {
            return;
        }

        // The dialog starts from the shift's current time window rather than a default one.
        TimeWindow window = GetRosterData().GetOwnerRoot().GetTimeWindow( selectedItemCell.GetLinkedEntry() );

        ScheduleEditForm shift_form = new ScheduleEditForm( selectedItemCell.GetLinkedEntry(), GetRosterData(), window, selectedItemCell.GetLinkedEntry(), true );

        try
        {
            if ( shift_form.ShowWindowDialog() == DialogResult.OK )
            {
                TimeWindow range = shift_form.GetRange();
                TimeRangeEditCommand editor = new TimeRangeEditCommand( GetRosterData(), selectedItemCell.GetLinkedEntry(), range );

                GetContext().GetCommandProcessor().Execute( editor );
                // HasAdjustedBounds decides whether the notification also carries the Settings
                // flag.
                InitialiseFormAfterEdit( editor.HasAdjustedBounds() );
            }
        }
        finally
        {
            shift_form.Dispose();
        }
    }

    /// <summary>
    /// Initialises the form after edit.
    /// </summary>
    /// <param name="wasShiftPatternChanged"></param>
    private void InitialiseFormAfterEdit( bool wasShiftPatternChanged )
    {
        // Shifts is always reported, and Settings is added when the edit changed the shift
        // pattern. The grid refresh below takes the restyle path once the layout is built, so the
        // columns are kept.
        ButtonState changeType = ButtonState.Shifts;

        if ( wasShiftPatternChanged )
        {
            changeType |= ButtonState.Settings;
        }

        InitialiseRosterForm();
        InitialiseClientListBox();
        GetContext().NotifyChanged( ChangeKind.Roster, changeType );
    }

    private void _rosterDataGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        // A double-click acts only on a single selected item cell. An entry already in the session
        // is edited and any other entry is allocated; cells with a context, with no entry, or
        // pinned do nothing.
        if (_rosterDataGrid.SelectedCells.Count == 1 && _rosterDataGrid.SelectedCells[0] is ItemCell)
        {
            ItemCell itemCell = _rosterDataGrid.SelectedCells[0] as ItemCell;

            if (itemCell.HasContext())
            {
                return;
            }

            if (itemCell.GetLinkedEntry() != null && !itemCell.IsPinned())
            {
                if (itemCell.GetLinkedEntry().ContainsEntry(GetRosterData()))
                {
                    EditShiftAllocation(null, null);
                    return;
                }

                AllocateShift(null, null);
            }
        }
    }

    private void _rosterDataGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
        // Right-clicking a data row (the header row is -1) keeps the selection when the clicked
        // cell lies inside the rectangle spanned by the selected cells, and otherwise replaces it.
        // For example, with (row 1, col 2) and (row 3, col 4) selected, a click at row 2, col 3
        // keeps both and adds the clicked cell, while a click at row 5 clears them first.
        if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
        {
            // Starting values that any real cell index replaces on the first comparison.
            int min_row = 10000;
            int max_row = -1;
            int min_col = 10000;
            int max_col = -1;

            if (_rosterDataGrid.SelectedCells.Count > 0)
            {
                foreach (DataGridViewCell cell in _rosterDataGrid.SelectedCells)
                {
                    if (cell.ColumnIndex < min_col)
                    {
                        min_col = cell.ColumnIndex;
                    }
                    if (cell.ColumnIndex > max_col)
                    {
                        max_col = cell.ColumnIndex;
                    }
                    if (cell.RowIndex < min_row)
                    {
                        min_row = cell.RowIndex;
                    }
                    if (cell.RowIndex > max_row)
                    {
                        max_row = cell.RowIndex;
                    }
                }

                if (e.ColumnIndex < min_col || e.ColumnIndex > max_col || e.RowIndex < min_row || e.RowIndex > max_row)
                {
                    _rosterDataGrid.ClearSelection();
                }
            }

            if (_rosterDataGrid.Rows.Count > 0)
            {
                // The clicked cell is always selected, so the context menu acts on it.
                _rosterDataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
            }
        }
    }

    private void _rosterDataGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
        // Only column headers (row -1) are custom painted: a vertical gray gradient, the default
        // content on top, then a right separator and a bottom line. Setting Handled stops the grid
        // from painting the header again over them.
        if (e.RowIndex == -1)
        {
            Rectangle bounds = e.CellBounds;

            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, Color.Gray, Color.LightGray, 90f))
            {
                e.Graphics.FillRectangle(brush, bounds);
            }

            e.PaintContent(e.CellBounds);
            e.Handled = true;

            e.Graphics.DrawLine(Pens.DarkGray, e.CellBounds.Right - 1, 3, e.CellBounds.Right - 1, e.CellBounds.Height - 3);
            e.Graphics.DrawLine(Pens.DarkGray, e.CellBounds.Right - 1, 3, e.CellBounds.Right - 1, e.CellBounds.Height - 3);
            e.Graphics.DrawLine(Pens.DarkGray, 1, bounds.Height - 1, bounds.Right - 1, bounds.Height - 1);
        }
    }

    private void _rosterDataGrid_SelectionChanged(object sender, EventArgs e)
    {
        // The selected-shift cost follows every selection change.
        UpdateSelectedShiftsCost();
    }

    private void _shiftContextMenu_Opening(object sender, CancelEventArgs e)
    {
        // Pay can be added when any selected cell links a shift in the session, while edit and
        // allocate need exactly one selected cell.
        bool has_own_shift = false;

        foreach (object selected in _rosterDataGrid.SelectedCells)
        {
            ItemCell cell = selected as ItemCell;

            if (cell == null || cell.GetLinkedEntry() == null || !cell.GetLinkedEntry().ContainsEntry(GetRosterData()))
            {
                continue;
            }

            has_own_shift = true;
            break;
        }

        _addPayMenuItem.Enabled = has_own_shift;

        if (_rosterDataGrid.SelectedCells.Count != 1)
        {
            _editMenuItem.Enabled = _allocateMenuItem.Enabled = false;
            return;
        }

        ItemCell itemCell = _rosterDataGrid.SelectedCells[0] as ItemCell;
        bool editable = itemCell != null && itemCell.GetLinkedEntry() != null && !itemCell.HasContext() && !itemCell.IsPinned();

        // Edit and allocate are exclusive: edit is for a shift already in the session, and
        // allocate is for one that is not.
        _editMenuItem.Enabled = editable && itemCell.GetLinkedEntry().ContainsEntry(GetRosterData());
        _allocateMenuItem.Enabled = editable && !itemCell.GetLinkedEntry().ContainsEntry(GetRosterData());
    }

    private void _addPayMenuItem_Click(object sender, EventArgs e)
    {
        // Tracks whether any command ran, so the form refreshes once after the loop rather than
        // once per shift.
        bool changed = false;

        // While the roster is locked, no pay is added at all.
        if (GetRosterData().IsLocked())
        {
            MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000317454), new string[0]);
            return;
        }

        foreach (DataGridViewCell cell in _rosterDataGrid.SelectedCells)
        {
            if (!(cell is ItemCell))
            {
                continue;
            }

            ItemCell itemCell = cell as ItemCell;
            Booking2 shift = itemCell.GetLinkedEntry();

            // Only session shifts on unpinned cells are considered.
            if (shift != null && shift.ContainsEntry(GetRosterData()) && !itemCell.IsPinned())
            {
                // A locked cell, which is a primary row cell, is skipped when the shift's time
                // window lies on the day of its schedule.
                if (itemCell.IsLocked())
                {
                    if (GetRosterData().GetOwnerRoot().GetTimeWindow(shift).IsOnDayOf(shift.GetSchedule()))
                    {
                        continue;
                    }
                }

                // Each selected shift that fails a check shows its own warning, so several cells
                // can raise several dialogs, while the remaining shifts still get pay.
                if (shift.IsLocked())
                {
                    MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000317468), new string[0]);
                }
                else if (GetRosterData().GetOwnerRoot().IsBlocked(shift))
                {
                    MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000317482), new string[0]);
                }
                else
                {
                    changed = true;
                    AddPayCommand command = new AddPayCommand(shift, GetRosterData());
                    GetContext().GetCommandProcessor().Execute(command);
                }
            }
        }

        if (changed)
        {
            // False leaves the Settings flag out of the notification.
            InitialiseFormAfterEdit(false);
        }
    }

    private void _rosterClientListBox_DrawItem(object sender, DrawItemEventArgs e)
    {
        // The background is drawn even for index -1, which the list box passes when it has no
        // items, so that area is still cleared.
        e.DrawBackground();

        if (e.Index < 0)
        {
            return;
        }

        Brush brush = Brushes.Black;
        // Every item must be a SelectableItem<ComponentBase>, since the next line uses the cast
        // result directly.
        SelectableItem<ComponentBase> item = _rosterClientListBox.Items[e.Index] as SelectableItem<ComponentBase>;

        // Active clients are drawn in green and all others in red.
        if (item.GetValue().IsActive())
        {
            brush = Brushes.Green;
        }
        else
        {
            brush = Brushes.Red;
        }

        // The text drawn is the item's ToString result, using the item bounds and the list's font.
        e.Graphics.DrawString(((ListBox)sender).Items[e.Index].ToString(), e.Font, brush, e.Bounds, StringFormat.GenericDefault);
        e.DrawFocusRectangle();
    }

    /// <summary>
    /// Adds the localized texts of the controls.
    /// </summary>
    /// <param name="dict"></param>
    public void AddLocalizedTexts( Dictionary<Control, string> dict )
    {
        // Dictionary.Add throws ArgumentException if either control is already a key, so a given
        // dictionary can take these entries only once.
        dict.Add(_rosterClientListBox, ResourceStrings.GetString(2000317524));
        dict.Add(_availableJobExists, ResourceStrings.GetString(2000317510));
    }

    /// <summary>
    /// Event handler for available job check changed event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _available_jobs_CheckedChanged( object sender, EventArgs e )
    {
        // While the context is performing operations, a checkbox change is not turned into a
        // command, so Checked changes made during those operations create no ToggleStateCommand.
        if ( !GetContext().IsPerformingOperations() )
        {
            ToggleStateCommand command = new ToggleStateCommand( GetRosterData(), _availableJobExists.Checked );
            GetContext().GetCommandProcessor().Execute( command );
            // The image follows the session's lock state after the command, not the checkbox
            // value.
            _imageLabel.Image = _imageList.Images[GetRosterData().IsLocked() ? 0 : 1];
        }
    }

    #endregion

    /// <summary>
    /// Tag stored on each column 0 cell, holding the row's time block and whether it is the primary
    /// row of a two-row block. Day cells read it to choose which entries to link.
    /// </summary>
    private sealed class CellInfo
    {
        private TimeBlock _rate;
        private bool _primary;

        public TimeBlock GetRate()
        {
            return _rate;
        }

        public void SetRate(TimeBlock rate)
        {
            _rate = rate;
        }

        public bool IsPrimary()
        {
            return _primary;
        }

        public void SetPrimary(bool primary)
        {
            _primary = primary;
        }
    }
}
