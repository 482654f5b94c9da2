/// <summary>
/// Compares the largest number of weeks needed with the defined number of weeks
/// </summary>
[MetadataAttribute("CSTD0002", "CSTW0002", "CST0010", Priority = 2)]
internal sealed class PeakUsageMetric : MetricBase
{
    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public PeakUsageMetric(EmployeeRosterItem owner, ElementState filter)
        : base(owner, filter)
    {
    }

    #endregion

    #region Overridden Methods

    /// <summary>
    /// Main calculation
    /// </summary>
    /// <returns>Returns the value of version</returns>
    public override uint GetVersion()
    {
        // Fails when some day record in the first extra group needs more weeks than the defined
        // count. Example: defined 4, largest need 6, duration 2 gives (6 - 4) * 2 = 4. A need
        // equal to or below the count passes with 0.
        int definedNumberOfWeeks = filter.GetFirstValue();
        isEnabled = false;
        count = definedNumberOfWeeks;
        int definedMaxNumberOfWeeks = 0;
        // The first extra must be a RosterGroup. Because the maximum starts at 0, an empty group
        // always passes.
        RosterGroup totalLabels = filter.GetExtras()[0] as RosterGroup;
        foreach (DayRecord definedRosterOption in totalLabels.GetShifts())
        {
            int numberOfWeeks = owner.GetTemplate().GetNumberOfWeeksToRun(definedRosterOption);
            if (numberOfWeeks > definedMaxNumberOfWeeks)
                definedMaxNumberOfWeeks = numberOfWeeks;
        }

        // size and count feed the failure message: size is the largest need and count the defined
        // number of weeks.
        size = definedMaxNumberOfWeeks;

        if (definedMaxNumberOfWeeks > definedNumberOfWeeks)
        {
            version = (uint)((definedMaxNumberOfWeeks - definedNumberOfWeeks) * filter.GetDuration());
        }
        else
        {
            isEnabled = true;
            version = 0;
        }

        return version.Value;
    }

    /// <summary>
    /// Builds the message text for a failed check
    /// </summary>
    /// <returns>Returns string containing messages for report display</returns>
    protected override string BuildKey()
    {
        if (isEnabled)
            return string.Empty;

        string infomativeMessage = LanguageResources.RosterOptionsNumberOfWeeksError;
        string[] args = new string[] { size.ToString(), count.ToString() };
        return FormatKey(infomativeMessage, args);
    }

    #endregion
}
