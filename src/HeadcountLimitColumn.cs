/// <summary>
/// Measures how far the busiest day in the first cell's folder exceeds the first cell's width and
/// turns the overflow into extra row height. The caption then reports the maximum headcount and the
/// current width.
/// </summary>
[Rule("CSTD0002", "CSTW0002", "CST0010", Level = 2)]
sealed class HeadcountLimitColumn : RuleBase
{
    static readonly string _titleText = Strings.Get(607482541);

    public HeadcountLimitColumn(ReportCriteria criteria, GridModel gridModel)
        : base(criteria, gridModel)
    {
        title = _titleText;
    }

    /// <summary>
    /// Example: width 3 and daily headcounts 2, 5, 4 give a maximum of 5, so the value is (5 - 3) *
    /// RowHeight, which is 40 for a row height of 20. If no day exceeds the width, the column is
    /// marked empty and the value is 0. CellValues()[0] must be a Folder.
    /// </summary>
    public override uint ComputeMaximumValue()
    {
        int columnCount = model.GetFirstCellWidth();
        isEmpty = false;
        currentCount = columnCount;

        var maxHeadcount = 0;
        var folder = model.CellValues()[0] as Folder;
        foreach (DayRecord day in folder.Records())
        {
            int headcount = Costing.GetOwner().GetHeadcount(day);
            if (headcount > maxHeadcount)
                maxHeadcount = headcount;
        }

        maxCount = maxHeadcount;

        if (maxHeadcount > columnCount)
        {
            cachedValue = (uint)((maxHeadcount - columnCount) * model.RowHeight());
        }
        else
        {
            isEmpty = true;
            cachedValue = 0;
        }
        return cachedValue.Value;
    }

    /// <summary>
    /// The counts shown are only meaningful after ComputeMaximumValue has run, since that is where
    /// they are set.
    /// </summary>
    public override string Caption => isEmpty
            ? string.Empty
            : string.Format(Strings.Get(607482566),
                maxCount.ToString(),
                currentCount.ToString());
}
