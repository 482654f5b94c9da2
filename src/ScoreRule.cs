/// <summary>
/// Rule that flags a group whose day totals exceed the configured limit.
/// </summary>
[MetadataAttribute(
    "CSTD0006",
    "CSTW0006",
    "CST0009",
    Priority = 3,
    IsVisible = true)]
internal sealed class ScoreRule : MetricBase
{
    public ScoreRule(EmployeeRosterItem owner, ElementState filter) : base(owner, filter) { }


    private double groupTotal;

    /// <summary>
    /// Computes how far the summed day totals exceed the limit.
    /// </summary>
    /// <returns>The excess, or zero when within the limit.</returns>
    public override uint GetVersion()
    {
        float limit = filter.GetFirstFloat();
        // The flag is reset on every run and set again only when the total is within the limit.
        // BuildKey returns an empty string while it is set.
        isEnabled = false;
        scale = limit;

        // The first extra must be a RosterGroup. Anything else becomes null through "as", and the
        // loop then throws.
        RosterGroup goal = filter.GetExtras()[0] as RosterGroup;

        float total = 0.0f;

        foreach (DayRecord ipt in goal.GetShifts())
        {
            total += owner.GetTemplate().GetLoad(ipt);
        }

        // The total is kept so the message can show it next to the limit.
        groupTotal = total;

        if (total <= limit)
        {
            isEnabled = true;
            version = 0u;
        }
        else
        {
            // The excess is scaled by the duration and truncated, and any excess yields at least
            // 1. For example, a total of 10.4 against a limit of 10 with duration 2 gives 0.8,
            // which truncates to 0 and is then raised to 1.
            version = (uint)((total - limit) * filter.GetDuration());
            if (version == 0u && version.HasValue)
            {
                version = 1u;
            }
        }


        return version.Value;
    }

    /// <summary>
    /// Builds the message text when the limit is exceeded.
    /// </summary>
    /// <returns>The message text, or an empty string.</returns>
    protected override string BuildKey()
    {
        if (isEnabled)
        {
            return string.Empty;
        }
        return FormatKey(
            ResourceStrings.grv(2000305991),
            new[]
            {
                groupTotal.ToString(ResourceStrings.grv(2000306033)),
                scale.ToString(ResourceStrings.grv(2000306033))
            });
    }

}
