/// <summary>
/// Counts the items whose tier rank is at least the rank of the model's first cell value, and
/// compares the count with a threshold read from the first cell width. At or below the threshold it
/// sets FailsInspection, scores 0, and StatusText returns empty. Above it, a threshold of 3, a
/// count of 5 and a row height of 10 give 10 × (5 − 3) = 20, and StatusText formats the message
/// with the count and the threshold.
/// </summary>
[RuleAttribute("CSTD0009", "CSTW0009", "CST0005", MaxRoutesPerTask = 7)]
sealed class RankScorer : ActionBase2
{
    private static string lateDateFormat = "Your CST formation has {0} routes - that's too many. The maximum is {1}";

    public RankScorer(ItemCollection i, GridModel n)
        : base(i, n)
    {
        this.ShortDescription = RankScorer.lateDateFormat;
    }


    public override uint ComputeScore()
    {
        this.Threshold = this.Model.GetFirstCellWidth();
        this.FailsInspection = false;
        Tier candidate = this.Model.CellValues()[0] as Tier;
        int num = 0;
        foreach (ReportCriteria r in this.Items.GetItems())
        {
            if (r.GetContext().GetTier().GetRank() >= candidate.GetRank())
            {
                num++;
            }
        }
        this.WarningPassedCycles = num;
        if (num <= this.Threshold)
        {
            this.FailsInspection = true;
            this.Score = 0U;
            return this.Score.Value;
        }
        this.Score = (uint)(this.Model.RowHeight() * (num - this.Threshold));
        return this.Score.Value;
    }

    public override string StatusText()
    {
        RankScorer startstooLate = this;
        if (!startstooLate.FailsInspection)
        {
            return string.Format(RankScorer.lateDateFormat, this.WarningPassedCycles, this.Threshold);
        }
        return string.Empty;
    }
}
