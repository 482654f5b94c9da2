/*
 * Packs a day's bookings into lanes, first-fit: the bookings are sorted, then each joins the first
 * lane whose last booking ends before it starts, or else opens a new lane.
 */
using System.Collections.Generic;

static class AssignmentPartitioner {
    /// <summary>Groups the bookings of a day into lanes in which no two bookings overlap.</summary>
    public static List<List<Booking2>> GroupNonOverlapping(DayRecord day) {
        List<List<Booking2>> lanes = new List<List<Booking2>>();
        List<Booking2> bookings = new List<Booking2>(day.GetActiveEntries());
        bookings.AddRange(day.GetAllEntries());
        // Each lane keeps its bookings in the order CompareBookings produces, so only a lane's
        // last booking is checked.
        bookings.Sort(Booking2.CompareBookings);
        foreach (Booking2 booking in bookings) {
            bool placed = false;
            foreach (List<Booking2> lane in lanes) {
                if (lane.Count == 0 || lane[lane.Count - 1].GetPeriod().EndsBeforeStart(booking.GetPeriod())) {
                    lane.Add(booking);
                    placed = true;
                    break;
                }
            }
            if (!placed) {
                lanes.Add(new List<Booking2> { booking });
            }
        }
        return lanes;
    }
}
