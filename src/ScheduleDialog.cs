using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;


/* ReSharper disable ArrangeThisQualifier */

/// <summary>
/// Form that configures a new roster
/// </summary>
[Mapping(DiagnosticLevel.Warning, "WIZ0001")]
internal sealed partial class ScheduleDialog : ValidatedUserControl
{
    /// <summary>
    /// Location of the starting-day ComboBox
    /// </summary>
    private readonly System.Drawing.Point CbPosition = new System.Drawing.Point(178, 15);

    /// <summary>
    /// Date of the date picker, kept while the starting-day list is shown
    /// </summary>
    private DateTime storedDate;

    /// <summary>
    /// Class constructor
    /// </summary>
    public ScheduleDialog()
    {
        this.InitializeComponent();

        #region Initialize input controls

        this.txtRosterName.MaxLength = 30;

        // The ValueChanged this raises does nothing yet, because the day list is still empty.
        this.startDatePicker.Value = DateTime.Today.AddDays(7);

        var maxLength = SOLMERENRoster.AppSettings.Default.MaxNbWeeks;
        for (var i = 1; i <= maxLength; ++i)
        {
            // Each week entry stores its length in days. For example, a MaxNbWeeks of 4 gives 7,
            // 14, 21 and 28.
            cbRosterLength.Items.Add(
                new SelectableItem<int>(i * 7, this.FormatMessage(ResourceStrings.WeekCombination, new[] { i.ToString() })));
        }

        // After the week entries come fixed lengths of 29, 30 and 31 days.
        for (var i = 29; i <= 31; ++i)
        {
            cbRosterLength.Items.Add(
                new SelectableItem<int>(
                    i, this.FormatMessage(ResourceStrings.DaysCombination, new[] { i.ToString() })));
        }

        // Setting the index raises SelectedIndexChanged, which fills the day list. That is why the
        // picker value is set first: the first dates shown start one week from today.
        cbRosterLength.SelectedIndex = 0;

        // Select the current group unless it is read-only
        var selectGroup = this.GetTheme() != null 
                        && !this.GetTheme().IsTemplate() 
                        ? this.GetTheme() : null;

        // Read-only groups go to the team list and editable groups to the individual list. Only
        // the individual list can preselect the current group.
        ComboHelper.FillComboBox(
            this.cbTeam,
            this.GetConfiguration().GetRosterGroups().Where(g => g.IsTemplate()),
            g => g.GetName(),
            null,
            false);

        ComboHelper.FillComboBox(
            this.cbIndividual,
            this.GetConfiguration().GetRosterGroups().Where(g => !g.IsTemplate()),
            g => g.GetName(),
            selectGroup,
            false);

        // A template type cannot be picked while its list is empty.
        this.radioMonthly.Enabled = this.cbTeam.Items.Count > 0;
        this.radioDateRange.Enabled = this.cbIndividual.Items.Count > 0;

        // The day list is locked while duties are copied from a template. The "selected dates"
        // type ignores the copy options.
        this.clbImportDay.Enabled = this.radioSelectedDates.Checked || !this.checkRepeatMonthly.Checked;

        this.cbIndividual.Enabled = false;
        this.cbTeam.Enabled = false;

        var temp = ReleaseDates.ReleaseDate;
        // Seven consecutive dates from ReleaseDate, so every weekday appears exactly once and is
        // labelled by its weekday name only.
        for (var i = 0; i < 7; ++i)
        {
            this.cbStartingDay.Items.Add(
                new SelectableItem<DateTime>(
                    temp, DateTimeExtensions.ToFormattedDate(temp, DateFormat.DayOfWeek)));
            temp = temp.AddDays(1);
        }

        this.cbStartingDay.SelectedIndex = 0;

        // Hide the help button
        this.GetHelpButton().Visible = false;

        #endregion

        // Add the roster name to the validated controls
        this.GetValidatedControls().Add(this.txtRosterName);

        this.SetActiveControl(this.startDatePicker);

        // Register tooltip for controls
        this.GetTooltipTexts().Add(this.startDatePicker, ResourceStrings.RosterStartDate);
        this.GetTooltipTexts().Add(
            this.cbStartingDay, ResourceStrings.RosterStartingDay);
        this.GetTooltipTexts().Add(this.cbStartingWeek, ResourceStrings.RosterStartingWeek);
        this.GetTooltipTexts().Add(this.clbImportDay, ResourceStrings.RosterImportDay);
        this.GetTooltipTexts().Add(this.radioSelectedDates, ResourceStrings.RosterTeam);
        this.GetTooltipTexts().Add(this.radioDateRange, ResourceStrings.RosterIndividual);
        this.GetTooltipTexts().Add(this.radioMonthly, ResourceStrings.RosterTemplate);
        this.GetTooltipTexts().Add(this.checkRepeatDaily, ResourceStrings.RosterImportVacant);
        this.GetTooltipTexts().Add(this.checkRepeatYearly, ResourceStrings.RosterImportOnCall);
        this.GetTooltipTexts().Add(this.cbRosterOffDuties, ResourceStrings.RosterImportOff);
        this.GetTooltipTexts().Add(this.checkRepeatMonthly, ResourceStrings.RosterImportDuty);
        this.GetTooltipTexts().Add(this.checkRepeatWeekly, ResourceStrings.RosterImportHoliday);
        this.GetTooltipTexts().Add(this.txtRosterName, ResourceStrings.RosterName);
        this.GetTooltipTexts().Add(this.cbRosterLength, ResourceStrings.RosterLength);

        // In this state the starting-weekday mode and the type choice are unavailable, so the
        // default "selected dates" type stays in force.
        if (AppState.GetIsActive())
        {
            this.cbStartingWeek.Enabled = false;
            this.gbType.Visible = false;
        }
    }

