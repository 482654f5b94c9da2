/*
 * Checks whether an availability violation on one entry is matched by the same employee working a
 * duty on a neighbouring entry with too short a gap between the two. HasValidConnection gathers
 * the entries of the previous, current and next day from the current entry's source. For each
 * other entry that has an assignment for the same employee, it passes that assignment's actual
 * times to IsWithinTransferTime.
 */
using System;
using System.Collections.Generic;

internal static class ConnectionChecker
{
    public static bool HasValidConnection(StaffRoster currentModelAssignment, TrackedItem currentModel, TrackedItem availableModel, ConstraintSet availabilityViolation, TimeRange dutyWithAvailabilityViolation)
    {
        // Only availability violations are checked; any other constraint kind gives false without
        // looking at other days.
        if (!availabilityViolation.IsAvailabilityViolation())
        {
            return false;
        }

        DayRecord previousPeriod = currentModel.Source().GetPreviousDay();
        DayRecord nextPeriod = currentModel.Source().GetNextDay();
        var allModelsToCompare = new List<TrackedItem>();
        // The previous or next day can be null at the ends of the roster and is then skipped,
        // while the current day's entries are always added.
        if (previousPeriod != null)
        {
            allModelsToCompare.AddRange(previousPeriod.GetEntries());
        }

        if (nextPeriod != null)
        {
            allModelsToCompare.AddRange(nextPeriod.GetEntries());
        }

        allModelsToCompare.AddRange(currentModel.Source().GetEntries());
        foreach (TrackedItem rosterModel in allModelsToCompare)
        {
            // The entry under check and the available entry are left out, so the employee is never
            // matched against those two.
            if (rosterModel != availableModel && rosterModel != currentModel)
            {
                List<StaffRoster> otherAssignments = rosterModel.Children();
                // Find returns the first assignment whose employee equals the current one, or null
                // when that employee is not on the entry.
                StaffRoster otherModelAssignment = otherAssignments.Find(a => a.GetEmployee() == currentModelAssignment.GetEmployee());
                if (otherModelAssignment != null && IsWithinTransferTime(dutyWithAvailabilityViolation, otherModelAssignment.GetConflicts().ActualFor(rosterModel), currentModel, rosterModel, availabilityViolation))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static bool IsWithinTransferTime(TimeRange currentTimes, TimeRange otherTimes, TrackedItem currentModel, TrackedItem otherModel, ConstraintSet constraints)
    {
        // The start times decide which gap is measured: from the current end to the other start,
        // or from the other end to the current start.
        if (otherTimes.GetStart() > currentTimes.GetStart())
        {
            TimeSpan timeApart = otherTimes.GetStart() - currentTimes.GetEnd();
            // For example, current 08:00–12:00, other 12:20–16:00 and a minimum break of 30 give a
            // gap of 20, so the result is true unless the other entry is overnight.
            return timeApart.TotalMinutes < constraints.GetMinimumBreakMinutes() && !otherModel.Theme().IsOvernight();
        }

        // Equal start times land here, which gives a negative gap that is below any positive
        // minimum break.
        return (currentTimes.GetStart() - otherTimes.GetEnd()).TotalMinutes < constraints.GetMinimumBreakMinutes() && !currentModel.Theme().IsOvernight();
    }
}
