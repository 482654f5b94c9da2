/// <summary>
/// Checks that the average load of the employees reaches the target.
/// </summary>
[Metadata("CSTD0007", "CSTW0007", "CST0004", Priority = 8, IsVisible = true)]
sealed class AverageLoadRule : RecordEditorBase
{
    public AverageLoadRule(ShiftEditor model, ElementState state) : base(model, state) { }

    private double average;

    /// <summary>
    /// A target of 0 or less turns the check off and scores 0. With no employees the average is 0.
    /// A shortfall is scaled by GetDuration and truncated, with a floor of 1: target 8, average 7.5
    /// and GetDuration 1 give 0.5, which becomes 1.
    /// </summary>
    public override uint GetVersion()
    {
        float target = filter.GetFirstFloat();
        isEnabled = true;
        version = 0u;

        if (target > 0f)
        {
            scale = target;
            double total = 0d;
            if (model.GetEntries().Count == 0)
            {
                average = 0d;
            }
            else
            {
                foreach (EmployeeRosterItem emp in model.GetEntries())
                {
                    total += emp.GetEmployee().GetOwner().GetPageSize();
                }
                total /= model.GetEntries().Count;
            }
            average = total;

            if (total < target)
            {
                isEnabled = false;
                version = (uint)((target - total) * filter.GetDuration());
                if (version == 0u)
                {
                    version = 1u;
                }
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
        // An empty key means the rule passed.
        return FormatKey(ResourceStrings.grv(2000305685), new string[] { average.ToString(ResourceStrings.grv(2000306033)), scale.ToString(ResourceStrings.grv(2000306033)) });
    }
}