    /// <summary>
    /// Fill 'n' day offs into import day selector
    /// </summary>
    private void UpdateDayList()
    {
        // Fills one placeholder per day, all checked. UpdateStartingDay then replaces each
        // placeholder with a dated item, so it must run after the items exist.
        var totalDays = (this.cbRosterLength.SelectedItem as SelectableItem<int>).GetValue();
        this.clbImportDay.BeginUpdate();
        this.clbImportDay.Items.Clear();

        for (var i = 0; i < totalDays; ++i)
        {
            this.clbImportDay.Items.Add(ResourceStrings.OffDayAuto, true);
        }

        this.clbImportDay.EndUpdate();
        UpdateStartingDay();
    }

    /// <summary>
    /// Populate the roster start day list, list should start based on selection
    /// </summary>
    private void UpdateStartingDay()
    {
        DateFormat part = this.cbStartingWeek.Checked ? DateFormat.DayOfWeek : DateFormat.FullDate;
        DateTime date = this.cbStartingWeek.Checked ? ComboHelper.GetSelectedValue<DateTime>(this.cbStartingDay) : this.startDatePicker.Value;

        this.clbImportDay.BeginUpdate();
        for (var i = 0; i < this.clbImportDay.Items.Count; ++i)
        {
            // Entries are consecutive days from the start. In weekday mode only the weekday name
            // is shown.
            this.clbImportDay.Items[i] = new SelectableItem<DateTime>(date, DateTimeExtensions.ToFormattedDate(date, part));
            date = date.AddDays(1);
        }

        this.clbImportDay.EndUpdate();
    }

    #region Override methods

    /// <summary>
    /// Event listener for the closing event.
    /// Create the new roster from form input
    /// </summary>
    protected override void OnWindowClosing(FormClosingEventArgs e)
    {
        // Only an OK close is checked. Cancelling the event keeps the dialog open so the user can
        // correct the input.
        if (this.GetDialogResult() == DialogResult.OK)
        {
            if (!this.IsInputValid())
            {
                e.Cancel = true;
            }
            else
            {
                // Mark the roster data as modified
                this.GetConfiguration().SetModified(true);
            }
        }
    }

