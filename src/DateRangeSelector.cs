using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Control used to choose a start and end time, snapped to the configured minute interval.
/// </summary>
internal sealed partial class DateRangeSelector : TextFormatPanel
{
    #region Fields
    /// <summary>
    /// Holds the range-changed subscribers. It is null when there are none, since AddRangeChanged
    /// and RemoveRangeChanged combine into it and remove from it directly.
    /// </summary>
    private EventHandler StartTimeChanged;
    private DateTime lastStartValue;
    private DateTime lastEndValue;
    /// <summary>
    /// While this is true, startEndDateComboBox_SelectedIndexChanged returns at once and the other
    /// dropdown's handler does not raise the change event. dateTimePicker_ValueChanged never reads
    /// it.
    /// </summary>
    private bool updateStart;
    private PickerMode selectionMode;
    /// <summary>
    /// Set while a dropdown moves a picker by whole days, so dateTimePicker_ValueChanged neither
    /// snaps nor records that move.
    /// </summary>
    private bool ignoreValueChanged;
    private int currentPeriodSetting;
    private bool enableStartDateTimePickerHelper;
    private DateTime selectedDate;
    /// <summary>
    /// Last accepted value for each picker, with index 0 for start and 1 for end. SnapToInterval
    /// compares minutes against it to tell a one-step spin from a typed value.
    /// </summary>
    private DateTime[] lastValues = new DateTime[2];
    #endregion

    #region Events
    /// <summary>
    /// Raised when the start or end time has changed.
    /// </summary>
    /// <param name="value">Event args for the change.</param>
    protected void OnChangeUpdate(EventArgs value)
    {
        if (StartTimeChanged != null)
            StartTimeChanged(this, value);
    }
    #endregion

    /// <summary>Constructor for the selector. Set the time format to the settings selection of 12/24 hr time</summary>
    public DateRangeSelector()
    {
        InitializeComponent();

        // SnapToInterval reads this Tag as the lastValues index, so it must match the 0 = start, 1
        // = end choice that dateTimePicker_ValueChanged makes by reference.
        StartTimeDateTimePicker.Tag = 0; // for the event --> set once.
        EndTimeDateTimePicker.Tag = 1; // for the event --> set once.

        // Set the date time format.
        if (SOLMERENRoster.Properties.Settings.Default.Use24HTime)
        {
            StartTimeDateTimePicker.CustomFormat = EndTimeDateTimePicker.CustomFormat = Constants.TimeFormatAsString2a;
        }
        else
        {
            StartTimeDateTimePicker.CustomFormat = EndTimeDateTimePicker.CustomFormat = Constants.TimeFormatAsString2b;
        }
    }

    #region Properties

    /// <summary>
    /// Adds a handler that is called when the range changes.
    /// </summary>
    /// <param name="value">The event delegate.</param>
    public void AddRangeChanged(EventHandler value)
    {
        for (; ; )
        {
            // Retries until no other thread has swapped the delegate between this read and the
            // exchange, so a concurrent add or remove is not lost.
            EventHandler oldHandler = StartTimeChanged;
            EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
            EventHandler currentHandler = System.Threading.Interlocked.CompareExchange(ref StartTimeChanged, newHandler, oldHandler);

            if (currentHandler == oldHandler)
                break;
        }
    }

    /// <summary>
    /// Removes a handler that is called when the range changes.
    /// </summary>
    /// <param name="value">The event EventHandler delegate.</param>
    public void RemoveRangeChanged(EventHandler value)
    {
        for (; ; )
        {
            // Same retry as AddRangeChanged. Removing the last handler leaves the field null.
            EventHandler oldHandler = StartTimeChanged;
            EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
            EventHandler currentHandler = System.Threading.Interlocked.CompareExchange(ref StartTimeChanged, newHandler, oldHandler);

            if (currentHandler == oldHandler)
                break;
        }
    }

    /// <summary>
    /// Gets both the start and end time.
    /// </summary>
    /// <returns>A TimeWindow of the start and end times.</returns>
    public TimeWindow GetRange()
    {
        return new TimeWindow(StartTimeDateTimePicker.Value, EndTimeDateTimePicker.Value);
    }

