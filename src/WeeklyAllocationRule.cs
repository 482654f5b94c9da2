/*
 * Scores a schedule in seven-day blocks. A day counts as covered when a record exists on that date
 * and passes the costing check. A block is scored when it has too few uncovered days or no long
 * uncovered run. Its violation, scaled by the row height, is added to the total.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[RuleAttribute("CSTD0011", "CSTW0011", "CST0014", iug = 11)]
internal sealed class WeeklyAllocationRule : RuleBase
{
	private List<int> weeklyViolations;
	private bool isConsGroupFixed;

	public WeeklyAllocationRule(ReportCriteria owner, GridModel sched) : base(owner, sched)
	{
		arb = ruleTitle;
	}

	private static string ruleTitle = Strings.atg(607482799);

	public override uint Calculate()
	{
		// The value is truncated toward zero. An uncovered run of this length sets groupSchedFail,
		// and each week's deficit is compared against it.
		var consCountPerGroup = (int)arh.Cells().Find(outGroup => outGroup.avk() == Strings.atg(607515636)).avg();

		this.isConsGroupFixed = arh.Cells().Find(outGroup => outGroup.avk() == Strings.atg(607515622)).avg() == 1.0;

		this.arg = false;
		this.arc = consCountPerGroup;

		var schedModel = this.arh.CellValues()[0] as Folder;
		var weekConsCount = 0;
		var weekCount = 0;
		this.weeklyViolations = new List<int>();

		int missingCount = 0;
		bool groupSchedFail = false;
		// Days run from Created() to LastDate() inclusive in blocks of seven. Any trailing days
		// that do not fill a whole block are never scored.
		for (var i = schedModel.Created(); i <= schedModel.LastDate(); i = i.AddDays(1))
		{
			weekCount++;
			// Only the first record on a calendar date is used, and the time of day is ignored.
			var doleSched = schedModel.Records().FirstOrDefault(a => a.GetDate().Date == i.Date);
			if (doleSched != null && Costing.cdb().gdh(doleSched))
			{
				weekConsCount++;
				missingCount = 0;
			}
			else
			{
				missingCount++;

				if (missingCount >= consCountPerGroup)
				{
					groupSchedFail = true;
				}
			}

			if (weekCount == 7)
			{
				var weekDeficit = (7 - weekConsCount);
				// Example: consCountPerGroup 2 and six covered days give a deficit of 1. That is
				// below 2, so the week scores 2 - 1 = 1.
				if (weekDeficit < consCountPerGroup || !groupSchedFail && consCountPerGroup > 1)
				{
					var weekViolation = consCountPerGroup - weekDeficit;
					weekViolation = weekViolation < 0 ? 0 : weekViolation;

					if (this.isConsGroupFixed && !groupSchedFail)
					{
						// missingCount is the uncovered run at the week's end. If the week ends
						// covered, the full consCountPerGroup is added, so 1 becomes 3.
						weekViolation += consCountPerGroup - missingCount;
					}
				    
					this.weeklyViolations.Add(weekViolation);
				}

				//reset
				weekConsCount = 0;
				weekCount = 0;
				groupSchedFail = false; 
				missingCount = 0;
			}
		}

		if (this.weeklyViolations.Count > 0)
		{
			this.ari = 0U;
			// Each week's violation is multiplied by the row height and summed into ari.
			this.weeklyViolations.ForEach(a => this.ari += (uint)(a * this.arh.RowHeight()));
		}
		else
		{
			this.arg = true;
			this.ari = 0U;
		}

		return this.ari.Value;
	}

	public override string Description()
	{
		if (this.arg)
		{
			return string.Empty;
		}
		this.arf = string.Format(Strings.atg(607482877), this.weeklyViolations.Count, this.arc, this.isConsGroupFixed ? Strings.atg(607482413) : string.Empty);
		return this.arf;
	}
}
