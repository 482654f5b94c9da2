/// <summary>
/// Counts overlapping shift pairs for one employee and turns any excess over a limit into a
/// penalty. The filter supplies the limit, a weight for each clash through GetDuration, and three
/// extras: two days and the page settings. GetVersion counts the clashes, stores the count in size
/// and the limit in count, and sets isEnabled when the count is within the limit. BuildKey returns
/// empty for a passing result and otherwise a message built from those two numbers, so it depends
/// on GetVersion having run first.
/// </summary>
[Metadata("CSTD0003", "CSTW0003", "CST0001", Priority = 0)]
internal sealed class PairScorer : MetricBase
{
    public PairScorer(EmployeeRosterItem owner, ElementState filter) : base(owner, filter) { }

    public override uint GetVersion()
    {
        int limit = filter.GetFirstValue();
        count = limit;
        isEnabled = false;
        var clashes = 0;
        // Extras 0 and 1 may be null, and are then skipped; extra 2 is dereferenced directly.
        DayRecord firstDay = filter.GetExtras()[0] as DayRecord;
        DayRecord secondDay = filter.GetExtras()[1] as DayRecord;
        PageSettings2 settings = filter.GetExtras()[2] as PageSettings2;

        // With duplex off nothing is counted, clashes stays 0, and the result passes whenever the
        // limit is not negative.
        if (settings.GetDuplex())
        {
            TimeWindow window;
            TimeWindow window2;
            // Every ordered pair of distinct entries is tested, so each clashing pair is counted
            // twice.
            foreach (ShiftEditor current in owner.GetEntries())
            {
                window = owner.GetTemplate().GetSlot(current.GetAssignment());
                foreach (ShiftEditor current2 in owner.GetEntries())
                {
                    if ((object)current != (object)current2)
                    {
                        window2 = owner.GetTemplate().GetSlot(current2.GetAssignment());
                        if (TimeOverlapChecker.OverlapsWithin(window, window2, current.GetAssignment(), current2.GetAssignment(), settings))
                        {
                            clashes++;
                        }
                    }
                }
            }

            // Halving turns the ordered count into a pair count; for example, two overlapping
            // entries give 2, then 1.
            clashes /= 2;

            // Bookings on this day that include the employee's session are checked against each of
            // the owner's entries, and these clashes are added without halving.
            if (firstDay != null)
            {
                WorkspaceSession session = firstDay.GetGroup().FindEntryByName(owner.GetEmployee().GetOwnerName());
                if (session != null)
                {
                    foreach (Booking2 current3 in firstDay.GetActiveEntries())
                    {
                        if (current3.ContainsEntry(session))
                        {
                            window = owner.GetTemplate().GetSlot(current3);
                            foreach (ShiftEditor current4 in owner.GetEntries())
                            {
                                window2 = owner.GetTemplate().GetSlot(current4.GetAssignment());
                                if (TimeOverlapChecker.OverlapsWithin(window, window2, current3, current4.GetAssignment(), settings))
                                {
                                    clashes++;
                                }
                            }
                        }
                    }
                }
            }

            if (secondDay != null)
            {
                WorkspaceSession session2 = secondDay.GetGroup().FindEntryByName(owner.GetEmployee().GetOwnerName());
                if (session2 != null)
                {
                    foreach (Booking2 current5 in secondDay.GetActiveEntries())
                    {
                        if (current5.ContainsEntry(session2))
                        {
                            window = owner.GetTemplate().GetSlot(current5);
                            foreach (ShiftEditor current6 in owner.GetEntries())
                            {
                                window2 = owner.GetTemplate().GetSlot(current6.GetAssignment());
                                if (TimeOverlapChecker.OverlapsWithin(window, window2, current5, current6.GetAssignment(), settings))
                                {
                                    clashes++;
                                }
                            }
                        }
                    }
                }
            }
        }

        size = clashes;
        if (clashes <= limit)
        {
            isEnabled = true;
            version = 0u;
        }
        else
        {
            // The penalty is the excess times the duration weight; for example, 3 clashes with a
            // limit of 1 and a duration of 5 give 10. A zero product is raised to 1, so a failing
            // result never scores 0.
            version = (uint)((clashes - limit) * filter.GetDuration());
            if (version == 0u)
            {
                version = 1u;
            }
        }
        return version.Value;
    }

    protected override string BuildKey()
    {
        if (isEnabled)
        {
            return string.Empty;
        }
        string format = ResourceStrings.grv(2000305935);
        string[] args = new string[2];
        args[0] = size.ToString();
        args[1] = count.ToString();
        return FormatKey(format, args);
    }
}
