/// <summary>
/// Turns a shortfall into a delay: ComputeDelay averages ghw() over the employees of zp's items (0
/// when there are none) and compares it with the ratio from arh, kept in ard. An average at or
/// above the ratio sets arg, returns 0 and makes Summary empty; otherwise the gap times RowHeight
/// is truncated, with 0 raised to 1. Example: ratio 0.75, average 0.5, row height 20 gives 5.
/// </summary>
[Rule("CSTD0007", "CSTW0007", "CST0004", iug = 8, iuh = true)]
internal sealed class ThrottleRule : ActionBase2
{
	private double averageScore;

	private static string ruleName = Strings.atg(607483015);

	public override string Summary()
	{
		if (this.arg)
		{
			return string.Empty;
		}
		return string.Format(Strings.atg("SOLMERENRibbon.rw.CvsControlScore.StrWarning"), this.averageScore, this.ard);
	}

	public override uint ComputeDelay()
	{
		float num = this.arh.GetFirstCellRatio();
		this.ard = num;
		this.arg = false;
		double num2 = 0.0;
		if (this.zp.GetItems().Count == 0)
		{
			this.averageScore = 0.0;
		}
		else
		{
			foreach (ReportCriteria current in this.zp.GetItems())
			{
				num2 += (double)current.GetContext().GetEmployee().ghw();
			}
			num2 /= (double)this.zp.GetItems().Count;
			this.averageScore = num2;
		}
		if (num2 >= (double)num)
		{
			this.arg = true;
			this.ari = new uint?(0u);
		}
		else
		{
			this.ari = new uint?((uint)(((double)num - num2) * (double)this.arh.RowHeight()));
			if (this.ari == 0u && this.ari.HasValue)
			{
				this.ari = new uint?(1u);
			}
		}
		return this.ari.Value;
	}

	public ThrottleRule(ItemCollection items, GridModel grid) : base(items, grid)
	{
		this.arb = ThrottleRule.ruleName;
	}
}
