/*
 * Builds the scheduling components for a RosterGroup. BuildItems wraps each active booking of each
 * day in a ShiftEditor and each session in an EmployeeRosterItem, numbering both lists in order.
 * It links an employee and a shift when they share a booking object. CreateComponents attaches six
 * components per shift and thirteen per employee, each configured from an ElementState taken from
 * booking attributes or session options. It keeps only those that report GetIsFiltered and whose
 * row, looked up by priority, is not completed.
 */
using System;
using System.Collections.Generic;

internal static class RosterComponentFactory
{
    /// <summary>
    /// Shift priorities run 0, 1, 2 across all days in order, so the third active booking overall
    /// gets 2. Employee sequences restart at 0. Links use reference equality and stop at the first
    /// matching shift.
    /// </summary>
    public static void BuildItems(RosterGroup group, out List<EmployeeRosterItem> employeeItems, out List<ShiftEditor> shiftItems)
    {
        List<ShiftEditor> shifts = new List<ShiftEditor>();

        int sequence = 0;

        foreach (DayRecord day in group.GetShifts()) {
            foreach (Booking2 booking in day.GetActiveEntries()) {
                ShiftEditor shift = new ShiftEditor(booking);
                shift.SetPriority(sequence);
                shifts.Add(shift);
                sequence++;
            }
        }

        sequence = 0;
        List<EmployeeRosterItem> employees = new List<EmployeeRosterItem>();

        foreach (WorkspaceSession session in group.GetEntries()) {
            EmployeeRosterItem employee = new EmployeeRosterItem(session);
            employee.SetSequence(sequence);
            employees.Add(employee);
            sequence++;

            employee.SetTemplate(new ReservationBook(session.GetOwnerRoot()));

            foreach (Booking2 booking in session.GetItems()) {
                foreach (ShiftEditor shift in shifts) {
                    // Every shift is scanned for each booking, so the cost grows as bookings times
                    // shifts.
                    if ((object)booking == (object)shift.GetAssignment()) {
                        (shift.GetEntries()).Add(employee);
                        (employee.GetEntries()).Add(shift);
                        break;
                    }
                }
            }
        }

        employeeItems = employees;
        shiftItems = shifts;
    }

    /// <summary>
    /// Builds fresh items and passes keepRange false, so the day range is always recomputed.
    /// </summary>
    public static List<ComponentBase> CreateComponents(RosterGroup group, DataRepository filter)
    {
        List<EmployeeRosterItem> employees;
        List<ShiftEditor> shifts;
        BuildItems(group, out employees, out shifts);
        return CreateComponents(employees, shifts, group, false, filter);
    }

