/// <summary>
/// Represents a command that changes the time window of a booking
/// </summary>
internal sealed class TimeRangeEditCommand : ProcessorBase
{
	private Booking2 m_Booking;
	private WorkspaceSession m_Session;
	private TimeWindow m_NewWindow;
	private TimeWindow m_OldWindow;
	private DayRecord m_NextDay;
	/// <summary>
	/// Index 0 is the booking's own day window and index 1 is the following day's window.
	/// </summary>
	private TimeWindow[] m_AdjustedWindows = new TimeWindow[2];
	private TimeWindow[] m_OriginalWindows = new TimeWindow[2];
	private bool[] m_Adjusted = new bool[2];

	/// <summary>
	/// Initializes a new instance of the <see cref="TimeRangeEditCommand"/> class.
	/// </summary>
	/// <param name="session">The <see cref="WorkspaceSession"/> that owns <paramref name="booking"/></param>
	/// <param name="booking">The <see cref="Booking2"/> to change</param>
	/// <param name="newWindow">The <see cref="TimeWindow"/> to change the booking to</param>
	public TimeRangeEditCommand(WorkspaceSession session, Booking2 booking, TimeWindow newWindow)
	{
		m_Booking = booking;
		m_Session = session;
		m_NewWindow = newWindow;
		m_OldWindow = m_Session.GetOwnerRoot().GetWindow(m_Booking);
		m_NextDay = m_Booking.GetSchedule().GetNextDay();

		name = FormatText(ResourceStrings.Get(2000338849), new string[] { session.GetOwnerName(), m_Booking.GetTitle(), booking.GetSchedule().GetDateLabel() });

		m_OriginalWindows[0] = m_Session.GetOwnerSchema().GetWindow(m_Booking.GetSchedule());
		// The next day's window is used only when that day exists and its group contains the
		// owner; otherwise it is left empty.
		if (m_NextDay != null && m_NextDay.GetGroup().Contains(m_Session.GetOwner()))
		{
			m_OriginalWindows[1] = m_Session.GetOwnerSchema().GetWindow(m_NextDay);
		}
		else
		{
			m_OriginalWindows[1] = TimeWindow.Empty();
		}

		// Only one day is ever widened: the next day when the new window is not on the booking's
		// day, otherwise the booking's own day.
		if (!newWindow.IsOnDayOf(m_Booking.GetSchedule()))
		{
			AdjustWindow(1);
		}
		else
		{
			AdjustWindow(0);
		}

		context.Register(m_Booking);
		context.SetRefreshSchedule(true);
		context.SetRefreshTotals(true);
	}

	/// <summary>
	/// Gets whether a day window had to be widened to hold the new time window
	/// </summary>
	public bool HasAdjustedBounds()
	{
		if (m_Adjusted[0])
			return true;
		return m_Adjusted[1];
	}

	/// <summary>
	/// Executes the command
	/// </summary>
	protected override int OnBegin()
	{
		// Checks the new window before anything is changed; undo checks the old window in the same
		// way.
		ScheduleRules.ValidateRange(m_NewWindow, m_Booking, m_Session, true);

		if (m_Adjusted[0])
		{
			m_Session.GetOwnerSchema().SetWindow(m_Booking.GetSchedule(), m_AdjustedWindows[0]);
			m_Session.GetOwnerSchema().SetModified(true);
		}
		else if (m_Adjusted[1])
		{
			m_Session.GetOwnerSchema().SetWindow(m_NextDay, m_AdjustedWindows[1]);
			m_Session.GetOwnerSchema().SetModified(true);
			// The next day's group is marked modified separately only when it is not the booking's
			// own group.
			if (!object.ReferenceEquals(m_NextDay.GetGroup(), m_Booking.GetSchedule().GetGroup()))
			{
				m_NextDay.GetGroup().SetModified(true);
			}
		}
		m_Session.GetOwnerRoot().SetWindow(m_Booking, m_NewWindow);
		m_Session.GetOwnerRoot().SetModified(true);
		isActive = true;
		return 0;
	}

	/// <summary>
	/// Undoes the command
	/// </summary>
	protected override int OnEnd()
	{
		ScheduleRules.ValidateRange(m_OldWindow, m_Booking, m_Session, true);

		// Restore values
		if (m_Adjusted[0])
		{
			m_Session.GetOwnerSchema().SetWindow(m_Booking.GetSchedule(), m_OriginalWindows[0]);
			m_Session.GetOwnerSchema().SetModified(true);
		}
		else if (m_Adjusted[1])
		{
			m_Session.GetOwnerSchema().SetWindow(m_NextDay, m_OriginalWindows[1]);
			m_Session.GetOwnerSchema().SetModified(true);
		}
		m_Session.GetOwnerRoot().SetWindow(m_Booking, m_OldWindow);
		m_Session.GetOwnerRoot().SetModified(true);
		isActive = false;
		return 0;
	}

	private void AdjustWindow(int index)
	{
		// An unset day window is never widened and keeps its adjusted flag false.
		if (m_OriginalWindows[index].IsUnset())
			return;

		TimeWindow window = m_OriginalWindows[index];
		// On the booking's own day, a window with its start day set pushes the day's end to 23:59.
		// For example, 08:00–17:00 becomes 08:00–23:59.
		if (index == 0 && m_NewWindow.IsStartDaySet())
		{
			if (!(window.GetEndHour() == 23 && window.GetEndMinute() == 59))
			{
				m_Adjusted[index] = true;
				window.SetEnd(DateTimeExtensions.WithHourMinute(window.GetEnd(), 23, 59));
			}
		}
		else if (m_NewWindow.EndsAfterEnd(m_OriginalWindows[index]))
		{
			m_Adjusted[index] = true;
			window.SetEnd(m_NewWindow.GetEnd());
		}

		// The start check is applied after the end check, so both edges can be widened by the same
		// edit.
		if (m_NewWindow.IsBefore(m_OriginalWindows[index]))
		{
			m_Adjusted[index] = true;
			window.SetStart(m_NewWindow.GetStart());
		}
		m_AdjustedWindows[index] = window;
	}
}
