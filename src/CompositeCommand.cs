/*
 * Wraps one ScopedItemTask per element in a single command. Begin and End run every child's Begin
 * or End, and the display name is chosen from the repository's runtime type.
 */
using System.Collections.Generic;

/// <summary>
/// Runs a set of element changes as one undoable step.
/// </summary>
internal sealed class CompositeCommand : ProcessorBase
{
	private List<PendingChange> changes;

	public CompositeCommand(DataRepository repository, List<ElementState> elements, List<ChangeHandle> handles, RosterGroup group)
	{
		changes = new List<PendingChange>();
		WorkspaceSession session = repository as WorkspaceSession;
		Booking2 booking = repository as Booking2;

		// Elements and handles are paired by index, so handles needs at least as many entries as
		// elements, or the indexer throws.
		for (int i = 0; i < elements.Count; i++)
		{
			changes.Add(new ScopedItemTask(repository, elements[i], handles[i], group));
		}

		if (session != null)
		{
			name = FormatText(ResourceStrings.GetString(2000334925), new string[] { session.GetOwnerName() });
		}
		else if (booking != null)
		{
			name = FormatText(ResourceStrings.GetString(2000334887), new string[] { booking.GetTitle() });
		}
		else
		{
			name = FormatText(ResourceStrings.GetString(2000334929), new string[0]);
		}
		context.SetLayoutChanged(true);
	}

	protected override int OnBegin()
	{
		foreach (PendingChange change in changes)
		{
			change.Begin();
		}
		isActive = true;
		return 0;
	}

	/// <summary>
	/// Children are ended in the same order they were begun, not in reverse.
	/// </summary>
	protected override int OnEnd()
	{
		foreach (PendingChange change in changes)
		{
			change.End();
		}
		isActive = false;
		return 0;
	}
}
