/*
 * Holds one employee's scheduling state for a roster: the shift editors it is linked to, a
 * sequence number, a reservation book, and the dates and time windows the employee cannot work.
 * The copy constructor builds a new reservation book, shares the same dates and conflicts arrays,
 * and starts with an empty entry list. RemoveEntry unlinks both sides of a link to one shift
 * editor. HasConflictOn tests a shift against the blocked dates and windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class EmployeeRosterItem : EditorBase
{
    private WorkspaceSession employee;
    private List<ShiftEditor> entries;
    private int sequence;
    private ReservationBook template;
    private DateTime[] dates;
    private TimeWindow[] conflicts;

    /// <summary>
    /// An employee of the period as the rules see it: no shifts linked yet and no blocked dates.
    /// </summary>
    public EmployeeRosterItem(WorkspaceSession session)
    {
        SetEmployee(session);
        SetEntries(new List<ShiftEditor>());
        // Empty arrays are used instead of null so that HasConflictOn can call Any on them without
        // a null check.
        SetDates(new DateTime[0]);
        SetConflicts(new TimeWindow[0]);
    }

    /// <summary>
    /// A copy for a cloned graph: its own reservations, and no links, which the graph adds.
    /// </summary>
    public EmployeeRosterItem(EmployeeRosterItem other) : this(other.GetEmployee())
    {
        SetSequence(other.GetSequence());
        SetTemplate(new ReservationBook(other.GetTemplate()));
        // The arrays are shared with the source item, not copied. Changing an element is seen by
        // both items, while SetDates only replaces this item's reference.
        SetDates(other.GetDates());
        SetConflicts(other.GetConflicts());
    }

    public WorkspaceSession GetEmployee()
    {
        return employee;
    }

    private void SetEmployee(WorkspaceSession a)
    {
        employee = a;
    }

    public List<ShiftEditor> GetEntries()
    {
        return entries;
    }

    private void SetEntries(List<ShiftEditor> a)
    {
        entries = a;
    }

    public int GetSequence()
    {
        return sequence;
    }

    public void SetSequence(int a)
    {
        sequence = a;
    }

    public ReservationBook GetTemplate()
    {
        return template;
    }

    public void SetTemplate(ReservationBook a)
    {
        template = a;
    }

    public DateTime[] GetDates()
    {
        return dates;
    }

    public void SetDates(DateTime[] a)
    {
        dates = a;
    }

    public TimeWindow[] GetConflicts()
    {
        return conflicts;
    }

    public void SetConflicts(TimeWindow[] a)
    {
        conflicts = a;
    }

    public void RemoveEntry(int id)
    {
        ShiftEditor component = null;
        // Only the first entry whose priority equals id is removed, and any later matches stay in
        // the list.
        for (var index = 0; index < GetEntries().Count; index++)
        {
            if (GetEntries()[index].GetPriority() == id)
            {
                component = GetEntries()[index];
                GetEntries().RemoveAt(index);
                break;
            }
        }
        if (component != null)
        {
            // After dropping the editor here, the editor is told to drop this item by its sequence
            // number, so the link is removed from both sides. If no entry matched, nothing
            // changes.
            component.RemoveEntry(GetSequence());
        }
    }

    public bool HasConflictOn(Booking2 shift)
    {
        // The result is true if any blocked date equals the shift's schedule date, or any conflict
        // window overlaps the shift's period. The date test is exact DateTime equality, so both
        // values must carry the same time of day to match.
        return GetDates().Any<DateTime>(delegate (DateTime d) {
                   return d == shift.GetSchedule().GetDate();
               }) ||
               GetConflicts().Any<TimeWindow>(delegate (TimeWindow r) {
                   return r.Overlaps(shift.GetPeriod());
               });
    }

    public override string ToString()
    {
        var str = GetEmployee().ToString();
        var str2 = ResourceStrings.GetText(2000304649);
        var num = GetEntries().Count;
        // The result is the employee's text, a separator from the resources, and the number of
        // linked entries.
        return str + str2 + num.ToString();
    }

    // The callers' other names for the employee, the shifts and the reservations.
    public WorkspaceSession GetSession() { return GetEmployee(); }
    public List<ShiftEditor> GetShiftEditors() { return GetEntries(); }
    public List<ShiftEditor> GetBookings() { return GetEntries(); }
    public ReservationBook GetIndex() { return GetTemplate(); }
    public ReservationBook GetAvailability() { return GetTemplate(); }

    public DataRepository Repository
    {
        // This getter relies on a WorkspaceSession being usable as a DataRepository.
        get { return GetEmployee(); }
    }
}
