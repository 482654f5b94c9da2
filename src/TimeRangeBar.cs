/*
 * A panel for one day in which the user picks a time range by dragging two sliders, a start marker
 * and an end marker. A slider's pixel position maps to a clock time through the pixels-per-hour
 * scale and the window start given at construction, with minutes snapped to the host time
 * interval. When a slider value is committed, its label is refreshed, rows that no longer fit are
 * unchecked, one slider bound is reset to keep half an hour between the sliders, and
 * handle-changed subscribers are called. Linked previous and next bars are consulted by the fit
 * check and by unchecking.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed class TimeRangeBar : Panel
{
    //Fields
    private SelectionHandler selectionChanged;
    private DragEventHandler handleChanged;
    private DayRecord day;
    private TimeWindow TimeHandlerStr;
    private LabeledSlider startTicker;
    private LabeledSlider endTicker;
    /// <summary>
    /// Half an hour, expressed in hours. Multiplied by pixPerHour, it gives the minimum pixel gap
    /// kept between the two sliders.
    /// </summary>
    private float floatPointAdjustment = 0.5f;
    private int pixPerHour;
    /// <summary>
    /// True while ApplyRange positions both sliders, so their commit handling only relabels and
    /// skips the row refresh, the bound reset and the event.
    /// </summary>
    private bool initvalue_flag = false;
    private bool locked = false;

    private TimeRangeBar previousBar;
    private TimeRangeBar nextBar;

    private IPopupHost rowFilter;

    //constructor
    public TimeRangeBar(DayRecord theDay, TimeWindow srBdr, int pph, bool use24HClock)
    {
        Color dayContBackClr = Color.WhiteSmoke;
        TimeHandlerStr = srBdr;
        day = theDay;
        pixPerHour = pph;

        //Handles ticker sizing when schedule size is changed
        this.SizeChanged += (sender, args) =>
        {
            // Both sliders span the panel width, and their maximum is reset to the full panel
            // height, which drops any tighter maximum set by an earlier commit.
            startTicker.Size = new Size(Size.Width, startTicker.Size.Height);
            startTicker.SetMaximum(Size.Height);
            endTicker.Size = new Size(Size.Width, endTicker.Size.Height);
            endTicker.SetMaximum(Size.Height);
        };

        BackColor = dayContBackClr;
        this.BorderStyle = BorderStyle.FixedSingle;

        //Initializes the start of shift visual marker
        startTicker = new LabeledSlider(true, 0, this);
        startTicker.AddValueChanged(new DragEventHandler(Ticker_TickerMoved));
        startTicker.AddValueCommitted(new DragEventHandler(Ticker_SizeUpdateNeeded));
        startTicker.BackColor = Color.Coral;
        this.Controls.Add(startTicker);
        //Initializes the end of shift visual marker
        endTicker = new LabeledSlider(false, -5, this);
        endTicker.AddValueChanged(new DragEventHandler(Ticker_TickerMoved));
        endTicker.AddValueCommitted(new DragEventHandler(Ticker_SizeUpdateNeeded));
        endTicker.BackColor = Color.Blue;
        this.Controls.Add(endTicker);

        // The smaller label font is used only when the caller asks for the 24-hour clock but the
        // saved setting is off.
        if (use24HClock)
        {
            if (!SOLMERENRoster.Properties.Settings.Default.Use24HTime)
            {
                Font labelFont = new Font(startTicker.GetLabelFont().FontFamily.Name, 6f);
                startTicker.SetLabelFont(labelFont);
                endTicker.SetLabelFont(labelFont);
            }
        }
    }

    //Delegate/Event(s) Implementation

    internal void AddSelectionChanged(SelectionHandler value)
    {
        SelectionHandler combined;
        SelectionHandler original;
        // This uses the same compare-and-swap pattern as the other add and remove methods here: it
        // retries until no other thread changed the field between the read and the swap.
        do
        {
            original = selectionChanged;
            combined = (SelectionHandler)Delegate.Combine(original, value);
        } while (Interlocked.CompareExchange(ref selectionChanged, combined, original) != original);
    }

    internal void RemoveSelectionChanged(SelectionHandler value)
    {
        SelectionHandler combined;
        SelectionHandler original;
        do
        {
            original = selectionChanged;
            combined = (SelectionHandler)Delegate.Remove(original, value);
        } while (Interlocked.CompareExchange(ref selectionChanged, combined, original) != original);
    }

    internal void AddHandleChanged(DragEventHandler value)
    {
        DragEventHandler combined;
        DragEventHandler original;
        do
        {
            original = handleChanged;
            combined = (DragEventHandler)Delegate.Combine(original, value);
        } while (Interlocked.CompareExchange(ref handleChanged, combined, original) != original);
    }

    internal void RemoveHandleChanged(DragEventHandler value)
    {
        DragEventHandler combined;
        DragEventHandler original;
        do
        {
            original = handleChanged;
            combined = (DragEventHandler)Delegate.Remove(original, value);
        } while (Interlocked.CompareExchange(ref handleChanged, combined, original) != original);
    }

    public DayRecord GetSchedule()
    {
        return day;
    }

    public bool IsLocked()
    {
        return locked;
    }

    public void SetLocked(bool val)
    {
        locked = val;
    }

    public TimeWindow BuildRange()
    {
        // The window is built from the hour and minute that UpdateTickerLabel stored on each
        // slider, not from pixel positions. A blank label is logged and yields TimeWindow.Empty().
        if (startTicker.GetLabelText() != string.Empty && endTicker.GetLabelText() != string.Empty)
        {
            return new TimeWindow(GetSchedule().GetDate(), startTicker.GetStep(), startTicker.GetHoverIndex(), endTicker.GetStep(), endTicker.GetHoverIndex());
        }
        else
        {
            ErrorLog.LogException(new InvalidOperationException("Ticker without time value detected. Time formatting error. S: " + startTicker.GetLabelText() + " E: " + endTicker.GetLabelText()));
            return TimeWindow.Empty();
        }
    }

    public void ApplyRange(TimeWindow value)
    {
        initvalue_flag = true;
        // The bounds are first opened to the full panel height, which undoes limits set by earlier
        // commits.
        endTicker.SetMinimum(0);
        startTicker.SetMaximum(Size.Height);

        // The pixel offset is the hours after the window start times pixPerHour. For example, with
        // the window starting at 08:30, the value at 10:00 and 40 px per hour: (10 - 8 - 0.5) * 40
        // = 60.
        startTicker.SetPosition((int)(((value.GetStartHour() + (double)value.GetStartMinute() / 60) - TimeHandlerStr.GetStartHour() - (double)TimeHandlerStr.GetStartMinute() / 60) * pixPerHour));
        endTicker.SetPosition((int)(((value.GetEndHour() + (double)value.GetEndMinute() / 60) - TimeHandlerStr.GetStartHour() - (double)TimeHandlerStr.GetStartMinute() / 60) * pixPerHour));

        initvalue_flag = false;

        UpdateTickerLabel(startTicker);
        UpdateTickerLabel(endTicker);

        // These run after the flag is cleared, so each call takes the full path: rows are
        // rechecked, a bound is reset and handle-changed subscribers are called once per slider.
        Ticker_SizeUpdateNeeded(endTicker, new SelectionEventArgs(endTicker.GetPosition(), endTicker));
        Ticker_SizeUpdateNeeded(startTicker, new SelectionEventArgs(startTicker.GetPosition(), startTicker));
    }

    public TimeRangeBar GetPreviousBar()
    {
        return previousBar;
    }

    public void SetPreviousBar(TimeRangeBar value)
    {
        previousBar = value;
    }

    public TimeRangeBar GetNextBar()
    {
        return nextBar;
    }

    public void SetNextBar(TimeRangeBar value)
    {
        nextBar = value;
    }

    public IPopupHost GetRowFilter()
    {
        return rowFilter;
    }

    public void SetRowFilter(IPopupHost value)
    {
        rowFilter = value;
    }

    public void SetOffset(int value, bool isStart)
    {
        if (isStart)
        {
            startTicker.SetPosition(value);
        }
        else
        {
            endTicker.SetPosition(value);
        }
    }

    /// <summary>
    /// Bookings without a start day only need to overlap the range. Bookings on this bar's day must
    /// not start after its end. A booking on another day of the same group is passed to the next
    /// bar with that bar's current range, and that bar may pass it on again. Any other booking is
    /// decided by the row filter's owner schema.
    /// </summary>
    public bool CanAssign(Booking2 booking, TimeWindow range)
    {
        TimeWindow period = booking.GetPeriod();

        if (!period.IsStartDaySet())
        {
            return !period.IsDisjoint(range);
        }

        if (booking.GetSchedule() == GetSchedule())
        {
            return !period.StartsAfterEnd(range);
        }

        if (GetSchedule().GetGroup() == booking.GetSchedule().GetGroup())
        {
            return GetNextBar().CanAssign(booking, GetNextBar().BuildRange());
        }

        return GetRowFilter().Model().GetOwnerSchema().CanHold(booking);
    }

    public void ApplyTooltips(ToolTip tt)
    {
        tt.SetToolTip(startTicker, LocalizedText.LookupTextAlt("StartTickerString", new string[0]));
        tt.SetToolTip(endTicker, LocalizedText.LookupTextAlt("EndTickerString", new string[0]));
    }

    public StatusLabel FindRow(Booking2 booking)
    {
        // Returns the first child StatusLabel whose cell is the booking, or null when no such row
        // is shown.
        foreach (Control CurrControl in Controls)
        {
            StatusLabel row = CurrControl as StatusLabel;
            if (row != null && row.GetCell() == booking)
            {
                return row;
            }
        }

        return null;
    }

    //Methods
    private void Ticker_SizeUpdateNeeded(LabeledSlider tkr, SelectionEventArgs e)
    {
        UpdateTickerLabel(tkr);
        // During ApplyRange only the label is refreshed; the rest is done by the explicit commits
        // at the end of that method.
        if (initvalue_flag)
        {
            return;
        }

        RefreshRowStates();
        // The committed slider's label visibility decides which bound moves. In either case the
        // gap is half an hour of pixels, for example 20 px at 40 px per hour.
        if (tkr.GetLabelVisible())
        {
            endTicker.SetMinimum(startTicker.GetPosition() + (int)(floatPointAdjustment * pixPerHour));
        }
        else
        {
            startTicker.SetMaximum(endTicker.GetPosition() - (int)(floatPointAdjustment * pixPerHour));
        }

        InvokeTimeChangedEvent(tkr, e);
    }

    private void UpdateTickerLabel(LabeledSlider ticker)
    {
        int hour;
        int minute;
        // The snapped hour and minute are stored on the slider so that BuildRange can read them
        // back.
        ticker.SetLabelText(minutesToHours(ticker.GetPosition(), out hour, out minute));
        ticker.SetStep(hour);
        ticker.SetHoverIndex(minute);
    }

    private void Ticker_TickerMoved(LabeledSlider tk, SelectionEventArgs e)
    {
        // Live dragging notifies selection subscribers only while Control alone is held; with any
        // other modifier added, nothing happens.
        if (Control.ModifierKeys == Keys.Control)
        {
            OnSelectionChanged(new SelectionEventArgs(tk.GetPosition(), tk));
        }
    }

    private void RefreshRowStates()
    {
        Control ctrl;
        StatusLabel dc;

        TimeWindow tmBr = BuildRange();

        // When the built range is unset, every row keeps its check state.
        if (tmBr.IsUnset())
        {
            return;
        }

        bool wasChecked;

        foreach (Control loopVariable in Controls)
        {
            ctrl = loopVariable;
            dc = ctrl as StatusLabel;
            if (dc != null)
            {
                wasChecked = dc.GetChecked();
                // A row can only be unchecked here, never checked: it stays checked only if it was
                // checked before and still fits.
                dc.SetChecked(CanAssign(dc.GetCell(), tmBr) && dc.GetChecked());
                if (wasChecked != dc.GetChecked())
                {
                    if (wasChecked)
                    {
                        // When a dated booking of this day is unchecked, the same booking is also
                        // unchecked in the previous bar if that bar shows it.
                        if (dc.GetCell().GetPeriod().IsStartDaySet() && GetPreviousBar() != null && dc.GetCell().GetSchedule() == GetSchedule())
                        {
                            StatusLabel rowAbove = GetPreviousBar().FindRow(dc.GetCell());

                            if (rowAbove != null)
                            {
                                rowAbove.SetChecked(false);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns a slider position into a snapped clock time. For example, with 40 px per hour, a
    /// window starting at 08:00 and a 15-minute interval, position 70 gives x = 1.75, hour 9 and
    /// min 45, which snaps to 45, so the result is 09:45.
    /// </summary>
    private string minutesToHours(int minutesToCalculate, out int h, out int m)
    {
        int hour_div_rounding = GetSchedule().GetGroup().GetHost().GetSettings().GetTimeInterval();
        double pixPerHr = pixPerHour;
        var x = minutesToCalculate / pixPerHr + TimeHandlerStr.GetStartMinute() / 60d;
        var hour = (int)x + TimeHandlerStr.GetStartHour();
        var min = (x - hour + TimeHandlerStr.GetStartHour()) * 60;
        // Snapping can produce 60: min 53 with a 15-minute interval rounds to 60, which rolls over
        // into the next hour below.
        var minutes = (int)(Math.Round(min / hour_div_rounding)) * hour_div_rounding;
        // From minute 56 of hour 23 the time is pinned to 23:59 instead of rolling into the next
        // day.
        if (min >= 56)
        {
            if (hour == 23)
                minutes = 59;
        }
        if (minutes == 60)
        {
            hour++;
            minutes = 0;
        }
        // A rollover from hour 23 would give hour 24, which is clamped to 23:59 as well.
        if (hour == 24)
        {
            hour = 23;
            minutes = 59;
        }
        h = hour;
        m = minutes;
        // Only the time part is used; the fixed date just carries it into the shared display
        // formatter.
        DateTime dateTime = DateTimeExtensions.WithTime(ReleaseDates.ReleaseDate, h, m, 0);
        return DateTimeExtensions.ToDisplayTime(dateTime);
    }

    protected void InvokeTimeChangedEvent(LabeledSlider sender, SelectionEventArgs e)
    {
        if (handleChanged != null)
        {
            handleChanged(sender, e);
        }
    }

    protected void OnSelectionChanged(SelectionEventArgs e)
    {
        if (selectionChanged != null)
        {
            selectionChanged(this, e);
        }
    }
}
