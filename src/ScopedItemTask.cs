/*
 * Applies a new ElementState either to one item or to every item in a roster group that shares a
 * trait chosen by a ChangeHandle scope. The previous state at the same priority is saved for each
 * item, and OnEnd restores it. The constructor rejects a null item and names the task by the
 * item's kind. OnBegin gathers the items, and ApplyState gives each item its own clone of the new
 * state, keeping the item's current start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using MigraDocCore.Rendering;

sealed class ScopedItemTask : ProcessorBase
{
	private ElementState newState;
	private ChangeHandle scope;
	private RosterGroup group;
	private DataRepository target;
	private bool isApplied;
	private System.Collections.Generic.Dictionary<DataRepository, ElementState> previousStates;
	public ScopedItemTask(DataRepository item, ElementState state, ChangeHandle range, RosterGroup rosterGroup)
	{
		if (item == null)
		{
			throw new System.ArgumentNullException(ResourceStrings.grv(2000334870));
		}
		target = item;
		group = rosterGroup;
		newState = state;
		scope = range;
		previousStates = new System.Collections.Generic.Dictionary<DataRepository, ElementState>();
		if (item is WorkspaceSession)
		{
			name = FormatText(ResourceStrings.grv(2000334901), ((WorkspaceSession)item).GetOwnerName());
		}
		else if (item is Booking2)
		{
			name = FormatText(ResourceStrings.grv(2000334887), ((Booking2)item).GetTitle());
		}
		else
		{
			name = FormatText(ResourceStrings.grv(2000334929));
		}
		context.SetHasTitle(true);
	}
	protected override int OnBegin()
	{
		if (group != null)
		{
			group.SetIsExpanded(true);
		}
		System.Collections.Generic.List<DataRepository> items = new System.Collections.Generic.List<DataRepository>();
		Booking2 booking = target as Booking2;
		WorkspaceSession session = target as WorkspaceSession;
		bool isBooking = booking != null;
		// Only Instance works without a group. Position and Status compare sessions from
		// GetEntries and need the target to be a WorkspaceSession. Type, Date and DayOfWeek
		// compare GetAllItems and need a Booking2. All chooses its source from the target's kind.
		// An unlisted scope leaves the list empty.
		switch (scope)
		{
			case ChangeHandle.Instance:
				items.Add(target);
				break;
			case ChangeHandle.Position:
				items.AddRange(group.GetEntries().Where(other => other.GetOwnerLayout() == session.GetOwnerLayout()).Cast<DataRepository>().ToList());
				break;
			case ChangeHandle.Status:
				items.AddRange(group.GetEntries().Where(other => other.IsFullTime() == session.IsFullTime()).Cast<DataRepository>().ToList());
				break;
			case ChangeHandle.Type:
				items.AddRange(PlacementExtensions.GetAllItems(group).Where(other => other.GetStyle() == booking.GetStyle()).Cast<DataRepository>().ToList());
				break;
			case ChangeHandle.Date:
				items.AddRange(PlacementExtensions.GetAllItems(group).Where(other => other.GetSchedule() == booking.GetSchedule()).Cast<DataRepository>().ToList());
				break;
			case ChangeHandle.DayOfWeek:
				items.AddRange(PlacementExtensions.GetAllItems(group).Where(other => other.GetSchedule().GetDate().DayOfWeek == booking.GetSchedule().GetDate().DayOfWeek).Cast<DataRepository>().ToList());
				break;
			case ChangeHandle.All:
				if (isBooking)
				{
					items.AddRange(PlacementExtensions.GetAllItems(group).Cast<DataRepository>().ToList());
				}
				else
				{
					items.AddRange(group.GetEntries().Cast<DataRepository>().ToList());
				}
				break;
		}
		items.ForEach(Apply);
		// isApplied is set only after the first run, so a repeated OnBegin re-applies the state
		// but keeps the states saved the first time.
		isApplied = true;
		isActive = true;
		return 0;
	}
	protected override int OnEnd()
	{
		if (group != null)
		{
			group.SetIsExpanded(true);
		}
		foreach (System.Collections.Generic.KeyValuePair<DataRepository, ElementState> entry in previousStates)
		{
			// Each saved previous state is added back to its own item, undoing the change item by
			// item.
			entry.Key.GetAttributes().Add(entry.Value);
		}
		isActive = false;
		return 0;
	}
	private void ApplyState(DataRepository item)
	{
		ElementState current = item.GetAttributes().Get(newState.GetPriority());
		if (!isApplied)
		{
			// Saved states are keyed by item, so an item listed twice keeps one entry.
			previousStates[item] = current;
		}
		// Cloning gives every item a separate state object. Copying the current start means only
		// the other properties of the new state take effect.
		ElementState state = newState.Clone();
		state.SetStart(current.GetStart());
		item.GetAttributes().Add(state);
	}
	private void Apply(DataRepository item)
	{
		ApplyState(item);
	}
}
