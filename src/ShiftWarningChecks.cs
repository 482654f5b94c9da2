/*
 * Runs the warnings shown before an employee is put on a shift. Each warning is switched on by a
 * setting and can be overridden by pressing OK. CheckShiftWarnings runs them in this order:
 * availability, back-to-back, minimum time, shifts per day. It returns false at the first warning
 * the user cancels. CanAssignShift is separate: it checks hard blocks (a locked shift, a locked
 * employee, a blocked shift), shows a warning and refuses, with no option to override.
 */
using System;
using System.Windows.Forms;

internal static class ShiftWarningChecks
{
    private static bool ConfirmBackToBack(WorkspaceSession a, Booking2 e)
    {
        var msg = ResourceStrings.GetText(2000390868);
        var args = new string[2];
        args[0] = a.GetOwnerName();
        args[1] = e.GetTitle();
        var result = MessageDialogs.ShowWithButtons(msg, MessageBoxButtons.OKCancel, args);
        // Only Cancel refuses. Every other dialog result counts as going ahead.
        return (result != DialogResult.Cancel);
    }

    private static bool ConfirmMinimumTime(WorkspaceSession a, Booking2 e)
    {
        var msg = ResourceStrings.GetText(2000390854);
        var args = new string[3];
        args[0] = a.GetOwnerName();
        // Minutes are shown as hours, so 90 becomes 1.5 before formatting.
        args[1] = ScheduleHelpers.FormatTime(SOLMERENRoster.Properties.Settings.Default.MinMinutesOnAShift / 60f);
        args[2] = e.GetTitle();
        var result = MessageDialogs.ShowWithButtons(msg, MessageBoxButtons.OKCancel, args);
        return (result != DialogResult.Cancel);
    }

    private static bool ConfirmAvailability(WorkspaceSession a, string e)
    {
        var msg = ResourceStrings.GetText(2000390896);
        var args = new string[2];
        args[0] = a.GetOwnerName();
        args[1] = e;
        var result = MessageDialogs.ShowWithButtons(msg, MessageBoxButtons.OKCancel, args);
        return (result != DialogResult.Cancel);
    }

    private static bool ConfirmMaxShifts(WorkspaceSession a, DayRecord e, int count)
    {
        string msg = ResourceStrings.GetText(2000390882);
        var args = new string[3];
        args[0] = a.GetOwnerName();
        args[1] = count.ToString();
        args[2] = e.GetDateLabel();
        var result = MessageDialogs.ShowWithButtons(msg, MessageBoxButtons.OKCancel, args);
        return (result != DialogResult.Cancel);
    }

    private static bool CheckMaxShiftsPerDay(WorkspaceSession r, Booking2 a, Booking2 shift)
    {
        if (!SOLMERENRoster.Properties.Settings.Default.UseMaxShiftsPerDayWarning)
        {
            return true;
        }
        // Counts the employee's other shifts on the same day. It looks first at active entries
        // that contain this session, then at all entries with an entry for its owner. The excluded
        // shift is skipped in both passes.
        var num = 0;
        foreach (Booking2 shift2 in a.GetSchedule().GetActiveEntries())
        {
            if (shift2.ContainsEntry(r) && shift2 != shift)
            {
                // A shift counts only if the employee's slot on it falls on the day of the new
                // shift's schedule.
                TimeWindow slot = r.GetOwnerRoot().GetSlot(shift2);
                if (slot.IsOnDayOf(a.GetSchedule()))
                {
                    num++;
                }
            }
        }
        foreach (Booking2 shift3 in a.GetSchedule().GetAllEntries())
        {
            if (shift3.HasEntryFor(r.GetOwner()) && shift3 != shift)
            {
                if (r.GetOwnerRoot().GetSlot(shift3).IsOnDayOf(a.GetSchedule()))
                {
                    num++;
                }
            }
        }
        // The count does not include the new shift. With MaxShiftsPerDay at 2, one other shift
        // passes quietly (1 < 2), while two other shifts fail the test (2 < 2 is false) and show
        // the dialog with the count 2.
        return num < SOLMERENRoster.Properties.Settings.Default.MaxShiftsPerDay || ConfirmMaxShifts(r, a.GetSchedule(), num);
    }

    private static bool CheckMinimumTime(WorkspaceSession r, Booking2 shift, TimeWindow a)
    {
        if (!SOLMERENRoster.Properties.Settings.Default.UseMinWorkMinWarning)
        {
            return true;
        }
        // The window's length in hours is converted to minutes. A window of 0.5 h is 30 minutes,
        // so it warns when the minimum is 45.
        if (a.GetDurationHours() * 60f < SOLMERENRoster.Properties.Settings.Default.MinMinutesOnAShift)
        {
            return ConfirmMinimumTime(r, shift);
        }
        return true;
    }

    public static bool CheckShiftWarnings(WorkspaceSession employee, Booking2 shift, Booking2 excluded, PageSettings2 settings, TimeWindow period, bool checkAvailability)
    {
        // When the caller asks for this check and the setting is on, the dialog is always shown.
        // It names the start date, formatted with a pattern from the resources.
        if (checkAvailability && SOLMERENRoster.Properties.Settings.Default.UseTimeAvailabilityWarning)
        {
            DateTime time = period.GetStart();
            if (!ConfirmAvailability(employee, time.Date.ToString(ResourceStrings.GetText(2000332427))))
            {
                return false;
            }
        }

        // The overlap test runs only when the setting is on, and the dialog only when an overlap
        // is found.
        if (SOLMERENRoster.Properties.Settings.Default.UseBackToBackWarnings && TimeOverlapChecker.HasOverlappingBooking(employee, shift, excluded, settings, period) && !ConfirmBackToBack(employee, shift))
        {
            return false;
        }
        if (!CheckMinimumTime(employee, shift, period))
        {
            return false;
        }
        if (!CheckMaxShiftsPerDay(employee, shift, excluded))
        {
            // excluded is passed as the shift to skip while counting, so a shift being moved is
            // not counted against itself.
            return false;
        }
        return true;
    }

    public static bool CanAssignShift(WorkspaceSession a, Booking2 e)
    {
        var text = string.Empty;
        // The first failing condition chooses the message. The message is shown with no arguments.
        if (e.IsLocked())
        {
            text = ResourceStrings.GetText(2000317468);
        }
        else if (a.IsLocked())
        {
            text = ResourceStrings.GetText(2000317454);
        }
        else if (a.GetOwnerRoot().IsBlocked(e))
        {
            text = ResourceStrings.GetText(2000317482);
        }
        if (text != string.Empty)
        {
            MessageDialogs.ShowWarningFormatted(text, new string[0]);
            return false;
        }
        return true;
    }
}
