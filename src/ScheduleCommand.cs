/*
 * Adds a Booking2 for an employee to a day on Begin and removes it on End. When the time window's
 * start day is set and the day has no next day, the constructor may prepare a BookDayCommand for
 * the following day, either in the same group or at the start of a group created one day later.
 * That command begins before the booking and ends after it. The constructor also records in
 * context the columns, groups or key column affected. The first Begin writes sheet rows and sets
 * each session's allowed flag, and later Begins skip this.
 */
using System;
using System.Linq;

internal sealed class ScheduleCommand : ProcessorBase
{
	/// <summary>
	/// Matches a group created one day after the booked day; TimeSpan.Days counts whole days, so a
	/// gap of 1 day 20 hours also matches.
	/// </summary>
	private sealed class NextDayFilter
	{
		public DayRecord booking;

		public bool IsNextDay(RosterGroup group)
		{
			return (group.GetCreatedDate() - this.booking.GetDate()).Days == 1;
		}
	}

	private Booking2 booking;

	private bool exported;

	private DayRecord targetDay;

	private BookDayCommand followUpCommand;

	public bool HasRemainder()
	{
		return this.followUpCommand != null;
	}

	public ScheduleCommand(string employeeName, DayRecord day, TimeWindow window, TimeBlock block, LabelStyle style)
	{
		ScheduleCommand.NextDayFilter filter = new ScheduleCommand.NextDayFilter();
		filter.booking = day;
		this.booking = new Booking2(employeeName, filter.booking, window, block, style);
		this.name = this.FormatText(ResourceStrings.grv(2000335802), new string[]
		{
			employeeName,
			filter.booking.GetDateLabel()
		});
		this.targetDay = filter.booking;
		bool flag = false;
		bool flag2 = false;
		RosterGroup nextGroup = null;
		DayRecord nextDay = null;
		// nextDay is assigned only when the start day is set, so otherwise it stays null.
		if (window.IsStartDaySet() && (nextDay = this.targetDay.GetNextDay()) == null)
		{
			// Not the group's last day, which is created date plus count minus one; for example,
			// created on the 1st with 7 days the last is the 7th, so a booking on the 5th books
			// the 6th in the same group.
			if (filter.booking.GetDate() != filter.booking.GetGroup().GetCreatedDate().AddDays((double)(filter.booking.GetGroup().GetDayCount() - 1)))
			{
				this.followUpCommand = new BookDayCommand(filter.booking.GetDate().AddDays(1.0), filter.booking.GetGroup());
				flag = true;
			}
			else if (!filter.booking.GetGroup().IsTemplate())
			{
				// On a non-template group's last day, the next group is used only if its first
				// shift is not on its created date.
				nextGroup = filter.booking.GetGroup().GetHost().GetGroups().FirstOrDefault(new Func<RosterGroup, bool>(filter.IsNextDay));
				if (nextGroup != null)
				{
					PayCalculator.PrepareRosterRules(nextGroup);
					if (nextGroup.GetFirstShift().GetDate() != nextGroup.GetCreatedDate())
					{
						this.followUpCommand = new BookDayCommand(nextGroup.GetCreatedDate(), nextGroup);
						flag2 = true;
					}
				}
			}
		}
		if (flag2)
		{
			this.context.GetGroups().Add(nextGroup);
		}
		else if (flag)
		{
			this.context.SetHasNotes(true);
		}
		else if (nextDay == null)
		{
			this.context.SetKeyColumn(this.booking.GetSchedule());
		}
		else
		{
			this.context.GetColumns().Add(this.targetDay);
			if (nextDay.GetGroup() != filter.booking.GetGroup())
			{
				this.context.GetGroups().Add(nextDay.GetGroup());
			}
			else
			{
				this.context.GetColumns().Add(nextDay);
			}
		}
		this.context.SetHasTitle(true);
	}

	protected override int OnBegin()
	{
		if (this.followUpCommand != null)
		{
			this.followUpCommand.Begin();
		}
		// A start-day booking is also listed on the next day, which the follow-up command has
		// created by now.
		this.targetDay.AddEntry(this.booking);
		if (this.booking.GetPeriod().IsStartDaySet() && this.targetDay.GetNextDay() != null)
		{
			this.targetDay.GetNextDay().GetAllEntries().Add(this.booking);
		}
		// The export and allowed-flag pass run only on the first Begin.
		if (!this.exported)
		{
			SheetExporter.WriteSheetRows(this.booking, this.targetDay.GetGroup().GetHost());
			foreach (WorkspaceSession current in this.targetDay.GetGroup().GetEntries())
			{
				TimeWindow window = current.GetOwnerSchema().GetRule(this.targetDay);
				if (this.booking.GetPeriod().IsDisjoint(window))
				{
					current.GetOwnerSchema().SetAllowed(this.booking, false);
				}
				else
				{
					current.GetOwnerSchema().SetAllowed(this.booking, true);
				}
				current.GetOwnerSchema().SetEnabled(true);
			}
			this.exported = true;
		}
		this.isActive = true;
		return 0;
	}

	protected override int OnEnd()
	{
		// The follow-up ends last, so the next day still exists when the booking is removed from
		// it.
		this.booking.GetSchedule().RemoveEntry(this.booking);
		if (this.booking.GetPeriod().IsStartDaySet() && this.targetDay.GetNextDay() != null)
		{
			this.targetDay.GetNextDay().GetAllEntries().Remove(this.booking);
		}
		this.isActive = false;
		if (this.followUpCommand != null)
		{
			this.followUpCommand.End();
		}
		return 0;
	}
}
