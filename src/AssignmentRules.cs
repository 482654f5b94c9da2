using System;
using System.Windows.Forms;

/// <summary>
/// Rules for putting an employee (a session) on a shift: which time window they get, what stands
/// in the way, and the slot dialog when no clean window exists. (Version B called this class
/// AppointmentPlanner.)
/// </summary>
internal static class AssignmentRules
{
    /// <summary>
    /// The flags that keep the slot dialog's OK button disabled, less Conflict, which the
    /// dialog can solve by picking another window.
    /// </summary>
    private const AccessFlags Restrictions = AccessFlags.Blocked | AccessFlags.Locked | AccessFlags.Absent | AccessFlags.Unavailable;

    /// <summary>
    /// Gives a clean window for the session on the booking: true when the session may take the
    /// booking under the work rules, its position and the shift type accept each other, and the
    /// computed window is free. Otherwise slot is the first free gap left, and overlaps tells that
    /// there is none.
    /// </summary>
    public static bool CheckAvailability(WorkspaceSession session, Booking2 booking, Booking2 other, out TimeWindow slot, out bool overlaps)
    {
        overlaps = false;
        bool clean = ScheduleRules.IsApplicable(session, booking, GetRules(booking))
            && session.GetOwnerLayout().Allows(booking.GetStyle()) && booking.GetStyle().CanAssign(session.GetOwnerLayout());

        if (clean)
        {
            slot = ScheduleRules.ComputeSlot(session, booking, GetMaxMinutes(booking));
        }
        else
        {
            // With no applicable window, a 15-minute range from the shift start stands in as the
            // candidate to test.
            DateTime start = booking.GetPeriod().GetStart();
            slot = new TimeWindow(start, start.AddMinutes(15));
        }

        if (slot.IsUnset() || !session.GetOwnerRoot().IsSlotFree(booking.GetSchedule(), slot, other))
        {
            slot = session.GetOwnerRoot().GetFirstGap(booking, other);
            overlaps = slot.IsUnset();
            return false;
        }
        return clean;
    }

    /// <summary>
    /// Chooses the window for putting the session on the booking. A clean window is taken after the
    /// shift warnings; otherwise the slot dialog opens with the best window found, and confirmed
    /// tells that the user picked it there. False when there is no room, the dialog is cancelled or
    /// a warning is declined.
    /// </summary>
    public static bool PromptForAssignment(WorkspaceSession session, Booking2 booking, Booking2 other, out TimeWindow window, out bool confirmed)
    {
        window = TimeWindow.Empty();
        TimeWindow proposed;
        bool overlaps;
        confirmed = !CheckAvailability(session, booking, other, out proposed, out overlaps);

        if (overlaps)
        {
            MessageDialogs.ShowWarningFormatted(ResourceStrings.GetText(2000418366), new string[] { session.GetOwnerName(), booking.GetTitle() });
            return false;
        }

        if (confirmed)
        {
            // Trims the window to the maximum length: 300 minutes found with a 240 limit moves the
            // end back 60 minutes.
            int excessMinutes = proposed.GetDurationMinutes() - GetMaxMinutes(booking);
            if (excessMinutes > 0)
            {
                proposed.SetEnd(proposed.GetEnd().AddMinutes(-excessMinutes));
            }
            using (ScheduleEditForm form = new ScheduleEditForm(booking, session, proposed, other, true))
            {
                if (form.ShowWindowDialog() == DialogResult.OK)
                {
                    window = form.GetRange();
                    return true;
                }
                return false;
            }
        }

        window = proposed;
        return ShiftWarningChecks.CheckShiftWarnings(session, booking, other, GetRules(booking), window, false);
    }

    /// <summary>
    /// Offers the booking to the first employee of its period, in list order, who is not on it and
    /// still has a free slot, through the slot dialog. Null for a shift of another period or a
    /// locked one, when nobody is free, or on cancel.
    /// </summary>
    public static BookingSlot BuildFromSelection(Booking2 booking)
    {
        if (!WorkflowActions.CheckShiftSelected(booking) || booking.IsLocked())
        {
            return null;
        }

        WorkspaceSession candidate = null;
        foreach (WorkspaceSession session in booking.GetSchedule().GetGroup().GetEntries())
        {
            if (!booking.ContainsEntry(session) && !session.GetOwnerRoot().GetSlotFor(booking).IsUnset())
            {
                candidate = session;
                break;
            }
        }
        if (candidate == null)
        {
            return null;
        }

        // The dialog starts with the shift's whole period and no other shift.
        using (ScheduleEditForm form = new ScheduleEditForm(booking, candidate, booking.GetPeriod(), null, false))
        {
            if (form.ShowWindowDialog() == DialogResult.OK)
            {
                BookingSlot slot = new BookingSlot();
                slot.SetBooking(form.GetSession());
                slot.SetWindow(form.GetRange());
                return slot;
            }
        }
        return null;
    }

    /// <summary>
    /// Everything that stands against giving the session the range on the booking, when moved from
    /// source (or null). Absence and leave count only in periods that are not templates.
    /// </summary>
    public static AccessFlags CollectViolations(WorkspaceSession session, Booking2 booking, TimeWindow range, Booking2 source)
    {
        AccessFlags flags = AccessFlags.None;
        if (!ScheduleRules.IsApplicable(session, booking, GetRules(booking)))
        {
            flags |= AccessFlags.ShortBreak;
        }
        if (!booking.GetSchedule().GetGroup().IsTemplate())
        {
            if (session.GetOwner().HasItemSpanning(booking.GetPeriod()))
            {
                flags |= AccessFlags.Absent;
            }
            else if (session.GetOwner().HasItemAfter(range))
            {
                flags |= AccessFlags.Blocked;
            }
        }
        if (!ScheduleRules.IsWithinLimit(session, range, booking))
        {
            flags |= AccessFlags.HoursExceeded;
        }
        if (!session.GetOwnerLayout().Allows(booking.GetStyle()))
        {
            flags |= AccessFlags.LayoutMismatch;
        }
        if (!booking.GetStyle().CanAssign(session.GetOwnerLayout()))
        {
            flags |= AccessFlags.StyleMismatch;
        }
        if (!session.GetOwnerRoot().IsSlotFree(booking.GetSchedule(), range, source))
        {
            flags |= AccessFlags.Conflict;
        }
        // Unavailable depends only on the booking and the source, not on the range.
        if (session.GetOwnerRoot().GetFirstGap(booking, source).IsUnset())
        {
            flags |= AccessFlags.Unavailable;
        }
        if (session.IsLocked())
        {
            flags |= AccessFlags.Locked;
        }
        return flags;
    }

    /// <summary>
    /// The violations that rule the session out of the booking whatever window is picked, judged
    /// over the booking's whole period.
    /// </summary>
    public static AccessFlags EvaluateRestrictions(Booking2 booking, WorkspaceSession session, Booking2 source)
    {
        return CollectViolations(session, booking, booking.GetPeriod(), source) & Restrictions;
    }

    private static PageSettings2 GetRules(Booking2 booking)
    {
        return booking.GetSchedule().GetGroup().GetHost().GetSettings().GetLayout();
    }

    private static int GetMaxMinutes(Booking2 booking)
    {
        return booking.GetSchedule().GetGroup().GetHost().GetLimits().GetMaxShiftMinutes();
    }
}