    /// <summary>
    /// Event listener for Control.Validating event
    /// Check user input for a certain control
    /// Stop losing focus if input invalid
    /// </summary>
    /// <returns> True if the control is valid </returns>
    protected override bool ValidateControlCore(Control ctrl, out string errorMessage)
    {
        errorMessage = string.Empty;

        if (ReferenceEquals(ctrl, this.txtRosterName))
        {
            if (ComboHelper.IsEmpty(this.txtRosterName))
            {
                errorMessage = LocalizedText.GetText(ResourceStrings.RosterNameCant, new string[0]);
            }
            else if (this.GetConfiguration().GetRosterGroups().Any(
                        g => g.GetName().ToLower() == this.txtRosterName.Text.Trim().ToLower()))
            {
                errorMessage = LocalizedText.GetText(ResourceStrings.RosterNameDuplicate, new string[0]);
            }
        }

        // The control is valid exactly when no message was set.
        return errorMessage == string.Empty;
    }

    /// <summary>
    /// Check the form input and create the new roster from it
    /// </summary>
    private bool IsInputValid()
    {
        DateTime firstDate;
        DateTime lastDate;

        if (!this.IsFormValid())
        {
            return false;
        }

        // At least one day must be checked, because the first and last checked days give the date
        // range.
        if (this.clbImportDay.CheckedIndices.Count == 0)
        {
            this.SetWindowText(ResourceStrings.RosterImportDay);
            return false;
        }

        DateTime startDate = this.cbStartingWeek.Checked
            ? (this.cbStartingDay.SelectedItem as SelectableItem<DateTime>).GetValue()
            : this.startDatePicker.Value;
        // The same-start check needs a real date. In weekday mode the start comes from the fixed
        // seven-day list.
        if (!this.cbStartingWeek.Checked)
        {
            if (this.GetConfiguration().GetRosterGroups().Any(g => g.GetCreatedDate() == startDate))
            {
                this.ShowErrorMessage(
                    LocalizedText.GetText(
                        ResourceStrings.WingSameStartingDate,
                        new[] { DateTimeExtensions.ToFormattedDate(startDate, DateFormat.CalendarHeader) }));
                return false;
            }
        }

        RosterGroup template = null;
        if (this.radioMonthly.Checked)
        {
            template = ComboHelper.GetSelectedValue<RosterGroup>(this.cbTeam);
        }
        else if (this.radioDateRange.Checked)
        {
            template = ComboHelper.GetSelectedValue<RosterGroup>(this.cbIndividual);
        }

        if (this.checkRepeatMonthly.Checked && !this.radioSelectedDates.Checked)
        {
            if (template == null)
            {
                // With copy options active the template types always expect a selected template. A
                // missing one is raised as an exception, not reported to the user.
                throw new InvalidOperationException(
                    $"No templates available {this.radioDateRange.Checked} {this.radioMonthly.Checked}");
            }

            var total = ComboHelper.GetSelectedValue<int>(this.cbRosterLength);
            DateTime realFirst = template.GetFirstDate();
            DateTime realStart = template.GetCreatedDate();
            // Rejects templates whose first day lies the chosen length or more after the created
            // date. For example, created on day 0 with a length of 28, a first day on day 28 or later
            // fails. The message shows total / 7, so the 29 to 31 day lengths report 4.
            if (realFirst >= realStart.AddDays(total))
            {
                this.ShowErrorMessage(
                    LocalizedText.GetText(ResourceStrings.RosterTooLong, new[] { (total / 7).ToString() }));
                return false;
            }

            // The copied span is inclusive. For example, created on day 0 and last on day 13
            // gives 14, and it is then capped at the roster length.
            var dutyDays = (template.GetLastDate() - template.GetCreatedDate()).Days + 1;
            total = dutyDays > total ? total : dutyDays;
            firstDate = startDate;
            lastDate = startDate.AddDays(total - 1);
        }
        else
        {
            // CheckedItems follow list order, which is ascending date order, so these are the
            // earliest and latest checked days.
            firstDate = ((SelectableItem<DateTime>)this.clbImportDay.CheckedItems[0]).GetValue();
            lastDate = ((SelectableItem<DateTime>)this.clbImportDay.CheckedItems[this.clbImportDay.CheckedItems.Count - 1]).GetValue();
        }

        if (!this.cbStartingWeek.Checked)
        {
            // Overlapping rosters are not allowed
            foreach (var rosterGroup in this.GetConfiguration().GetRosterGroups().Where(g => !g.IsTemplate()))
            {
                // An editable roster counts as overlapping only when its first date is on or before
                // lastDate and its last date is on or after firstDate.
                if (rosterGroup.GetFirstDate() <= lastDate && rosterGroup.GetLastDate() >= firstDate)
                {
                    MessageDialogs.ShowWarningFormatted(ResourceStrings.RosterDateOverlapping, new[] { rosterGroup.GetName() });
                    return false;
                }
            }
        }

        // Prepare the rules of the adjoining rosters and of the template
        var list = new RosterGroup[] {
            this.GetConfiguration().GetRosterGroups().FirstOrDefault(g => !g.IsTemplate() && (firstDate - g.GetLastDate()).Days == 1),
            this.GetConfiguration().GetRosterGroups().FirstOrDefault(g => !g.IsTemplate() && (g.GetFirstDate() - lastDate).Days == 1)
        }.ToList();

        // The template joins the neighbours only for the two template types. Otherwise it is null
        // here.
        if (this.radioMonthly.Checked || this.radioDateRange.Checked)
        {
            list.Add(template);
        }

        // Null entries come from missing neighbours or a missing template. Rules are prepared only
        // for groups that have no shifts.
        EnumerableExtensions.ForEachItem(list.Where(g => g != null && !g.HasShifts()), g => PayCalculator.PrepareRosterRules(g));

        var selectDay = new List<DateTime>();
        foreach (object item in this.clbImportDay.CheckedItems)
        {
            selectDay.Add(((SelectableItem<DateTime>)item).GetValue());
        }

        // Init a new roster
        var newRoster = new ScheduleTask(
            this.txtRosterName.Text.Trim(),
            startDate,
            ComboHelper.GetSelectedValue<int>(this.cbRosterLength),
            this.cbStartingWeek.Checked,
            this.radioMonthly.Checked,
            template,
            selectDay.ToArray(),
            (this.checkRepeatMonthly.Checked && !this.radioSelectedDates.Checked),
            (this.checkRepeatWeekly.Checked && !this.radioSelectedDates.Checked),
            (this.checkRepeatDaily.Checked && !this.radioSelectedDates.Checked),
            (this.cbRosterOffDuties.Checked && !this.radioSelectedDates.Checked),
            (this.checkRepeatYearly.Checked && !this.radioSelectedDates.Checked),
            this.GetConfiguration());

        // Run the new roster as a command and show its schedule
        CommandHistory.GetInstance().Execute(newRoster);
        MainForm.GetInstance().AddRecord(newRoster.GetSchedule());

        // Report the existing entries
        if (newRoster.GetEntries().Count > 0)
        {
            var owners = string.Empty;
            newRoster.GetEntries().ForEach(entry => owners = owners + entry.GetOwnerName() + ResourceStrings.ListSeparator);
            // Strips the trailing separator appended after the last owner, assuming the separator
            // is two characters long. Count > 0 guarantees at least one was appended.
            owners = owners.Remove(owners.Length - 2, 2);
            MessageDialogs.ShowWarningFormatted(ResourceStrings.WingExistedName, new[] { owners });
        }

        return true;
    }

