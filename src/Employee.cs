/*
 * Tracks one employee's booked shifts and detects clashes between them. Each registered shift is
 * stored twice: as an entry in a list keyed by the id of the shift's source day, and as its period
 * keyed by the shift's own id. Register, Replace and Unregister keep both indexes in step, and
 * every query reads one or both. GetBusyPeriods gathers the periods that may block a day, and the
 * conflict, limit and free-slot queries build on it, with the previous or next day consulted so
 * that overnight shifts are caught.
 */
using System.Collections.Generic; using System.Linq;
sealed partial class ShiftConflictTracker
{
/// <summary>
/// Entries grouped by the id of the day the shift comes from, so a shift running past midnight
/// stays under its starting day.
/// </summary>
Dictionary<int, System.Collections.Generic.List<ShiftEntry>>
entriesByDay = new Dictionary<int, System.Collections.Generic.List<ShiftEntry>>();
/// <summary>
/// Period of each registered shift, keyed by shift id; GetPeriod, IsWithinLimits and
/// FindFreePeriodExcluding read it directly.
/// </summary>
Dictionary<int, TimeRange> periodsByShift = new Dictionary<int, TimeRange>();
bool enabled = false;
private sealed partial class ShiftEntry
{
TrackedItem shift = default(TrackedItem);
public TrackedItem GetShift() { return shift; }
public void SetShift(TrackedItem value) { shift = value; }
TimeRange period = default(TimeRange);
public TimeRange GetPeriod() { return period; }
public void SetPeriod(TimeRange value) { period = value; }
}
public bool GetEnabled() { return enabled; }
public void SetEnabled(bool value) { enabled = value; }
/// <summary>
/// Builds new lists of new entries carrying the same shift and period values; a null day list stays
/// null in the copy.
/// </summary>
public ShiftConflictTracker Clone()
{
var clone = new ShiftConflictTracker();
System.Collections.Generic.List<ShiftEntry> list;
foreach (var itemKey in entriesByDay.Keys)
{
var key = itemKey;
if (entriesByDay[key] == null) list = null;
else
{
list = new System.Collections.Generic.List<ShiftEntry>();
foreach (var trip in entriesByDay[key])
list.Add(new ShiftEntry(trip.GetShift(), trip.GetPeriod()));
}
clone.entriesByDay.Add(key, list);
}
foreach (var dict in periodsByShift)
{
clone.periodsByShift.Add(dict.Key, dict.Value);
}
return clone;
}
public bool HasConflict(DayRecord day) { return CountConflicts(day) > 0; }
/// <summary>
/// Counts entries from this day and from the previous day whose period lies on this day, so a shift
/// that starts the evening before and runs past midnight is counted too.
/// </summary>
public int CountConflicts(DayRecord day)
{
int num = 0;
if (entriesByDay.ContainsKey(day.GetId()))
{
if (entriesByDay[day.GetId()].Count > 0)
num += entriesByDay[day.GetId()].FindAll(ci => ci.GetPeriod().IsOnDayOf(day)).Count;
}
DayRecord previous = day.GetPreviousDay();
if (previous != null && entriesByDay.ContainsKey(previous.GetId()))
{
if (entriesByDay[previous.GetId()].Count > 0)
num += entriesByDay[previous.GetId()].FindAll(ci => ci.GetPeriod().IsOnDayOf(day)).Count;
}
return num;
}
public void Register(TrackedItem shift, TimeRange period)
{
// Runs the booking-rule check before either index is touched.
BookingRules.EnsureWithin(period, shift);
periodsByShift[shift.GetId()] = period;
// The entry is filed under the shift's source day, not under the day its period falls on.
int num = shift.Source().GetId();
if (!entriesByDay.ContainsKey(num))
{
entriesByDay.Add(num, new System.Collections.Generic.List<ShiftEntry>());
}
entriesByDay[num].Add(new ShiftEntry(shift, period));
}
/// <summary>
/// The shift must already be registered under its source day; the entry's period and the id index
/// are both updated.
/// </summary>
public void Replace(TrackedItem shift, TimeRange period)
{
BookingRules.EnsureWithin(period, shift);
entriesByDay[shift.Source().GetId()].Find(ci => ci.GetShift() == shift).SetPeriod(period);
periodsByShift[shift.GetId()] = period;
}
public TimeRange GetPeriod(TrackedItem shift)
{
if (periodsByShift.TryGetValue(shift.GetId(), out var value))
return value;
// A shift with no stored period raises ArgumentException carrying the shift's id, label and source
// date.
throw new System.ArgumentException(string.Format(
Strings.Get(607480022), shift.GetId(), shift.Label(), shift.Source().GetDisplayDate()));
}
/// <summary>
/// Adds, for each entry on this day, its duration minus the break hours of its theme.
/// </summary>
public float GetTotalHours(DayRecord day)
{
float num = 0f;
int num2 = day.GetId();
if (!entriesByDay.ContainsKey(num2))
num = 0f;
else
foreach (var item in entriesByDay[num2])
{
var period = item.GetPeriod();
if (period.IsOnDayOf(day))
num += item.GetPeriod().DurationHours() - item.GetShift().Theme().GetBreakHours();
}
// Also adds entries of the first pending entry's source day whose periods fall outside that day,
// counting the spill-over part of overnight shifts.
if (day.GetPendingEntries().Count > 0 && entriesByDay.ContainsKey(day.GetPendingEntries()[0].Source().GetId()))
foreach (var item2 in entriesByDay[day.GetPendingEntries()[0].Source().GetId()])
{
var period2 = item2.GetPeriod();
if (period2.IsOnDayOf(day.GetPendingEntries()[0].Source())) continue;
num += item2.GetPeriod().DurationHours() - item2.GetShift().Theme().GetBreakHours();
}
return num;
}
/// <summary>
/// Spans from the earliest start to the latest end among the busy periods lying on this day.
/// </summary>
public TimeRange GetCoveringPeriod(DayRecord day)
{
var available = GetBusyPeriods(day, false);
System.DateTime dateTime = System.DateTime.MaxValue;
System.DateTime t = System.DateTime.MinValue;
foreach (var item in available)
if (item.IsOnDayOf(day))
{
if (item.GetStart() < dateTime)
dateTime = item.GetStart();
if (item.GetEnd() > t)
t = item.GetEnd();
}
// The end is still MinValue only when no busy period lay on the day, giving an empty range.
if (t == System.DateTime.MinValue)
return TimeRange.CreateEmpty();
// Only day-of-month is compared; if the end falls on another day, it is cut to 23:59 on the
// start's day.
if (t.Day != dateTime.Day)
t = DateTimeExtensions.WithHourAndMinute(dateTime, 23, 59);
return new TimeRange(dateTime, t);
}
public void Unregister(TrackedItem shift)
{
int num = shift.GetId(); int num2 = shift.Source().GetId();
List<ShiftEntry> entries = entriesByDay[num2];
for (int j = 0; j < entries.Count; j++)
{
if (entries[j].GetShift() == shift)
{
entries.RemoveAt(j);
break;
}
}
periodsByShift.Remove(num);
}
public bool IsValidFor(TrackedItem shift, TimeRange period)
{
return IsWithinLimits(shift.Source(), period, shift);
}
/// <summary>
/// When a shift is given it must be registered, or the dictionary indexer throws
/// KeyNotFoundException.
/// </summary>
public bool IsWithinLimits(DayRecord day, TimeRange period, TrackedItem shift)
{
// Next-day periods are included when the period ends on a different day-of-month than the day
// itself.
var availabilities = GetBusyPeriods(day, day.GetDate().Day != period.GetEnd().Day);
var current = shift != null ? periodsByShift[shift.GetId()] : TimeRange.CreateEmpty();
foreach (var busy in availabilities)
if (busy.Overlaps(period))
{
// An overlap is allowed only when it is the given shift's own current period.
if (shift == null || busy != current)
return false;
}
return true;
}
public TimeRange FindFreePeriod(TrackedItem shift)
{
return FindFreePeriodExcluding(shift, null);
}
/// <summary>
/// Looks for a gap in the busy periods that lies inside the shift's style range, optionally
/// ignoring one other shift's period.
/// </summary>
public TimeRange FindFreePeriodExcluding(TrackedItem shift, TrackedItem excluded)
{
DayRecord day = shift.Source();
var available = GetBusyPeriods(day, shift.Style().HasValue());
if (excluded != null)
{
TimeRange excludedPeriod = periodsByShift[excluded.GetId()];
available = available.FindAll(ci => ci != excludedPeriod);
}
// With nothing busy the whole style range is free.
if (available.Count == 0) return shift.Style();
List<TimeRange> gaps = new List<TimeRange>();
available.Sort(TimeRange.Compare);
int index = 0;
// Gaps lie between each busy period's end and the next one's start; e.g. busy 09:00–10:00 and
// 12:00–13:00 inside 08:00–16:00 give 08–09, 10–12 and 13–16.
for (; index < available.Count - 1; index++)
{
TimeRange current = available[index];
TimeRange next = available[index + 1];
gaps.Add(new TimeRange(current.GetEnd(), next.GetStart()));
}
TimeRange first = available[0];
gaps.Insert(0, new TimeRange(shift.Style().GetStart(), first.GetStart()));
TimeRange last = available[available.Count - 1];
gaps.Add(new TimeRange(last.GetEnd(), shift.Style().GetEnd()));
System.Collections.Generic.List<TimeRange> candidates = new System.Collections.Generic.List<TimeRange>();
foreach (var gap in gaps)
{
TimeRange candidate = gap;
if (candidate.Overlaps(shift.Style()) && candidate.DurationHours() > 0f)
{
if (candidate.StartsBefore(shift.Style()))
candidate.SetStart(shift.Style().GetStart());
if (candidate.EndsAfter(shift.Style()))
candidate.SetEnd(shift.Style().GetEnd());
// A gap starting at 23:59 is moved forward one minute to midnight.
if (candidate.StartHour() == 23 && candidate.StartMinute() == 59)
candidate.SetStart(candidate.GetStart().AddMinutes(1));
candidates.Add(candidate);
}
}
// Returns the first gap of at least 14 minutes, or the default value when none qualifies.
return candidates.FirstOrDefault(ch => ch.DurationMinutes() >= 14);
}
/// <summary>
/// Collects the day's own entry periods, the registered periods of next-day entries when asked, and
/// the periods of pending entries that end on a different day than their source date.
/// </summary>
System.Collections.Generic.List<TimeRange>
GetBusyPeriods(DayRecord day, bool includeNextDay)
{
System.Collections.Generic.List<TimeRange> availabilities = new System.Collections.Generic.List<TimeRange>();
if (entriesByDay.TryGetValue(day.GetId(), out System.Collections.Generic.List<ShiftEntry> list))
availabilities.AddRange(
from trip in list
select trip.GetPeriod()
);
if (includeNextDay)
{
DayRecord other = day.GetNextDay();
if (other != null)
{
foreach (var trip in other.GetEntries())
{
if (periodsByShift.TryGetValue(trip.GetId(), out TimeRange availability))
availabilities.Add(availability);
}
}
}
foreach (var trip in day.GetPendingEntries())
{
if (periodsByShift.TryGetValue(trip.GetId(), out TimeRange availability))
{
if (availability.GetEnd().Day != trip.Source().GetDate().Day)
availabilities.Add(availability);
}
}
return availabilities;
}
}