    /// <summary>
    /// Set both the start and end time.
    /// </summary>
    /// <param name="period">A TimeWindow containing both the start and end times</param>
    public void SetRange(TimeWindow period)
    {
        try
        {
            // This only mutes the dropdown handlers. Each Value assignment below still goes
            // through dateTimePicker_ValueChanged, which snaps it and can raise the change event.
            updateStart = true;

            // Start is assigned before end, so if the start is outside its limits the end is left
            // unchanged.
            StartTimeDateTimePicker.Value = period.GetStart();
            EndTimeDateTimePicker.Value = period.GetEnd();

            updateStart = false;
        }
        catch (ArgumentOutOfRangeException ex)
        {
            // The rethrown message carries the requested range and both pickers' limits, and the
            // original exception is kept as the inner one.
            string error = string.Format(Strings.ArgumentOutOfRangeExceptionFormatString, period.FormatDateRange(), StartTimeDateTimePicker.MinDate, StartTimeDateTimePicker.MaxDate, EndTimeDateTimePicker.MinDate, EndTimeDateTimePicker.MaxDate);
            throw (new ArgumentOutOfRangeException(error, ex));
        }
    }

    /// <summary>
    /// Used to set the limits of the start time.
    /// </summary>
    /// <param name="period">A valid TimeWindow.</param>
    public void SetLimits(TimeWindow period)
    {
        updateStart = true;
        try
        {
            // MinDate is assigned before MaxDate, except for a window lying wholly after the
            // current MaxDate, where MaxDate goes first so the picker never sees MinDate above it.
            if (period.GetStart() > StartTimeDateTimePicker.MaxDate)
            {
                StartTimeDateTimePicker.MaxDate = period.GetEnd();
                StartTimeDateTimePicker.MinDate = period.GetStart();
            }
            else
            {
                StartTimeDateTimePicker.MinDate = period.GetStart();
                StartTimeDateTimePicker.MaxDate = period.GetEnd();
            }
        }
        finally
        {
            updateStart = false;
        }
    }

    /// <summary>
    /// Gets the limits of the start time.
    /// </summary>
    /// <returns>A valid TimeWindow based upon the start time picker.</returns>
    public TimeWindow GetLimits()
    {
        return new TimeWindow(StartTimeDateTimePicker.MinDate, StartTimeDateTimePicker.MaxDate);
    }

    /// <summary>
    /// Sets the limits of the end time.
    /// </summary>
    /// <param name="period">A valid TimeWindow.</param>
    public void SetEndLimits(TimeWindow period)
    {
        EndTimeDateTimePicker.MaxDate = DateTimePicker.MaximumDateTime;
        EndTimeDateTimePicker.MinDate = period.GetStart();
        EndTimeDateTimePicker.MaxDate = period.GetEnd();
    }

    /// <summary>
    /// Gets the limits of the end time.
    /// </summary>
    /// <returns>A valid TimeWindow.</returns>
    public TimeWindow GetEndLimits()
    {
        return new TimeWindow(EndTimeDateTimePicker.MinDate, EndTimeDateTimePicker.MaxDate);
    }

    /// <summary>
    /// Gets the minute interval the times are snapped to.
    /// </summary>
    /// <returns>The interval of the current document, or 15 if there is none.</returns>
    public int GetInterval()
    {
        // Falls back to 15 when no document is open. The interval must be above zero, or the
        // modulo in SnapToInterval divides by zero, and the stepping there assumes it divides 60.
        if (MainForm.GetCurrentDocument() != null)
            return MainForm.GetCurrentDocument().GetSettings().GetMinuteInterval();

        return 15;
    }

    /// <summary>
    /// Gets the minimum span in minutes.
    /// </summary>
    /// <returns>An integer.</returns>
    public int GetMinSpanMinutes()
    {
        return currentPeriodSetting;
    }

    /// <summary>
    /// Sets the minimum span in minutes.
    /// </summary>
    /// <param name="value">The minimum span.</param>
    public void SetMinSpanMinutes(int value)
    {
        currentPeriodSetting = value;
    }

    /// <summary>
    /// If the selector is editable.
    /// </summary>
    /// <returns>True, if it is set.</returns>
    public bool GetEditable()
    {
        return enableStartDateTimePickerHelper;
    }

