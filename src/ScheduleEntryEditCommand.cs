using System;

/// <summary>
/// Represents a command that adds or changes a schedule entry
/// </summary>
internal sealed class ScheduleEntryEditCommand : ProcessorBase
{
	private Booking m_Booking;
	private Booking m_OldValues;
	private Booking m_NewValues;
	private bool m_IsNew;
	private ReportFilter m_Filter;

	/// <summary>
	/// Initializes a new instance of the <see cref="ScheduleEntryEditCommand"/> class.
	/// </summary>
	/// <param name="entry">The <see cref="ListEntry"/> of the booking</param>
	/// <param name="start">The start of the booking</param>
	/// <param name="end">The end of the booking</param>
	/// <param name="flag">The flag of the booking</param>
	/// <param name="note">The note of the booking</param>
	/// <param name="filter">The <see cref="ReportFilter"/> that holds the booking</param>
	/// <param name="existing">The <see cref="Booking"/> to change, or null to add a new one</param>
	public ScheduleEntryEditCommand(ListEntry entry, DateTime start, DateTime end, bool flag, string note, ReportFilter filter, Booking existing)
	{
		m_Filter = filter;
		// A null existing booking means the command adds a new one; old and new value copies are
		// then left null.
		if (existing == null)
		{
			name = FormatText(ResourceStrings.Get(2000336341), new string[] { entry.GetPrimaryText(), filter.GetOwnerName() });
			m_IsNew = true;
			var booking = new Booking();
			booking.SetEntry(entry);
			booking.SetStart(start);
			booking.SetEnd(end);
			booking.SetFlag(flag);
			booking.SetNote(note);
			m_Booking = booking;
		}
		else
		{
			name = FormatText(ResourceStrings.Get(2000336327), new string[] { existing.GetEntry().GetPrimaryText(), filter.GetOwnerName() });
			m_IsNew = false;
			m_Booking = existing;

			// The current values are captured here, and undo restores the booking to exactly these
			// values.
			var oldValues = new Booking();
			oldValues.SetEntry(existing.GetEntry());
			oldValues.SetStart(existing.GetStart());
			oldValues.SetEnd(existing.GetEnd());
			oldValues.SetFlag(existing.GetFlag());
			oldValues.SetNote(existing.GetNote());
			m_OldValues = oldValues;

			var newValues = new Booking();
			newValues.SetEntry(entry);
			newValues.SetStart(start);
			newValues.SetEnd(end);
			newValues.SetNote(note);
			newValues.SetFlag(flag);
			m_NewValues = newValues;
		}
		enabled = false;
		context.SetRefreshEntries(true);
	}

	/// <summary>
	/// Executes the command
	/// </summary>
	protected override int OnBegin()
	{
		if (m_IsNew)
		{
			// The same booking instance is added on every redo and removed on every undo.
			m_Filter.AddItem(m_Booking);
		}
		else
		{
			m_Booking.SetStart(m_NewValues.GetStart());
			m_Booking.SetEnd(m_NewValues.GetEnd());
			m_Booking.SetEntry(m_NewValues.GetEntry());
			m_Booking.SetFlag(m_NewValues.GetFlag());
			m_Booking.SetNote(m_NewValues.GetNote());
			m_Booking.SetModified(true);
		}
		// The items are re-sorted after each change, because the start may have moved.
		m_Filter.SortItems();
		isActive = true;
		return 0;
	}

	/// <summary>
	/// Undoes the command
	/// </summary>
	protected override int OnEnd()
	{
		// Restore values
		if (m_IsNew)
		{
			m_Filter.RemoveItem(m_Booking);
		}
		else
		{
			m_Booking.SetStart(m_OldValues.GetStart());
			m_Booking.SetEnd(m_OldValues.GetEnd());
			m_Booking.SetEntry(m_OldValues.GetEntry());
			m_Booking.SetFlag(m_OldValues.GetFlag());
			m_Booking.SetNote(m_OldValues.GetNote());
			m_Booking.SetModified(true);
		}
		m_Filter.SortItems();
		isActive = false;
		return 0;
	}
}
