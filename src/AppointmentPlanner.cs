/*
 * Works out the time range for placing a shift on an employee's roster, either silently or through
 * a slot editor dialog. TryPlanAppointment runs the free-slot and availability checks, falls back
 * to an alternative range, and opens SlotEditorForm whenever a check fails. PickAvailableSlot
 * picks an employee from the shift's group and lets the user confirm the slot in the same form.
 */
using System;
using System.Windows.Forms;

internal static class AppointmentPlanner
{
    public static bool TryPlanAppointment(StaffRoster staffRoster, TrackedItem shift, TrackedItem otherShift, out TimeRange plannedRange, out bool dialogRequired)
    {
        // The language requires both out values before any return; plannedRange stays empty unless
        // a later step fills it.
        plannedRange = TimeRange.CreateEmpty();
        dialogRequired = false;

        TimeRange proposedRange = shift.Style();
        // A missing free slot, or availability that fails either direction of the theme check,
        // does not stop planning. It only forces the dialog so the user decides.
        bool hasFreeSlot = ConflictChecker.HasFreeSlot(staffRoster, shift, MainForm.GetCurrentDocument().GetSettings().GetWorkRules());
        if (!hasFreeSlot)
        {
            dialogRequired = true;
        }
        else if (!staffRoster.GetAvailability().Includes(shift.Theme()) || !shift.Theme().Matches(staffRoster.GetAvailability()))
        {
            dialogRequired = true;
        }

        TimeRange candidateRange;
        if (hasFreeSlot)
        {
            candidateRange = ConflictChecker.FindFreeSlot(staffRoster, shift, shift.Source().GetGroup().Navigator().GetSettings().GetMaxShiftMinutes());
        }
        else
        {
            // With no free slot, the candidate is a 15-minute window from the shift's start, e.g.
            // a 09:00 start gives 09:00 to 09:15.
            DateTime startTime = shift.Style().GetStart();
            candidateRange = new TimeRange(startTime, shift.Style().GetStart().AddMinutes(15));
        }

        if (candidateRange.IsEmpty() || !staffRoster.GetConflicts().IsFree(shift.Source(), candidateRange, otherShift))
        {
            // An empty or conflicting candidate is replaced by the conflict table's alternative.
            // If that is also empty, the user is warned and planning fails.
            proposedRange = staffRoster.GetConflicts().FindAlternative(shift, otherShift);
            dialogRequired = true;

            if (proposedRange.IsEmpty())
            {
                MessageDialogs.ShowFormattedWarning(Strings.Program_NoSlotForShiftMessage,
                                                    new string[] { staffRoster.GetEmployeeName(), shift.Label() });
                return false;
            }

            int maxShiftMinutes = shift.Source().GetGroup().Navigator().GetSettings().GetMaxShiftMinutes();
            // The alternative is trimmed from its end to the group's limit. With a 480-minute
            // limit, a 510-minute range loses 30 minutes; shorter ranges are kept.
            int excessMinutes = proposedRange.DurationMinutes() - maxShiftMinutes;
            if (excessMinutes > 0)
            {
                proposedRange.SetEnd(proposedRange.GetEnd().AddMinutes(-excessMinutes));
            }
        }
        else
        {
            proposedRange = candidateRange;
        }

        // Only OK yields a planned range. Cancel returns false with plannedRange still empty, and
        // finally disposes the form either way.
        if (dialogRequired)
        {
            SlotEditorForm slotForm = new SlotEditorForm(shift, staffRoster, proposedRange, otherShift, true);
            try
            {
                if (slotForm.ShowHostDialog() == DialogResult.OK)
                {
                    plannedRange = slotForm.SelectedInterval();
                    return true;
                }
                return false;
            }
            finally
            {
                slotForm.Dispose();
            }
        }

        // With no dialog, the range comes from a new FindFreeSlot call. A failed ShiftWarnings
        // rule check returns false even though plannedRange is already set.
        plannedRange = ConflictChecker.FindFreeSlot(staffRoster, shift, shift.Source().GetGroup().Navigator().GetSettings().GetMaxShiftMinutes());
        if (!ShiftWarnings.CanAssignShift(staffRoster, shift, otherShift, shift.Source().GetGroup().Navigator().GetSettings().GetWorkRules(), plannedRange, false))
        {
            return false;
        }

        return true;
    }

    public static Appointment PickAvailableSlot(TrackedItem shift)
    {
        // Returns null at once when the shift is outside the current folder (a warning is shown)
        // or when IsSelected is true.
        if (!DeleteConfirmation.CheckShiftSelected(shift) || shift.IsSelected()) return null;

        StaffRoster _resultEmployee = null;
        foreach (StaffRoster staffRoster in shift.Source().GetGroup().Bookmarks())
        {
            // Employees that already contain the shift are skipped. The first one whose conflicts
            // give a non-empty slot is chosen, so bookmark order decides.
            if (_resultEmployee == null && !shift.ContainsChild(staffRoster))
            {
                if (!staffRoster.GetConflicts().FindSlotFor(shift).IsEmpty())
                {
                    _resultEmployee = staffRoster;
                    break;
                }
            }
        }

        if (_resultEmployee == null)
        {
            MessageDialogs.ShowFormattedWarning("There are no employees available for this clock on time.", new string[0]);
            return null;
        }

        // The editor opens on the shift's own range with no other shift. An Appointment is built
        // only on OK; every other exit returns null.
        SlotEditorForm slotForm = new SlotEditorForm(shift, _resultEmployee, shift.Style(), null, false);
        try
        {
            if (slotForm.ShowHostDialog() == DialogResult.OK)
            {
                Appointment appointment = new Appointment();
                appointment.SetSchedule(slotForm.CurrentSchedule());
                appointment.SetInterval(slotForm.SelectedInterval());
                return appointment;
            }
        }
        finally
        {
            slotForm.Dispose();
        }
        return null;
    }

}
