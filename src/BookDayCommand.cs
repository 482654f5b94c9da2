/*
 * Adds one day to a roster group as a reversible command, with OnBegin adding the day's shift and
 * OnEnd removing it. The first OnBegin also does one-time work: it prepares the rules of any
 * neighbouring group the new day borders, writes a row for the day into each of the group's
 * sessions, and copies in the previous day's bookings that cross midnight. The prepared flag keeps
 * that work from being repeated, so a later OnBegin after OnEnd only re-adds the shift and resets
 * the group flags.
 */
using System;

sealed class BookDayCommand : ProcessorBase
{
    private DayRecord day;
    private RosterGroup group;
    /// <summary>
    /// Set at the end of the first OnBegin, so a repeated OnBegin skips the one-time steps and does
    /// not write rows or carry bookings over a second time.
    /// </summary>
    private bool prepared;

    public BookDayCommand(DateTime date, RosterGroup group)
    {
        day = new DayRecord(date);
        this.group = group;
        // The command's display name comes from a resource template filled with the day's date
        // text.
        name = FormatText(ResourceStrings.grv(2000336397), new string[] { day.GetDateText() });
        // Both flags are raised at construction, before the command is ever run.
        context.SetRequiresSave(true);
        context.SetRequiresRefresh(true);
    }

    protected override int OnBegin()
    {
        group.AddShift(day);

        if (!prepared)
        {
            // When the new day becomes the group's first shift, the previous group's rules are
            // prepared. When it becomes the last, the next group's are.
            if (object.ReferenceEquals(day, group.GetFirstShift()))
            {
                RosterGroup previous = group.GetPreviousGroup();
                if (previous != null)
                {
                    PayCalculator.PrepareRosterRules(previous);
                }
            }

            if (object.ReferenceEquals(day, group.GetLastShift()))
            {
                RosterGroup nextGroup = group.GetNextGroup();
                if (nextGroup != null)
                {
                    PayCalculator.PrepareRosterRules(nextGroup);
                }
            }

            foreach (WorkspaceSession session in group.GetEntries())
            {
                SheetExporter.WriteRow(session, day);
                session.GetOwnerSchema().SetModified(true);
            }

            DayRecord previousDay = day.GetPreviousDay();
            if (previousDay != null)
            {
                foreach (Booking2 booking in previousDay.GetActiveEntries())
                {
                    // IsStartDaySet is true when the booking's start and end fall on different
                    // days of the month, as with 22:00 to 06:00, so only bookings running past
                    // midnight are added to the new day.
                    if (booking.GetPeriod().IsStartDaySet())
                    {
                        day.GetAllEntries().Add(booking);
                    }
                }
            }

            prepared = true;
        }

        group.SetModified(true);
        group.SetIsExpanded(true);
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        // Undo removes the day from the group the day itself reports, then flags the stored group
        // as modified and expanded.
        day.GetGroup().DeleteShift(day);
        group.SetModified(true);
        group.SetIsExpanded(true);
        isActive = false;
        return 0;
    }
}
