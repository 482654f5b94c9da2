/*
 * Builds a complete new roster period inside the constructor, before the command runs. Shifts come
 * either from the given dates or from same-weekday days of a source period, with that source's
 * bookings and notes cloned onto them. Each source session can also be copied with its values,
 * time windows and bookings, using the map from new to source shifts. For non-template periods,
 * entries with a start day set are linked across the boundaries with neighbouring periods, and the
 * periods involved are locked. Build failures are rethrown with the inputs attached; OnBegin only
 * adds the finished period, and OnEnd throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Creates a new roster period, optionally copying shifts, bookings and sessions from a source period.
/// </summary>
internal sealed class ScheduleTask : ProcessorBase
{
    #region Fields

    private Document2 document;
    private RosterGroup schedule;
    /// <summary>
    /// Sessions with at least one booking that could not be placed during CopyEntries. Each session
    /// is listed at most once, and the list stays empty unless entries were copied.
    /// </summary>
    private List<WorkspaceSession> entries;

    #endregion Fields

    #region Constructors (1)

    /// <summary>
    /// dates are used for shifts only when copyFromSource is false; otherwise the source supplies
    /// the days. skipEntryExport and skipSessionExport turn off SheetExporter writes for copied
    /// bookings and for copied sessions.
    /// </summary>
    public ScheduleTask(
        string title,
        DateTime startDate,
        int dayCount,
        bool isTemplate,
        bool linkToSource,
        RosterGroup source,
        DateTime[] dates,
        bool copyFromSource,
        bool skipEntryExport,
        bool copyEntries,
        bool copyBookings,
        bool skipSessionExport,
        Document2 document)
    {
        this.SetSchedule(new RosterGroup(title, startDate, dayCount, isTemplate));
        this.document = document;
        this.name = this.FormatText(
            isTemplate ? ResourceStrings.GetString(2000336243) : ResourceStrings.GetString(2000336193),
            new string[] { title });
        this.SetEntries(new List<WorkspaceSession>());
        // Templates never get a parent, even when linkToSource is set.
        if (linkToSource && !isTemplate)
        {
            this.GetSchedule().SetParent(source);
        }

        this.GetSchedule().SetHasShifts(true);
        try
        {
            // Shifts must exist before sessions are copied. dayMap pairs each new shift with the
            // source shift it was cloned from, and CopyEntries reads values through it.
            Dictionary<DayRecord, DayRecord> dayMap = CreateShifts(this.GetSchedule(), source, dates, copyFromSource, skipEntryExport, document);
            // Without a source there is nothing to copy, so copyEntries alone has no effect.
            if (copyEntries && source != null)
            {
                this.CopyEntries(this.GetSchedule(), source, copyFromSource, copyBookings, skipSessionExport, document, dayMap);
            }
        }
        catch (Exception ex)
        {
            // The message records every input flag, all source shift dates and the requested
            // dates, and the original exception is kept as an inner exception.
            StringBuilder message = new StringBuilder(ResourceStrings.GetString(2000336253));
            message.AppendLine();
            message.AppendFormat(
                ResourceStrings.GetString(2000336009),
                startDate,
                dayCount,
                copyFromSource,
                copyEntries,
                skipEntryExport,
                skipSessionExport,
                copyBookings);
            if (source != null)
            {
                message.AppendLine(ResourceStrings.GetString(2000335875));
                foreach (DayRecord day in source.GetShifts())
                {
                    message.AppendLine(day.GetDate().ToString());
                }
            }

            message.AppendLine(ResourceStrings.GetString(2000335927));
            foreach (DateTime date in dates)
            {
                message.AppendLine(date.ToString());
            }

            AggregateFailureException failure = new AggregateFailureException(message.ToString());
            failure.GetInnerExceptions().Add(ex);
            throw failure;
        }

        // When the next period's first shift holds any entries after the build, that period is
        // queued in the command context's pending schedules.
        RosterGroup nextSchedule = document.GetNextSchedule(this.GetSchedule());
        if (nextSchedule != null && nextSchedule.GetFirstShift().GetAllEntries().Count > 0)
        {
            this.context.GetPendingSchedules().Add(nextSchedule);
        }
    }

    #endregion Constructors

    #region Methods

    public RosterGroup GetSchedule()
    {
        return this.schedule;
    }

    public List<WorkspaceSession> GetEntries()
    {
        return this.entries;
    }

    /// <summary>
    /// Only inserts the prebuilt period and flags the document as modified, because all shift and
    /// session work already ran in the constructor. isActive is left false.
    /// </summary>
    protected override int OnBegin()
    {
        this.document.AddSchedule(this.GetSchedule());
        this.document.SetModified(true);
        this.isActive = false;
        return 0;
    }

    /// <summary>
    /// Ending this command always throws, so a created period cannot be reversed through it.
    /// </summary>
    protected override int OnEnd()
    {
        throw new InvalidOperationException(ResourceStrings.GetString(2000335915));
    }

    /// <summary>
    /// Returns a map from each new shift to its source shift. The map stays empty when
    /// copyFromSource is false or source is null, and with a null source and copyFromSource set no
    /// shifts are created here.
    /// </summary>
    private static Dictionary<DayRecord, DayRecord> CreateShifts(
        RosterGroup schedule,
        RosterGroup source,
        DateTime[] dates,
        bool copyFromSource,
        bool skipExport,
        Document2 document)
    {
        Dictionary<DayRecord, DayRecord> dayMap = new Dictionary<DayRecord, DayRecord>();
        // Plain mode adds one empty shift per requested date and uses no source data.
        if (!copyFromSource)
        {
            foreach (DateTime date in dates)
            {
                schedule.AddShift(new DayRecord(date));
            }
        }
        else if (source != null)
        {
            // Groups the source's calendar days by weekday in date order. A date with no source
            // shift adds a null, which keeps the positions aligned; for example, a 14-day source
            // starting on a Monday gives two entries per weekday.
            Dictionary<DayOfWeek, List<DayRecord>> sourceDaysByWeekday = new Dictionary<DayOfWeek, List<DayRecord>>();
            for (int i = 0; i < source.GetDayCount(); i++)
            {
                DateTime date = source.GetFirstShift().GetDate().AddDays(i);
                List<DayRecord> days;
                if (!sourceDaysByWeekday.TryGetValue(date.DayOfWeek, out days))
                {
                    days = new List<DayRecord>();
                    sourceDaysByWeekday[date.DayOfWeek] = days;
                }

                days.Add(source.GetShifts().FirstOrDefault(day => day.GetDate() == date));
            }

            DayRecord previousDay = null;
            Dictionary<DayOfWeek, int> weekdayCounts = new Dictionary<DayOfWeek, int>();
            // Each calendar day of the new period takes the n-th source day with the same weekday,
            // wrapping around when the source has fewer.
            for (int i = 0; i < schedule.GetDayCount(); i++)
            {
                DateTime date = schedule.GetCreatedDate().AddDays(i);
                int occurrence;
                // occurrence becomes the 1-based count of this weekday so far, and the stored
                // counter is then advanced for the next match.
                if (!weekdayCounts.TryGetValue(date.DayOfWeek, out occurrence))
                {
                    occurrence = 1;
                    weekdayCounts[date.DayOfWeek] = occurrence;
                }

                weekdayCounts[date.DayOfWeek]++;

                List<DayRecord> sourceDays;
                if (sourceDaysByWeekday.TryGetValue(date.DayOfWeek, out sourceDays))
                {
                    // For example, a source with two Mondays and a new period with three gives
                    // occurrences 1, 2 and 3, and indexes 0, 1 and 0, so the third Monday reuses
                    // the first source Monday.
                    int index = (occurrence - 1) % sourceDays.Count;
                    DayRecord sourceDay = index < sourceDays.Count ? sourceDays[index] : null;
                    // A null source day yields no new shift and breaks the chain of carried
                    // entries from the day before.
                    if (sourceDay != null)
                    {
                        DayRecord newDay = new DayRecord(date.Date);
                        schedule.AddShift(newDay);
                        // The weekday pairing is checked after the shift is added. A mismatch
                        // aborts the whole build, and the constructor wraps the error.
                        if (sourceDay.GetDate().DayOfWeek != newDay.GetDate().DayOfWeek)
                        {
                            string message = string.Format(ResourceStrings.GetString(2000335987), newDay.GetDate(), sourceDay.GetDate());
                            throw new InvalidOperationException(message);
                        }

                        dayMap[newDay] = sourceDay;
                        // Each active booking is cloned onto the new day with its period moved to
                        // the new date, together with its locked flag, color and cloned
                        // attributes. Unless skipped, each clone is also exported.
                        foreach (Booking2 entry in sourceDay.GetActiveEntries())
                        {
                            Booking2 copy = new Booking2(
                                entry.GetTitle(),
                                newDay,
                                entry.GetPeriod().ForDate(newDay.GetDate()),
                                entry.GetStyle(),
                                entry.GetOwner());
                            copy.SetLocked(entry.IsLocked());
                            copy.SetColor(entry.GetColor());
                            copy.SetAttributes(entry.GetAttributes().Clone());
                            newDay.AddEntry(copy);
                            if (!skipExport)
                            {
                                SheetExporter.WriteSheetRows(copy, document);
                            }
                        }

                        // Start-day bookings of the previous new day are listed in this day's full
                        // entry list by reference, not cloned. previousDay is set only when the
                        // calendar day before produced a shift.
                        if (previousDay != null)
                        {
                            foreach (Booking2 entry in previousDay.GetActiveEntries())
                            {
                                if (entry.GetPeriod().IsStartDaySet())
                                {
                                    newDay.GetAllEntries().Add(entry);
                                }
                            }
                        }

                        // Active notes are cloned, so the new shift does not share note objects
                        // with the source.
                        foreach (ViewState note in sourceDay.GetActiveNotes())
                        {
                            newDay.AddNote(note.Clone());
                        }

                        previousDay = newDay;
                    }
                    else
                    {
                        previousDay = null;
                    }
                }
                else
                {
                    previousDay = null;
                }
            }
        }

        // Templates skip all linking with neighbouring periods and are not locked here.
        if (!schedule.IsTemplate())
        {
            // When the first shift is not on the created date, the non-template period ending the
            // day before is checked. If its last shift has any start-day booking, a shift on the
            // created date is added to receive it.
            if (schedule.GetCreatedDate() != schedule.GetFirstShift().GetDate())
            {
                RosterGroup previousGroup = document.GetSchedules().FirstOrDefault(
                    group => (schedule.GetCreatedDate() - group.GetLastDate()).Days == 1 && !group.IsTemplate());
                if (previousGroup != null)
                {
                    PayCalculator.PrepareRosterRules(previousGroup);
                    if (previousGroup.GetLastShift().GetActiveEntries().Any(entry => entry.GetPeriod().IsStartDaySet()))
                    {
                        schedule.AddShift(new DayRecord(schedule.GetCreatedDate()));
                    }
                }
            }

            // A non-template period that starts the day after this period's last shift gets a
            // shift on its created date through BookDayCommand when it lacks one.
            RosterGroup followingGroup = document.GetSchedules().FirstOrDefault(
                group => !group.IsTemplate() && (group.GetCreatedDate() - schedule.GetLastShift().GetDate()).Days == 1);
            if (followingGroup != null)
            {
                PayCalculator.PrepareRosterRules(followingGroup);
                if (followingGroup.GetFirstShift().GetDate() != followingGroup.GetCreatedDate())
                {
                    new BookDayCommand(followingGroup.GetCreatedDate(), followingGroup).Begin();
                }
            }

            // Start-day entries from the previous period's last shift are listed on this period's
            // first shift, and this period's own start-day entries on the next period's first
            // shift. Both this period and the next are then locked.
            RosterGroup previousSchedule = document.GetPreviousSchedule(schedule);
            if (previousSchedule != null)
            {
                schedule.GetFirstShift().GetAllEntries().AddRange(
                    previousSchedule.GetLastShift().GetActiveEntries().Where(entry => entry.GetPeriod().IsStartDaySet()));
            }

            schedule.SetLocked(true);
            RosterGroup nextSchedule = document.GetNextSchedule(schedule);
            if (nextSchedule != null)
            {
                nextSchedule.GetFirstShift().GetAllEntries().AddRange(
                    schedule.GetLastShift().GetActiveEntries().Where(entry => entry.GetPeriod().IsStartDaySet()));
                nextSchedule.SetLocked(true);
            }
        }

        return dayMap;
    }

    /// <summary>
    /// Copies each source session into a new session for the same owner, shift by shift, using
    /// dayMap to find the matching source shift. Each new session is added to the schedule at the
    /// end, even when some bookings could not be placed.
    /// </summary>
    private void CopyEntries(
        RosterGroup schedule,
        RosterGroup source,
        bool copyValues,
        bool copyBookings,
        bool skipExport,
        Document2 document,
        Dictionary<DayRecord, DayRecord> dayMap)
    {
        // The roster rules of both neighbouring periods are prepared before the boundary checks
        // below read their shifts.
        RosterGroup nextSchedule = document.GetNextSchedule(schedule);
        RosterGroup previousSchedule = document.GetPreviousSchedule(schedule);
        if (nextSchedule != null)
        {
            PayCalculator.PrepareRosterRules(nextSchedule);
        }

        if (previousSchedule != null)
        {
            PayCalculator.PrepareRosterRules(previousSchedule);
        }

        foreach (WorkspaceSession sourceSession in source.GetEntries())
        {
            WorkspaceSession session = new WorkspaceSession(sourceSession.GetOwner());
            session.SetLocked(sourceSession.IsLocked());
            session.SetOptions(sourceSession.Options().Clone());
            if (!skipExport)
            {
                SheetExporter.WriteSheetRows(session, document);
            }

            foreach (DayRecord day in schedule.GetShifts())
            {
                DayRecord sourceDay;
                if (!dayMap.TryGetValue(day, out sourceDay))
                {
                    sourceDay = null;
                }

                // Entry values are copied by position, from the i-th active entry of the source
                // shift to the i-th of the new shift. This relies on the clones keeping the
                // source's order.
                if (copyValues && sourceDay != null)
                {
                    for (int i = 0; i < sourceDay.GetActiveEntries().Length; i++)
                    {
                        session.GetOwnerSchema().SetEntryValue(
                            day.GetActiveEntries()[i],
                            sourceSession.GetOwnerSchema().GetEntryValue(sourceDay.GetActiveEntries()[i]));
                    }

                    TimeWindow sourceWindow = sourceSession.GetOwnerSchema().GetTimeWindow(sourceDay);
                    session.GetOwnerSchema().SetTimeWindow(day, sourceWindow.ForDate(day.GetDate()));
                }
                else
                {
                    // Without a matched source shift, or with copyValues off, the day gets the
                    // document's default window moved to its date.
                    session.GetOwnerSchema().SetTimeWindow(day, document.GetSettings().GetDefaultWindow().ForDate(day.GetDate()));
                }

                // On a first shift that directly follows the previous period, the session's day
                // window start is moved earlier to cover carried start-day bookings of this owner
                // whose window is not on their own day. For example, a 22:00 start on the prior
                // day replaces a later day start.
                if (!schedule.IsTemplate() && day == schedule.GetFirstShift() && previousSchedule != null && day.IsOneDayAfter(previousSchedule.GetLastShift()))
                {
                    foreach (Booking2 entry in previousSchedule.GetLastShift().GetActiveEntries())
                    {
                        if (entry.GetPeriod().IsStartDaySet() && entry.ContainsEntry(sourceSession))
                        {
                            TimeWindow entryWindow = sourceSession.GetOwnerRoot().GetEntryWindow(entry);
                            if (!entryWindow.IsOnDayOf(entry.GetSchedule()))
                            {
                                TimeWindow dayWindow = session.GetOwnerSchema().GetTimeWindow(day);
                                if (dayWindow.GetStart() > entryWindow.GetStart())
                                {
                                    dayWindow.SetStart(entryWindow.GetStart());
                                }
                            }
                        }
                    }
                }

                if (sourceDay != null)
                {
                    if (copyBookings)
                    {
                        foreach (Booking2 sourceEntry in sourceDay.GetActiveEntries())
                        {
                            if (sourceEntry.ContainsEntry(sourceSession))
                            {
                                // The matching booking on the new day is found by title. First
                                // throws when no booking has that title, and the constructor then
                                // wraps the failure.
                                Booking2 entry = day.GetActiveEntries().First(candidate => candidate.GetTitle() == sourceEntry.GetTitle());
                                TimeWindow sourceWindow = sourceSession.GetOwnerRoot().GetEntryWindow(sourceEntry);
                                // A window on the source booking's own day moves to the new
                                // booking's date; any other window moves to the following date, so
                                // an overnight window stays overnight.
                                TimeWindow window = sourceWindow.ForDate(
                                    sourceWindow.IsOnDayOf(sourceEntry.GetSchedule())
                                        ? entry.GetSchedule().GetDate()
                                        : entry.GetSchedule().GetDate().AddDays(1d));
                                bool canPlace = true;
                                // Placement checks run in order. For non-templates, an owner item
                                // after the window blocks placement. A start-day booking on the
                                // last shift is checked only against the next period's first
                                // shift, and any other booking uses CanPlace.
                                if (!schedule.IsTemplate() && session.GetOwner().HasItemAfter(window))
                                {
                                    canPlace = false;
                                }
                                else if (entry.GetSchedule() == schedule.GetLastShift() && entry.GetPeriod().IsStartDaySet())
                                {
                                    // If the next period does not follow directly or has no entry
                                    // for this owner, the booking is placed without further
                                    // checks.
                                    if (nextSchedule != null
                                        && nextSchedule.GetFirstShift().IsOneDayAfter(day)
                                        && nextSchedule.HasEntryWithKey(sourceSession.GetOwner()))
                                    {
                                        TimeWindow viewWindow = sourceSession.GetOwner().GetViewState().GetWindowFor(nextSchedule.GetFirstShift());
                                        // An overlap with the owner's set view window on the next
                                        // period's first day blocks placement. An overnight window
                                        // must also fit inside the export window.
                                        if (!viewWindow.IsUnset() && viewWindow.Overlaps(window))
                                        {
                                            canPlace = false;
                                        }
                                        else if (!window.IsOnDayOf(entry.GetSchedule()))
                                        {
                                            TimeWindow exportWindow = sourceSession.GetOwner().GetExportSettings().GetTimeWindow(nextSchedule.GetFirstShift());
                                            if (!window.IsWithin(exportWindow))
                                            {
                                                canPlace = false;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    canPlace = session.GetOwnerRoot().CanPlace(entry.GetSchedule(), window, null);
                                }

                                // Placed bookings also receive the source booking's entry data.
                                // Unplaced ones add the session to entries once.
                                if (canPlace)
                                {
                                    entry.AddEntry(session, window);
                                    session.GetOwnerRoot().SetEntryData(entry, sourceSession.GetOwnerRoot().GetEntryData(sourceEntry));
                                }
                                else if (!this.GetEntries().Contains(session))
                                {
                                    this.GetEntries().Add(session);
                                }
                            }
                        }
                    }
                }
            }

            schedule.AddEntry(session);
        }
    }

    private void SetSchedule(RosterGroup value)
    {
        this.schedule = value;
    }

    private void SetEntries(List<WorkspaceSession> value)
    {
        this.entries = value;
    }

    #endregion Methods
}
