/*
 * Builds schedule data from a document's roster groups: a DataTable of bookings for one time
 * block, the time windows one filter occupies, per-booking quarter-hour utilization, and dated
 * occurrences of recurring appointments. When every group has shifts in memory, results are built
 * from those shifts alone. Otherwise stored data is loaded from the lazily resolved RelationWriter
 * or DataService and merged with the in-memory groups. ComputeUtilization feeds
 * GetIntervalReports, ResolveConflicts and the explicit BuildOptions, and ExpandOccurrences uses
 * GetDayFlag to read weekly day masks.
 */
using System.Linq;
using System.Data;
using System.Collections.Generic;
using System;

internal sealed class ScheduleReport : ReportBase
{
    /// <summary>
    /// Both services are resolved from ServiceLocator on first use and cached for all instances;
    /// the setters replace the cached instance.
    /// </summary>
    private static DataService _dataService;
    private static RelationWriter _relationWriter;

    private static DataService GetDataService()
    {
        return _dataService ?? (_dataService = ServiceLocator.GetService().Resolve<DataService>());
    }

    private static void SetDataService(DataService dataService)
    {
        _dataService = dataService;
    }

    private static RelationWriter GetRelationWriter()
    {
        return _relationWriter ?? (_relationWriter = ServiceLocator.GetService().Resolve<RelationWriter>());
    }

    private static void SetRelationWriter(RelationWriter relationWriter)
    {
        _relationWriter = relationWriter;
    }

    /// <summary>
    /// Explicit ReportBase members forward to the public methods; BuildOptions maps to
    /// ComputeUtilization and GetReferences to BuildResultTable.
    /// </summary>
    ValidationReport ReportBase.BuildAvailabilitySlots(ReportFilter filter, Document2 document) => BuildAvailabilitySlots(filter, document);

    ScheduleOptions ReportBase.BuildOptions(Booking2 booking) => ComputeUtilization(booking);

    DataTable ReportBase.GetReferences(TimeBlock block, Document2 document) => BuildResultTable(block, document);

    List<ScheduleOptions> ReportBase.GetIntervalReports(RosterGroup group) => GetIntervalReports(group);

    /// <summary>
    /// Returns one row per active booking of the given block, taken from the in-memory shifts; when
    /// some group lacks shifts, the stored table is loaded first and merged with them.
    /// </summary>
    public DataTable BuildResultTable(TimeBlock block, Document2 document)
    {
        DataTable table;

        bool schedulesAvailable = false;

        // every group has shifts: start from an empty table
        if (EnumerableExtensions.AllMatch<RosterGroup>(document.GetGroups(), group => group.HasShifts()))
        {
            table = new DataTable();
            table.Columns.Add(ResourceStrings.GetString(2000338465), typeof(int));
            table.Columns.Add(ResourceStrings.GetString(2000338514), typeof(string));
            table.Columns.Add(ResourceStrings.GetString(2000338525), typeof(string));
            table.Columns.Add(ResourceStrings.GetString(2000338509), typeof(DateTime));
            table.Columns.Add(ResourceStrings.GetString(2000338552), typeof(bool));
            schedulesAvailable = true;

        }
        else
        {
            // Otherwise the stored rows are the starting point, and the loop decides which of them
            // survive.
            table = GetRelationWriter().LoadScheduleTable(block, document);
        }

        // need to remove these schedule id's
        var schedulesToDelete = new List<DataRow>();

        foreach (RosterGroup group in document.GetAllGroups())
        {

            // In loaded mode a hidden group's stored rows are dropped and nothing is added for it.
            if (group.IsHidden() && !schedulesAvailable)
            {
                // Remove their schedules that we no longer need
                schedulesToDelete.AddRange(table.Select(ResourceStrings.GetString(2000338537) + group.GetId().ToString()));
            }
            else if (group.IsExpanded() || schedulesAvailable)
            {
                if (group.IsHidden() == false)
                {
                    if (!schedulesAvailable)
                    {
                        // add them for deletion below
                        schedulesToDelete.AddRange(table.Select(ResourceStrings.GetString(2000338537) + group.GetId().ToString()));
                    }
                    foreach (DayRecord day in group.GetShifts())
                    {
                        foreach (Booking2 booking in day.GetActiveEntries())
                        {
                            // Only bookings whose style is the requested block produce rows.
                            if (booking.GetStyle() == block)
                            {
                                DataRow row = table.NewRow();
                                row[ResourceStrings.GetString(2000338465)] = group.GetId();
                                row[ResourceStrings.GetString(2000338514)] = group.GetName();
                                row[ResourceStrings.GetString(2000338525)] = booking.GetTitle();
                                row[ResourceStrings.GetString(2000338509)] = booking.GetSchedule().GetDate();
                                row[ResourceStrings.GetString(2000338552)] = group.IsTemplate();

                                table.Rows.Add(row);
                            }
                        }
                    }
                }
            }
        }

        // Marked rows are removed after the loop; the freshly added rows were never selected, so
        // they all stay.
        foreach (DataRow row in schedulesToDelete)
        {
            // remove the row from table
            table.Rows.Remove(row);
        }

        return table;
    }

