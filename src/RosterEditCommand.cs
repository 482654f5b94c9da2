/// <summary>
/// A reversible edit of a day's line item. It either adds a newly built RecordState to a day or
/// changes an existing one, and can also move it to targetDay. The constructor saves the existing
/// owner, count and label in originalState and the requested values in newState. Measure applies
/// the edit and GetSize restores the earlier state, each setting isExpanded to match.
/// </summary>
internal sealed class RosterEditCommand : FormComponentBase
{
	private RecordState record;
	private RecordState originalState;
	private RecordState newState;
	private bool isNew;
	private DayRecord day;
	private DayRecord targetDay;
	/// <summary>
	/// Refers to the same instance as newState, so the item placed on targetDay is that object and
	/// not record.
	/// </summary>
	private RecordState movedRecord;

	public RosterEditCommand(Category2 category, int count, string label, DayRecord day, DayRecord targetDay, RecordState existing)
	{
		this.day = day;
		this.targetDay = targetDay;
		// With no existing record, a fresh one is built from the arguments and nothing needs to be
		// saved for restoring.
		if (existing == null)
		{
			displayName = string.Format(Strings.atg(607516702), category.har(), day.FormatDateText());
			isNew = true;
			RecordState created = new RecordState();
			created.SetOwner(category);
			created.SetCount(count);
			created.SetLabel(label);
			record = created;
		}
		else
		{
			displayName = string.Format(Strings.atg(607516735), existing.GetOwner().har(), day.FormatDateText());
			isNew = false;
			record = existing;
			RecordState original = new RecordState();
			original.SetOwner(existing.GetOwner());
			original.SetCount(existing.GetCount());
			original.SetLabel(existing.GetLabel());
			originalState = original;
			RecordState updated = new RecordState();
			updated.SetOwner(category);
			updated.SetCount(count);
			updated.SetLabel(label);
			newState = updated;
			if (this.targetDay != null)
			{
				movedRecord = newState;
			}
		}
		isEnabled = true;
		context.dii(true);
	}

	protected override int Measure()
	{
		if (isNew)
		{
			// A new record is only added here, and GetSize removes this same instance from day.
			day.AddLineItem(record);
		}
		else
		{
			// Copies values into the existing instance rather than replacing it, so other holders
			// of record see the change.
			record.SetCount(newState.GetCount());
			record.SetOwner(newState.GetOwner());
			record.SetLabel(newState.GetLabel());
			record.SetSynced(true);
			if (targetDay != null)
			{
				// For a move, record is marked removed from day and movedRecord is added to
				// targetDay. GetSize does the reverse.
				day.MarkLineItemRemoved(record);
				targetDay.AddLineItem(movedRecord);
			}
		}
		isExpanded = true;
		return 0;
	}

	protected override int GetSize()
	{
		if (isNew)
		{
			day.MarkLineItemRemoved(record);
		}
		else
		{
			// Restores the values saved at construction. Sync is set to true whether the edit is
			// applied or reverted.
			record.SetCount(originalState.GetCount());
			record.SetOwner(originalState.GetOwner());
			record.SetLabel(originalState.GetLabel());
			record.SetSynced(true);
			if (targetDay != null)
			{
				targetDay.MarkLineItemRemoved(movedRecord);
				day.AddLineItem(record);
			}
		}
		isExpanded = false;
		return 0;
	}
}