    /// <summary>
    /// Sets if the selector is editable.
    /// </summary>
    /// <param name="value">The editable flag.</param>
    public void SetEditable(bool value)
    {
        enableStartDateTimePickerHelper = value;
    }

    /// <summary>
    /// Gets the selection mode.
    /// </summary>
    /// <returns>The current selection mode.</returns>
    public PickerMode GetSelectionMode()
    {
        return selectionMode;
    }

    /// <summary>
    /// Sets the selection mode and refreshes the day options.
    /// </summary>
    /// <param name="mode">The selection mode.</param>
    public void SetSelectionMode(PickerMode mode)
    {
        selectionMode = mode;
        RefreshModeOptions();
    }

    /// <summary>
    /// Gets the selected date.
    /// </summary>
    /// <returns>A valid DateTime.</returns>
    public DateTime GetSelectedDate()
    {
        return selectedDate;
    }

    /// <summary>
    /// Sets the selected date.
    /// </summary>
    /// <param name="value">A valid DateTime.</param>
    public void SetSelectedDate(DateTime value)
    {
        selectedDate = value;
    }

    /// <summary>
    /// Determines if the selected span is long enough.
    /// </summary>
    /// <returns>True, if the selected span is valid.</returns>
    public bool IsSpanValid()
    {
        // This is the whole span, including any change of day. An end before the start gives a
        // negative total, which fails any minimum of zero or more.
        return (EndTimeDateTimePicker.Value - StartTimeDateTimePicker.Value).TotalMinutes >= GetMinSpanMinutes();
    }

    /// <summary>
    /// Updates the start and end day dropdowns.
    /// </summary>
    public void RefreshModeOptions()
    {
        // Clearing the lists and setting SelectedIndex below raise SelectedIndexChanged. This flag
        // keeps those raises from moving the end or reporting a change.
        updateStart = true;

        //Clear items.
        startDateComboBox.Items.Clear();

        if (selectionMode == PickerMode.None)
        {
            startDateComboBox.Hide();
        }
        else
        {
            startDateComboBox.Show();

            // In the single-dropdown modes the label item is index 0. In the BothDays modes index
            // 0 is the selected date and index 1 the next day.
            if ((GetSelectionMode() != PickerMode.BothDaysStandard) && (GetSelectionMode() != PickerMode.BothDaysCompact))
                startDateComboBox.Items.Add(FormatLabel(Strings.AmDateComboBoxString, new string[0]));

            if (selectionMode == PickerMode.NextDayStandard)
            {
                startDateComboBox.Items.Add(DateTimeExtensions.ToFormattedDate(StartTimeDateTimePicker.Value.AddDays(1).Date, DateFormat.Standard));
            }
            else if (selectionMode == PickerMode.NextDayCompact)
            {
                startDateComboBox.Items.Add(DateTimeExtensions.ToFormattedDate(StartTimeDateTimePicker.Value.AddDays(1).Date, DateFormat.Compact));
            }
            else if (selectionMode == PickerMode.NextDayLabel)
            {
                startDateComboBox.Items.Add(FormatLabel(Strings.NextDayAMDateComboBoxString, new string[0]));
            }
            else if (GetSelectionMode() == PickerMode.BothDaysStandard)
            {
                startDateComboBox.Items.Add(DateTimeExtensions.ToFormattedDate(GetSelectedDate().Date, DateFormat.Standard));
                startDateComboBox.Items.Add(DateTimeExtensions.ToFormattedDate(GetSelectedDate().AddDays(1).Date, DateFormat.Standard));
            }
            else if (GetSelectionMode() == PickerMode.BothDaysCompact)
            {
                startDateComboBox.Items.Add(DateTimeExtensions.ToFormattedDate(GetSelectedDate().Date, DateFormat.Compact));
                startDateComboBox.Items.Add(DateTimeExtensions.ToFormattedDate(GetSelectedDate().AddDays(1).Date, DateFormat.Compact));
            }

            if ((GetSelectionMode() != PickerMode.BothDaysStandard) && (GetSelectionMode() != PickerMode.BothDaysCompact))
            {
                // Index 0 means start and end share a day of the month. Any other end day shows as
                // the next day.
                startDateComboBox.SelectedIndex = (StartTimeDateTimePicker.Value.Day == EndTimeDateTimePicker.Value.Day)
                    ? 0
                    : 1;
            }
            else
            {
                startDateComboBox.SelectedIndex = (EndTimeDateTimePicker.Value.Day == GetSelectedDate().Day)
                    ? 0
                    : 1;
            }
        }

        //Clear items
        endDateComboBox.Items.Clear();

        if ((GetSelectionMode() != PickerMode.BothDaysStandard) && (GetSelectionMode() != PickerMode.BothDaysCompact))
        {
            endDateComboBox.Hide();
        }
        else
        {
            endDateComboBox.Show();

            if (GetSelectionMode() == PickerMode.BothDaysStandard)
            {
                endDateComboBox.Items.Add(DateTimeExtensions.ToFormattedDate(GetSelectedDate().Date, DateFormat.Standard));
                endDateComboBox.Items.Add(DateTimeExtensions.ToFormattedDate(GetSelectedDate().AddDays(1).Date, DateFormat.Standard));
            }
            else if (GetSelectionMode() == PickerMode.BothDaysCompact)
            {
                endDateComboBox.Items.Add(DateTimeExtensions.ToFormattedDate(GetSelectedDate().Date, DateFormat.Compact));
                endDateComboBox.Items.Add(DateTimeExtensions.ToFormattedDate(GetSelectedDate().AddDays(1).Date, DateFormat.Compact));
            }

            // Chosen to match the start's current day, so this dropdown's handler, which moves the
            // start regardless of updateStart, finds nothing to move. The flag only stops it from
            // raising the change event.
            endDateComboBox.SelectedIndex = (StartTimeDateTimePicker.Value.Day == GetSelectedDate().Day)
                ? 0
                : 1;
        }

        updateStart = false;
    }
    #endregion

