/// <summary>
/// Must be placed directly inside a TimeRangeBar, because clicks cast Parent to that type.
/// </summary>
internal sealed class StatusLabel : System.Windows.Forms.Label
{
    /// <summary>
    /// raised when the cell is toggled
    /// second argument is the new state of the cell
    /// </summary>
    private event StatusChangedHandler statusChanged;

    private bool isOn; // if on
    private Booking2 schedule; // schedule instance this info came from
    // true if an employee is currently on holiday during assignment for this cell, false otherwise
    private bool onHoliday;

    /// <summary>
    /// A cell on holiday keeps the colour set by ApplyTheme and ignores all four of these.
    /// </summary>
    private System.Drawing.Color onColour = System.Drawing.Color.LimeGreen;
    private System.Drawing.Color onHoverColour = System.Drawing.Color.DarkGreen;
    private System.Drawing.Color offHoverColour = System.Drawing.Color.DarkRed;
    private System.Drawing.Color offColour = System.Drawing.Color.Red;

    /// <summary>
    /// this one's a button but i couldn't be bothered overriding the events that labels have naturally
    /// also there's an 'on' state which radial buttons don't have
    /// </summary>
    /// <param name="start">if it's on by default</param>
    /// <param name="sched">the schedule instance this was created by</param>
    public StatusLabel(bool start, Booking2 sched)
    {
        SetCell(sched);
        isOn = start;

        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

        this.MouseEnter += new System.EventHandler((_, __) =>
        {
            // Holiday cells keep their theme colour, so hovering does not change them.
            if (HasConflict())
            {
                return;
            }

            if (!isOn)
            {
                this.BackColor = offHoverColour;
            }
            else
            {
                this.BackColor = onHoverColour;
            }
        });

        this.MouseLeave += new System.EventHandler((_, __) =>
        {
            if (HasConflict())
            {
                return;
            }

            if (isOn)
            {
                this.BackColor = onColour;
            }
            else
            {
                this.BackColor = offColour;
            }
        });

        this.Click += new System.EventHandler(HandleClick);

        // onHoliday is still false here, so this always picks onColour or offColour.
        UpdateColour(false); // initial colour without dispatching events
    }

    /// <summary>
    /// registers a handler for rule setting events on a cell
    /// </summary>
    /// <param name="action">the action to be performed on click</param>
    public void AddStatusChanged(StatusChangedHandler action)
    {
        // The event is private, so these two methods are the only way to subscribe from outside.
        statusChanged += action;
    }

    /// <summary>
    /// unregisters a handler for rule setting events on a cell
    /// </summary>
    /// <param name="action">the action to no longer be performed on click</param>
    public void RemoveStatusChanged(StatusChangedHandler action)
    {
        statusChanged -= action;
    }

    /// <summary>
    /// gets if the cell is active
    /// </summary>
    /// <returns>true if active, false otherwise</returns>
    public bool GetChecked ()
    {
        return isOn;
    }

    /// <summary>
    /// sets whether the cell is active or not
    /// </summary>
    /// <param name="state">the state to set the cell</param>
    public void SetChecked(bool state)
    {
        // No statusChanged is raised, so neighbouring bars can be synced without firing their
        // handlers or syncing further bars.
        isOn = state;
        UpdateColour(false);
    }

    /// <summary>
    /// gets the schedule instance this cell originates from
    /// </summary>
    /// <returns>the schedule instance</returns>
    public Booking2 GetCell()
    {
        return schedule;
    }

    private void SetCell(Booking2 value)
    {
        schedule = value;
    }

    /// <summary>
    /// determines whether a cell is on holidays for the given assignment
    /// </summary>
    /// <returns>true if on holidays during assignment, false if not</returns>
    public bool HasConflict()
    {
        return onHoliday;
    }

    private void SetHoliday(bool value)
    {
        onHoliday = value;
    }

    public void ApplyTheme(Booking target)
    {
        // A null target clears the holiday state. It must be set before HasConflict is read below.
        SetHoliday(target != null);

        if (HasConflict())
        {
            // this overrides the default holiday colour
            this.BackColor = target.GetEntry().GetSwatchColor();
        }
        else
        {
            // Leaving the holiday state restores the normal on or off colour.
            UpdateColour(false);
        }
    }

