/// <summary>
/// Decides whether a booking's period would sit too close to another booking held by the same
/// session owner. The search covers the booking's own day and the days before and after it.
/// HasOverlappingBooking gathers the candidates, and OverlapsWithin measures the gap between two
/// windows against the settings' scale in minutes.
/// </summary>
internal static class TimeOverlapChecker
{
    public static bool HasOverlappingBooking(WorkspaceSession session, Booking2 booking, Booking2 excluded, PageSettings2 settings, TimeWindow period)
    {
        // With duplex off, no check runs and nothing counts as overlapping.
        if (settings.GetDuplex() == false)
        {
            return false;
        }

        DayRecord previousDay = booking.GetSchedule().GetPreviousDay();
        DayRecord nextDay = booking.GetSchedule().GetNextDay();
        System.Collections.Generic.List<Booking2> candidates = new System.Collections.Generic.List<Booking2>();
        if (previousDay != null)
        {
            candidates.AddRange(previousDay.GetActiveEntries());
        }
        if (nextDay != null)
        {
            candidates.AddRange(nextDay.GetActiveEntries());
        }
        candidates.AddRange(booking.GetSchedule().GetActiveEntries());

        foreach (Booking2 other in candidates)
        {
            if (other != excluded && other != booking)
            {
                System.Collections.Generic.List<WorkspaceSession> entries = other.GetEntries();
                WorkspaceSession match = entries.Find((entry) => entry.GetOwner() == session.GetOwner());

                // The other booking's window comes from the matching entry's owner root slot, not
                // from that booking's own period.
                if (match != null && TimeOverlapChecker.OverlapsWithin(period, match.GetOwnerRoot().GetSlot(other), booking, other, settings) == true)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static bool OverlapsWithin(TimeWindow first, TimeWindow second, Booking2 firstBooking, Booking2 secondBooking, PageSettings2 settings)
    {
        // The gap runs from the end of the earlier-starting window to the start of the later one,
        // and a lock on the later one's style exempts it. Example: the first runs 9:00 to 10:00
        // and the second starts at 10:10, with a scale of 15; the 10-minute gap is under 15, so
        // the result is true unless the second style is locked. Overlaps give a negative gap and
        // also count. Equal starts take the else branch.
        if (second.GetStart() > first.GetStart())
        {
            System.TimeSpan gap = second.GetStart() - first.GetEnd();
            return gap.TotalMinutes < settings.GetScale() && secondBooking.GetStyle().IsLocked() == false;
        }
        else
        {
            System.TimeSpan gap = first.GetStart() - second.GetEnd();
            return gap.TotalMinutes < settings.GetScale() && firstBooking.GetStyle().IsLocked() == false;
        }
    }
}
