/*
 * Shows one booking's period as an hour timeline with a column per session, each holding a green
 * start handle and a red end handle placed at hours since period start times pixels per hour.
 * SetSchedule and SetContext must precede RebuildLayout, which recreates all child controls and
 * both handle arrays. Committing a drag snaps the label and keeps the column's handles a quarter
 * hour apart; changing one marks the form pending and, with Ctrl, moves all handles of that kind.
 * ValidateAndCommit converts pixels back to times, snaps back columns outside the contract range
 * or in blocked time, and queues edits for other changed ranges passing the warning check.
 */
using System;

using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

sealed class TimelinePanel2 : Panel 
{
    /// <summary>
    /// Inner panel holding all handles; its height is the period length in pixels, and every
    /// handle's maximum is taken from it.
    /// </summary>
    Panel _panel;

    /// <summary>
    /// Start handles, one per session; index i here and in the end-handle array below always
    /// belongs to the same session.
    /// </summary>
    LabeledSlider[] _juggledRosterCellsForWork;
    LabeledSlider[] _juggledRosterCellsForLunch;

    Label _lblNothingToShow;
    Label _lblMultiNonDayViewMessage;
    Label _lblDayViewOptimizeWarning;

    Booking2 _state;
    ShiftPropertiesForm _factory;

    public TimelinePanel2()
    {
        MinimumSize = new Size(600, 0);
        AutoScroll = true;
        _lblNothingToShow = new Label() { Text = LocalizedText.GetTextUnflagged(Strings.Panel_Roster_NothingToShow, new string[0]), Location = new Point(300, 200), AutoSize = true };
        _lblMultiNonDayViewMessage = new Label() { Text = LocalizedText.GetTextUnflagged(Strings.Panel_Roster_Multiple_OnlyNonDayViewMessage, new string[0]), AutoSize = true, Dock = DockStyle.Bottom };
        _lblDayViewOptimizeWarning = new Label() { Text = LocalizedText.GetTextUnflagged(Strings.Panel_Roster_TimelineOptimizeWarningMessage, new string[0]), AutoSize = true, Dock = DockStyle.Bottom };
    }

    // Returns the pixels an hour takes
    //
    int PixelsPerHour
    {
        get
        {
            // Read from host settings through the context on every use, so SetContext must run
            // before any layout or pixel conversion.
            return GetContext().GetRosterData().GetHost().GetSettings().GetPixelsPerHour();
        }
    }

    public Booking2 GetSchedule()
    {
        return _state;
    }

    public void SetSchedule(Booking2 value)
    {
        _state = value;
    }

    public ShiftPropertiesForm GetContext()
    {
        return _factory;
    }

    public void SetContext(ShiftPropertiesForm value)
    {
        _factory = value;
    }

