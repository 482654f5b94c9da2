/*
 * Counts roster entries whose assigned style matches one of the filter's time blocks and turns
 * that count into a penalty. GetVersion computes the count, the penalty and the pass flag.
 * BuildKey then reports the count, so it depends on GetVersion having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[MetadataAttribute("CSTD0012", "CSTW0012", "CST0015", Priority = 12)]
internal sealed class DuplicateCountMetric : MetricBase
{
    private int matchCount;

    public DuplicateCountMetric(EmployeeRosterItem owner, ElementState filter)
        : base(owner, filter)
    {
    }

    public override uint GetVersion()
    {
        isEnabled = true;
        version = 0;
        matchCount = 0;
        // With no filter parts the check passes with a penalty of zero.
        if (filter.GetParts().Count > 0)
        {
            List<TimeBlock> blocks = new List<TimeBlock>(filter.GetParts().Count);
            foreach (StateSnapshot snapshot in filter.GetParts())
            {
                blocks.Add((TimeBlock)snapshot.GetPayload());
            }

            foreach (ShiftEditor editor in owner.GetEntries())
            {
                if (blocks.Contains(editor.GetAssignment().GetStyle()))
                    matchCount++;
            }

            if (matchCount > 0)
            {
                isEnabled = false;
                // For example, 3 matching entries with a duration of 5 give 15.
                version = (uint)(matchCount * filter.GetDuration());
            }
        }

        return version.Value;
    }

    protected override string BuildKey()
    {
        if (isEnabled)
            return string.Empty;

        string format = "{0} duplicate entries found.";
        string[] args = new string[] { matchCount.ToString() };
        return FormatKey(format, args);
    }
}
