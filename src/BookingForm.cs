/*
 * Shows one staff member's bookings in a filterable grid and a calendar, and lets the user add,
 * edit or delete them through an inline editor group box. The host must set a controller first,
 * because the current staff filter, the roster and the active period are all read through it, and
 * edits go to its command processor as commands. ReloadBookings resets the editor, refreshes
 * calendar highlights from cached availability windows and refills the grid. ApplyClick validates
 * the editor, checks each target for time overlaps and availability conflicts, and issues one edit
 * command per conflict-free target. MarkChanged then reports pending booking changes, with save,
 * recalculate and publish flags only when the active period is touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal sealed class BookingForm : TextFormatPanel
{
    /// <summary>
    /// True while the editor is open for a new booking; CalendarDateSelected uses it to stop clicks
    /// on the calendar from selecting grid rows. Set by AddEventClick and cleared by Apply and by
    /// the edit button.
    /// </summary>
    private bool _overwriteMode;
    /// <summary>
    /// Booking being edited, or null when adding. It is passed to the edit command, skipped by
    /// CheckConflicts so an edited booking does not conflict with itself, and used by ApplyClick to
    /// decide whether the old dates touched the period.
    /// </summary>
    private Booking _currentEvent;
    /// <summary>
    /// Targets of the next Apply. It holds only the current staff unless auto-apply is checked, in
    /// which case it holds the dialog's choices plus the current staff. ReloadBookings resets it to
    /// null.
    /// </summary>
    private ReportFilter[] _selectedRosters;
    /// <summary>
    /// Availability windows per staff filter, filled lazily by GetBoldedDates. ReloadBookings
    /// empties it only when the controller is a DerivedStore; otherwise entries live as long as the
    /// form.
    /// </summary>
    private Dictionary<ReportFilter, TimeWindow[]> _boldedDatesCache;
    /// <summary>
    /// Must be set through SetController before SetupForm or ReloadBookings, since nearly every
    /// method dereferences it.
    /// </summary>
    private Controller _controller;

    public BookingForm()
    {
        InitializeComponent();
        // Pixel positions below are applied after InitializeComponent, so they override any layout
        // loaded from resources.
        HiddenLayout.Place(this, 745);
        HiddenLayout.Place(_deadLineGroupBox, 545);
        _subPeriodSelect.Location = new System.Drawing.Point(6, 6);
        _eventsInRange.Location = new System.Drawing.Point(6, 41);
        _addEvent.Location = new System.Drawing.Point(6, 167);
        _editEvent.Location = new System.Drawing.Point(87, 167);
        _deleteEvent.Location = new System.Drawing.Point(168, 167);
        _calendar.Location = new System.Drawing.Point(6, 196);
        _deadLineGroupBox.Location = new System.Drawing.Point(182, 196);
        label2.SetBounds(6, 336, 170, 23);
        label1.SetBounds(6, 365, 170, 23);
        _events.Height = 442;
        panel8.Location = _events.Location;
        ClientSize = new System.Drawing.Size(745, 454);
        _calendar.MaxSelectionCount = 1;

        // The calendar and both editor pickers share one fixed date range, so a booking date
        // outside it cannot be shown or entered.
        dateTimePicker0.MinDate = dateTimePicker1.MinDate = _calendar.MinDate = new DateTime(2005, 1, 1);
        dateTimePicker0.MaxDate = dateTimePicker1.MaxDate = _calendar.MaxDate = new DateTime(2030, 1, 1);

        _subPeriodSelect.SetEndDate(DateTime.Today);
        _subPeriodSelect.SetStartDate(DateTime.Today.AddMonths(2));
        _eventsInRange.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        _eventText.MaxLength = 100;
        // The cache must exist before the first ReloadBookings, which indexes into it.
        _boldedDatesCache = new Dictionary<ReportFilter, TimeWindow[]>();
    }

    /// <summary>
    /// Disposes the designer container when disposing explicitly, then lets the base class release
    /// the controls.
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
    /// Creates and wires the child controls. The edit button clears _overwriteMode and opens the
    /// editor on the selected row's booking. A double-click on a data row does the same without
    /// touching _overwriteMode. The delete button runs a SyncOperation for the selected booking,
    /// marks changes with the period flags only if the booking overlaps the period between its
    /// created and last dates, removes the row and refreshes the calendar ranges. Each grid row's
    /// Tag carries its Booking, and the _subPeriodSelect dates set here are replaced in the
    /// constructor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BookingForm));
        this._addEvent = new System.Windows.Forms.Button();
        this._editEvent = new System.Windows.Forms.Button();
        this._deleteEvent = new System.Windows.Forms.Button();
        this._editCancel = new System.Windows.Forms.Button();
        this._appendApplyApply = new System.Windows.Forms.Button();
        this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
        this._eventsInRange = new System.Windows.Forms.DataGridView();
        this._beginColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this._endColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this._programColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this._descriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this._deadLineGroupBox = new System.Windows.Forms.GroupBox();
        this._enableAutoApply = new System.Windows.Forms.CheckBox();
        this._setFullTime = new System.Windows.Forms.CheckBox();
        this._chooseProgram = new System.Windows.Forms.Button();
        this.dateTimePicker0 = new System.Windows.Forms.DateTimePicker();
        this._programSelectCombobox = new System.Windows.Forms.ComboBox();
        this.label4 = new System.Windows.Forms.Label();
        this.textBox13 = new System.Windows.Forms.Label();
        this._eventText = new System.Windows.Forms.TextBox();
        this.label9 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this._events = new System.Windows.Forms.Panel();
        this.label2 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this._calendar = new HighlightCalendar();
        this._subPeriodSelect = new DateRangePicker();
        this.panel8 = new System.Windows.Forms.Panel();
        this._selectProgram = new System.Windows.Forms.Button();
        this.label8 = new System.Windows.Forms.Label();
        this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        ((System.ComponentModel.ISupportInitialize)(this._eventsInRange)).BeginInit();
        this._deadLineGroupBox.SuspendLayout();
        this._events.SuspendLayout();
        this.panel8.SuspendLayout();
        this.SuspendLayout();
        // 
        // _addEvent
        // 
        this._addEvent.Image = ImageResources.ResourceBitmap04();
        resources.ApplyResources(this._addEvent, ResourceStrings.grv(2000306360));
        this._addEvent.Name = ResourceStrings.grv(2000306360);
        this._addEvent.UseVisualStyleBackColor = true;
        this._addEvent.Click += new System.EventHandler(this.AddEventClick);
        // 
        // _editEvent
        // 
        resources.ApplyResources(this._editEvent, ResourceStrings.grv(2000306350));
        this._editEvent.Image = ImageResources.ResourceBitmap60();
        this._editEvent.Name = ResourceStrings.grv(2000306350);
        this._editEvent.UseVisualStyleBackColor = true;
        this._editEvent.Click += new System.EventHandler((object a, EventArgs e) =>
        {
            this._overwriteMode = false;
            if (_eventsInRange.SelectedRows.Count > 0)
            {
                Booking ev = _eventsInRange.SelectedRows[0].Tag as Booking;
                this.ShowEditor(_currentEvent = ev);
            }
        });
        // 
        // _deleteEvent
        // 
        resources.ApplyResources(this._deleteEvent, ResourceStrings.grv(2000306397));
        this._deleteEvent.Image = ImageResources.ResourceBitmap31();
        this._deleteEvent.Name = ResourceStrings.grv(2000306397);
        this._deleteEvent.UseVisualStyleBackColor = true;
        this._deleteEvent.Click += new System.EventHandler((object a, System.EventArgs e) =>
        {
            Booking ev = null;
            if (_eventsInRange.SelectedRows.Count > 0)
            {
                ev = _eventsInRange.SelectedRows[0].Tag as Booking;
                this.GetController().GetCommandProcessor().Execute(new SyncOperation(ev, this.GetCurrentStaff()));
                var overwriteValidation = this.GetActivePeriod() != null && ev.GetStart() <= GetActivePeriod().GetLastDate() && ev.GetEnd() >= this.GetActivePeriod().GetCreatedDate();
                this.MarkChanged(overwriteValidation);
                this._eventsInRange.Rows.Remove(this._eventsInRange.SelectedRows[0]);
                this._calendar.SetCellRanges(GetCurrentStaff().GetFilteredItems());
                this._calendar.Invalidate();
            }
        });
        // 
        // _editCancel
        // 
        this._editCancel.Image = ImageResources.ResourceBitmap23();
        resources.ApplyResources(this._editCancel, ResourceStrings.grv(2000306419));
        this._editCancel.Name = ResourceStrings.grv(2000306419);
        this._editCancel.UseVisualStyleBackColor = true;
        this._editCancel.Click += new System.EventHandler(this.CancelEditClick);
        // 
        // _appendApplyApply
        // 
        this._appendApplyApply.Image = ImageResources.ResourceBitmap34();
        resources.ApplyResources(this._appendApplyApply, ResourceStrings.grv(2000306415));
        this._appendApplyApply.Name = ResourceStrings.grv(2000306415);
        this._appendApplyApply.UseVisualStyleBackColor = true;
        this._appendApplyApply.Click += new System.EventHandler(this.ApplyClick);
        // 
        // dateTimePicker1
        // 
        resources.ApplyResources(this.dateTimePicker1, ResourceStrings.grv(2000318735));
        this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.dateTimePicker1.Name = ResourceStrings.grv(2000318735);
        // 
        // _eventsInRange
        // 
        this._eventsInRange.AllowUserToAddRows = false;
        this._eventsInRange.AllowUserToDeleteRows = false;
        this._eventsInRange.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this._eventsInRange.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this._beginColumn,
        this._endColumn,
        this._programColumn,
        this._descriptionColumn});
        resources.ApplyResources(this._eventsInRange, ResourceStrings.grv(2000306178));
        this._eventsInRange.MultiSelect = false;
        this._eventsInRange.Name = ResourceStrings.grv(2000306178);
        this._eventsInRange.ReadOnly = true;
        this._eventsInRange.RowHeadersVisible = false;
        this._eventsInRange.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this._eventsInRange.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler((object a, System.Windows.Forms.DataGridViewCellMouseEventArgs e) =>
        {
            if (e.RowIndex >= 0)
            {
                var underCursor = _eventsInRange.Rows[e.RowIndex].Tag as Booking;
                if (underCursor != null)
                {
                    this._currentEvent = underCursor;
                    this.ShowEditor(this._currentEvent);
                }
            }
        });
        this._eventsInRange.SelectionChanged += new System.EventHandler(this.EventsSelectionChanged);
        // 
        // _beginColumn
        // 
        this._beginColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        resources.ApplyResources(this._beginColumn, ResourceStrings.grv(2000306188));
        this._beginColumn.Name = ResourceStrings.grv(2000306188);
        this._beginColumn.ReadOnly = true;
        // 
        // _endColumn
        // 
        this._endColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        resources.ApplyResources(this._endColumn, ResourceStrings.grv(2000306238));
        this._endColumn.Name = ResourceStrings.grv(2000306238);
        this._endColumn.ReadOnly = true;
        // 
        // _programColumn
        // 
        resources.ApplyResources(this._programColumn, ResourceStrings.grv(2000306216));
        this._programColumn.Name = ResourceStrings.grv(2000306216);
        this._programColumn.ReadOnly = true;
        // 
        // _descriptionColumn
        // 
        resources.ApplyResources(this._descriptionColumn, ResourceStrings.grv(2000306266));
        this._descriptionColumn.Name = ResourceStrings.grv(2000306266);
        this._descriptionColumn.ReadOnly = true;
        // 
        // _deadLineGroupBox
        // 
        this._deadLineGroupBox.Controls.Add(this._enableAutoApply);
        this._deadLineGroupBox.Controls.Add(this._setFullTime);
        this._deadLineGroupBox.Controls.Add(this._chooseProgram);
        this._deadLineGroupBox.Controls.Add(this._editCancel);
        this._deadLineGroupBox.Controls.Add(this._appendApplyApply);
        this._deadLineGroupBox.Controls.Add(this.dateTimePicker1);
        this._deadLineGroupBox.Controls.Add(this.dateTimePicker0);
        this._deadLineGroupBox.Controls.Add(this._programSelectCombobox);
        this._deadLineGroupBox.Controls.Add(this.label4);
        this._deadLineGroupBox.Controls.Add(this.textBox13);
        this._deadLineGroupBox.Controls.Add(this._eventText);
        this._deadLineGroupBox.Controls.Add(this.label9);
        this._deadLineGroupBox.Controls.Add(this.label3);
        resources.ApplyResources(this._deadLineGroupBox, ResourceStrings.grv(2000306244));
        this._deadLineGroupBox.Name = ResourceStrings.grv(2000306244);
        this._deadLineGroupBox.TabStop = false;
        // 
        // _enableAutoApply
        // 
        resources.ApplyResources(this._enableAutoApply, ResourceStrings.grv(2000306297));
        this._enableAutoApply.Name = ResourceStrings.grv(2000306297);
        this._enableAutoApply.UseVisualStyleBackColor = true;
        this._enableAutoApply.CheckedChanged += new System.EventHandler(this.ApplyToOthersCheckedChanged);
        // 
        // _setFullTime
        // 
        resources.ApplyResources(this._setFullTime, ResourceStrings.grv(2000310168));
        this._setFullTime.Name = ResourceStrings.grv(2000310168);
        this._setFullTime.UseVisualStyleBackColor = true;
        this._setFullTime.CheckedChanged += new System.EventHandler((object a, System.EventArgs e) =>
        {
            this.OnInputChanged(a, e);
            this.UpdateDateFormat(this._setFullTime.Checked);
        });
        // 
        // _chooseProgram
        // 
        this._chooseProgram.Image = ImageResources.ResourceBitmap04();
        resources.ApplyResources(this._chooseProgram, ResourceStrings.grv(2000310194));
        this._chooseProgram.Name = ResourceStrings.grv(2000310194);
        this._chooseProgram.UseVisualStyleBackColor = true;
        this._chooseProgram.Click += new System.EventHandler(this.ChooseProgramClick);
        // 
        // dateTimePicker0
        // 
        resources.ApplyResources(this.dateTimePicker0, ResourceStrings.grv(2000318738));
        this.dateTimePicker0.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.dateTimePicker0.Name = ResourceStrings.grv(2000318738);
        // 
        // _programSelectCombobox
        // 
        this._programSelectCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this._programSelectCombobox.FormattingEnabled = true;
        resources.ApplyResources(this._programSelectCombobox, ResourceStrings.grv(2000310180));
        this._programSelectCombobox.Name = ResourceStrings.grv(2000310180);
        this._programSelectCombobox.SelectedIndexChanged += new System.EventHandler(this.OnInputChanged);
        // 
        // label4
        // 
        resources.ApplyResources(this.label4, ResourceStrings.grv(2000322495));
        this.label4.Name = ResourceStrings.grv(2000322495);
        // 
        // textBox13
        // 
        resources.ApplyResources(this.textBox13, ResourceStrings.grv(2000322068));
        this.textBox13.Name = ResourceStrings.grv(2000322068);
        // 
        // _eventText
        // 
        this._eventText.AcceptsReturn = true;
        resources.ApplyResources(this._eventText, ResourceStrings.grv(2000310235));
        this._eventText.Name = ResourceStrings.grv(2000310235);
        this._eventText.TextChanged += new System.EventHandler(this.OnInputChanged);
        // 
        // label9
        // 
        resources.ApplyResources(this.label9, ResourceStrings.grv(2000322553));
        this.label9.Name = ResourceStrings.grv(2000322553);
        // 
        // label3
        // 
        resources.ApplyResources(this.label3, ResourceStrings.grv(2000292361));
        this.label3.Name = ResourceStrings.grv(2000292361);
        // 
        // _events
        // 
        resources.ApplyResources(this._events, ResourceStrings.grv(2000310221));
        this._events.Controls.Add(this.label2);
        this._events.Controls.Add(this.label1);
        this._events.Controls.Add(this._deadLineGroupBox);
        this._events.Controls.Add(this._addEvent);
        this._events.Controls.Add(this._calendar);
        this._events.Controls.Add(this._eventsInRange);
        this._events.Controls.Add(this._editEvent);
        this._events.Controls.Add(this._subPeriodSelect);
        this._events.Controls.Add(this._deleteEvent);
        this._events.Name = ResourceStrings.grv(2000310221);
        // 
        // label2
        // 
        resources.ApplyResources(this.label2, ResourceStrings.grv(2000322430));
        this.label2.Name = ResourceStrings.grv(2000322430);
        // 
        // label1
        // 
        resources.ApplyResources(this.label1, ResourceStrings.grv(2000292410));
        this.label1.Name = ResourceStrings.grv(2000292410);
        // 
        // _calendar
        // 
        this._calendar.SetCellRanges(null);
        resources.ApplyResources(this._calendar, ResourceStrings.grv(2000310241));
        this._calendar.Name = ResourceStrings.grv(2000310241);
        this._calendar.SetHighlights(null);
        this._calendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.CalendarDateSelected);
        // 
        // _subPeriodSelect
        // 
        this._subPeriodSelect.BackColor = System.Drawing.Color.Transparent;
        this._subPeriodSelect.SetEndDate(new System.DateTime(2015, 1, 7, 0, 0, 0, 0));
        this._subPeriodSelect.SetRangeLabelVisible(true);
        resources.ApplyResources(this._subPeriodSelect, ResourceStrings.grv(2000317301));
        this._subPeriodSelect.Name = ResourceStrings.grv(2000317301);
        this._subPeriodSelect.SetSelectedIndex(-1);
        this._subPeriodSelect.SetStartDate(new System.DateTime(2015, 1, 7, 0, 0, 0, 0));
        // 
        // panel8
        // 
        this.panel8.Controls.Add(this._selectProgram);
        this.panel8.Controls.Add(this.label8);
        resources.ApplyResources(this.panel8, ResourceStrings.grv(2000310045));
        this.panel8.Name = ResourceStrings.grv(2000310045);
        // 
        // _selectProgram
        // 
        this._selectProgram.Image = ImageResources.ResourceBitmap04();
        resources.ApplyResources(this._selectProgram, ResourceStrings.grv(2000310071));
        this._selectProgram.Name = ResourceStrings.grv(2000310071);
        this._selectProgram.UseVisualStyleBackColor = true;
        this._selectProgram.Click += new System.EventHandler(this.ChooseProgramClick);
        // 
        // label8
        // 
        resources.ApplyResources(this.label8, ResourceStrings.grv(2000322411));
        this.label8.BackColor = System.Drawing.Color.Transparent;
        this.label8.ForeColor = System.Drawing.Color.Orange;
        this.label8.Name = ResourceStrings.grv(2000322411);
        // 
        // dataGridViewTextBoxColumn1
        // 
        this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        resources.ApplyResources(this.dataGridViewTextBoxColumn1, ResourceStrings.grv(2000306863));
        this.dataGridViewTextBoxColumn1.Name = ResourceStrings.grv(2000306863);
        this.dataGridViewTextBoxColumn1.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn2
        // 
        this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        resources.ApplyResources(this.dataGridViewTextBoxColumn2, ResourceStrings.grv(2000306892));
        this.dataGridViewTextBoxColumn2.Name = ResourceStrings.grv(2000306892);
        this.dataGridViewTextBoxColumn2.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn3
        // 
        resources.ApplyResources(this.dataGridViewTextBoxColumn3, ResourceStrings.grv(2000310098));
        this.dataGridViewTextBoxColumn3.Name = ResourceStrings.grv(2000310098);
        this.dataGridViewTextBoxColumn3.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn4
        // 
        resources.ApplyResources(this.dataGridViewTextBoxColumn4, ResourceStrings.grv(2000310131));
        this.dataGridViewTextBoxColumn4.Name = ResourceStrings.grv(2000310131);
        this.dataGridViewTextBoxColumn4.ReadOnly = true;
        // 
        // BookingForm
        // 
        resources.ApplyResources(this, ResourceStrings.grv(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Transparent;
        this.Controls.Add(this._events);
        this.Controls.Add(this.panel8);
        this.Name = ResourceStrings.grv(2000309904);
        ((System.ComponentModel.ISupportInitialize)(this._eventsInRange)).EndInit();
        this._deadLineGroupBox.ResumeLayout(false);
        this._deadLineGroupBox.PerformLayout();
        this._events.ResumeLayout(false);
        this._events.PerformLayout();
        this.panel8.ResumeLayout(false);
        this.panel8.PerformLayout();
        this.ResumeLayout(false);
    }

    public Controller GetController()
    {
        return _controller;
    }

    public void SetController(Controller controller)
    {
        _controller = controller;
    }

    /// <summary>
    /// Filter for the staff member being edited; its GetFilteredItems supplies the bookings shown
    /// in the grid and calendar.
    /// </summary>
    public ReportFilter GetCurrentStaff()
    {
        return GetController().CurrentItem();
    }

    /// <summary>
    /// May be null; callers fall back to the All preset and skip period-related change flags in
    /// that case.
    /// </summary>
    public RosterGroup GetActivePeriod()
    {
        return GetController().Schedule();
    }

    public Document2 GetRoster()
    {
        return GetController().Host();
    }

    /// <summary>
    /// One-time setup after SetController: loads the period presets, subscribes grid refresh to
    /// period changes and starts both pickers in date-only format.
    /// </summary>
    public void SetupForm()
    {
        this.FillPeriodPresets();

        this._subPeriodSelect.AddValueChanged(new EventHandler(this.OnPeriodChanged));
        this.UpdateDateFormat(false);

        // Both pickers step by the roster's minute interval, and any change through the stepper
        // enables Apply.
        DateTimeStepper.Attach(
            this.dateTimePicker1,
            true,
            new EventHandler((object a, EventArgs e) =>
            {
                this.OnInputChanged(a, e);
            }),
            this.GetRoster().GetSettings().GetMinuteInterval());
        DateTimeStepper.Attach(this.dateTimePicker0, true, new EventHandler((object a, EventArgs e) =>
        {
            this.OnInputChanged(a, e);
        }), this.GetRoster().GetSettings().GetMinuteInterval());

        // Applying a booking to other staff is offered only when the controller is an
        // ItemEditorForm2.
        this._enableAutoApply.Visible = this.GetController() is ItemEditorForm2;
    }

    /// <summary>
    /// Returns the page to a clean state for the current staff: hides the editor, forgets the
    /// edited booking and the extra targets, recomputes highlights and refills the grid.
    /// </summary>
    public void ReloadBookings()
    {
        var collector = new DateCollector();
        _deadLineGroupBox.Visible = false;
        _currentEvent = null;
        // With no active list entries a booking cannot name a program, so the events panel is
        // replaced by the prompt panel that offers to create one.
        if (GetRoster().GetActiveListEntries().Length == 0)
        {
            _events.Visible = false;
            panel8.Visible = true;
        }
        else if (_programSelectCombobox.Items.Count == 0)
        {
            FillProgramCombo();
        }
        _calendar.SetCellRanges(GetCurrentStaff().GetFilteredItems());
        // Only DerivedStore controllers drop every cached window; for other controllers the
        // current staff's entry is reused if present.
        if (GetController() is DerivedStore)
        {
            _boldedDatesCache.Clear();
        }
        _selectedRosters = null;
        // Unchecking fires ApplyToOthersCheckedChanged, which returns at once for an unchecked
        // box, so no dialog opens here.
        _enableAutoApply.Checked = false;
        _boldedDatesCache[GetCurrentStaff()] = GetBoldedDates(GetCurrentStaff());
        collector.boldedDates = new List<DateTime>();
        // Each window adds only its start and end dates, so a window from the 3rd to the 5th bolds
        // the 3rd and the 5th but not the 4th.
        EnumerableExtensions.ForEachItem<TimeWindow>(_boldedDatesCache[GetCurrentStaff()], new Action<TimeWindow>(collector.CollectBoldedDate));
        _calendar.BoldedDates = collector.boldedDates.ToArray();
        _calendar.Invalidate();
        FillEventsGrid();
    }

    public bool CanNavigate()
    {
        return true;
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so each control must be absent from helpTexts
    /// before this call. The two program buttons share one text.
    /// </summary>
    public void RegisterHelpText(Dictionary<Control, string> helpTexts)
    {
        helpTexts.Add(_selectProgram, ResourceStrings.grv(2000309899));
        helpTexts.Add(_chooseProgram, ResourceStrings.grv(2000309899));
        helpTexts.Add(_addEvent, ResourceStrings.grv(2000309941));
        helpTexts.Add(_deleteEvent, ResourceStrings.grv(2000309927));
        helpTexts.Add(_editEvent, ResourceStrings.grv(2000309969));
        helpTexts.Add(_appendApplyApply, ResourceStrings.grv(2000309955));
        helpTexts.Add(_editCancel, ResourceStrings.grv(2000309965));
        helpTexts.Add(dateTimePicker1, ResourceStrings.grv(2000310015));
        helpTexts.Add(dateTimePicker0, ResourceStrings.grv(2000309993));
        helpTexts.Add(_programSelectCombobox, ResourceStrings.grv(2000309787));
        helpTexts.Add(_eventText, ResourceStrings.grv(2000309765));
        helpTexts.Add(_setFullTime, ResourceStrings.grv(2000309815));
    }

    /// <summary>
    /// Both pickers always use the short date format; showTime appends a 24-hour or 12-hour time
    /// part chosen by the user setting, and the end picker copies the start picker's result.
    /// </summary>
    private void UpdateDateFormat(bool showTime)
    {
        dateTimePicker1.CustomFormat = DateTimeExtensions.GetDateFormat(DateFormat.Short);
        if (showTime)
        {
            if (SOLMERENRoster.Properties.Settings.Default.Use24HTime)
                dateTimePicker1.CustomFormat += ResourceStrings.grv(2000309793);
            else
                dateTimePicker1.CustomFormat += ResourceStrings.grv(2000306734);
        }
        dateTimePicker0.CustomFormat = dateTimePicker1.CustomFormat;
    }

    /// <summary>
    /// Lists the roster's active entries by primary text, preselecting the edited booking's entry
    /// when there is one.
    /// </summary>
    private void FillProgramCombo()
    {
        ComboHelper.FillComboBox<ListEntry>(
            _programSelectCombobox,
            GetRoster().GetActiveListEntries().ToList(),
            entry => entry.GetPrimaryText(),
            _currentEvent != null ? _currentEvent.GetEntry() : null,
            false);
    }

    /// <summary>
    /// All is always offered; InPeriod, Future and Custom are added only when an active period
    /// exists. NotEnded and Past are never offered here, though FillEventsGrid handles them.
    /// </summary>
    private void FillPeriodPresets()
    {
        var presets = new Dictionary<BookingStatus, string>();
        presets.Add(BookingStatus.All, FormatLabel(ResourceStrings.grv(2000309842), new string[0]));
        if (GetActivePeriod() != null)
        {
            presets.Add(BookingStatus.InPeriod, FormatLabel(ResourceStrings.grv(2000309852), new string[0]));
            presets.Add(BookingStatus.Future, FormatLabel(ResourceStrings.grv(2000309838), new string[0]));
            presets.Add(BookingStatus.Custom, FormatLabel(ResourceStrings.grv(2000309880), new string[0]));
        }
        _subPeriodSelect.LoadPresets(presets);
        // With a period, index 1 is chosen; otherwise the picker is locked on index 0 because All
        // is the only preset.
        if (GetActivePeriod() != null)
        {
            _subPeriodSelect.SetSelectedIndex(1);
            return;
        }
        _subPeriodSelect.Enabled = false;
        _subPeriodSelect.SetSelectedIndex(0);
    }

    /// <summary>
    /// Rebuilds the grid from the current staff's bookings that match the selected preset. Example
    /// with a period of 1–31 March: a booking 30 March–2 April passes InPeriod, while one starting
    /// on 31 March passes both InPeriod and Future, because Future compares with &gt;= against the
    /// period's last date.
    /// </summary>
    private void FillEventsGrid()
    {
        var filtered = new List<Booking>();
        BookingStatus kind = _subPeriodSelect.GetSelectedKind();
        bool all = false;
        bool past = false;
        bool future = false;
        bool inPeriod = false;
        bool notEnded = false;
        bool custom = false;
        switch (kind)
        {
            case BookingStatus.All:
                all = true;
                break;
            case BookingStatus.InPeriod:
                inPeriod = true;
                break;
            case BookingStatus.NotEnded:
                notEnded = true;
                break;
            case BookingStatus.Future:
                future = true;
                break;
            case BookingStatus.Past:
                past = true;
                break;
            case BookingStatus.Custom:
                custom = true;
                break;
            // Any kind not listed falls back to showing everything.
            default:
                all = true;
                break;
        }

        // With no active period, periodStart is MinValue and periodEnd is MaxValue, so Future and
        // Past match nothing. Only the All preset is offered in that case anyway.
        DateTime periodStart = GetActivePeriod() != null ? GetActivePeriod().GetFirstDate() : DateTime.MinValue;
        DateTime periodEnd = GetActivePeriod() != null ? GetActivePeriod().GetLastDate() : DateTime.MaxValue;
        foreach (Booking booking in GetCurrentStaff().GetFilteredItems())
        {
            // InPeriod keeps a booking only if it starts no later than the period end and ends no
            // earlier than the period start. Custom keeps it only if it starts no later than the
            // picker's start date and ends no earlier than its end date.
            if (all
                || (future && booking.GetStart() >= periodEnd)
                || (past && booking.GetEnd() <= periodStart)
                || (inPeriod && !(booking.GetStart() > periodEnd) && !(booking.GetEnd() < periodStart))
                || (notEnded && booking.GetEnd() >= periodStart)
                || (custom && !(booking.GetStart() > _subPeriodSelect.GetStartDate()) && !(booking.GetEnd() < _subPeriodSelect.GetEndDate())))
            {
                filtered.Add(booking);
            }
        }

        // Rows are cleared, then created in one call and filled by index, so row order follows the
        // order of GetFilteredItems.
        _eventsInRange.Rows.Clear();
        if (filtered.Count > 0)
        {
            _eventsInRange.Rows.Add(filtered.Count);
            int rowIndex = 0;
            foreach (Booking booking in filtered)
            {
                DataGridViewRow row = _eventsInRange.Rows[rowIndex++];
                string begin = DateTimeExtensions.ToFormattedDate(booking.GetStart(), DateFormat.Short);
                string end = DateTimeExtensions.ToFormattedDate(booking.GetEnd(), DateFormat.Short);
                // Timed bookings get the separator resource and the display time appended; untimed
                // ones show only dates.
                if (booking.IsTimed())
                {
                    begin = begin + ResourceStrings.grv(2000305254) + DateTimeExtensions.ToDisplayTime(booking.GetStart());
                    end = end + ResourceStrings.grv(2000305254) + DateTimeExtensions.ToDisplayTime(booking.GetEnd());
                }
                row.Cells[0].Value = begin;
                row.Cells[1].Value = end;
                row.Cells[2].Value = booking.GetEntry().GetPrimaryText();
                row.Cells[3].Value = booking.GetLabel();
                // The Tag links the row back to its booking for edit, delete, double-click and
                // calendar selection.
                row.Tag = booking;
            }
        }
    }

    /// <summary>
    /// Opens an empty editor for a new booking; the null _currentEvent later makes the edit command
    /// create rather than change.
    /// </summary>
    private void AddEventClick(object sender, EventArgs e)
    {
        _currentEvent = null;
        _overwriteMode = true;
        ShowEditor(null);
    }

    private void EventsSelectionChanged(object sender, EventArgs e)
    {
        // MultiSelect is off, so both buttons are enabled exactly when one row is selected.
        _deleteEvent.Enabled = _eventsInRange.SelectedRows.Count > 0;
        _editEvent.Enabled = _eventsInRange.SelectedRows.Count == 1;
    }

    /// <summary>
    /// Loads the editor group from a booking, or resets it for a new one, then shows it and focuses
    /// the start picker.
    /// </summary>
    private void ShowEditor(Booking booking)
    {
        if (booking != null)
        {
            dateTimePicker1.Value = booking.GetStart();
            dateTimePicker0.Value = booking.GetEnd();
            _eventText.Text = booking.GetLabel();
            ComboHelper.SelectItem<ListEntry>(_programSelectCombobox, booking.GetEntry());
            _deadLineGroupBox.Text = FormatLabel(ResourceStrings.grv(2000309866), new string[0]);
            _appendApplyApply.Text = FormatLabel(ResourceStrings.grv(2000309652), new string[0]);
            // Disabled after the text and combo are loaded, so the change handlers those loads
            // fire do not count as edits; a later input change enables it again.
            _appendApplyApply.Enabled = false;
            _setFullTime.Checked = booking.IsTimed();
        }
        else
        {
            _eventText.Clear();
            dateTimePicker1.Value = dateTimePicker0.Value = DateTime.Today;
            // The combo must hold at least one item, since setting index 0 on an empty ComboBox
            // throws.
            _programSelectCombobox.SelectedIndex = 0;
            _deadLineGroupBox.Text = FormatLabel(ResourceStrings.grv(2000309638), new string[0]);
            _appendApplyApply.Text = FormatLabel(ResourceStrings.grv(2000309680), new string[0]);
            _appendApplyApply.Enabled = true;
            _setFullTime.Checked = false;
        }
        UpdateDateFormat(_setFullTime.Checked);
        _deadLineGroupBox.Visible = true;
        dateTimePicker1.Focus();
    }

    /// <summary>
    /// Commits the editor to every target roster, skipping targets that conflict.
    /// </summary>
    private void ApplyClick(object sender, EventArgs e)
    {
        if (!ValidateInput())
            return;

        // An untimed booking spans whole days: with start picker 5 March 14:30 and end picker 7
        // March, begin becomes 5 March 00:00 and end 7 March 23:59.
        DateTime begin = _setFullTime.Checked ? dateTimePicker1.Value : DateTimeExtensions.WithHourMinute(dateTimePicker1.Value, 0, 0);
        DateTime end = _setFullTime.Checked ? dateTimePicker0.Value : DateTimeExtensions.WithHourMinute(dateTimePicker0.Value, 23, 59);
        if (!_enableAutoApply.Checked)
        {
            _selectedRosters = new ReportFilter[] { GetCurrentStaff() };
        }

        var dayConflicts = new List<ReportFilter>();
        var timeConflicts = new List<ReportFilter>();
        // ValidateInput has already rejected conflicts for the current staff, so any conflicts
        // found here come from the other selected rosters.
        foreach (ReportFilter target in _selectedRosters)
        {
            bool overlaps, onBoldedDay;
            CheckConflicts(begin, end, target, out overlaps, out onBoldedDay);
            if (overlaps)
                timeConflicts.Add(target);
            if (onBoldedDay)
                dayConflicts.Add(target);
        }

        if (timeConflicts.Count > 0 || dayConflicts.Count > 0)
        {
            string question = ResourceStrings.grv(2000309666);
            var args = new string[2];
            args[0] = string.Join(ResourceStrings.grv(2000309676), dayConflicts.Select(r => r.GetOwnerName()).ToArray());
            args[1] = string.Join(ResourceStrings.grv(2000309676), timeConflicts.Select(r => r.GetOwnerName()).ToArray());
            // Answering Yes still leaves conflicting targets out; the commands below go only to
            // conflict-free ones.
            if (MessageDialogs.ConfirmChoice(question, args) != DialogResult.Yes)
                return;
        }

        foreach (ReportFilter target in _selectedRosters)
        {
            if (!dayConflicts.Contains(target) && !timeConflicts.Contains(target))
            {
                var command = new ScheduleEntryEditCommand(ComboHelper.GetSelectedValue<ListEntry>(_programSelectCombobox), begin, end, _setFullTime.Checked, _eventText.Text, target, _currentEvent);
                GetController().GetCommandProcessor().Execute(command);
            }
        }

        bool affectsPeriod = false;
        if (GetActivePeriod() != null)
        {
            // The probe takes both picker dates at midnight whatever the time setting, and tests
            // overlap against the period's created and last dates; a changed booking also counts
            // if its old dates overlapped.
            var probe = new Booking();
            probe.SetStart(DateTimeExtensions.WithHourMinute(dateTimePicker1.Value, 0, 0));
            probe.SetEnd(DateTimeExtensions.WithHourMinute(dateTimePicker0.Value, 0, 0));
            if (probe.GetStart() <= GetActivePeriod().GetLastDate() && probe.GetEnd() >= GetActivePeriod().GetCreatedDate())
            {
                affectsPeriod = true;
            }
            else if (_currentEvent != null && _currentEvent.GetStart() <= GetActivePeriod().GetLastDate() && _currentEvent.GetEnd() >= GetActivePeriod().GetCreatedDate())
            {
                affectsPeriod = true;
            }
        }
        MarkChanged(affectsPeriod);
        _calendar.SetCellRanges(GetCurrentStaff().GetFilteredItems());
        _calendar.Invalidate();
        FillEventsGrid();
        _deadLineGroupBox.Visible = false;
        _overwriteMode = false;
    }

    /// <summary>
    /// Shows at most one warning and returns false for the first failing rule: start after end,
    /// then the timed-booking rule, then a time overlap, then an availability conflict.
    /// </summary>
    private bool ValidateInput()
    {
        DateTime b = _setFullTime.Checked ? dateTimePicker1.Value : DateTimeExtensions.WithHourMinute(dateTimePicker1.Value, 0, 0);
        DateTime c = _setFullTime.Checked ? dateTimePicker0.Value : DateTimeExtensions.WithHourMinute(dateTimePicker0.Value, 23, 59);
        string d = string.Empty;
        if (b > c)
            d = ResourceStrings.grv(2000309717);
        else if (_setFullTime.Checked && (dateTimePicker1.Value.Date != dateTimePicker0.Value.Date || (dateTimePicker0.Value - dateTimePicker1.Value).Hours < 1))
            d = ResourceStrings.grv(2000309703);
        else
        {
            bool e, h;
            this.CheckConflicts(b, c, GetCurrentStaff(), out e, out h);
            if (e)
                d = ResourceStrings.grv(2000309745);
            else if (h)
                d = ResourceStrings.grv(2000309731);
        }
        if (d != string.Empty)
        {
            MessageDialogs.ShowWarningFormatted(d, new string[0]);
        }
        return d == string.Empty;
    }

    /// <summary>
    /// Reports whether [begin, end] overlaps another booking of the target and whether it overlaps
    /// any of the target's availability windows. The window lookup may throw ResultException
    /// through GetBoldedDates.
    /// </summary>
    private void CheckConflicts(DateTime begin, DateTime end, ReportFilter target, out bool overlaps, out bool onBoldedDay)
    {
        var range = new DateRangeFilter();
        range.rangeStart = begin;
        range.rangeEnd = end;
        overlaps = onBoldedDay = false;
        foreach (Booking ev in target.GetFilteredItems())
        {
            // Touching bookings do not overlap: an existing 10:00–12:00 booking against a new
            // 12:00–13:00 one is skipped because its end 12:00 is <= the new start 12:00.
            if (ev.GetStart() >= range.rangeEnd || ev.GetEnd() <= range.rangeStart) // case when events don't intersects by time
                continue;
            // The booking under edit is ignored so that saving it unchanged is not seen as a clash
            // with itself.
            if (!ReferenceEquals(ev, this._currentEvent))
            {
                overlaps = true;
                break;
            }
        }
        TimeWindow[] boldedDates = GetBoldedDates(target);
        onBoldedDay = boldedDates.Any(range.OverlapsBooking);
    }

    /// <summary>
    /// Always records a pending booking change; the save, recalculate and publish flags are added
    /// only when the change touches the active period.
    /// </summary>
    private void MarkChanged(bool affectsPeriod)
    {
        ButtonState state = ButtonState.None;
        if (affectsPeriod)
        {
            state = ButtonState.Save | ButtonState.Recalculate | ButtonState.Publish;
        }
        GetController().AddPendingChanges(ChangeKind.Bookings, state);
    }

    private void OnInputChanged(object sender, EventArgs e)
    {
        _appendApplyApply.Enabled = true;
    }

    private void CancelEditClick(object sender, EventArgs e)
    {
        _currentEvent = null;
        _deadLineGroupBox.Visible = false;
    }

    /// <summary>
    /// Selecting a calendar day highlights the first grid row whose booking covers that day's start
    /// time, but only while the editor is neither adding nor editing. Example: an untimed booking
    /// from 3 March 00:00 to 6 March 23:59 is selected when 5 March is clicked.
    /// </summary>
    private void CalendarDateSelected(object sender, DateRangeEventArgs e)
    {
        if (!_overwriteMode && _currentEvent == null)
        {
            for (int i = 0; i < _eventsInRange.Rows.Count; i++)
            {
                Booking booking = _eventsInRange.Rows[i].Tag as Booking;
                if (booking.GetStart() <= e.Start && booking.GetEnd() >= e.Start)
                {
                    _eventsInRange.Rows[i].Selected = true;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Shared by the prompt panel's button and the editor's button. After OK, the prompt panel is
    /// swapped for the events panel only when the sender is the prompt button and entries now
    /// exist; the combo is refilled in both cases.
    /// </summary>
    private void ChooseProgramClick(object sender, EventArgs e)
    {
        using (var dialog = new EntryEditDialog())
        {
            if (dialog.ShowWindowDialog() == DialogResult.OK)
            {
                if (sender == _selectProgram && GetRoster().GetActiveListEntries().Length > 0)
                {
                    panel8.Visible = false;
                    _events.Visible = true;
                }
                FillProgramCombo();
            }
        }
    }

    /// <summary>
    /// On checking, asks which other staff also get the booking, sorted by owner name and excluding
    /// the current staff by reference. Cancelling unchecks the box, which re-enters here and
    /// returns at once.
    /// </summary>
    private void ApplyToOthersCheckedChanged(object sender, EventArgs e)
    {
        if (!_enableAutoApply.Checked)
            return;

        SelectableItem<ReportFilter>[] items = GetRoster().GetReportFilters()
            .OrderBy(r => r.GetOwnerName())
            .Where(r => !ReferenceEquals(r, GetCurrentStaff()))
            .Select(CreateSelectableItem)
            .ToArray();
        using (var dialog = new CheckedListDialog<ReportFilter>(items, FormatLabel(ResourceStrings.grv(2000309741), new string[0]), true))
        {
            if (dialog.ShowWindowDialog() == DialogResult.OK)
            {
                OnInputChanged(sender, e);
                List<ReportFilter> selected = dialog.GetCheckedValues();
                // The current staff is always added back, so Apply still writes to it.
                selected.Add(GetCurrentStaff());
                _selectedRosters = selected.ToArray();
            }
            else
            {
                _enableAutoApply.Checked = false;
            }
        }
    }

    /// <summary>
    /// Returns cached windows for the filter or builds them through the ReportBase service. When
    /// the report's IsDirty() is false it throws ResultException carrying the report; otherwise the
    /// report's context is cast to TimeWindow[] and cached.
    /// </summary>
    private TimeWindow[] GetBoldedDates(ReportFilter filter)
    {
        TimeWindow[] dates;
        if (!_boldedDatesCache.TryGetValue(filter, out dates))
        {
            ValidationReport report = ServiceLocator.GetService().Resolve<ReportBase>().BuildAvailabilitySlots(filter, GetRoster());
            if (!report.IsDirty())
            {
                throw new ResultException(report);
            }
            dates = (TimeWindow[])report.GetContext();
            _boldedDatesCache[filter] = dates;
        }
        return dates;
    }

    private void OnPeriodChanged(object sender, EventArgs e)
    {
        FillEventsGrid();
    }

    /// <summary>
    /// Pre-checks rosters already in _selectedRosters, so reopening the dialog keeps the earlier
    /// choice until ReloadBookings clears it.
    /// </summary>
    private SelectableItem<ReportFilter> CreateSelectableItem(ReportFilter filter)
    {
        var item = new SelectableItem<ReportFilter>();
        item.SetValue(filter);
        item.Description = filter.GetOwnerName();
        item.SetSelected(_selectedRosters != null && _selectedRosters.Contains(filter));
        return item;
    }

    /// <summary>
    /// Accumulator for ReloadBookings; boldedDates must be set before CollectBoldedDate runs, and a
    /// one-day window adds the same date twice.
    /// </summary>
    private sealed class DateCollector
    {
        public List<DateTime> boldedDates;

        public void CollectBoldedDate(TimeWindow a)
        {
            boldedDates.Add(a.GetStart().Date);
            boldedDates.Add(a.GetEnd().Date);
        }
    }

    /// <summary>
    /// Overlap predicate used with Any over availability windows; both ends are strict, so a window
    /// ending exactly at rangeStart does not count.
    /// </summary>
    private sealed class DateRangeFilter
    {
        public DateTime rangeStart;

        public DateTime rangeEnd;

        public bool OverlapsBooking(TimeWindow a)
        {
            return this.rangeStart < a.GetEnd() &&
                    this.rangeEnd > a.GetStart();
        }
    }

    private System.ComponentModel.IContainer components;
    private HighlightCalendar _calendar;
    private System.Windows.Forms.DataGridView _eventsInRange;
    private DateRangePicker _subPeriodSelect;
    private System.Windows.Forms.Button _addEvent;
    private System.Windows.Forms.Button _editEvent;
    private System.Windows.Forms.Button _deleteEvent;
    /// <summary>
    /// Editor group holding the pickers, program combo, text, time option and Apply/Cancel buttons;
    /// its visibility marks whether editing is in progress.
    /// </summary>
    private System.Windows.Forms.GroupBox _deadLineGroupBox;
    private System.Windows.Forms.TextBox _eventText;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label textBox13;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.ComboBox _programSelectCombobox;
    /// <summary>
    /// Start of the booking being edited.
    /// </summary>
    private System.Windows.Forms.DateTimePicker dateTimePicker1;
    /// <summary>
    /// End of the booking being edited.
    /// </summary>
    private System.Windows.Forms.DateTimePicker dateTimePicker0;
    private System.Windows.Forms.Button _appendApplyApply;
    private System.Windows.Forms.Panel _events;
    private System.Windows.Forms.Button _editCancel;
    private System.Windows.Forms.Label label1;
    /// <summary>
    /// Prompt shown in place of _events when the roster has no active entries.
    /// </summary>
    private System.Windows.Forms.Panel panel8;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Button _selectProgram;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button _chooseProgram;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private System.Windows.Forms.CheckBox _setFullTime;
    private System.Windows.Forms.CheckBox _enableAutoApply;
    private System.Windows.Forms.DataGridViewTextBoxColumn _beginColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn _endColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn _programColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn _descriptionColumn;
}
