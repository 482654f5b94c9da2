/*
 * Applies one edit to a booking's title, period, lock, colour, owner and notes, and can take it
 * back. The constructor stores the current and requested values in two separate Booking2 objects.
 * When the period changes, it also decides whether a following day must be booked and records in
 * the context what the change touches. OnBegin applies the new values, runs the follow-up and
 * updates the next day and the sessions. OnEnd restores the old values and reverses each of those
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

/// <summary>
/// Undoable change of the title, period, lock, colour, owner and notes of a booking
/// </summary>
sealed class ChangeRequest : ProcessorBase
{
    private Booking2 target;
    private Booking2 originalState;
    private Booking2 newState;
    /// <summary>
    /// Sessions whose permission for the booking OnBegin turned off, so that OnEnd can turn exactly
    /// these back on.
    /// </summary>
    private List<WorkspaceSession> affectedSessions;
    /// <summary>
    /// Booking of a following day, created only when a changed period needs a day that does not
    /// exist yet, and null otherwise.
    /// </summary>
    private BookDayCommand followUp;

    public ChangeRequest(Booking2 booking, string title, TimeWindow period, bool locked, Color color, LabelStyle owner, string notes)
    {
        target = booking;

        originalState = new Booking2(booking.GetTitle(), booking.GetSchedule(), booking.GetPeriod(), booking.GetStyle(), booking.GetOwner());
        originalState.SetLocked(booking.IsLocked());
        originalState.SetColor(booking.GetColor());
        originalState.SetNotes(booking.GetNotes());

        newState = new Booking2(title, booking.GetSchedule(), period, booking.GetStyle(), owner);
        newState.SetLocked(locked);
        newState.SetColor(color);
        newState.SetNotes(notes);

        name = FormatText(ResourceStrings.grv(2000338899), new string[] { booking.GetTitle(), booking.GetSchedule().GetDateLabel() });

        // Created before the early return below, so HasChanges and OnEnd also work when the period
        // stays the same.
        affectedSessions = new List<WorkspaceSession>();

        if (newState.GetPeriod() == originalState.GetPeriod())
        {
            context.SetTitle(target);
            return;
        }

        bool needsNextDay = false;
        bool needsNextGroup = false;
        RosterGroup nextGroup = null;
        DayRecord nextDay = null;

        if (period.IsStartDaySet())
        {
            nextDay = booking.GetSchedule().GetNextDay();
            DayRecord day = booking.GetSchedule();

            if (nextDay == null)
            {
                // The group's last day is its created date plus its day count minus one. A group
                // created on the 1st with 7 days ends on the 7th, so a day on the 3rd with no next
                // day record gets a booking of the 4th as its follow-up.
                if (day.GetDate() != day.GetGroup().GetCreatedDate().AddDays(day.GetGroup().GetDayCount() - 1))
                {
                    //the next day of this group has not been created yet
                    followUp = new BookDayCommand(day.GetDate().AddDays(1), day.GetGroup());
                    needsNextDay = true;
                }
                else if (!day.GetGroup().IsTemplate())
                {
                    //look for the group that starts on the following day
                    RosterGroup[] groups = day.GetGroup().GetHost().GetGroups();
                    // Picks the first group created exactly one whole day after this day, and a
                    // follow-up is needed only if that group's first shift is not on its created
                    // date.
                    nextGroup = groups.FirstOrDefault(group => (group.GetCreatedDate() - day.GetDate()).Days == 1);

                    if (nextGroup != null)
                    {
                        PayCalculator.PrepareRosterRules(nextGroup);
                        if (nextGroup.GetFirstShift().GetDate() != nextGroup.GetCreatedDate())
                        {
                            followUp = new BookDayCommand(nextGroup.GetCreatedDate(), nextGroup);
                            needsNextGroup = true;
                        }
                    }
                }
            }
        }

        // Only one of these branches runs, telling the context about one of four cases: the next
        // group, the unbooked next day, this day alone, or this day with its neighbour. The
        // neighbour is added as a group when it belongs to another group and as a column
        // otherwise.
        if (needsNextGroup)
        {
            context.GetGroups().Add(nextGroup);
        }
        else if (needsNextDay)
        {
            context.SetHasNotes(true);
        }
        else if (nextDay == null)
        {
            context.SetKeyColumn(target.GetSchedule());
        }
        else
        {
            context.GetColumns().Add(booking.GetSchedule());
            if (nextDay.GetGroup() != booking.GetSchedule().GetGroup())
            {
                context.GetGroups().Add(nextDay.GetGroup());
            }
            else
            {
                context.GetColumns().Add(nextDay);
            }
        }
        context.SetHasTitle(true);
    }

    /// <summary>
    /// Gets a value indicating whether other sessions were changed by this request
    /// </summary>
    public bool HasChanges()
    {
        return affectedSessions.Count > 0;
    }

    /// <summary>
    /// Gets a value indicating whether a following day has to be booked as well
    /// </summary>
    public bool HasFollowUp()
    {
        return followUp != null;
    }

    protected override int OnBegin()
    {
        target.SetTitle(newState.GetTitle());
        target.SetPeriod(newState.GetPeriod());
        target.SetLocked(newState.IsLocked());
        target.SetColor(newState.GetColor());
        target.SetOwner(newState.GetOwner());
        target.SetNotes(newState.GetNotes());

        foreach (WorkspaceSession session in target.GetEntries())
        {
            ScheduleRules.EnsureValid(session, target);
        }

        // These steps run only for a changed period, which matches the constructor, since it
        // creates a follow-up only in that case.
        if (target.GetPeriod() != originalState.GetPeriod())
        {
            if (followUp != null)
            {
                followUp.Begin();
            }

            DayRecord nextDay = target.GetSchedule().GetNextDay();
            if (nextDay != null)
            {
                // The booking is listed on the next day exactly when its period has the start day
                // set, and the Contains checks keep it from being added twice.
                if (target.GetPeriod().IsStartDaySet())
                {
                    if (!nextDay.GetAllEntries().Contains(target))
                    {
                        nextDay.GetAllEntries().Add(target);
                    }
                }
                else if (nextDay.GetAllEntries().Contains(target))
                {
                    nextDay.GetAllEntries().Remove(target);
                }
            }

            foreach (WorkspaceSession session in target.GetSchedule().GetGroup().GetEntries())
            {
                TimeWindow window = session.GetOwnerSchema().GetRule(target.GetSchedule());
                // Only sessions that still allow the booking are changed and recorded, so OnEnd
                // re-allows no session that had already disallowed it.
                if (target.GetPeriod().IsDisjoint(window) && session.GetOwnerSchema().IsAllowed(target))
                {
                    session.GetOwnerSchema().SetAllowed(target, false);
                    affectedSessions.Add(session);
                    session.GetOwnerSchema().SetEnabled(true);
                }
            }
        }

        target.SetModified(true);
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        target.SetTitle(originalState.GetTitle());
        target.SetPeriod(originalState.GetPeriod());
        target.SetLocked(originalState.IsLocked());
        target.SetColor(originalState.GetColor());
        target.SetOwner(originalState.GetOwner());
        target.SetNotes(originalState.GetNotes());
        target.SetModified(true);

        foreach (WorkspaceSession session in target.GetEntries())
        {
            ScheduleRules.EnsureValid(session, target);
        }

        // Re-allows only the sessions that OnBegin changed, then clears the list so that a later
        // OnBegin records afresh.
        foreach (WorkspaceSession session in affectedSessions)
        {
            session.GetOwnerSchema().SetAllowed(target, true);
            session.GetOwnerSchema().SetEnabled(true);
        }
        affectedSessions.Clear();

        DayRecord nextDay = target.GetSchedule().GetNextDay();
        if (nextDay != null)
        {
            // Uses the restored period, so the next day's list returns to how it stood before
            // OnBegin.
            if (target.GetPeriod().IsStartDaySet())
            {
                if (!nextDay.GetAllEntries().Contains(target))
                {
                    nextDay.GetAllEntries().Add(target);
                }
            }
            else if (nextDay.GetAllEntries().Contains(target))
            {
                nextDay.GetAllEntries().Remove(target);
            }
        }

        if (followUp != null)
        {
            followUp.End();
        }

        isActive = false;
        return 0;
    }
}