    /// <summary>
    /// Collects every time window the given filter occupies across the document's non-template
    /// groups and returns them as a TimeWindow array in the result's context.
    /// </summary>
    public ValidationReport BuildAvailabilitySlots(ReportFilter sourceTarget, Document2 document)
    {
        RecordState[] states = null;
        ValidationReport result;

        if (!EnumerableExtensions.AllMatch<RosterGroup>(document.GetGroups(), group => group.HasShifts()))
        {
            result = GetDataService().QueryStates(sourceTarget, null, null, document);
            // A stored query result that is not dirty is returned unchanged, without adding
            // windows from groups that do have shifts.
            if (!result.IsDirty())
            {
                return result;
            }
            // States are loaded only here; when every group has shifts they stay null, and the
            // no-shifts branch below never runs.
            states = (RecordState[])result.GetContext();
        }

        var slots = new List<TimeWindow>();
        foreach (RosterGroup current in document.GetGroups())
        {
            // Template groups contribute no windows.
            if (current.IsTemplate())
            {
                continue;
            }

            if (!current.HasShifts())
            {
                RosterGroup group = current;
                // Stored states belong to a group when GetAttemptCount equals the group's id.
                var matching = Enumerable.Where(states, state => state.GetAttemptCount() == group.GetId());
                slots.AddRange(Enumerable.Select(matching, state => state.GetCurrentState()));
            }
            else
            {
                EnumerableExtensions.ForEachItem<DayRecord>(current.GetShifts(), day =>
                {
                    foreach (Booking2 booking in day.GetActiveEntries())
                    {
                        // Only the first entry owned by the filter counts per booking; bookings
                        // without such an entry add nothing.
                        WorkspaceSession session = Enumerable.FirstOrDefault(booking.GetEntries(), entry => entry.GetOwner() == sourceTarget);
                        if (session != null)
                        {
                            slots.Add(session.GetOwnerRoot().GetTimeWindow(booking));
                        }
                    }
                });
            }
        }

        result = new ValidationReport();
        result.SetContext(slots.ToArray());
        return result;
    }

    /// <summary>
    /// One utilization result per active booking, in shift order and then booking order.
    /// </summary>
    public List<ScheduleOptions> GetIntervalReports(RosterGroup group)
    {
        var result = new List<ScheduleOptions>();
        foreach (DayRecord day in group.GetShifts())
        {
            foreach (Booking2 booking in day.GetActiveEntries())
            {
                result.Add(ComputeUtilization(booking));
            }
        }
        return result;
    }

