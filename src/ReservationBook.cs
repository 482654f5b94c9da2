/*
 * Keeps the time slot reserved for each booking, indexed two ways: recordsByDay groups item and
 * slot records under the index of the booking's schedule day, and slotsById maps a booking id to
 * its slot. AddItem, UpdateItem and RemoveItem change both maps together and the queries read
 * whichever suits them, so the two must stay in step. Day queries also look at neighbouring days,
 * because a slot can run past midnight and then touches the next day as well.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed partial class ReservationBook
{
    /// <summary>
    /// Key is GetIndex() of the booking's schedule day. A day's list is created on its first
    /// AddItem and is not removed when it becomes empty.
    /// </summary>
    private Dictionary<int, List<ReservationRecord>> recordsByDay;

    /// <summary>
    /// Booking id to its current slot; overwritten on each add or update and removed by RemoveItem.
    /// </summary>
    private Dictionary<int, TimeWindow> slotsById;

    /// <summary>
    /// Can hold the same id more than once; see SetBlocked.
    /// </summary>
    private List<int> blockedIds;

    private bool dirty;

    public ReservationBook()
    {
        recordsByDay = new Dictionary<int, List<ReservationRecord>>();
        slotsById = new Dictionary<int, TimeWindow>();
        blockedIds = new List<int>();
    }

    /// <summary>
    /// Day lists and their records are new objects here, so changing a record's slot in the copy
    /// leaves the source's record alone; a null list stays null. The other two collections are new
    /// containers filled with the source's entries.
    /// </summary>
    public ReservationBook(ReservationBook other)
    {
        recordsByDay = new Dictionary<int, List<ReservationRecord>>(other.recordsByDay.Count);
        foreach (KeyValuePair<int, List<ReservationRecord>> keyValuePair in other.recordsByDay)
        {
            List<ReservationRecord> list;
            if (keyValuePair.Value == null)
            {
                list = null;
            }
            else
            {
                list = new List<ReservationRecord>(keyValuePair.Value.Count);
                foreach (ReservationRecord record in keyValuePair.Value)
                {
                    list.Add(new ReservationRecord(record.GetItem(), record.GetSlot()));
                }
            }
            recordsByDay.Add(keyValuePair.Key, list);
        }
        slotsById = new Dictionary<int, TimeWindow>(other.slotsById);
        blockedIds = new List<int>(other.blockedIds);
    }

    public bool GetDirty()
    {
        return dirty;
    }

    public void SetDirty(bool value)
    {
        dirty = value;
    }

    public bool HasEntryFor(DayRecord day)
    {
        List<ReservationRecord> list;
        // A day counts as booked if a record stored under it, or under the previous day, has a
        // slot on this day; the previous-day check catches a booking that started the evening
        // before and runs past midnight.
        if (recordsByDay.TryGetValue(day.GetIndex(), out list) && list.Find((ReservationRecord record) => record.GetSlot().IsOnDayOf(day)) != null)
        {
            return true;
        }
        DayRecord previous = day.GetPreviousDay();
        return previous != null && recordsByDay.TryGetValue(previous.GetIndex(), out list) && list.Find((ReservationRecord record) => record.GetSlot().IsOnDayOf(day)) != null;
    }

    /// <summary>
    /// Counts the same records HasEntryFor looks for: two slots on the day itself plus one
    /// overnight slot from the previous day gives 3.
    /// </summary>
    public int CountEntries(DayRecord day)
    {
        int num = 0;
        List<ReservationRecord> list;
        if (recordsByDay.TryGetValue(day.GetIndex(), out list) && list.Count > 0)
        {
            num += list.FindAll((ReservationRecord record) => record.GetSlot().IsOnDayOf(day)).Count;
        }
        DayRecord previous = day.GetPreviousDay();
        if (previous != null && recordsByDay.TryGetValue(previous.GetIndex(), out list) && list.Count > 0)
        {
            num += list.FindAll((ReservationRecord record) => record.GetSlot().IsOnDayOf(day)).Count;
        }
        return num;
    }

    /// <summary>
    /// Unlike CountEntries, this reads only records stored under this day, so overnight items from
    /// the previous day are not returned.
    /// </summary>
    public List<Booking2> GetItemsFor(DayRecord day)
    {
        List<ReservationRecord> list;
        if (recordsByDay.TryGetValue(day.GetIndex(), out list) && list.Count > 0)
        {
            List<ReservationRecord> records = list.FindAll((ReservationRecord record) => record.GetSlot().IsOnDayOf(day));
            return records.Select((ReservationRecord record) => record.GetItem()).ToList<Booking2>();
        }
        return new List<Booking2>();
    }

    public void AddItem(Booking2 item, TimeWindow slot)
    {
        // ValidateRange is called before anything is stored in either map.
        ScheduleRules.ValidateRange(slot, item, null, true);
        // Adding an item that is already present overwrites its slot here but appends a second
        // record for its day.
        slotsById[item.GetId()] = slot;
        int num = item.GetSchedule().GetIndex();
        if (!recordsByDay.ContainsKey(num))
        {
            recordsByDay.Add(num, new List<ReservationRecord>());
        }
        recordsByDay[num].Add(new ReservationRecord(item, slot));
    }

    public void UpdateItem(Booking2 item, TimeWindow slot)
    {
        ScheduleRules.ValidateRange(slot, item, null, true);
        // The item must already be recorded under its schedule day; a missing day key or a missing
        // record makes this line throw before slotsById is updated.
        recordsByDay[item.GetSchedule().GetIndex()].Find((ReservationRecord record) => record.GetItem() == item).SetSlot(slot);
        slotsById[item.GetId()] = slot;
    }

    public void SetBlocked(Booking2 item, bool blocked)
    {
        // Blocking appends the id even if it is already present, and List.Remove drops one
        // occurrence, so an item blocked twice is still blocked after one unblock.
        if (blocked)
        {
            blockedIds.Add(item.GetId());
            return;
        }
        blockedIds.Remove(item.GetId());
    }

    public bool IsBlocked(Booking2 item)
    {
        return blockedIds.Contains(item.GetId());
    }

    public TimeWindow GetSlot(Booking2 item)
    {
        TimeWindow result;
        if (slotsById.TryGetValue(item.GetId(), out result))
        {
            return result;
        }
        // An item with no stored slot throws ArgumentException with a message formatted from its
        // id, title and schedule date label.
        throw new System.ArgumentException(string.Format(ResourceStrings.GetString(2000304694), item.GetId(), item.GetTitle(), item.GetSchedule().GetDateLabel()));
    }

    /// <summary>
    /// Sums working hours as slot length minus the item style's break hours. It first adds records
    /// stored under this day whose slot lies on this day; for example, 08:00 to 16:30 with a
    /// 0.5-hour break adds 8.0. Then, if the day has entries, it adds records stored under the
    /// schedule day of the first entry whose slot is not on that schedule day.
    /// </summary>
    public float GetLoad(DayRecord day)
    {
        float num = 0f;
        int num2 = day.GetIndex();
        if (!recordsByDay.ContainsKey(num2))
        {
            num = 0f;
        }
        else
        {
            foreach (ReservationRecord record in recordsByDay[num2])
            {
                TimeWindow slot = record.GetSlot();
                if (slot.IsOnDayOf(day))
                {
                    num += record.GetSlot().GetDurationHours() - record.GetItem().GetStyle().GetBreakHours();
                }
            }
        }
        if (day.GetAllEntries().Count > 0 && recordsByDay.ContainsKey(day.GetAllEntries()[0].GetSchedule().GetIndex()))
        {
            foreach (ReservationRecord record2 in recordsByDay[day.GetAllEntries()[0].GetSchedule().GetIndex()])
            {
                TimeWindow slot2 = record2.GetSlot();
                if (!slot2.IsOnDayOf(day.GetAllEntries()[0].GetSchedule()))
                {
                    num += record2.GetSlot().GetDurationHours() - record2.GetItem().GetStyle().GetBreakHours();
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Builds the result from records under this day and records under the first entry's schedule
    /// day, each filtered to slots lying on this day.
    /// </summary>
    public List<ReservationRecord> GetEntriesFor(DayRecord day)
    {
        List<ReservationRecord> list = new List<ReservationRecord>();
        int num = day.GetIndex();
        if (recordsByDay.ContainsKey(num))
        {
            list.AddRange(recordsByDay[num].Where((ReservationRecord record) => record.GetSlot().IsOnDayOf(day)));
        }
        if (day.GetAllEntries().Count > 0 && recordsByDay.ContainsKey(day.GetAllEntries()[0].GetSchedule().GetIndex()))
        {
            list.AddRange(recordsByDay[day.GetAllEntries()[0].GetSchedule().GetIndex()].Where((ReservationRecord record) => record.GetSlot().IsOnDayOf(day)));
        }
        return list;
    }

    public TimeWindow GetSpan(DayRecord day)
    {
        // Takes the earliest start and the latest end of the collected slots that lie on this day,
        // and returns TimeWindow.Empty() when none do. If the latest end has a different day of
        // month than the earliest start, the end is cut to 23:59 on the start's date, so 22:00 to
        // 02:00 becomes 22:00 to 23:59.
        List<TimeWindow> list = this.CollectSlots(day, false);
        System.DateTime t = System.DateTime.MaxValue;
        System.DateTime t2 = System.DateTime.MinValue;
        foreach (TimeWindow slot in list)
        {
            if (slot.IsOnDayOf(day))
            {
                if (slot.GetStart() < t)
                {
                    t = slot.GetStart();
                }
                if (slot.GetEnd() > t2)
                {
                    t2 = slot.GetEnd();
                }
            }
        }
        if (t2 == System.DateTime.MinValue)
        {
            return TimeWindow.Empty();
        }
        if (t2.Day != t.Day)
        {
            t2 = DateTimeExtensions.WithHourMinute(t, 23, 59);
        }
        return new TimeWindow(t, t2);
    }

    public void RemoveItem(Booking2 item)
    {
        int num = item.GetId();
        int key = item.GetSchedule().GetIndex();
        // Only the first record for the item under its schedule day is removed, and that day key
        // must exist or the indexer throws. The slotsById entry is removed even if no record
        // matched.
        for (int i = 0; i < recordsByDay[key].Count; i++)
        {
            if (recordsByDay[key][i].GetItem() == item)
            {
                recordsByDay[key].RemoveAt(i);
                break;
            }
        }
        slotsById.Remove(num);
    }

    public bool CanAssignSlot(Booking2 item, TimeWindow slot)
    {
        return this.IsSlotFree(item.GetSchedule(), slot, item);
    }

    public bool IsSlotFree(DayRecord day, TimeWindow slot, Booking2 item)
    {
        System.DateTime t = slot.GetEnd();
        System.DateTime t2 = day.GetDate();
        // Next-day slots join the comparison when the candidate slot's end has a different day of
        // month than the day's date, which means the slot crosses midnight.
        List<TimeWindow> list = this.CollectSlots(day, t.Day != t2.Day);
        // When an item is given it must have a stored slot, or this lookup throws; any collected
        // slot unequal to that stored slot counts as a clash if it overlaps.
        TimeWindow own = (item == null) ? TimeWindow.Empty() : slotsById[item.GetId()];
        foreach (TimeWindow other in list)
        {
            if (other.Overlaps(slot) && (item == null || other != own))
            {
                return false;
            }
        }
        return true;
    }

    public TimeWindow GetSlotFor(Booking2 item)
    {
        return this.GetFirstGap(item, null);
    }

    public TimeWindow GetFirstGap(Booking2 item, Booking2 excluded)
    {
        // Takes the first entry of GetGaps, which is the earliest gap because the gaps are built
        // from sorted slots.
        return ListHelper.FirstItemOrDefault<TimeWindow>(this.GetGaps(item, excluded));
    }

    public System.Collections.Generic.List<TimeWindow> GetGaps(Booking2 item, Booking2 excluded)
    {
        DayRecord day = item.GetSchedule();
        TimeWindow period = item.GetPeriod();
        // Next-day slots are included when the item's period has its start day set. Slots equal to
        // the excluded booking's stored slot are then dropped; that booking must have a stored
        // slot, or the lookup throws.
        System.Collections.Generic.List<TimeWindow> list = this.CollectSlots(day, period.IsStartDaySet());
        if (excluded != null)
        {
            TimeWindow excludedSlot = slotsById[excluded.GetId()];
            list = list.FindAll((TimeWindow slot) => slot != excludedSlot);
        }
        // With nothing booked, the whole period is the only gap, and it is returned even if
        // shorter than the 14-minute minimum applied below.
        if (list.Count == 0)
        {
            System.Collections.Generic.List<TimeWindow> list2 = new System.Collections.Generic.List<TimeWindow>();
            list2.Add(period);
            return list2;
        }
        // Capacity is n + 1: n − 1 gaps between n sorted slots, plus one before the first slot and
        // one after the last.
        System.Collections.Generic.List<TimeWindow> list3 = new System.Collections.Generic.List<TimeWindow>(list.Count + 1);
        list.Sort(new System.Comparison<TimeWindow>(TimeWindow.Compare));
        for (int i = 0; i < list.Count - 1; i++)
        {
            TimeWindow current = list[i];
            TimeWindow next = list[i + 1];
            list3.Add(new TimeWindow(current.GetEnd(), next.GetStart()));
        }
        list3.Insert(0, new TimeWindow(item.GetPeriod().GetStart(), list[0].GetStart()));
        list3.Add(new TimeWindow(list[list.Count - 1].GetEnd(), item.GetPeriod().GetEnd()));
        System.Collections.Generic.List<TimeWindow> list4 = new System.Collections.Generic.List<TimeWindow>();
        foreach (TimeWindow candidate in list3)
        {
            TimeWindow gap = candidate;
            // A gap is kept only if it overlaps the period and has positive length, and it is then
            // clipped to the period's bounds.
            if (gap.Overlaps(period) && gap.GetDurationHours() > 0f)
            {
                if (gap.IsBefore(period))
                {
                    gap.SetStart(period.GetStart());
                }
                if (gap.EndsAfterEnd(period))
                {
                    gap.SetEnd(period.GetEnd());
                }
                // A gap starting at 23:59 is moved one minute later, to midnight.
                if (gap.GetStartHour() == 23 && gap.GetStartMinute() == 59)
                {
                    gap.SetStart(gap.GetStart().AddMinutes(1.0));
                }
                list4.Add(gap);
            }
        }
        // Example: period 08:00 to 18:00 with slots 09:00 to 12:00 and 12:10 to 17:00 gives 08:00
        // to 09:00, 12:00 to 12:10 and 17:00 to 18:00; the filter then drops the 10-minute middle
        // gap.
        return list4.Where<TimeWindow>((TimeWindow gap) => gap.GetDurationMinutes() >= 14).ToList<TimeWindow>();
    }

    /// <summary>
    /// Gathers busy slots for a day from three sources: records stored under the day, the stored
    /// slots of the next day's active bookings when includeNextDay is set, and the stored slots of
    /// the day's own entries that end on another day of month than their schedule date. A slot from
    /// the third source may already be in the first, so a slot can appear twice.
    /// </summary>
    private System.Collections.Generic.List<TimeWindow> CollectSlots(DayRecord day, bool includeNextDay)
    {
        System.Collections.Generic.List<TimeWindow> list = new System.Collections.Generic.List<TimeWindow>();
        List<ReservationRecord> list2;
        if (recordsByDay.TryGetValue(day.GetIndex(), out list2))
        {
            list.AddRange(list2.Select((ReservationRecord record) => record.GetSlot()));
        }
        if (includeNextDay)
        {
            DayRecord nextDay = day.GetNextDay();
            if (nextDay != null)
            {
                foreach (Booking2 booking in nextDay.GetActiveEntries())
                {
                    TimeWindow slot;
                    if (slotsById.TryGetValue(booking.GetId(), out slot))
                    {
                        list.Add(slot);
                    }
                }
            }
        }
        foreach (Booking2 booking2 in day.GetAllEntries())
        {
            TimeWindow slot2;
            if (slotsById.TryGetValue(booking2.GetId(), out slot2))
            {
                System.DateTime t = slot2.GetEnd();
                if (t.Day != booking2.GetSchedule().GetDate().Day)
                {
                    list.Add(slot2);
                }
            }
        }
        return list;
    }

    // The names the callers use for the members above.
    public TimeWindow GetTimeWindow(Booking2 item) { return GetSlot(item); }
    public TimeWindow GetTimeWindowFor(Booking2 item) { return GetSlot(item); }
    public TimeWindow FindWindow(Booking2 item) { return GetSlot(item); }
    public TimeWindow GetWindow(Booking2 item) { return GetSlot(item); }
    public TimeWindow GetWindowFor(Booking2 item) { return GetSlot(item); }
    public TimeWindow GetEntryWindow(Booking2 item) { return GetSlot(item); }
    public TimeWindow GetBindingWindow(Booking2 item) { return GetSlot(item); }
    public TimeWindow GetBookingWindow(Booking2 item) { return GetSlot(item); }
    public TimeWindow GetPeriodFor(Booking2 item) { return GetSlot(item); }
    public TimeWindow GetAllowedWindow(Booking2 item) { return GetSlot(item); }
    public TimeWindow GetDutyOrContractTimeRange(Booking2 item) { return GetSlot(item); }
    /// <summary>
    /// These three return a suggested free gap from GetSlotFor, not the stored slot that the
    /// GetSlot forwards above return.
    /// </summary>
    public TimeWindow GetDefaultWindow(Booking2 item) { return GetSlotFor(item); }
    public TimeWindow SuggestWindow(Booking2 item) { return GetSlotFor(item); }
    public TimeWindow GetAnnualLeave(Booking2 item) { return GetSlotFor(item); }
    public TimeWindow Rearrange(Booking2 item, Booking2 excluded) { return GetFirstGap(item, excluded); }
    public TimeWindow GetAvailability(DayRecord day) { return GetSpan(day); }
    public TimeWindow GetWindowFor(DayRecord day) { return GetSpan(day); }
    public float GetHoursForDay(DayRecord day) { return GetLoad(day); }
    public float GetDayCost(DayRecord day) { return GetLoad(day); }
    public bool Matches(DayRecord day) { return HasEntryFor(day); }
    public bool IsAvailable(DayRecord day) { return HasEntryFor(day); }
    public int GetNumberOfWeeksToRun(DayRecord day) { return CountEntries(day); }
    public List<Booking2> GetBookingsForDay(DayRecord day) { return GetItemsFor(day); }
    public void SetWindow(Booking2 item, TimeWindow slot) { UpdateItem(item, slot); }
    public bool CanPlace(DayRecord day, TimeWindow slot, Booking2 item) { return IsSlotFree(day, slot, item); }
    public bool IsInInclusiveRange(Booking2 item, TimeWindow slot) { return CanAssignSlot(item, slot); }
    /// <summary>
    /// Each of these five returns the blocked state from IsBlocked.
    /// </summary>
    public bool IsIncluded(Booking2 item) { return IsBlocked(item); }
    public bool IsFlagged(Booking2 item) { return IsBlocked(item); }
    public bool IsFixed(Booking2 item) { return IsBlocked(item); }
    public bool CanManipulateRoster(Booking2 item) { return IsBlocked(item); }
    public bool GetEntryData(Booking2 item) { return IsBlocked(item); }
    public void SetIncluded(Booking2 item, bool blocked) { SetBlocked(item, blocked); }
    public void SetFlagged(Booking2 item, bool blocked) { SetBlocked(item, blocked); }
    public void SetEntryData(Booking2 item, bool blocked) { SetBlocked(item, blocked); }
    public bool HasPendingChanges() { return GetDirty(); }
    public void SetModified(bool value) { SetDirty(value); }
    public void SetIsModified(bool value) { SetDirty(value); }

    public sealed partial class ReservationRecord
    {
        public ReservationRecord(Booking2 item, TimeWindow slot)
        {
            this.item = item;
            this.slot = slot;
        }

        private Booking2 item;

        private TimeWindow slot;

        public Booking2 GetItem()
        {
            return item;
        }

        public void SetItem(Booking2 value)
        {
            item = value;
        }

        public TimeWindow GetSlot()
        {
            return slot;
        }

        public void SetSlot(TimeWindow value)
        {
            slot = value;
        }
    }
}
