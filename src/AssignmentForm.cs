using System;
using System.Linq;
using System.Windows.Forms;
using SOLMERENRoster.Properties;

[Mapping(DiagnosticLevel.Assignments, "WIZ0006")]
sealed partial class AssignmentForm : ValidatedUserControl {
    private DateFormat m_DateFormat;

    /// <summary>Initializes a new instance of the <see cref="AssignmentForm"/> class to add a new shift.</summary>
    public AssignmentForm(DayRecord monthInfo, TimeBlock preselect) {
        InitializeComponent();
        HiddenLayout.Place(this);

        // The same GetTheme().IsTemplate() flag also picks the minute-step picker mode further down, so
        // the date style and time step change together.
        m_DateFormat = GetTheme().IsTemplate() ? DateFormat.DayOfWeekBritishNumeral : DateFormat.DayOfWeekAmericanNumeral;

        // Keep this at 20: the employee name copied in when an employee is selected is truncated
        // to the same length.
        ssShiftDate.MaxLength = 20;
        // A weekday repeat starts out on the weekday of the day the form was opened for.
        chtbActions.SetSelectedDays(new DayOfWeek[] { monthInfo.GetDate().DayOfWeek });
        // For a new shift, set up the default time
        ucTimePeriod.SetRange(new TimeWindow(DateTime.Today, 8, 0, 12, 0));
        InitializeProviderList(null);
        // Ensure the list is populated with the correct people
        ComboHelper.FillComboBox(cmbDivision, GetTheme().GetShifts(), div => div.GetDate().ToFormattedDate(m_DateFormat), monthInfo, false);
        // Must run after cmbDivision is filled, because it reads the selected division to leave
        // out employees already booked on that day.
        InitializeEmployeeList();
        // Pre-select
        if (preselect != null) {
            // The preselected employee is looked up in the list of free employees just built.
            ComboHelper.SelectItem(cmbEmployee, preselect);
        }
        // Keep in step with the "15" in the warning text in TryAddShift.
        ucTimePeriod.SetMinSpanMinutes(15);
        GetHelpButton().Enabled = true;
        GetOkButton().Enabled = true;
        GetValidatedControls().Add(ssShiftDate);
        GetValidatedControls().Add(cmbEmployee);
        GetValidatedControls().Add(chtbActions);
        // Attached only after the initial fill and the explicit InitializeEmployeeList call above.
        cmbDivision.SelectedIndexChanged += cmbDivision_SelectedIndexChanged;
        GetTooltipTexts().Add(ssShiftDate, Phrases.ssShiftNote_ToolTip);
        GetTooltipTexts().Add(cmbDivision, Phrases.Division);
        GetTooltipTexts().Add(cmbEmployee, Phrases.Employee);
        GetTooltipTexts().Add(ucTimePeriod, Phrases.Time);
        GetTooltipTexts().Add(cmbProviders, Phrases.Location);
        GetTooltipTexts().Add(btnProvidersAdd, Phrases.ssProvider_TextChanged_Add);
        if (GetTheme().IsTemplate())
            ucTimePeriod.SetSelectionMode(PickerMode.MinuteStep);
        else
            ucTimePeriod.SetSelectionMode(PickerMode.FiveMinutes);
        SetActiveControl(ssShiftDate);
        chtbActions.AddSelectionChanged(chtbActions_SelectionChanged);
    }

    /// <summary>Handles the <see cref="Control.Click"/> event of the <see cref="btnProvidersAdd"/> field.</summary>
    private void btnAddProvider_Click(object sender, EventArgs e) {
        // The current location is remembered so it is selected again after the list is reloaded
        // with the new contact.
        LabelStyle current = ComboHelper.GetSelectedValue<LabelStyle>(cmbProviders);
        using (ContactEditForm form = new ContactEditForm()) {
            if (form.ShowWindowDialog() == DialogResult.OK) {
                InitializeProviderList(current);
            }
        }
    }

    /// <summary>Handles the <see cref="Control.Click"/> event of the <see cref="btnAddDivision"/> field.</summary>
    private void btnAddDivision_Click(object sender, EventArgs e) {
        using (ItemEditorForm form = new ItemEditorForm()) {
            if (form.ShowWindowDialog() == DialogResult.OK) {
                InitializeEmployeeList();
            }
        }
    }