    /// <summary>Counts, for every quarter hour of the booking, how many entries overlap it</summary>
    public ScheduleOptions ComputeUtilization(Booking2 booking)
    {
        var windows = new List<TimeWindow>();
        foreach (WorkspaceSession session in booking.GetEntries())
        {
            windows.Add(session.GetOwnerRoot().GetTimeWindow(booking));
        }

        int slotCount = 0;
        int peak = 0;
        var counts = new List<int>();
        // The period is cut into 15-minute slots from its start; a 9:00 to 9:40 period gives 3
        // slots, the last one running to 9:45.
        for (DateTime time = booking.GetPeriod().GetStart(); time < booking.GetPeriod().GetEnd(); time = time.AddMinutes(15d))
        {
            slotCount++;
            var slot = new TimeWindow(time, time.AddMinutes(15d));
            int overlapping = 0;
            foreach (TimeWindow window in windows)
            {
                if (window.Overlaps(slot))
                {
                    overlapping++;
                }
            }
            if (overlapping > peak)
            {
                peak = overlapping;
            }
            counts.Add(overlapping);
        }

        // Occupied slots are those with at least one overlapping entry.
        int occupied = counts.FindAll(count => count > 0).Count;

        var result = new ScheduleOptions();
        result.SetTags(counts);
        result.SetPriority(occupied);
        result.SetCapacity(slotCount);
        result.SetLevel(peak);
        // Counts of 2, 1, 0, 0 give occupied 2, capacity 4, peak 2 and ratio 50; with zero slots
        // the float division yields NaN instead of throwing.
        result.SetRatio((float)occupied / (float)slotCount * 100f);
        result.SetAnchor(booking);
        return result;
    }

    /// <summary>
    /// Always returns null; when the utilization ratio is exactly 100 or the booking has a single
    /// entry, it returns without rearranging anything.
    /// </summary>
    public List<PendingChange> ResolveConflicts(Booking2 booking)
    {
        ScheduleOptions options = ComputeUtilization(booking);
        if (options.GetRatio() == 100f || booking.GetEntries().Count == 1)
        {
            return null;
        }

        foreach (WorkspaceSession session in booking.GetEntries())
        {
            // Every entry's owner root is asked to rearrange, passing the booking as both
            // arguments.
            session.GetOwnerRoot().Rearrange(booking, booking);
        }
        return null;
    }