    #region Handlers

    /// <summary>
    /// Snaps the changed time to the interval and raises the change event.
    /// </summary>
    private void dateTimePicker_ValueChanged(object sender, EventArgs e)
    {
        DateTimePicker picker = (DateTimePicker)sender;
        DateTime snapped = DateTime.MinValue;
        DateTime previous = DateTime.MinValue;

        try
        {
            if (ignoreValueChanged)
                return;

            int index = picker == StartTimeDateTimePicker ? 0 : 1;
            previous = picker == StartTimeDateTimePicker ? lastStartValue : lastEndValue;
            snapped = SnapToInterval(picker);

            if (snapped != previous)
            {
                // Snapping can push the time past the picker's limits, and assigning an
                // out-of-range Value throws. Such a snap is undone by restoring the previous value
                // instead.
                if (snapped >= picker.MinDate && snapped <= picker.MaxDate)
                {
                    lastValues[index] = snapped;
                    if (index == 0)
                        lastStartValue = snapped;
                    else
                        lastEndValue = snapped;

                    // This assignment re-enters the handler. The second pass finds the value on
                    // the grid and equal to the stored one, so the change event is raised once per
                    // edit.
                    picker.Value = snapped;
                    OnChangeUpdate(new EventArgs());
                }
                else if (picker.Value != previous)
                {
                    // Only assigned when different, so the handler is not re-entered for no
                    // change.
                    picker.Value = previous;
                }
            }
            else
            {
                picker.Value = snapped;
            }
        }
        catch (ArgumentOutOfRangeException ex)
        {
            string error = string.Format(Strings.DateTimePickerValueOutOfRangeFormatString, picker.Value, snapped, previous, picker.MinDate, picker.MaxDate);
            throw (new ArgumentOutOfRangeException(error, ex));
        }
    }