    public void RebuildLayout()
    {
        // Layout grid: rows start 20 px down, columns are 70 px wide with 2 px gaps, and the inner
        // panel sits 55 px plus one to the right of x0.
        const int Y0 = 20;
        const int XLeftMargin = 55;
        const int ColumnWidth = 70;
        const int CellSpacing = 2;

        // what's our LHS start position?
        //
        int x0 = GetSchedule().GetPeriod().IsStartDaySet() ? 80 : 20;

        // The panel starts at the minute of the first hour
        int panelY = Y0 + (int)(GetSchedule().GetPeriod().GetStartMinute() / 60d * PixelsPerHour);

        // empty the panel
        this.SuspendLayout();

        // The reusable message labels are detached first so clearing and disposing the remaining
        // children leaves them intact for re-adding below.
        this.Controls.Remove(_lblDayViewOptimizeWarning);
        this.Controls.Remove(_lblNothingToShow);
        this.Controls.Remove(_lblMultiNonDayViewMessage);

        ComboHelper.ClearControlsAndDispose(this.Controls);

        _panel = new Panel();
        _panel.BackColor = this.GetSchedule().GetColor();

        if (this.GetSchedule().GetEntries().Count == 0)
        {
            // We have no resources to show...
            _panel.Width = 100;
            this.Controls.Add(_lblNothingToShow);
           _lblNothingToShow.Visible = true;
        }
        else
        {
            // Width is 72 px per session, matching the column step used for headings and handles.
            _panel.Width = (this.GetSchedule().GetEntries().Count * (ColumnWidth + CellSpacing));

            // A locked booking shows the optimize warning; otherwise the multi-view message is
            // shown.
            if (GetSchedule().IsLocked())
            {
                this.Controls.Add(_lblDayViewOptimizeWarning);
            }
            else
            {
                this.Controls.Add(_lblMultiNonDayViewMessage);
            }
        }

        _panel.Height = (int)(this.GetSchedule().GetHours() * this.PixelsPerHour);
        // The panel's y includes the start minute: a period starting at minute 30 with 40 px per
        // hour puts the panel at 20 + 20 = 40.
        _panel.Location = new Point(x0 + XLeftMargin + 1, panelY);

        // Show all controls
        this.Controls.Add(_panel);

        int index = 0;
        var dt = DateTimeExtensions.WithHourMinute(this.GetSchedule().GetPeriod().GetStart(), this.GetSchedule().GetPeriod().GetStartHour(), 0);

        // One hour label per hour, from the start hour on the start date through the period end,
        // each one hour tall and stacked by index.
        for (; dt <= this.GetSchedule().GetPeriod().GetEnd(); dt = dt.AddHours(1))
        {
            int h = dt.Hour;

            if (this.GetSchedule().GetPeriod().IsStartDaySet())
            {
                // With a start day set, a date label marks the first row and each midnight row, in
                // the left margin that x0 = 80 makes room for.
                if (index == 0 || (h == 0 && index > 0))
                {
                    var format = this.GetSchedule().GetSchedule().GetGroup().IsTemplate() ? DateFormat.WeekdayAndDate : DateFormat.ShortDate;
                    Label lb = new Label() { AutoSize = true, Location = new Point(10, Y0 + index * this.PixelsPerHour) };
                    lb.Text = DateTimeExtensions.ToFormattedDate(dt, format);
                    Controls.Add(lb);
                }
            }

            var timeStr = DateTimeExtensions.ToDisplayTime(dt);

            EmployeeLabel bar = new EmployeeLabel(x0, Y0 + index * this.PixelsPerHour, timeStr);
            bar.Height = this.PixelsPerHour;
            Controls.Add(bar);

            index++;
        }

        int i = 0;
        _juggledRosterCellsForWork = new LabeledSlider[GetSchedule().GetEntries().Count];
        _juggledRosterCellsForLunch = new LabeledSlider[GetSchedule().GetEntries().Count];

        foreach (WorkspaceSession resource in GetSchedule().GetEntries())
        {
            //Heading text...
            //
            Label lbResText = new Label();

            lbResText.Width = ColumnWidth;
            lbResText.TextAlign = ContentAlignment.MiddleCenter;
            lbResText.Location = new Point(x0 + XLeftMargin + i * (lbResText.Width + CellSpacing), 0);
            lbResText.Text = resource.GetOwnerName();

            // Locked sessions get one icon, sessions passing CanManipulateRoster get another, and
            // the rest show none.
            if (resource.IsLocked())
            {
                lbResText.Image = ImageResources.ResourceBitmap01();
                lbResText.ImageAlign = ContentAlignment.MiddleRight;
            }
            else if (resource.GetOwnerRoot().CanManipulateRoster(GetSchedule()))
            {
                lbResText.Image = ImageResources.ResourceBitmap62();
                lbResText.ImageAlign = ContentAlignment.MiddleRight;
            }
            
            this.Controls.Add(lbResText);

            // Create and add controls here

            TimeWindow tsRange = resource.GetOwnerRoot().GetDutyOrContractTimeRange(GetSchedule());

            _juggledRosterCellsForWork[i] = new LabeledSlider(true, 0, _panel);
            var juggled = _juggledRosterCellsForWork[i];
            juggled.BackColor = Color.Green;
            // Both handles share the same two handlers: committing a value snaps and constrains,
            // while changing it propagates Ctrl moves and marks the form pending.
            juggled.AddValueCommitted(new DragEventHandler(_handle_Fire_LocationStartChangedJugglerHandler));
            juggled.AddValueChanged(new DragEventHandler(_handle_Water_LocationEndChangedJugglerHandler));
            juggled.Location = new Point(i * (ColumnWidth + CellSpacing), 0);
            juggled.SetMaximum(_panel.Size.Height);

            // Position is hours since period start times pixels per hour: period start 08:00, duty
            // start 09:30 and 40 px per hour give 60 px.
            juggled.SetPosition((int)((tsRange.GetStart() - GetSchedule().GetPeriod().GetStart()).TotalHours * this.PixelsPerHour));
            juggled.Size = new Size(ColumnWidth, juggled.Size.Height);
            juggled.Enabled = !resource.IsLocked() && !GetSchedule().IsLocked() && !resource.GetOwnerRoot().CanManipulateRoster(GetSchedule());
            juggled.Tag = resource;

            _panel.Controls.Add(juggled);

            _juggledRosterCellsForLunch [i] = new LabeledSlider(false, -5, _panel);
            var juggled2 = _juggledRosterCellsForLunch[i];
            juggled2.BackColor = Color.Red;
            juggled2.AddValueChanged(new DragEventHandler(_handle_Water_LocationEndChangedJugglerHandler));
            juggled2.AddValueCommitted(new DragEventHandler(_handle_Fire_LocationStartChangedJugglerHandler));
            juggled2.SetMaximum(_panel.Size.Height);
            juggled2.Location = new Point(i * (ColumnWidth + CellSpacing), 0);
            juggled2.SetPosition((int)((tsRange.GetEnd() - GetSchedule().GetPeriod().GetStart()).TotalHours * this.PixelsPerHour));
            juggled2.Size = new Size(ColumnWidth, juggled2.Size.Height);
            juggled2.Enabled = !resource.IsLocked() && !GetSchedule().IsLocked() && !resource.GetOwnerRoot().CanManipulateRoster(GetSchedule());
            juggled2.Tag = resource;
            _panel.Controls.Add(juggled2);

            GetContext().GetToolTip4().SetToolTip(_juggledRosterCellsForWork[i], LocalizedText.LookupTextAlt(Strings.Panel_Roster_TimelineOptimizeWarningMessage, new string[0]));
            GetContext().GetToolTip4().SetToolTip(_juggledRosterCellsForLunch[i], LocalizedText.LookupTextAlt(IPanalRosterStatics.StrPanel_Roster_DutyTsakerTooltip_ShirptHandle, new string[0]));

            ++i;
        }

        // done
        //
        this.ResumeLayout();
    }