    /// <summary>Gets the currently selected employee from cmbEmployee.</summary>
    private TimeBlock SelectedEmployee {
        get {
            return ComboHelper.GetSelectedValue<TimeBlock>(cmbEmployee);
        }
    }

    /// <summary>Gets the currently selected division from cmbDivision.</summary>
    private DayRecord SelectedDivision {
        get {
            return ComboHelper.GetSelectedValue<DayRecord>(cmbDivision);
        }
    }

    /// <summary>Handles the closing of the <see cref="AssignmentForm"/>.</summary>
    protected override void OnWindowClosing(FormClosingEventArgs e) {
        base.OnWindowClosing(e);
        // Only an OK close is checked. With the app active and an empty name, the form closes
        // without adding. Otherwise a failed add cancels the close so the user can correct the
        // input.
        if (GetDialogResult() == DialogResult.OK) {
            if (AppState.GetIsActive() && ComboHelper.IsBlank(ssShiftDate))
                e.Cancel = false;
            else {
                if (!TryAddShift())
                    e.Cancel = true;
            }
        }
    }

    /// <summary>Tries to add the shift which is currently being defined by the user. If fails, explains why and returns 
    /// false. If succeeds, returns true.</summary>
    private bool TryAddShift() {
        // Check the time interval is defined
        if (!ucTimePeriod.IsSpanValid()) { // Time interval not defined
            string uData = Phrases.ShiftValidTimes;
            string[] args = new string[1];
            // Must match the minimum span set with SetMinSpanMinutes(15).
            args[0] = 15.ToString();
            SetWindowStatus(LocalizedText.GetText(uData, args));
            return false;
        }
        if (!IsFormValid()) {
            return false;
        }
        // Create a Shift object from this shift
        Booking2 shift = new Booking2(ssShiftDate.Text.Trim(), SelectedDivision, ucTimePeriod.GetRange(), SelectedEmployee, ComboHelper.GetSelectedValue<LabelStyle>(cmbProviders));
        // A repeat mode sends the shift as a schedule over the picked weekdays. Without one, a
        // single shift is reported for the selected day.
        if (chtbActions.GetSelectionMode() != Calendar.None) {
            MessageDispatch.DispatchSchedule(shift, chtbActions.GetSelectionMode(), chtbActions.GetSelectedDays(), GetTheme());
        }
        else {
            MessageDispatch.ReportItem(shift);
        }
        // Reloaded so the employee just booked drops out of the list.
        InitializeEmployeeList();
        return true;
    }

    /// <summary>Extends the validation functionality to check names and duplicates.</summary>
    /// <param name="ctrl">The <see cref="Control"/> to validate.</param>
    /// <param name="rsn">The reason for failure.</param>
    protected override bool ValidateControlCore(Control ctrl, out string rsn) {
        // An empty reason means valid; see the final return.
        rsn = string.Empty;
        if (ctrl == ssShiftDate) {
            if (ComboHelper.IsBlank(ssShiftDate)) {
                rsn = FormatText(Phrases.Name_Empty, new string[0]);
                return false;
            }
        }
        // Duplicate checks apply only to a single day, not to repeats. A booked employee fails at
        // once. A title clash is caught case-insensitively after trimming, so "Early " and "early"
        // collide.
        if (ctrl == ssShiftDate && chtbActions.GetSelectionMode() == Calendar.None) {
            DayRecord workerDiv = SelectedDivision;
            TimeBlock selEmployee = SelectedEmployee;
            if (workerDiv.FindEntry(selEmployee) != null) {
                rsn = FormatText(Phrases.OccupyElement, new string[] { selEmployee.GetPrimaryText(), workerDiv.FormatDate(m_DateFormat) });
                return false;
            }
            Booking2[] grps = workerDiv.GetActiveEntries();
            if (grps.Any(expGrp => expGrp.GetTitle().ToLower() == ssShiftDate.Text.Trim().ToLower())) { // No duplicates
                string msg = FormatText(Phrases.ElementExists, new string[] { ssShiftDate.Text.Trim(), workerDiv.FormatDate(m_DateFormat) });
                rsn = msg;
            }
        }
        else if (ctrl == cmbEmployee && cmbEmployee.SelectedIndex == -1) { // Must choose an employee
            rsn = FormatText(Phrases.RequiredEmployee, new string[0]);
        }
        else if (ctrl == chtbActions && chtbActions.GetSelectionMode() == Calendar.Weekdays && chtbActions.GetSelectedDays().Length == 0) {
            rsn = FormatText(ResourceStrings.grv(2000403486), new string[0]);
        }
        return rsn == string.Empty;
    }