    /// <summary>
    /// Moves the minutes of a picker to the interval, stepping from the last value.
    /// </summary>
    /// <param name="picker">The changed picker.</param>
    /// <returns>The snapped time.</returns>
    private DateTime SnapToInterval(DateTimePicker picker)
    {
        int minute = 0;
        int hour = picker.Value.Hour;
        int index = Convert.ToInt32(picker.Tag);
        int interval = GetInterval();

        // Values on the grid pass through unchanged. 23:59 is also kept, as the end-of-day stop,
        // even though it is off the grid.
        if (picker.Value.Minute % interval == 0 || (picker.Value.Hour == 23 && picker.Value.Minute == 59))
        {
            lastValues[index] = picker.Value;
            return picker.Value;
        }

        DateTime last = lastValues[index];

        // A one-minute difference from the last value means the up-down arrow was used, so the
        // time jumps a whole interval. With 15, 10:15 spun up to 10:16 becomes 10:30. A down spin
        // from :00 wraps to :59 in the same hour and lands on 60 - interval: 10:00 becomes 10:45,
        // while 23:00 becomes 23:59.
        if (picker.Value.Minute - last.Minute == 1)
        {
            //Stepped up.
            minute = last.Minute + interval;
            // The hour is not carried: 10:45 spun up becomes 10:00, while 23:45 stops at 23:59.
            if (minute == 60)
                minute = hour != 23 ? 0 : 59;
        }
        else if (picker.Value.Minute - last.Minute == -1 || (last.Minute == 0 && picker.Value.Minute == 59))
        {
            //Stepped down.
            if (picker.Value.Minute == 59)
                minute = hour == 23 ? 59 : 60 - interval;
            else
                minute = last.Minute != 59 ? last.Minute - interval : 60 - interval;
        }
        else
        {
            // Any other change, such as typed digits, rounds to the nearest multiple. Math.Round
            // sends midpoints to the even multiple, so with 10, minute 5 gives 0 and minute 15
            // gives 20.
            minute = (int)Math.Round((float)picker.Value.Minute / (float)interval) * interval;
            // A round up to 60 wraps to :00 of the same hour, so with 15, 10:53 becomes 10:00.
            if (minute == 60)
                minute = 0;
        }

        // Seconds are dropped. The minute must end up within 0 to 59, or this constructor throws
        // ArgumentOutOfRangeException, which dateTimePicker_ValueChanged wraps. The caller updates
        // lastValues, and only when the result lies within the picker's limits.
        return new DateTime(picker.Value.Year, picker.Value.Month, picker.Value.Day, hour, minute, 0);
    }

    /// <summary>
    /// Moves the end time to the day chosen in the dropdown.
    /// </summary>
    private void startEndDateComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        DateTime tempEnd;

        // Skipped while RefreshModeOptions, SetRange or SetLimits has updateStart set.
        if (updateStart)
            return;

        // The end moves by whole days here, so these assignments are neither snapped nor recorded
        // as the last end value.
        ignoreValueChanged = true;

        // This dropdown sits in the end row of the layout and moves the end time. Index 0 keeps
        // the end on the selected date, and index 1 puts it on the next day.
        int selection = startDateComboBox.SelectedIndex;
        if (selection == 0)
        {
            if (GetSelectedDate().Day != EndTimeDateTimePicker.Value.Day)
            {
                tempEnd = EndTimeDateTimePicker.Value.AddDays(-1);
                // If the earlier day falls before the end's MinDate, the end goes to MinDate plus
                // the minimum span, so a 30-minute span gives 30 minutes past MinDate.
                EndTimeDateTimePicker.Value = tempEnd < EndTimeDateTimePicker.MinDate
                    ? EndTimeDateTimePicker.MinDate.AddMinutes(GetMinSpanMinutes())
                    : tempEnd;
            }
        }
        else if (selection == 1)
        {
            if (GetSelectedDate().Day == EndTimeDateTimePicker.Value.Day)
            {
                tempEnd = EndTimeDateTimePicker.Value.AddDays(1);
                EndTimeDateTimePicker.Value = tempEnd > EndTimeDateTimePicker.MaxDate
                    ? EndTimeDateTimePicker.MaxDate
                    : tempEnd;
            }
        }

        // Shifts lastValues[1] by one day toward the end picker's new day, comparing day of the
        // month only. The minute used for spin detection is unchanged.
        int drift = 0;
        if (lastValues[1].Day > EndTimeDateTimePicker.Value.Day)
            drift = -1;
        else if (lastValues[1].Day < EndTimeDateTimePicker.Value.Day)
            drift = 1;

        if (drift != 0)
            lastValues[1] = lastValues[1].AddDays(drift);

        if (!updateStart)
            OnChangeUpdate(new EventArgs());

        ignoreValueChanged = false;
    }

    #endregion
}
