/*
 * Asks the user to confirm a shift assignment when it trips any of the enabled warnings.
 * CanAssignShift runs the checks in a fixed order, availability, back-to-back, minimum duration
 * and then maximum shifts per day, and stops with false as soon as the user cancels a prompt. A
 * check whose setting is off, or whose limit is not reached, passes silently.
 */
using System;
using System.Windows.Forms;
using SOLMERENRoster.Properties;
internal static class ShiftWarnings
{
static bool ConfirmBackToBack(StaffRoster roster, TrackedItem shift)
{
DialogResult result = MessageDialogs.ShowQuestion(Strings.Get(607513218), MessageBoxButtons.OKCancel,
new string[] { roster.GetEmployeeName(), shift.Label() });
if (result == DialogResult.Cancel) return false;
return true;
}
static bool ConfirmMinimumDuration(StaffRoster roster, TrackedItem shift)
{
DialogResult result = MessageDialogs.ShowQuestion(Strings.Get(607513276), MessageBoxButtons.OKCancel,
new string[] { roster.GetEmployeeName(),
DisplayFormatter.FormatHours(Settings.Default.MinMinutesOnAShift / 60f), shift.Label() });
if (result == DialogResult.Cancel) return false;
return true;
}
static bool ConfirmAvailability(StaffRoster roster, string date)
{
DialogResult result = MessageDialogs.ShowQuestion(Strings.Get(607513262), MessageBoxButtons.OKCancel,
new string[] { roster.GetEmployeeName(), date });
if (result == DialogResult.Cancel) return false;
return true;
}
static bool ConfirmMaxShiftsPerDay(StaffRoster roster, DayRecord day, int count)
{
DialogResult result = MessageDialogs.ShowQuestion(Strings.Get(607513304), MessageBoxButtons.OKCancel,
new string[] { roster.GetEmployeeName(), count.ToString(), day.GetDisplayDate() });
if (result == DialogResult.Cancel) return false;
return true;
}
static bool CheckMaxShiftsPerDay(StaffRoster roster, TrackedItem shift, TrackedItem excluded)
{
// Counts the employee's other shifts already on the shift's source day, leaving out the excluded
// one, from both the day's entries and its pending entries.
if (!Settings.Default.UseMaxShiftsPerDayWarning) return true;
int count = 0;
foreach (TrackedItem entry in shift.Source().GetEntries())
{
if (entry.ContainsChild(roster) && entry != excluded)
{
TimeRange period = roster.GetConflicts().GetPeriod(entry);
if (period.IsOnDayOf(shift.Source())) count++;
}
}
foreach (TrackedItem pending in shift.Source().GetPendingEntries())
{
if (pending.HasChildWith(roster.GetEmployee()) && pending != excluded)
{
if (roster.GetConflicts().GetPeriod(pending).IsOnDayOf(shift.Source())) count++;
}
}
// The count excludes the new shift; e.g. with a maximum of 2 and two existing shifts, 2 is not
// below 2 so the user is asked.
if (count < Settings.Default.MaxShiftsPerDay) return true;
else return ConfirmMaxShiftsPerDay(roster, shift.Source(), count);
}
static bool CheckMinimumDuration(StaffRoster roster, TrackedItem shift, TimeRange period)
{
if (!Settings.Default.UseMinWorkMinWarning) return true;
// Hours are turned into minutes for comparison; e.g. a 0.5-hour period is 30 minutes, which
// prompts when the minimum is 45.
if (period.DurationHours() * 60f < Settings.Default.MinMinutesOnAShift)
{
return ConfirmMinimumDuration(roster, shift);
}
return true;
}
/// <summary>
/// Returns true only if every enabled check passes or the user accepts each prompt.
/// </summary>
public static bool CanAssignShift(StaffRoster roster, TrackedItem shift, TrackedItem excluded, ConstraintSet constraints, TimeRange period, bool checkAvailability)
{
// The prompt shows the date of the period's start, formatted with a localized pattern.
if (checkAvailability && Settings.Default.UseTimeAvailabilityWarning)
{
DateTime start = period.GetStart();
DateTime date = start.Date;
if (!ConfirmAvailability(roster, date.ToString(Strings.Get(607516669))))
{
return false;
}
}
if (Settings.Default.UseBackToBackWarnings)
{
// The back-to-back prompt appears when the connection checker reports true for this period.
if (ConnectionChecker.HasValidConnection(roster, shift, excluded, constraints, period))
{
if (!ConfirmBackToBack(roster, shift))
{
return false;
}
}
}
if (!CheckMinimumDuration(roster, shift, period)) return false;
if (!CheckMaxShiftsPerDay(roster, shift, excluded)) return false;
return true;
}
}