    /// <summary>
    /// Event handler for startDatePicker.ValueChanged
    /// </summary>
    private void StartDatePicker_ValueChanged(object sender, EventArgs e)
    {
        this.UpdateStartingDay();
    }

    /// <summary>
    /// Event handler for cbStartingDay.SelectedIndexChanged
    /// </summary>
    private void CbStartingDay_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.UpdateStartingDay();
    }

    /// <summary>
    /// Event handler for cbRosterLength.SelectedIndexChanged
    /// </summary>
    private void CbRosterLength_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.UpdateDayList();
    }

    /// <summary>
    /// Event handler for the roster-type radio buttons
    /// </summary>
    private void RbType_CheckedChanged(object sender, EventArgs e)
    {
        // All three radios share this handler. Both the newly checked and the unchecked button
        // raise it, so each branch reads its own Checked state.
        object o = sender;
        if (o == this.radioSelectedDates)
        {
            this.clbImportDay.Enabled = this.radioSelectedDates.Checked || !this.checkRepeatMonthly.Checked;
            // "Selected dates" turns all copy options off. Leaving it turns them all on.
            this.SetRosterOptions(!this.radioSelectedDates.Checked);

            this.cbStartingDay.Enabled = true;
            // The copy options are shown only for the template types.
            this.gbRosterOptions.Visible = !this.radioSelectedDates.Checked;

            this.Invalidate(true);
            return;
        }

        if (o == this.radioDateRange)
        {
            this.cbIndividual.Enabled = this.radioDateRange.Checked;
            this.SetRosterOptions(this.radioDateRange.Checked);
            return;
        }

        if (o == this.radioMonthly)
        {
            this.cbTeam.Enabled = this.radioMonthly.Checked;
            this.SetRosterOptions(this.radioMonthly.Checked);
        }
    }

    /// <summary>
    /// Enable and check, or disable and uncheck, all roster options
    /// </summary>
    private void SetRosterOptions(bool enabled)
    {
        foreach (Control control in this.gbRosterOptions.Controls)
        {
            var checkBox = control as CheckBox;
            if (checkBox == null)
            {
                continue;
            }

            checkBox.Enabled = enabled;
            // Setting Checked raises CbRosterOption_CheckedChanged for the daily and monthly
            // boxes, which can disable or clear dependent boxes.
            checkBox.Checked = enabled;
        }

        // These boxes are set again explicitly, monthly and daily before off-duties, so the final
        // state equals "enabled" whatever the handler did during the loop.
        this.checkRepeatMonthly.Enabled = enabled;
        this.checkRepeatMonthly.Checked = enabled;
        this.checkRepeatYearly.Enabled = enabled;
        this.checkRepeatYearly.Checked = enabled;
        this.checkRepeatWeekly.Enabled = enabled;
        this.checkRepeatWeekly.Checked = enabled;
        this.checkRepeatDaily.Enabled = enabled;
        this.checkRepeatDaily.Checked = enabled;
        this.cbRosterOffDuties.Enabled = enabled;
        this.cbRosterOffDuties.Checked = enabled;
    }

    /// <summary>
    /// Event handler for the option checkboxes in gbRosterOptions
    /// </summary>
    private void CbRosterOption_CheckedChanged(object o, EventArgs e)
    {
        object ob = o;
        if (ob == this.checkRepeatDaily)
        {
            // The yearly box depends on the daily box. Unchecking daily also clears off-duties.
            this.checkRepeatYearly.Enabled = this.checkRepeatDaily.Checked;
            if (!this.checkRepeatYearly.Enabled)
            {
                this.checkRepeatYearly.Checked = false;
                this.cbRosterOffDuties.Checked = false;
            }
        }
        else if (ob == this.checkRepeatMonthly)
        {
            // The weekly box depends on the monthly box.
            this.checkRepeatWeekly.Enabled = this.checkRepeatMonthly.Checked;
            if (!this.checkRepeatWeekly.Enabled)
            {
                this.checkRepeatWeekly.Checked = false;
            }

            this.clbImportDay.Enabled = this.radioSelectedDates.Checked || !this.checkRepeatMonthly.Checked;
        }

        // Off-duties needs both the daily and the monthly box checked. Otherwise it is disabled
        // and cleared.
        this.cbRosterOffDuties.Enabled = this.checkRepeatDaily.Checked && this.checkRepeatMonthly.Checked;
        if (!this.cbRosterOffDuties.Enabled)
        {
            this.cbRosterOffDuties.Checked = false;
        }
    }
    #endregion
}
