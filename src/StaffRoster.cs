/*
 * Wraps one employee with the list of shifts assigned to them. Contract, conflict tracker,
 * eligibility and tier are all read from the wrapped employee, so the roster holds no copy of
 * them. Adding a shift ignores duplicates, and removing one also unregisters it from the
 * employee's conflict tracker.
 */
using System;
using System.Collections.Generic;

internal sealed class StaffRoster : SyncState, Context
{
List<TrackedItem> shifts;
CatalogItem2 employee;
bool isLocked;
ChangeNotifier2 notifier;
public StaffRoster(CatalogItem2 item)
{
SetEmployee(item);
SetNotifier(new ChangeNotifier2());
shifts = new List<TrackedItem>();
// Each new roster gets a fresh random record key.
SetRecordKey(Guid.NewGuid());
}
public CatalogItem2 GetEmployee() { return employee; }
public void SetEmployee(CatalogItem2 value) { employee = value; }
public string GetEmployeeName() { return GetEmployee().GetName(); }
public bool GetIsLocked() { return isLocked; }
public void SetIsLocked(bool value) { isLocked = value; }
public ChangeNotifier2 GetNotifier() { return notifier; }
public void SetNotifier(ChangeNotifier2 value) { notifier = value; }
public List<TrackedItem> GetShifts() { return shifts; }
public ScheduleStore GetContract() { return GetEmployee().GetSchedule(); }
public ShiftConflictTracker GetConflicts() { return GetEmployee().GetConflictTracker(); }
public bool IsEligible() { return GetEmployee().IsActive(); }
public Tier GetAvailability() { return GetEmployee().GetTier(); }
public void AddShift(TrackedItem shift)
{
if (!shifts.Contains(shift))
shifts.Add(shift);
}
/// <summary>
/// The shift is also unregistered from the tracker, whose lookup of the shift's day list expects it
/// to have been registered.
/// </summary>
public void RemoveShift(TrackedItem shift)
{
shifts.Remove(shift);
GetConflicts().Unregister(shift);
}
}
