/*
 * A settings holder for a rule, a calendar and working days. The setters store references as
 * given, and GetWorkingDays returns the stored array itself, so changes made by a caller show up
 * here.
 */
using System;

internal sealed class ScheduleSettings
{
	private TimeBlock rule;
	private Calendar calendar;
	private DayOfWeek[] workingDays;

	public TimeBlock GetRule()
	{
		return rule;
	}

	public void SetRule(TimeBlock value)
	{
		rule = value;
	}

	public Calendar GetCalendar()
	{
		return calendar;
	}

	public void SetCalendar(Calendar value)
	{
		calendar = value;
	}

	public DayOfWeek[] GetWorkingDays()
	{
		return workingDays;
	}

	public void SetWorkingDays(DayOfWeek[] value)
	{
		workingDays = value;
	}
}
