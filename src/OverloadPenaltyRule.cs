/// <summary>
/// Two rules score a folder's total load against a limit. Each sums the load of every day record in
/// the folder held in the grid's first cell and compares it with the grid's first-cell ratio.
/// OverloadPenaltyRule passes when the total reaches the limit, and UnderloadRule passes when the
/// total stays at or below it. A failing rule's penalty is the gap times the grid's row height.
/// GetSummary reads fields that ComputeValue sets, so ComputeValue must run first.
/// </summary>
[RuleAttribute("CSTW0005", "CSTW0005", "CST0008", Severity=4, Enabled=true)]
internal sealed class OverloadPenaltyRule : RuleBase
{
    private double totalLoad;
    public OverloadPenaltyRule(ReportCriteria criteria, GridModel grid) : base(criteria, grid)
{
    this.description = RuleText;
}

    private static string RuleText = Strings.Get(607483195);
    public override uint ComputeValue()
    {
        float num = this.grid.GetFirstCellRatio();
        Folder folder = this.grid.CellValues()[0] as Folder;
        this.passed = false;
        this.limit = num;
        float num2 = 0f;
        foreach (DayRecord day in folder.Records())
        {
            num2 += Costing.GetCurrent().GetLoad(day);
        }
        this.totalLoad = num2;
        if (num2 >= num)
        {
            this.passed = true;
            this.penalty = new uint?(0);
        }
        else
        {
            // The product is truncated to a whole number, and a positive gap that truncates to 0
            // is raised to 1 below. For example, limit 8, load 7.6 and row height 2 give 0.8,
            // which becomes 1.
            this.penalty = new uint?((uint)((num - num2) * this.grid.RowHeight()));
            uint? num3 = this.penalty;
            if ((num3.GetValueOrDefault() == 0) ? num3 != null : false)
            {
                this.penalty = new uint?(1);
            }
        }
        return this.penalty.Value;
    }


    /// <summary>
    /// A passing rule returns an empty summary; otherwise the load and limit are formatted into the
    /// message.
    /// </summary>
    public override string GetSummary()
    {
        if (this.passed)
        {
            return string.Empty;
        }
        string text = Strings.Get(607483211);
        object load = this.totalLoad;
        object limit = this.limit;
        return string.Format(text, load, limit);
    }
}


[RuleAttribute("CSTD0006", "CSTW0006", "CST0009", Severity=3, Enabled=true)]
internal sealed class UnderloadRule : RuleBase
{
    private double totalLoad;

    public UnderloadRule(ReportCriteria criteria, GridModel grid) : base(criteria, grid)
    {
        this.description = RuleText;
    }

    private static string RuleText = Strings.Get(607482449);

    public override uint ComputeValue()
    {
        float num = this.grid.GetFirstCellRatio();
        this.passed = false;
        this.limit = num;
        Folder folder = this.grid.CellValues()[0] as Folder;
        float num2 = 0f;
        foreach (DayRecord day in folder.Records())
        {
            num2 += Costing.GetCurrent().GetLoad(day);
        }
        this.totalLoad = num2;
        if (num2 <= num)
        {
            this.passed = true;
            this.penalty = new uint?(0);
        }
        else
        {
            // Mirrors the overload penalty with the gap reversed, and keeps the same minimum of 1.
            this.penalty = new uint?((uint)((num2 - num) * this.grid.RowHeight()));
            uint? num3 = this.penalty;
            if ((num3.GetValueOrDefault() == 0) ? num3 != null : false)
            {
                this.penalty = new uint?(1);
            }
        }
        return this.penalty.Value;
    }

    public override string GetSummary()
    {
        if (this.passed)
        {
            return string.Empty;
        }
        string text = Strings.Get(607482465);
        object load = this.totalLoad;
        object limit = this.limit;
        return string.Format(text, load, limit);
    }
}
