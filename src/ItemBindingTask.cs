/*
 * Task that removes one day record, treated as a shift, from its roster group. OnBegin wraps each
 * active entry in a ProxyCommand, re-enables the owner schema of every session, deletes the shift
 * and marks the group modified. OnEnd re-adds the shift, ends every command and re-enables the
 * schemas again. OnEnd walks the whole commands array, so it needs a prior OnBegin.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Transactions;
using System.Data.SqlServerCe;

sealed class ItemBindingTask : ProcessorBase
{
	private DayRecord day;
	private ProxyCommand[] commands;
	public ItemBindingTask(DayRecord record)
	{
		day = record;
		// The array is sized from the active entries at construction, and OnBegin fills it by
		// index. The active-entry count must not have grown in between.
		commands = new ProxyCommand[record.GetActiveEntries().Length];
		name = FormatText(ResourceStrings.grv(2000335693), record.GetDateText());
		context.SetHasNotes(true);
		context.SetHasTitle(true);
		// The next group is considered only when the last shift of an editable group is
		// removed, and only if its first shift has entries.
		if (record != record.GetGroup().GetLastShift())
		{
			return;
		}
		if (!record.GetGroup().IsTemplate())
		{
			RosterGroup next = record.GetGroup().GetNextGroup();
			if (next != null && next.HasShifts() && next.GetFirstShift().GetAllEntries().Count > 0)
			{
				context.GetGroups().Add(next);
			}
		}
	}
	protected override int OnBegin()
	{
		int index = 0;
		// The active entries are copied into a list before the shift is deleted below.
		System.Collections.Generic.List<Booking2> entries = new System.Collections.Generic.List<Booking2>(day.GetActiveEntries());
		foreach (Booking2 entry in entries)
		{
			commands[index] = new ProxyCommand(entry);
			commands[index].Begin();
			index++;
		}
		foreach (WorkspaceSession session in day.GetGroup().GetEntries())
		{
			session.GetOwnerSchema().SetEnabled(true);
		}
		day.GetGroup().DeleteShift(day);
		day.GetGroup().SetModified(true);
		isActive = true;
		return 0;
	}
	protected override int OnEnd()
	{
		// The shift is re-added before the commands are ended, which reverses the order used in
		// OnBegin.
		day.GetGroup().AddShift(day);
		foreach (ProxyCommand command in commands)
		{
			command.End();
		}
		foreach (WorkspaceSession session in day.GetGroup().GetEntries())
		{
			session.GetOwnerSchema().SetEnabled(true);
		}
		day.GetGroup().SetModified(true);
		isActive = false;
		return 0;
	}
}