    /// <inheritdoc/>
    protected override void ResetForNextUse() {
        base.ResetForNextUse();
        // The name is cleared and data reloaded only after a successful add. On failure the input
        // stays for correction.
        if (TryAddShift()) {
            ssShiftDate.Text = string.Empty;
            SetWindowMessageText(Phrases.ShiftNote_Instructions);
            LoadWindowData();
        }
    }

    /// <summary>Handles the <see cref="Control.TextChanged"/> event of the <see cref="ssShiftDate"/> field.</summary>
    private void ssShiftDate_TextChanged(object sender, EventArgs e) {
        UpdateButtons();
    }

    /// <summary>Enables the OK buttons only when a name is entered and employees are available.</summary>
    private void UpdateButtons() {
        // The length is untrimmed, so a name of spaces still enables OK. The help button follows
        // the OK button.
        GetOkButton().Enabled = ssShiftDate.Text.Length > 0 && cmbEmployee.Items.Count > 0;
        GetHelpButton().Enabled = GetOkButton().Enabled;
    }

    /// <summary>Moves the time period to the date of the selected division.</summary>
    private void OnDivisionChanged(object sender, EventArgs e) {
        DateTime date = SelectedDivision.GetDate();
        // The time of day is kept and moved onto the selected division's date.
        ucTimePeriod.SetRange(ucTimePeriod.GetRange().ForDate(date));
        ucTimePeriod.SetSelectedDate(date);
        ucTimePeriod.RefreshModeOptions();
    }

    /// <summary>Applies the shift, location and name of the selected employee.</summary>
    private void cmbEmployee_SelectedIndexChanged(object sender, EventArgs e) {
        if (SelectedEmployee != null) {
            // The employee's own shift hours replace whatever time the user had set.
            ucTimePeriod.SetRange(SelectedEmployee.GetShift().ForDate(SelectedDivision.GetDate()));
            ucTimePeriod.SetSelectedDate(SelectedDivision.GetDate());
            ucTimePeriod.RefreshModeOptions();
            ComboHelper.SelectItem(cmbProviders, ObjectExtensions.SelectValue(SelectedEmployee, emp => emp.GetKind()));
            ssShiftDate.Text = StringExtensions.Truncate(SelectedEmployee.GetPrimaryText(), 20);
        }
    }

    /// <summary>Re-initializes the location list, selecting the given location.</summary>
    private void InitializeProviderList(LabelStyle selected) {
        ComboHelper.FillItems(cmbProviders, GetConfiguration().GetLabelStyles(), selected, true);
    }

    /// <summary>Enables the division list only when no repetition is chosen.</summary>
    private void chtbActions_SelectionChanged(object sender, EventArgs e) {
        // While repeating, the days come from the weekday picker, so the division list is locked.
        cmbDivision.Enabled = chtbActions.GetSelectionMode() == Calendar.None;
    }

    /// <inheritdoc/>
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>Handles the <see cref="ComboBox.SelectedIndexChanged"/> event of the <see cref="cmbDivision"/> field.</summary>
    private void cmbDivision_SelectedIndexChanged(object sender, EventArgs e) {
        InitializeEmployeeList();
    }

    /// <summary>Re-initializes the employee list so that it only contains free employees.</summary>
    private void InitializeEmployeeList() {
        DayRecord division = ComboHelper.GetSelectedValue<DayRecord>(cmbDivision);
        cmbEmployee.Items.Clear();
        // Employees already booked on the selected day are left out, sorted by name.
        ComboHelper.FillItems<TimeBlock>(cmbEmployee, GetConfiguration().GetTimeBlocks().Where(expEmp => division.FindEntry(expEmp) == null).OrderBy(expEmp => expEmp.GetPrimaryText()), null, false);
        //// If there are no employees in the repository at all
        if (GetConfiguration().GetTimeBlocks().Length == 0) {
            SetWindowStatus(LocalizedText.GetText(Phrases.ToolbarNote_ElementsMissing, new string[0]));
        }
        else if (cmbEmployee.Items.Count == 0) {
            SetWindowStatus(LocalizedText.GetText(Phrases.ToolbarNote_ElementsFilled, new string[0]));
        }
        else {
            RefreshWindow();
        }
        // The employee count may have changed, so the OK state is recomputed.
        UpdateButtons();
    }
}
