/*
 * Scores how far positions are from their staffing bounds. GetVersion builds one bucket per slot
 * from the filter's parts, each holding a minimum and a maximum. It then counts the employees
 * whose layout matches a bucket's slot and adds each shortfall below a minimum and each excess
 * above a maximum into blank. The sum of blank and positions, times GetDuration, becomes the
 * score. A score of zero marks the rule as met, and BuildKey then returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Determines whether the positions hold as many employees as they require
/// </summary>
[Metadata("CSTD0015", "CSTW0015", "CST0018", Priority = 15)]
sealed class ScoreRule2 : RecordEditorBase
{
    public ScoreRule2(ShiftEditor model, ElementState state) : base(model, state) { }

    /// <summary>
    /// Reset on each GetVersion call, so it reflects only the latest evaluation.
    /// </summary>
    private int blank;
    private int positions;

    public override uint GetVersion()
    {
        blank = 0;
        isEnabled = false;
        if (filter.GetParts().Count > 0)
        {
            Dictionary<ColoredSlot, CountBucket> count = new Dictionary<ColoredSlot, CountBucket>(filter.GetParts().Count);
            CountBucket tempObject;
            foreach (StateSnapshot snapshot in filter.GetParts())
            {
                Cell2<ColoredSlot> slots = (Cell2<ColoredSlot>)snapshot.GetPayload();
                ColoredSlot slot = slots.GetItem();
                tempObject = new CountBucket();
                // The minimum comes from the cell's GetIndex and the maximum from its GetCount.
                tempObject.SetMinimum(slots.GetIndex());
                tempObject.SetMaximum(slots.GetCount());
                // Assignment by key means a later part for the same slot replaces an earlier
                // bucket, so only the last part's bounds count.
                count[slot] = tempObject;
            }

            foreach (EmployeeRosterItem emp in model.GetEntries())
            {
                // Employees whose layout has no bucket are not counted anywhere.
                if (count.ContainsKey(emp.GetEmployee().GetOwnerLayout()))
                {
                    CountBucket temp = count[emp.GetEmployee().GetOwnerLayout()];
                    temp.SetCount(temp.GetCount() + 1);
                }
            }

            // For example, with minimum 2 and maximum 3, a count of 1 adds 1, a count of 5 adds 2,
            // and a count of 2 or 3 adds nothing.
            foreach (KeyValuePair<ColoredSlot, CountBucket> position in count)
            {
                if (position.Value.GetCount() < position.Value.GetMinimum())
                {
                    blank += position.Value.GetMinimum() - position.Value.GetCount();
                }
                if (position.Value.GetCount() > position.Value.GetMaximum())
                {
                    blank += position.Value.GetCount() - position.Value.GetMaximum();
                }
            }
        }

        if (positions > 0 || blank > 0)
        {
            // For example, blank 3, positions 0 and GetDuration 2 give a score of 6.
            version = (uint)((blank + positions) * filter.GetDuration());
        }
        else
        {
            isEnabled = true;
            version = 0u;
        }

        return version.Value;
    }

    protected override string BuildKey()
    {
        if (isEnabled)
        {
            return string.Empty;
        }
        // Invariant culture keeps the two numbers free of locale-specific formatting.
        return FormatKey(ResourceStrings.grv(2000305871), new string[] { positions.ToString(CultureInfo.InvariantCulture), blank.ToString(CultureInfo.InvariantCulture) });
    }

    /// <summary>
    /// Holds the bounds for one slot and the running number of employees in it. The count starts at
    /// 0.
    /// </summary>
    private sealed class CountBucket
    {
        private int minimum;
        private int maximum;
        private int count;

        public int GetMinimum()
        {
            return minimum;
        }

        public void SetMinimum(int value)
        {
            minimum = value;
        }

        public int GetMaximum()
        {
            return maximum;
        }

        public void SetMaximum(int value)
        {
            maximum = value;
        }

        public int GetCount()
        {
            return count;
        }

        public void SetCount(int value)
        {
            count = value;
        }
    }
}
