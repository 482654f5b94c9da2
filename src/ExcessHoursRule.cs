/// <summary>
/// Computes a penalty value for one employee. It takes the first roster group's day count,
/// subtracts the shifts that match the employee's template, and compares the result with the
/// filter's item count. When too few days remain, it marks itself disabled and returns a nonzero
/// value.
/// </summary>
[Metadata("CSTD0004", "CSTW0004", "CST0012", Priority = 5)]
internal sealed class ExcessHoursRule : MetricBase
{
    public ExcessHoursRule(EmployeeRosterItem owner, ElementState filter) : base(owner, filter) { }

    /// <summary>
    /// Example: count 5, seven days and three matching shifts give size 4, which is below 5, so the
    /// value is 1 times the rate. With no matching shifts, size equals count and the value stays 0.
    /// </summary>
    public override uint GetVersion()
    {
        int num = filter.GetCount();
        count = num;
        isEnabled = true;
        version = 0;
        if (num > 0)
        {
            RosterGroup group = filter.GetItems()[0] as RosterGroup;
            int num2 = 0;
            foreach (DayRecord record in group.GetShifts())
            {
                if (owner.GetTemplate().Matches(record))
                {
                    num2++;
                }
            }
            int num4 = 0;
            if (num2 > 0)
            {
                num4 = group.GetDayCount() - num2;
            }
            else
            {
                num4 = num;
            }
            size = num4;
            if (num4 < num)
            {
                version = (uint)((num - num4) * filter.GetRate());
                isEnabled = false;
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
        return FormatKey(ResourceStrings.GetString(2000305963), new string[] { size.ToString(), count.ToString() });
    }
}
