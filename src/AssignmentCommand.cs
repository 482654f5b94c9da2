/*
 * Shows one movable preview popup for a session's schedule, and defines an undoable command that
 * assigns a session's owner to a booking. PreviewManager keeps a single shared popup and the
 * position it was last moved to, so that later previews reopen in the same place.
 * AssignmentCommand records all undo state in its constructor before anything changes. OnBegin
 * applies the assignment, moving the owner's entry from an optional previous booking and widening
 * the owner's time window on the booking's day or the next day when needed. OnEnd restores the
 * recorded values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal static class PreviewManager
{
    /// <summary>
    /// Shared popup; it is null before the first ShowPreview and again after ClosePreview.
    /// </summary>
    private static SchedulePopup popup;
    /// <summary>
    /// Last position of the popup, kept up to date by OnPopupMoved; the point (0,0) counts as no
    /// saved position.
    /// </summary>
    private static Point previewLocation;

    public static Point GetPreviewLocation()
    {
        return previewLocation;
    }

    public static void SetPreviewLocation(Point value)
    {
        previewLocation = value;
    }

    /// <summary>
    /// Returns early when the setting is off or the session is null. Otherwise it creates the popup
    /// on first use, rebuilds it when the current group is a different object from the one the
    /// popup holds, or else reloads the existing popup with the new session.
    /// </summary>
    public static void ShowPreview(WorkspaceSession session)
    {
        if (!SOLMERENRoster.Properties.Settings.Default.ShowAvPreview || session == null)
        {
            return;
        }
        MainForm form = MainForm.GetInstance();
        if (popup == null)
        {
            popup = new SchedulePopup(session, MainForm.GetCurrentDocument().GetCurrentGroup());
            form.Controls.Add(popup);
            popup.LocationChanged += new EventHandler(OnPopupMoved);
        }
        else if ((object)popup.GetSettings() != (object)MainForm.GetCurrentDocument().GetCurrentGroup())
        {
            // The old popup is disposed and unhooked before its replacement is created, so only
            // one popup is ever registered.
            ClosePreview();
            popup = new SchedulePopup(session, MainForm.GetCurrentDocument().GetCurrentGroup());
            form.Controls.Add(popup);
            popup.LocationChanged += new EventHandler(OnPopupMoved);
        }
        else
        {
            popup.LoadModel(session);
            popup.Show();
        }
        // With no saved position, the popup goes near the bottom left; for a form height of 600
        // and a popup height of 200, Y becomes 360.
        if (GetPreviewLocation().X == 0 && GetPreviewLocation().Y == 0)
        {
            popup.Location = new Point(5, form.Height - popup.Height - 40);
        }
        else
        {
            popup.Location = GetPreviewLocation();
        }
        popup.BringToFront();
    }

    public static void HidePreview()
    {
        if (popup != null)
        {
            popup.Hide();
        }
    }

    public static void ClosePreview()
    {
        if (popup != null)
        {
            // Removal matches because both delegates wrap the same static method.
            popup.LocationChanged -= new EventHandler(OnPopupMoved);
            popup.Dispose();
            // Clearing the field makes the next ShowPreview build a new popup.
            popup = null;
        }
    }

    private static void OnPopupMoved(object sender, EventArgs e)
    {
        // Reads the shared field rather than sender, which is correct while only the current popup
        // is subscribed.
        SetPreviewLocation(popup.Location);
    }
}

internal sealed class AssignmentCommand : ProcessorBase
{
    private Booking2 booking;
    private Booking2 previousBooking;
    private WorkspaceSession session;
    private List<Booking2> affected;
    private bool wasIncluded;
    private TimeWindow window;
    private TimeWindow previousWindow;
    private DayRecord nextDay;
    /// <summary>
    /// In all three arrays, index 0 is the booking's own day and index 1 is the next day.
    /// </summary>
    private TimeWindow[] originalWindows = new TimeWindow[2];
    private TimeWindow[] adjustedWindows = new TimeWindow[2];
    private bool[] adjusted = new bool[2];

    public AssignmentCommand(Booking2 booking, Booking2 previousBooking, WorkspaceSession session, TimeWindow window)
    {
        // Validation runs before any field is set, so an invalid range throws without building a
        // command.
        ScheduleRules.ValidateRange(window, booking, session, true);
        this.booking = booking;
        this.previousBooking = previousBooking;
        this.session = session;
        affected = new List<Booking2>();
        affected.Add(this.booking);
        if (this.previousBooking != null)
        {
            affected.Add(this.previousBooking);
        }
        originalWindows[0] = this.session.GetOwnerSchema().GetTimeWindow(this.booking.GetSchedule());
        wasIncluded = this.session.GetOwnerSchema().IsIncluded(this.booking);
        nextDay = this.booking.GetSchedule().GetNextDay();
        // The next day's window is captured only when that day's group has an entry keyed by the
        // owner; otherwise originalWindows[1] keeps its default.
        if (nextDay != null && nextDay.GetGroup().HasEntryWithKey(this.session.GetOwner()))
        {
            originalWindows[1] = this.session.GetOwnerSchema().GetTimeWindow(nextDay);
        }
        this.window = window;
        // Only one day is adjusted: the next day when the new window is not on the booking's day,
        // otherwise the booking's day.
        if (!this.window.IsOnDayOf(this.booking.GetSchedule()))
        {
            AdjustWindow(1);
        }
        else
        {
            AdjustWindow(0);
        }
        if (this.previousBooking != null)
        {
            // Saved so OnEnd can put the owner back on the previous booking with its old window.
            previousWindow = session.GetOwnerRoot().GetTimeWindowFor(this.previousBooking);
        }
        string format = ResourceStrings.GetString(2000338750);
        string[] args = new string[5];
        args[0] = session.GetOwnerName();
        args[1] = booking.GetTitle();
        args[2] = this.booking.GetSchedule().GetDateLabel();
        args[3] = window.FormatStart();
        args[4] = window.FormatEnd();
        name = FormatText(format, args);
        context.SetAffectedItems(affected);
        context.SetCanUndo(true);
        context.SetCanRedo(true);
    }

    /// <summary>
    /// True when either day's window was widened, not only the second one.
    /// </summary>
    public bool ChangesSecondSlot()
    {
        return adjusted[0] || adjusted[1];
    }

    protected override int OnBegin()
    {
        // The lock check comes before any change, so a locked booking leaves the schema untouched.
        if (booking.IsLocked())
        {
            throw new InvalidOperationException(string.Format(ResourceStrings.GetString(2000338728), session.GetOwnerName(), booking.GetTitle()));
        }
        // At most one flag is set, because the constructor calls AdjustWindow once.
        if (adjusted[0])
        {
            session.GetOwnerSchema().SetTimeWindow(booking.GetSchedule(), adjustedWindows[0]);
        }
        else if (adjusted[1])
        {
            session.GetOwnerSchema().SetTimeWindow(nextDay, adjustedWindows[1]);
            if ((object)nextDay.GetGroup() != (object)booking.GetSchedule().GetGroup())
            {
                nextDay.GetGroup().SetIsExpanded(true);
            }
        }
        session.GetOwnerSchema().SetIncluded(booking, true);
        // A refresh is requested only when a window changed or the booking was not already
        // included.
        if (ChangesSecondSlot() || !wasIncluded)
        {
            session.GetOwnerSchema().SetNeedsRefresh(true);
        }
        if (previousBooking != null)
        {
            // The entry on the previous booking is removed before it is added to the new one,
            // making the command a move.
            previousBooking.RemoveEntry(session);
        }
        booking.AddEntry(session, window);
        session.GetOwnerRoot().SetIsModified(true);
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        // Undo reverses OnBegin's steps and restores the window and the inclusion flag from the
        // values recorded in the constructor.
        booking.RemoveEntry(session);
        if (previousBooking != null)
        {
            previousBooking.AddEntry(session, previousWindow);
        }
        if (adjusted[0])
        {
            session.GetOwnerSchema().SetTimeWindow(booking.GetSchedule(), originalWindows[0]);
        }
        else if (adjusted[1])
        {
            session.GetOwnerSchema().SetTimeWindow(nextDay, originalWindows[1]);
        }
        session.GetOwnerSchema().SetIncluded(booking, wasIncluded);
        if (ChangesSecondSlot() || !wasIncluded)
        {
            session.GetOwnerSchema().SetNeedsRefresh(true);
        }
        session.GetOwnerRoot().SetIsModified(true);
        isActive = false;
        return 0;
    }

    private void AdjustWindow(int index)
    {
        // Without an original window for that day, nothing is flagged and adjustedWindows[index]
        // stays at its default.
        if (originalWindows[index].IsUnset())
        {
            return;
        }
        TimeWindow adjustedWindow = originalWindows[index];
        if (index == 0 && window.IsStartDaySet())
        {
            // On the booking's own day with a start day set, the end is pushed to 23:59; for
            // example, 08:00–17:00 becomes 08:00–23:59.
            if (!(adjustedWindow.GetEndHour() == 23 && adjustedWindow.GetEndMinute() == 59))
            {
                adjusted[index] = true;
                adjustedWindow.SetEnd(DateTimeExtensions.WithHourMinute(adjustedWindow.GetEnd(), 23, 59));
            }
        }
        else if (window.EndsAfterEnd(originalWindows[index]))
        {
            // Otherwise the end grows to the new window's end; a 17:00 end with a new 19:00 end
            // becomes 19:00.
            adjusted[index] = true;
            adjustedWindow.SetEnd(window.GetEnd());
        }
        // The start is checked separately, so one window can be widened at both ends.
        if (window.IsBefore(originalWindows[index]))
        {
            adjusted[index] = true;
            adjustedWindow.SetStart(window.GetStart());
        }
        adjustedWindows[index] = adjustedWindow;
    }
}