    /// <summary>Expands the appointments into their occurrences between the two dates</summary>
    public List<StateHolder> ExpandOccurrences(Appointment[] appointments, DateTime from, DateTime to)
    {
        var result = new List<StateHolder>();
        foreach (Appointment appointment in appointments)
        {
            // The window ends at the appointment's end date when that comes before to, otherwise
            // at to.
            DateTime? until;
            if (appointment.GetEndDate().HasValue && appointment.GetEndDate() < to)
            {
                until = appointment.GetEndDate();
            }
            else
            {
                until = to;
            }

            switch (appointment.GetFrequency())
            {
                case FrequencyType.OneOffFrequency:
                    // A one-off appointment is kept when its start lies within from and to, both
                    // inclusive.
                    if (appointment.GetStartDate() >= from && appointment.GetStartDate() <= to)
                    {
                        result.Add(new StateHolder(appointment, appointment.GetStartDate()));
                    }
                    break;

                case FrequencyType.DailyFrequency:
                    // Steps forward by GetInterval days from the start and keeps each date from
                    // from onward.
                    for (DateTime day = appointment.GetStartDate(); day <= until; day = day.AddDays((double)appointment.GetInterval()))
                    {
                        if (day >= from)
                        {
                            result.Add(new StateHolder(appointment, day));
                        }
                    }
                    break;

                case FrequencyType.WeeklyFrequency:
                    // Weeks advance by 7 times the recurrence factor; within each week up to 7
                    // days are checked and the walk stops at the end date.
                    for (DateTime week = appointment.GetStartDate(); week <= until; week = week.AddDays((double)(7 * appointment.GetRecurrenceFactor())))
                    {
                        DateTime day = week;
                        for (int @int = 0; @int < 7 && day <= until; @int++)
                        {
                            if (day >= from)
                            {
                                int flag = GetDayFlag(day.DayOfWeek);
                                // GetInterval is used as a day bitmask here; 21 (1 + 4 + 16)
                                // selects Monday, Wednesday and Friday.
                                if ((appointment.GetInterval() & flag) > 0)
                                {
                                    result.Add(new StateHolder(appointment, day));
                                }
                            }
                            day = day.AddDays(1d);
                        }
                    }
                    break;

                case FrequencyType.MonthlyFrequency:
                    {
                        int months = 0;
                        // Each date is recomputed from the start date rather than from the
                        // previous one, so a 31st start with factor 1 gives the 28th or 29th, then
                        // the 31st again.
                        for (DateTime day = appointment.GetStartDate(); day <= until; day = appointment.GetStartDate().AddMonths(++months * appointment.GetRecurrenceFactor()))
                        {
                            if (day >= from)
                            {
                                result.Add(new StateHolder(appointment, day));
                            }
                        }
                    }
                    break;

                case FrequencyType.MonthlyRelativeFrequency:
                    // Each period starts one recurrence factor after the last, and days are
                    // scanned from the first of its month up to the next period.
                    for (DateTime month = appointment.GetStartDate(); month <= until; month = month.AddMonths(appointment.GetRecurrenceFactor()))
                    {
                        DateTime limit = month.AddMonths(appointment.GetRecurrenceFactor());
                        int weekdayCount = 0;
                        for (DateTime day = new DateTime(month.Year, month.Month, 1); day < limit; day = day.AddDays(1d))
                        {
                            if (day.DayOfWeek == appointment.GetStartDate().DayOfWeek)
                            {
                                weekdayCount++;
                                // Counts days with the start date's weekday and keeps the one
                                // whose count equals GetRelativeWeek; a start on a Tuesday with
                                // relative week 2 picks the second Tuesday, and if that day falls
                                // before from or the start, the period yields nothing.
                                if (day >= from && day >= appointment.GetStartDate() && day <= until && weekdayCount == appointment.GetRelativeWeek())
                                {
                                    result.Add(new StateHolder(appointment, day));
                                    break;
                                }
                            }
                        }
                    }
                    break;

                case FrequencyType.YearlyFrequency:
                    {
                        int years = 0;
                        // Dates are recomputed from the start date, so a Feb 29 start lands on Feb
                        // 29 again in leap years a multiple of four years later.
                        for (DateTime day = appointment.GetStartDate(); day <= until; day = appointment.GetStartDate().AddYears(++years * appointment.GetRecurrenceFactor()))
                        {
                            // A date is kept only when its month and day equal the start date's; a
                            // Feb 29 start becomes Feb 28 in other years and is skipped there.
                            if (day >= from && day.Month == appointment.GetStartDate().Month && day.Day == appointment.GetStartDate().Day)
                            {
                                result.Add(new StateHolder(appointment, day));
                            }
                        }
                    }
                    break;

                default:
                    // Frequencies without a case throw ArgumentException.
                    throw new ArgumentException(ResourceStrings.GetString(2000338331) + appointment.GetFrequency());
            }
        }
        return result;
    }

    /// <summary>
    /// Maps a weekday to its bit in the weekly mask, Monday 1 doubling up to Sunday 64; this order
    /// differs from the DayOfWeek numbering, where Sunday is 0, and any other value throws.
    /// </summary>
    private static int GetDayFlag(DayOfWeek day)
    {
        switch (day)
        {
            case DayOfWeek.Monday:
                return 1;
            case DayOfWeek.Tuesday:
                return 2;
            case DayOfWeek.Wednesday:
                return 4;
            case DayOfWeek.Thursday:
                return 8;
            case DayOfWeek.Friday:
                return 16;
            case DayOfWeek.Saturday:
                return 32;
            case DayOfWeek.Sunday:
                return 64;
        }
        throw new ArgumentException(ResourceStrings.GetString(2000338357) + day);
    }
}