    /// <summary>
    /// Needs RebuildLayout to have filled the handle arrays. Every column is checked even after a
    /// failure; failing columns snap back and make the result false, while passing changed ones add
    /// commands to the given source.
    /// </summary>
    public bool ValidateAndCommit(ItemSource commands)
    {
        bool allowThis = true;

        for (int i = 0; i < _juggledRosterCellsForWork.Length; i++)
        {
            var s = (WorkspaceSession)_juggledRosterCellsForWork[i].Tag;

            System.DateTime start;
            // The conversion throws InvalidOperationException if a snapped time falls outside the
            // period.
            this.convertMyPixelToTime(_juggledRosterCellsForWork[i].GetPosition(), out start);

            System.DateTime end;
            this.convertMyPixelToTime(_juggledRosterCellsForLunch[i].GetPosition(), out end);

            TimeWindow tsRange = new TimeWindow(start, end);
            TimeWindow tsRange2 = s.GetOwnerRoot().GetDutyOrContractTimeRange(GetSchedule());

            // An unchanged column adds no command and skips all checks.
            if (tsRange == tsRange2)
                continue;

            if (!s.GetOwnerRoot().IsInInclusiveRange(GetSchedule(), tsRange))
            {
                string msg = Strings.Error_Roster_CantChangeTime_OutOfContractRange;
                MessageDialogs.ShowWarningFormatted(msg, new string[] { s.GetOwnerName() });

                SetResetBoundsIfEmployeeContractChanged(s, i);

                allowThis = false;

                continue;
            }
            else if (!GetSchedule().GetSchedule().GetGroup().IsTemplate())
            {
                if (s.GetOwner().IsBlockedTimeInclusive(tsRange))
                {
                    string msg = Strings.Error_Roster_ResourceIsBlocked_CantChangeTime;
                    MessageDialogs.ShowWarningFormatted(msg, new string[] { s.GetOwnerName() });

                    SetResetBoundsIfEmployeeContractChanged(s, i);

                    allowThis = false;

                    continue;
                }
            }

            // A slot that CanAssignSlot rejects is passed to the warning check as forced; only a
            // true result from that check queues the edit.
            bool forced = !PlacementExtensions.CanAssignSlot(s, tsRange, GetSchedule());

            if (ShiftWarningChecks.CheckShiftWarnings(s, GetSchedule(), null, GetSchedule().GetSchedule().GetGroup().GetHost().GetSettings().GetWarningSettings(), tsRange, forced))
            {
                var command = new TimeRangeEditCommand(s, GetSchedule(), tsRange);
                commands.AddCommand(command);
            }
        }

        return allowThis;
    }

