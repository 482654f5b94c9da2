/*
 * Scores a roster owner by how far the number of assignments per time block falls below the
 * block's minimum or rises above its maximum, weighted by the filter's duration. GetVersion builds
 * a tally per block from the filter's parts, counts the matching shift editors, sums the
 * deviations and stores the score. BuildKey reads the flag and counters that GetVersion leaves
 * behind, so it reflects the most recent GetVersion call.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Counts how far the staffing of each time block lies outside its minimum and maximum.
/// </summary>
[Metadata("CSTD0014", "CSTW0014", "CST0017", Priority = 14)]
internal sealed class ConflictCheck : MetricBase
{
	public ConflictCheck(EmployeeRosterItem owner, ElementState filter) : base(owner, filter) { }

	private int deviationCount;
	private int violationCount;

	public override uint GetVersion()
	{
		isEnabled = false;
		deviationCount = 0;
		if (filter.GetParts().Count > 0)
		{
			Dictionary<TimeBlock, ConflictTally> tallies = new Dictionary<TimeBlock, ConflictTally>(filter.GetParts().Count);
			foreach (StateSnapshot part in filter.GetParts())
			{
				// Each part's payload carries a time block, with its index used as the minimum and
				// its count as the maximum; a later part with the same block replaces the earlier
				// tally.
				Cell2<TimeBlock> cell = (Cell2<TimeBlock>)part.GetPayload();
				ConflictTally tally = new ConflictTally();
				tally.SetMinimum(cell.GetIndex());
				tally.SetMaximum(cell.GetCount());
				tallies[cell.GetItem()] = tally;
			}

			// Editors whose assignment style is not one of the tallied blocks are ignored.
			foreach (ShiftEditor editor in owner.GetShiftEditors())
			{
				if (tallies.ContainsKey(editor.GetAssignment().GetStyle()))
				{
					ConflictTally tally = tallies[editor.GetAssignment().GetStyle()];
					tally.SetActual(tally.GetActual() + 1);
				}
			}

			// Example: with minimum 2 and maximum 4, an actual of 1 adds 1, an actual of 6 adds 2,
			// and an actual of 3 adds nothing.
			foreach (KeyValuePair<TimeBlock, ConflictTally> entry in tallies)
			{
				if (entry.Value.GetActual() < entry.Value.GetMinimum())
				{
					deviationCount += entry.Value.GetMinimum() - entry.Value.GetActual();
				}
				if (entry.Value.GetActual() > entry.Value.GetMaximum())
				{
					deviationCount += entry.Value.GetActual() - entry.Value.GetMaximum();
				}
			}
		}

		// The score is the deviation total times the filter duration, for example 3 times 2 gives
		// 6. With no deviation, isEnabled is set and the score is 0.
		if (violationCount > 0 || deviationCount > 0)
		{
			version = (uint)((deviationCount + violationCount) * filter.GetDuration());
		}
		else
		{
			isEnabled = true;
			version = 0u;
		}
		return version.Value;
	}

	/// <summary>
	/// Returns empty when the check passed; otherwise it formats both counters with the invariant
	/// culture, so the digits do not depend on the user's locale.
	/// </summary>
	protected override string BuildKey()
	{
		if (isEnabled)
		{
			return string.Empty;
		}
		return FormatKey(ResourceStrings.GetString(2000305825), new string[]
		{
			violationCount.ToString(CultureInfo.InvariantCulture),
			deviationCount.ToString(CultureInfo.InvariantCulture)
		});
	}

	private sealed class ConflictTally
	{
		private int minimum;
		private int maximum;
		private int actual;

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

		public int GetActual()
		{
			return actual;
		}

		public void SetActual(int value)
		{
			actual = value;
		}
	}
}
