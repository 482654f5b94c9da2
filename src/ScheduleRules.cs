using System;

/// <summary>
/// Checks bookings against the time windows of a workspace session.
/// </summary>
internal static class ScheduleRules
{
	/// <summary>
	/// Returns a value indicating whether the booking can be applied with the given settings.
	/// </summary>
	public static bool IsApplicable(WorkspaceSession session, Booking2 booking, PageSettings2 settings)
	{
		// A booking outside the owner's schema is never applicable, whatever the settings.
		if (!session.GetOwnerSchema().Contains(booking))
		{
			return false;
		}

		// Refuse when the owner already has an item after the booking's period.
		if (session.GetOwner().HasItemAfter(booking.GetPeriod()))
		{
			return false;
		}

		TimeWindow window = session.GetOwnerSchema().GetTimeWindow(booking.GetSchedule());
		// A window ending at 23:59 is extended to the booking's end before any of the checks
		// below.
		if (window.GetEndHour() == 23 && window.GetEndMinute() == 59)
		{
			window.SetEnd(booking.GetPeriod().GetEnd());
		}

		TimeWindow period = booking.GetPeriod();
		// Full containment accepts at once; the settings rules below only judge partial fits.
		if (period.IsWithin(window))
		{
			return true;
		}

		// With landscape set, the window may not start after the period start shifted by the top
		// margin.
		if (settings.GetLandscape() && !window.IsStartNotAfter(period.ShiftStart(settings.GetMarginTop())))
		{
			return false;
		}

		// With header set, the window must end at or after the period end shrunk by the bottom
		// margin.
		if (settings.GetHeader() && !window.EndsAtOrAfterEnd(period.ShrinkEnd(settings.GetMarginBottom())))
		{
			return false;
		}

		// Without footer or border rules no overlap measure is needed.
		if (!settings.GetFooterVisible() && !settings.GetBorders())
		{
			return true;
		}

		// The overlap is the intersection: the later of the two starts and the earlier of the two
		// ends.
		DateTime start = window.IsBefore(period) ? period.GetStart() : window.GetStart();
		DateTime end = window.EndsAfterEnd(period) ? period.GetEnd() : window.GetEnd();
		TimeWindow overlap = new TimeWindow(start, end);
		float overlapHours = overlap.GetDurationHours();

		// The right margin is in minutes, so 30 requires at least 0.5 hours of overlap.
		if (settings.GetFooterVisible() && overlapHours < settings.GetMarginRight() / 60d)
		{
			return false;
		}

		// The left margin is a percentage of the period: an 8-hour period with 25 needs at least 2
		// overlap hours.
		if (settings.GetBorders() && period.GetDurationHours() * settings.GetMarginLeft() / 100f > overlapHours)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Calculates a time slot of the given length for the booking, clipped to the allowed window.
	/// </summary>
	public static TimeWindow ComputeSlot(WorkspaceSession session, Booking2 booking, int minutes)
	{
		TimeWindow window = session.GetOwnerSchema().GetTimeWindow(booking.GetSchedule());
		TimeWindow slot = new TimeWindow(window.GetStart(), window.GetEnd());

		// The slot starts at the later of booking start and window start, then runs for the given
		// minutes.
		slot.SetStart(booking.GetPeriod().GetStart() < window.GetStart() ? window.GetStart() : booking.GetPeriod().GetStart());
		slot.SetEnd(slot.GetStart().AddMinutes(minutes));

		TimeWindow period = booking.GetPeriod();
		// The end is clipped to the window end when the period runs past it without a start day,
		// otherwise to the period end.
		if (period.EndsAfterEnd(window) && !period.IsStartDaySet())
		{
			slot.SetEnd(window.GetEnd());
		}
		else if (slot.EndsAfterEnd(booking.GetPeriod()))
		{
			slot.SetEnd(booking.GetPeriod().GetEnd());
		}

		// Throws rather than returning a slot outside the booking's period.
		ValidateRange(slot, booking, session, true);
		return slot;
	}

	/// <summary>
	/// Returns a value indicating whether the range lies within the allowed window of the booking's day.
	/// </summary>
	public static bool IsWithinLimit(WorkspaceSession session, TimeWindow range, Booking2 booking)
	{
		// Without a start day the range is checked against the booking's day, or against the next
		// day's window.
		if (!range.IsStartDaySet())
		{
			if (range.IsOnDayOf(booking.GetSchedule()))
			{
				return range.IsWithin(session.GetOwnerSchema().GetTimeWindow(booking.GetSchedule()));
			}

			DayRecord nextDay = booking.GetSchedule().GetNextDay();
			// With no next day, or the owner missing from its group, no limit applies.
			if (nextDay == null || !nextDay.GetGroup().HasEntryWithKey(session.GetOwner()))
			{
				return true;
			}

			return range.IsWithin(session.GetOwnerSchema().GetTimeWindow(nextDay));
		}

		TimeWindow adjusted = range;
		// With a start day, the range is stretched to 23:59 of its start day before the check.
		adjusted.SetEnd(DateTimeExtensions.WithHourMinute(adjusted.GetStart(), 23, 59));
		return adjusted.IsWithin(session.GetOwnerSchema().GetTimeWindow(booking.GetSchedule()));
	}

	/// <summary>
	/// Validates the range against the booking's period; optionally throws when it is invalid.
	/// </summary>
	public static bool ValidateRange(TimeWindow range, Booking2 booking, WorkspaceSession session, bool throwOnError)
	{
		// A range outside the period or with its start after its end is invalid.
		if (!range.IsWithin(booking.GetPeriod()) || range.GetStart() > range.GetEnd())
		{
			if (throwOnError)
			{
				// Without a session the owner text falls back to a fixed resource string.
				string owner = session != null
					? session.GetOwnerName() + ResourceStrings.GetString(2000336555) + session.GetIdentifier()
					: ResourceStrings.GetString(2000305373);
				string format = ResourceStrings.GetString(2000305359);
				throw new ArgumentException(string.Format(format, range.FormatDateRange(), booking.GetPeriod().FormatDateRange(), owner));
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Throws when the allowed window of the booking does not fit its period.
	/// </summary>
	public static void EnsureValid(WorkspaceSession session, Booking2 booking)
	{
		TimeWindow allowed = session.GetOwnerRoot().GetAllowedWindow(booking);
		if (!allowed.IsWithin(booking.GetPeriod()) || allowed.GetStart() > allowed.GetEnd())
		{
			string format = ResourceStrings.GetString(2000305189);
			throw new ArgumentException(string.Format(format,
				booking.GetPeriod().FormatDateRange(),
				session.GetOwnerName() + ResourceStrings.GetString(2000336555) + session.GetIdentifier(),
				allowed.FormatDateRange()));
		}
	}
}