    private void _handle_Water_LocationEndChangedJugglerHandler(LabeledSlider sender, SelectionEventArgs e)
    {
        // Holding Ctrl copies this position to every enabled, unlocked handle of the kind chosen
        // by the sender's GetLabelVisible flag.
        if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)
        {
            MoveAllSliders(e.GetIndex(), sender.GetLabelVisible());
        }

        // Show changes in work
        UpdateTotalLabelWork();
    }

    private void _handle_Fire_LocationStartChangedJugglerHandler(LabeledSlider sender, SelectionEventArgs e)
    {
        System.DateTime adt;
        // Snaps the committed pixel to the time grid for the label, then stores the hour as step
        // and the minute as hover index.
        sender.SetLabelText(this.convertMyPixelToTime(e.GetIndex(), out adt));

        sender.SetStep(adt.Hour);
        sender.SetHoverIndex(adt.Minute);

        for (int i = 0; i < _juggledRosterCellsForWork.Length; ++i)
        {
            // Finds the sender's column; the null checks require both handles of that column to
            // exist.
            if (((_juggledRosterCellsForWork[i] == sender) && (_juggledRosterCellsForLunch[i] != null))
                || ((_juggledRosterCellsForLunch[i] == sender) && (_juggledRosterCellsForWork[i] != null)))
            {
                // Keep start and end at least a quarter of an hour apart.
                //
                _juggledRosterCellsForLunch[i].SetMinimum(_juggledRosterCellsForWork[i].GetPosition() + (int)(0.25f * PixelsPerHour));
                // The gap is a quarter hour in pixels: at 40 px per hour the end handle's minimum
                // is start + 10 and the start handle's maximum is end − 10.
                _juggledRosterCellsForWork[i].SetMaximum(_juggledRosterCellsForLunch[i].GetPosition() - (int)(0.25f * PixelsPerHour));
                
                break;
            }
        }
    }

    void MoveAllSliders(int position, bool workSliders)
    {
        LabeledSlider[] sliders = workSliders ? _juggledRosterCellsForWork : _juggledRosterCellsForLunch;

        foreach (LabeledSlider s in sliders)
        {
            // Disabled handles and those of locked sessions keep their position.
            if (s.Enabled && !((WorkspaceSession)s.Tag).IsLocked())
            {
                s.SetPosition(position);
            }
        }
    }

    void UpdateTotalLabelWork()
    {
        // Let the form know there are pending changes
        //
        GetContext().MarkPending(ChangeKind.WorkingHours, ButtonState.Apply);
    }

    // Given a pixel, convert it to a time in the timeline and a string too
    //
    string convertMyPixelToTime(int pixel, out System.DateTime d)
    {
        // Fractional hours from the pixel offset: 90 px at 60 px per hour gives 1.5 hours after
        // the period start.
        double hoursPastAsTimeSpan = ((float)pixel / (float)PixelsPerHour);

        var dateIsin = this.GetSchedule().GetPeriod().GetStart();
        d = dateIsin.AddHours(hoursPastAsTimeSpan);

        int hour = d.Hour;

        // We need to round to the nearest grid step in minutes
        //
        int step = GetSchedule().GetSchedule().GetGroup().GetHost().GetSettings().GetTimeStepMinutes();
        // Rounds minutes to the nearest step with Math.Round's default to-even midpoint rule: with
        // a 10-minute step, minute 25 gives 20 and minute 35 gives 40.
        int minutesToNearestSettingsResourceGridRosterSpanPerHour = (int)System.Math.Round((double)((float)d.Minute / (float)step)) * step;

        // From minute 56 in hour 23 the time pins to 23:59 instead of rounding up into the next
        // day.
        if (d.Minute >= 56)
        {
            // Stop it from jumping to midnight at the end of the day
            //
            if (hour == 23)
            {
                minutesToNearestSettingsResourceGridRosterSpanPerHour = 59;
            }
        }

        // Rounding up to 60 carries into the next hour: with a 15-minute step, 10:53 becomes
        // 11:00.
        if (minutesToNearestSettingsResourceGridRosterSpanPerHour == 60)
        {
            minutesToNearestSettingsResourceGridRosterSpanPerHour = 0;
            hour++;
        }

        // A carry out of hour 23 is clamped to 23:59; WithTime keeps the date part of d, so the
        // time never rolls to the next day.
        if (hour == 24)
        {
            hour = 23;
            minutesToNearestSettingsResourceGridRosterSpanPerHour = 59;
        }

        d = DateTimeExtensions.WithTime(d, hour, minutesToNearestSettingsResourceGridRosterSpanPerHour, 0);

        // all times that are entered, must be sane
        //
        if (d < GetSchedule().GetPeriod().GetStart() || d > GetSchedule().GetPeriod().GetEnd())
        {
            // A snapped time outside the period start and end stops the operation with an
            // exception carrying the time and the period's range.
            string z = String.Format(Strings.Error_Program, d, GetSchedule().GetPeriod().FormatDateRange());
            throw new InvalidOperationException(z);
        }

        return DateTimeExtensions.ToDisplayTime(d);
    }

    void SetResetBoundsIfEmployeeContractChanged(WorkspaceSession s, int controlsIndex)
    {
        // put both handles back to the contract's times
        //
        TimeWindow tsRange = s.GetOwnerRoot().GetDutyOrContractTimeRange(GetSchedule());
        // Moves both handles back to the session's current duty or contract range, using the same
        // pixel formula as RebuildLayout.
        LabeledSlider newBuff = _juggledRosterCellsForWork[controlsIndex];
        var workStart = tsRange.GetStart();

        TimeSpan offset = workStart - GetSchedule().GetPeriod().GetStart();

        newBuff.SetPosition((int)(offset.TotalHours * this.PixelsPerHour));
        _juggledRosterCellsForLunch[controlsIndex].SetPosition((int)((tsRange.GetEnd() - GetSchedule().GetPeriod().GetStart()).TotalHours * this.PixelsPerHour));
    }
}
