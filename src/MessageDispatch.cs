/*
 * Adds a named item to schedules through commands run by the shared command history, so the
 * changes go through its undo history. DispatchSchedule batches one command per eligible day and
 * runs the whole batch as a single command.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Утилита заполнения списка назначений синхронными более высокоуровневыми услугами
/// </summary>
internal static class MessageDispatch
{
	public static void ReportItem(Booking2 ts)
	{
		ScheduleCommand command = new ScheduleCommand(ts.GetTitle(), ts.GetSchedule(), ts.GetPeriod(), ts.GetStyle(), ts.GetOwner());
		CommandHistory.GetInstance().Execute(command);

		// HasRemainder is read after Execute here, but before execution in DispatchSchedule.
		if (command.HasRemainder())
		{
			string caption = "Элемент [{0}] добавлен в маршрут [{1}]";
			MessageDialogs.ShowInformationFormatted(caption, new string[] { ts.GetSchedule().GetNextDay().GetDateText(), ts.GetSchedule().GetNextDay().GetGroup().GetName() });
		}
	}

	public static void DispatchSchedule(Booking2 ts, Calendar analysisScope, System.DayOfWeek[] dayScope, RosterGroup dayFilter)
	{
		StringBuilder sbUnAllowed = new StringBuilder();
		bool exceptionFlag = false;
		string f;
		f = analysisScope == Calendar.Week ? "В маршруты на текущей неделе - {0}" : "В маршруты на текущий день - {0}";
		string msg1 = f;

		ItemSource msgCopy = new ItemSource(LocalizedText.GetTextUnflagged(msg1, new string[] { ts.GetTitle() }));
		List<DayRecord> added = new List<DayRecord>();

		foreach (DayRecord caM in dayFilter.GetShifts())
		{
			// In week scope only days whose weekday is in dayScope are used; in day scope every
			// shift is used.
			if (analysisScope == Calendar.Week && !dayScope.Contains(caM.GetDate().DayOfWeek))
				continue;

			// A day is skipped if it already has an entry of the same style or one whose title
			// matches case-insensitively after trimming the new title.
			if (caM.FindEntry(ts.GetStyle()) != null || caM.GetActiveEntries().Any(s => s.GetTitle().ToLower() == ts.GetTitle().Trim().ToLower()))
			{
				sbUnAllowed.Append(caM.GetDateLabel()).Append(", ");
				exceptionFlag = true; continue;
			}

			ScheduleCommand msg = new ScheduleCommand(ts.GetTitle(), caM, ts.GetPeriod().ForDate(caM.GetDate()), ts.GetStyle(), ts.GetOwner());
			if (msg.HasRemainder())
				added.Add(caM);
			msgCopy.ProcessFirst(msg);
		}

		// An empty batch is not run.
		if (msgCopy.ItemCount() > 0)
			CommandHistory.GetInstance().Execute(msgCopy);

		if (exceptionFlag)
		{
			// Drops the trailing ", ", so "A, B, " becomes "A, B".
			sbUnAllowed.Remove(sbUnAllowed.Length - 2, 2);
			string msg = "В один день нельзя назначать две и более процедуры одного типа.\nПроцедура [{0}] не добавлена в следующие контейнеры: [{1}]";

			MessageDialogs.ShowWarningFormatted(msg, new string[] { ts.GetTitle(), sbUnAllowed.ToString() });
		}

		added.ForEach(day => MessageDialogs.ShowInformationFormatted("Элемент [{0}] добавлен в маршрут [{1}]", new string[] { day.GetNextDay().GetDateText(), day.GetNextDay().GetGroup().GetName() }));
	}
}
