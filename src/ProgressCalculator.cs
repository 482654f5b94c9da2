/*
 * A MetricBase that checks, for the first roster group, whether the owner gets enough free days in
 * each seven-day block. Two filter settings supply a day threshold and a flag that requires those
 * days to be consecutive. GetVersion walks the group's dates, counting a day as worked when a
 * DayRecord exists for it and the owner is available, and returns the sum of shortfalls times the
 * filter rate. BuildKey reads the fields GetVersion sets, so GetVersion must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Metadata("CSTD0011", "CSTW0011", "CST0014", Priority = 11)]
internal sealed class ProgressCalculator : MetricBase
{
    public ProgressCalculator(EmployeeRosterItem owner, ElementState filter) : base(owner, filter) { }

    private List<int> weeklyShortfalls;

    private bool requireConsecutive;

    public override uint GetVersion()
    {
        int threshold = (int)filter.GetSettings().Find(s => s.GetCode() == ResourceStrings.GetString(2000338441)).GetWeight();

        requireConsecutive = filter.GetSettings().Find(s => s.GetCode() == ResourceStrings.GetString(2000338491)).GetWeight() == 1;

        count = threshold;
        isEnabled = true;
        version = 0u;

        // With a threshold of 0 or less no dates are checked, the result is 0 and isEnabled stays
        // true.
        if (threshold > 0)
        {
            RosterGroup group = filter.GetGroups()[0] as RosterGroup;

            int workedDays = 0;
            int dayInWeek = 0;
            weeklyShortfalls = new List<int>();

            int daysOff = 0;
            bool hadBreak = false;

            // Blocks are counted from the group's created date, not from calendar weeks. Trailing
            // days after the last full block of 7 are never evaluated.
            for (DateTime date = group.GetCreatedDate(); date <= group.GetLastDate(); date = date.AddDays(1))
            {
                dayInWeek++;

                DayRecord day = group.GetShifts().FirstOrDefault(d => d.GetDate().Date == date.Date);

                if (day != null && owner.GetAvailability().IsAvailable(day))
                {
                    workedDays++;
                    daysOff = 0;
                }
                else
                {
                    daysOff++;

                    // hadBreak records whether any run of consecutive free days reached the
                    // threshold within the current block.
                    if (daysOff >= threshold)
                    {
                        hadBreak = true;
                    }
                }

                if (dayInWeek == 7)
                {
                    int freeDays = 7 - workedDays;

                    // Example: with a threshold of 2 and 6 worked days, freeDays is 1 and the
                    // shortfall is 1. With the consecutive flag set and a pattern of W F W F W W
                    // W, freeDays is 2 but no run reaches 2, so the shortfall is 0 plus (2 − 0) =
                    // 2.
                    if (freeDays < threshold || (!hadBreak && threshold > 1 && requireConsecutive))
                    {
                        int shortfall = threshold - freeDays;
                        // The shortfall is clamped to zero when there are enough free days but
                        // only the consecutive rule failed.
                        shortfall = shortfall < 0 ? 0 : shortfall;

                        if (requireConsecutive && !hadBreak)
                        {
                            // daysOff here is the run of free days that ends the block.
                            shortfall += threshold - daysOff;
                        }

                        weeklyShortfalls.Add(shortfall);
                    }

                    workedDays = 0;
                    dayInWeek = 0;
                    hadBreak = false;
                    daysOff = 0;
                }
            }

            // Any failing block disables the metric. For example, shortfalls of 1 and 2 with a
            // rate of 10 give 30.
            if (weeklyShortfalls.Count > 0)
            {
                isEnabled = false;
                version = 0u;

                weeklyShortfalls.ForEach(
                    shortfall =>
                    {
                        version = version + (uint)(shortfall * filter.GetRate());
                    });
            }
        }

        return version.Value;
    }

    protected override string BuildKey()
    {
        // The key is empty when no block failed; otherwise it carries the count of failing blocks
        // and the threshold.
        return isEnabled ? string.Empty : FormatKey(ResourceStrings.GetString(2000306005), weeklyShortfalls.Count.ToString(), count.ToString());
    }
}