    /// <summary>
    /// Throws ArgumentException when the group has no shifts. A booking or session filter limits
    /// the output to that booking's or session's components, compared by reference.
    /// </summary>
    public static List<ComponentBase> CreateComponents(List<EmployeeRosterItem> employees, List<ShiftEditor> shifts, RosterGroup group, bool keepRange, DataRepository filter)
    {
        int capacity;
        List<ComponentBase> components;

        ElementState state;
        Document2 host;

        if (!group.HasShifts()) {
            throw new ArgumentException(ResourceStrings.GetString(2000336515));
        }

        // The capacity is exact when unfiltered: 4 employees and 10 shifts give 4*13+10*6=112. A
        // filter needs only 6 slots for a booking or 13 for a session.
        capacity = employees.Count * 13 + shifts.Count * 6;
        if ((object)filter is Booking2)
            capacity = 6;
        else if ((object)filter is WorkspaceSession)
            capacity = 13;

        components = new List<ComponentBase>(capacity);

        host = group.GetHost();

        // With keepRange false the range is refreshed and rangeFixed is cleared. With keepRange
        // true the range is refreshed only on the first such call after that. Later keepRange
        // calls keep that range even if the group changed.
        if (!keepRange) {
            rangeFixed = false;
            previousDay = group.GetFirstShift().GetPreviousDay();
            nextDay = group.GetLastShift().GetNextDay();
        } else if (!rangeFixed) {
            previousDay = group.GetFirstShift().GetPreviousDay();
            nextDay = group.GetLastShift().GetNextDay();
            rangeFixed = true;
        }

        for (int shiftCount = shifts.Count, shiftIndex = 0; shiftIndex < shiftCount; shiftIndex++) {
            ShiftEditor shift = shifts[shiftIndex];
            Booking2 booking = shift.GetAssignment();
            if (filter == null || (object)booking == (object)filter) {
                // Attribute indices 9, 6, 8, 10, 7 and 15 pick each shift component's state. The
                // queue estimator and the fee rule receive the host's default slot as extras, and
                // ScoreRule2 receives the group.
                state = booking.GetAttributes().Get(9);
                RemainingQuota remainingQuota = new RemainingQuota(shift, state);
                components.Add(remainingQuota);

                state = booking.GetAttributes().Get(6);
                OverflowReport overflowReport = new OverflowReport(shift, state);
                components.Add(overflowReport);

                state = booking.GetAttributes().Get(8);
                AverageLoadRule averageLoadRule = new AverageLoadRule(shift, state);
                components.Add(averageLoadRule);

                state = booking.GetAttributes().Get(10);
                state.SetExtras(new object[] { host.GetDefaultSlot() });
                QueueWaitEstimator queueWaitEstimator = new QueueWaitEstimator(shift, state);
                components.Add(queueWaitEstimator);

                state = booking.GetAttributes().Get(7);
                state.SetExtras(new object[] { host.GetDefaultSlot() });
                ExcessItemFeeRule excessItemFeeRule = new ExcessItemFeeRule(shift, state);
                components.Add(excessItemFeeRule);

                state = booking.GetAttributes().Get(15);
                state.SetExtras(new object[] { group });
                ScoreRule2 scoreRule2 = new ScoreRule2(shift, state);
                components.Add(scoreRule2);
            }
        }

        for (int employeeCount = employees.Count, employeeIndex = 0; employeeIndex < employeeCount; employeeIndex++) {
            EmployeeRosterItem employee = employees[employeeIndex];
            WorkspaceSession session = employee.GetEmployee();
            if (filter == null || (object)filter == (object)session) {
                // Option indices pick each employee component's state. Most get the group alone.
                // The pair scorer gets the day range and the host layout, and the streak and
                // short-turnaround components get the group with the range.
                state = session.Options().Get(2);
                state.SetExtras(new object[] { group });
                PeakUsageMetric peakUsageMetric = new PeakUsageMetric(employee, state);
                components.Add(peakUsageMetric);

                state = session.Options().Get(0);
                state.SetExtras(new object[] { previousDay, nextDay, group.GetHost().GetSettings().GetLayout() });
                PairScorer pairScorer = new PairScorer(employee, state);
                components.Add(pairScorer);

                state = session.Options().Get(5);
                state.SetExtras(new object[] { group });
                ExcessHoursRule excessHoursRule = new ExcessHoursRule(employee, state);
                components.Add(excessHoursRule);

                state = session.Options().Get(11);
                state.SetExtras(new object[] { group });
                ProgressCalculator progressCalculator = new ProgressCalculator(employee, state);
                components.Add(progressCalculator);

                state = session.Options().Get(4);
                state.SetExtras(new object[] { group });
                ValidationCheck validationCheck = new ValidationCheck(employee, state);
                components.Add(validationCheck);

                state = session.Options().Get(3);
                state.SetExtras(new object[] { group });
                ScoreRule scoreRule = new ScoreRule(employee, state);
                components.Add(scoreRule);

                state = session.Options().Get(12);
                state.SetExtras(new object[] { group });
                DuplicateCountMetric duplicateCountMetric = new DuplicateCountMetric(employee, state);
                components.Add(duplicateCountMetric);

                state = session.Options().Get(13);
                state.SetExtras(new object[] { group });
                SharedCallCounter sharedCallCounter = new SharedCallCounter(employee, state);
                components.Add(sharedCallCounter);

                state = session.Options().Get(14);
                state.SetExtras(new object[] { group });
                ConflictCheck conflictCheck = new ConflictCheck(employee, state);
                components.Add(conflictCheck);

                state = session.Options().Get(16);
                state.SetExtras(new object[] { group, previousDay, nextDay });
                StreakScorer streakScorer = new StreakScorer(employee, state);
                components.Add(streakScorer);

                state = session.Options().Get(17);
                state.SetExtras(new object[] { group, previousDay, nextDay, group.GetHost().GetSettings().GetLayout() });
                ShortTurnaroundRule shortTurnaroundRule = new ShortTurnaroundRule(employee, state);
                components.Add(shortTurnaroundRule);

                state = session.Options().Get(18);
                state.SetExtras(new object[] { group });
                ItemScorer itemScorer = new ItemScorer(employee, state);
                components.Add(itemScorer);

                state = session.Options().Get(19);
                state.SetExtras(new object[] { group });
                ConflictCounter conflictCounter = new ConflictCounter(employee, state);
                components.Add(conflictCounter);
            }
        }

        // Each component's priority must be a key in this dictionary, or the indexer throws
        // KeyNotFoundException.
        Dictionary<int, ProgressState> progress = host.GetSettings().GetRowStyles();
        components = components.FindAll(component =>
            !progress[component.GetPriority()].GetCompleted() && component.GetIsFiltered());

        return components;
    }

    /// <summary>
    /// The day before and the day after the group. These static fields are shared by all calls and
    /// set in CreateComponents according to keepRange.
    /// </summary>
    private static DayRecord previousDay;

    private static DayRecord nextDay;

    /// <summary>
    /// True once a keepRange call has fixed the range. Any call with keepRange false resets it.
    /// </summary>
    private static bool rangeFixed;
}
