/*
 * Extension helpers that hand placement and slot checks straight to ScheduleRules and search a
 * roster group's shifts for bookings.
 */
using System;
using System.Linq;

internal static class PlacementExtensions
{
    public static bool CanPlaceItem(this WorkspaceSession session, Booking2 booking, PageSettings2 settings)
    {
        return ScheduleRules.IsApplicable(session, booking, settings);
    }

    public static TimeWindow GetSlotAt(this WorkspaceSession session, Booking2 booking, int index)
    {
        return ScheduleRules.ComputeSlot(session, booking, index);
    }

    /// <summary>
    /// True when any session in the group is owned by the filter, or when some booking in the
    /// group's first shift carries a session owned by the filter whose owner root places that
    /// booking on a slot not on the booking's schedule day. The second test runs only if the first
    /// finds nothing.
    /// </summary>
    public static bool HasOwnedItem(this RosterGroup group, ReportFilter filter)
    {
        return group.GetEntries().Any((WorkspaceSession session) => session.GetOwner() == filter) || group.GetFirstShift().GetAllEntries().Exists((Booking2 booking) => booking.GetEntries().Exists((WorkspaceSession session) =>
        {
            if (session.GetOwner() == filter)
            {
                return !session.GetOwnerRoot().GetSlot(booking).IsOnDayOf(booking.GetSchedule());
            }
            return false;
        }));
    }

    public static bool CanAssignSlot(this WorkspaceSession session, TimeWindow slot, Booking2 booking)
    {
        return ScheduleRules.IsWithinLimit(session, slot, booking);
    }

    /// <summary>
    /// Scans shifts in order and returns the first active booking whose record id matches; a group
    /// with no shifts throws InvalidOperationException, and an unmatched id throws
    /// ArgumentException with the id appended to the message.
    /// </summary>
    public static Booking2 FindItemById(this RosterGroup group, int id)
    {
        if (group.GetShifts().Length == 0)
        {
            throw new InvalidOperationException(ResourceStrings.GetString(2000305430));
        }
        foreach (DayRecord day in group.GetShifts())
        {
            foreach (Booking2 booking in day.GetActiveEntries())
            {
                if (booking.GetRecordId() == id)
                {
                    return booking;
                }
            }
        }
        throw new ArgumentException(ResourceStrings.GetString(2000305476) + id);
    }

    /// <summary>
    /// Throws when the group has no shifts rather than returning an empty list; otherwise
    /// concatenates each shift's active bookings in shift order.
    /// </summary>
    public static System.Collections.Generic.List<Booking2> GetAllItems(this RosterGroup group)
    {
        System.Collections.Generic.List<Booking2> list = new System.Collections.Generic.List<Booking2>();
        if (group.GetShifts().Length == 0)
        {
            throw new InvalidOperationException(ResourceStrings.GetString(2000305299));
        }
        foreach (DayRecord day in group.GetShifts())
        {
            list.AddRange(day.GetActiveEntries());
        }
        return list;
    }
}
