/*
 * Removes a day record from its group and puts it back through two opposite overrides: Measure
 * runs a link command for each entry and then marks the record deleted, while GetSize re-adds the
 * record and calls Calculate on those same commands. Both mark every bookmark's contract and the
 * group as synced, and isExpanded records which step ran last. GetSize expects Measure to have run
 * first, since it uses the commands Measure created.
 */
using System.Collections.Generic;

internal sealed class GroupAttachCommand : FormComponentBase
{
	private DayRecord record;

	private LinkAppointmentCommand[] linkCommands;

	public GroupAttachCommand(DayRecord record)
	{
		this.record = record;
		// Sized to the entry count at construction; Measure fills one slot per entry in entry
		// order.
		this.linkCommands = new LinkAppointmentCommand[record.GetEntries().Length];
		this.displayName = string.Format(Strings.atg("SOLMERENRibbon.UserInterface.Cmd.CommandRoster.Title_add"), record.FormatDateText());
		this.context.dhy(true);
		this.context.dhq(true);
		// When the last record of an unloaded group is removed, a loaded following folder that
		// still has pending entries is recorded in the context as well.
		if (record == record.GetGroup().LastRecord() && !record.GetGroup().IsLoaded())
		{
			Folder next = record.GetGroup().NavigateDown();
			if (next != null && next.IsDataLoaded() && next.FirstRecord().GetPendingEntries().Count > 0)
			{
				this.context.dil().Add(next);
			}
		}
	}

	protected override int Measure()
	{
		int num = 0;
		foreach (TrackedItem current in new List<TrackedItem>(this.record.GetEntries()))
		{
			this.linkCommands[num] = new LinkAppointmentCommand(current);
			this.linkCommands[num].__nbe6b97594e03a71d501ddca7();
			num++;
		}
		foreach (StaffRoster current2 in this.record.GetGroup().Bookmarks())
		{
			current2.GetContract().eyd(true);
		}
		this.record.GetGroup().MarkRecordDeleted(this.record);
		this.record.GetGroup().SetSynced(true);
		this.isExpanded = true;
		return 0;
	}

	protected override int GetSize()
	{
		this.record.GetGroup().AddRecord(this.record);
		LinkAppointmentCommand[] array = this.linkCommands;
		for (int i = 0; i < array.Length; i++)
		{
			LinkAppointmentCommand command = array[i];
			command.Calculate();
		}
		foreach (StaffRoster current in this.record.GetGroup().Bookmarks())
		{
			current.GetContract().eyd(true);
		}
		this.record.GetGroup().SetSynced(true);
		this.isExpanded = false;
		return 0;
	}
}
