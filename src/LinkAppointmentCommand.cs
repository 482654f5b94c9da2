/*
 * Wraps the removal of a tracked item from its source day as a reversible step. The constructor
 * records which days or groups the change touches, Measure performs the removal and GetSize
 * reverses it, with isExpanded showing which of the two ran last. When the item has a range and
 * its source day has a following day, that day's pending entries are updated together with the
 * source day.
 */
using System.Collections.Generic;

/// <summary>
/// The undoable action of removing an item from its day
/// </summary>
internal sealed class LinkAppointmentCommand : FormComponentBase
{
    private TrackedItem m_roster;
    private BatchRunner m_batch;
    private DayRecord m_nextDay;

    /// <summary>
    /// Create a new LinkAppointmentCommand
    /// </summary>
    /// <param name="roster">The item to remove</param>
    public LinkAppointmentCommand(TrackedItem roster)
    {
        m_roster = roster;
        m_batch = new BatchRunner(roster);
        displayName = string.Format(Strings.Get(607518688), roster.Label(), roster.Source().FormatDateText());
        // The next day is looked up only for items whose range has a value; otherwise it stays
        // null and only the source day is marked affected.
        m_nextDay = m_roster.Style().HasValue() ? m_roster.Source().GetNextDay() : null;
        if (m_nextDay == null)
        {
            context.SetAffectedDay(m_roster.Source());
        }
        else
        {
            context.AffectedDays().Add(m_roster.Source());
            // When the next day belongs to another group, that whole group is marked affected
            // instead of the single day.
            if (m_nextDay.GetGroup() != m_roster.Source().GetGroup())
            {
                context.AffectedGroups().Add(m_nextDay.GetGroup());
            }
            else
            {
                context.AffectedDays().Add(m_nextDay);
            }
        }
        context.SetChanged(true);
    }

    protected override int Measure()
    {
        // The batch runs before the entry is marked removed; GetSize mirrors this by calling
        // Calculate before adding the entry back.
        m_batch.Run();
        m_roster.Source().MarkEntryRemoved(m_roster);
        if (m_nextDay != null)
        {
            m_nextDay.GetPendingEntries().Remove(m_roster);
        }
        isExpanded = true;

        return 0;
    }

    protected override int GetSize()
    {
        m_batch.Calculate();
        m_roster.Source().AddEntry(m_roster);
        if (m_nextDay != null)
        {
            m_nextDay.GetPendingEntries().Add(m_roster);
        }
        isExpanded = false;

        return 0;
    }
}