    /// <summary>
    /// handler for the event of this button being clicked, it flips between on and off
    /// </summary>
    /// <param name="sender">the sender of this event</param>
    /// <param name="args">the arguments for this event</param>
    protected void HandleClick(object sender, System.EventArgs args)
    {
        // Throws InvalidCastException if the parent is not a TimeRangeBar, and
        // NullReferenceException if the cell has no parent.
        var schedPanel = (TimeRangeBar)this.Parent;
        var cons = schedPanel.BuildRange();

        // default - set third shift to be false if there are constraints
        if (!GetCell().GetPeriod().IsStartDaySet() && cons.IsDisjoint(GetCell().GetPeriod()))
        {
            // Without a start day, a range disjoint from the period forces the cell off instead of
            // toggling it.
            isOn = false;
            RaiseStatusChanged(false);
            return;
        }

        // default - anything but third, just reverse
        if (!GetCell().GetPeriod().IsStartDaySet())
        {
            // Without a start day the click is a plain toggle with no neighbour syncing.
            isOn = !isOn;
            UpdateColour(true);
            RaiseStatusChanged(true);
            return;
        }

        // edge case - third shift
        // if there are constraints, do not do anything on third shift
        // either third it is or it isn't - the constraint cannot be broken
        if (GetCell().GetSchedule() == schedPanel.GetSchedule())
        {
            // From here the period has a start day. A toggle happens only when EndsBeforeStart is
            // false; otherwise the click does nothing. For a cell from another schedule, the next
            // bar's range is tested instead, and with no next bar the click is ignored.
            if (!cons.EndsBeforeStart(GetCell().GetPeriod()))
            {
                // no constraints, do normal thing
                isOn = !isOn;
                UpdateColour(true);
                RaiseStatusChanged(true);

                // now go through multi-rules
                if (schedPanel.GetPreviousBar() != null)
                {
                    // A null FindRow result means there is no matching row to sync.
                    var other = schedPanel.GetPreviousBar().FindRow(GetCell());
                    if (other != null)
                    {
                        other.SetChecked(GetChecked());
                    }
                }
            }
        }
        else if (schedPanel.GetNextBar() != null)
        {
            // okay this is some dodgy indirect filth
            
            // get whether there are constraints for this assignment
            cons = schedPanel.GetNextBar().BuildRange();

            // figuring out whether it would've been third shift still or not is hard
            if (!cons.EndsBeforeStart(GetCell().GetPeriod()))
            {
                // no constraints, do normal thing
                isOn = !isOn;
                UpdateColour(true);
                RaiseStatusChanged(true);

                // now go through multi-rules
                var other = schedPanel.GetNextBar().FindRow(GetCell());
                if (other != null)
                {
                    // Mirrors the new state onto the next bar's row, as the previous-bar sync
                    // above does.
                    other.SetChecked(GetChecked());
                }
            }

        }
    }

    /// <summary>
    /// dispatches the pressed state event with the current state of this cell
    /// </summary>
    /// <param name="state">the state to dispatch</param>
    protected void RaiseStatusChanged(bool state)
    {
        if (statusChanged != null)
        {
            statusChanged(this, state);
        }
    }

    /// <summary>
    /// changes the colour of the button to be on or off
    /// </summary>
    /// <param name="state">if true, is on, if false is off</param>
    private void UpdateColour(bool state)
    {
        // While on holiday the colour is left as ApplyTheme set it, so isOn can change with no
        // visible change.
        if (HasConflict() == false)
        {
            if (isOn)
            {
                this.BackColor = onColour;
                return;
            }

            // After a click the pointer is still over the cell, so an off cell shows
            // offHoverColour until MouseLeave restores offColour. An on cell shows onColour, not
            // onHoverColour, until the pointer enters again.
            if (!state)
            {
                this.BackColor = offColour;
                return;
            }

            this.BackColor = offHoverColour;
        }
    }
}
