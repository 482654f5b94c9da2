using System;
using System.Collections.Generic;


/// <summary>
/// Locking the Roster.
/// </summary>
internal sealed class ItemStateCommand : FormComponentBase
{
	private StaffRoster m_person;
	private bool m_bWasLocked;
	private bool m_bAcceptableLocked;

	/// <summary>
	/// The previous lock state is captured here, so the command must be built before anything
	/// changes the roster.
	/// </summary>
	public ItemStateCommand(StaffRoster shiftFrameAfterEdit, bool lockShiftOrNot)
	{
		m_person = shiftFrameAfterEdit;
		m_bWasLocked = shiftFrameAfterEdit.GetIsLocked();
		m_bAcceptableLocked = lockShiftOrNot;
		
		// Every shift of this person is marked affected and the document is marked dirty as soon
		// as the command is created, even before it executes.
		context.SetItems(new List<TrackedItem>(shiftFrameAfterEdit.GetShifts()));
		context.SetDirty(true);
		
		displayName = String.Format("{0} shift \"{1}\"", lockShiftOrNot?"Locking":"Unlocking", m_person.GetEmployeeName());
	}

	/// <summary>
	/// Measure applies the requested lock state, and GetSize restores the state captured at
	/// construction. Both always return 0.
	/// </summary>
	protected override int Measure()
	{
		m_person.SetIsLocked(m_bAcceptableLocked);
		m_person.SetSynced(true);

		isExpanded = true;

		return 0;
	}
	protected override int GetSize()
	{
		m_person.SetIsLocked(m_bWasLocked);
		m_person.SetSynced(true);
		isExpanded = false;

		return 0;
	}
}
