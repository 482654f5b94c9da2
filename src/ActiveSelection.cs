/*
 * Keeps one process-wide selection, which is a slot, a row or a schedule, and notifies subscribers
 * when it changes. Each Select method clears the other two kinds before raising the callback, so
 * after any call at most one getter returns a non-null value. Slot and row candidates must first
 * pass a WorkflowActions check. A candidate that fails the check clears the whole selection rather
 * than being ignored. Subscribers are added and removed through compare-and-swap loops on the
 * shared delegate field.
 */
using System;
using System.Threading;

internal static class ActiveSelection
{
    private static SelectionChangedCallback changed;
    private static WorkspaceSession selectedSlot = null;
    private static Booking2 selectedRow = null;
    private static DayRecord selectedSchedule = null;

    public static void AddChanged(SelectionChangedCallback value)
    {
        // The loop retries whenever another thread replaced the delegate between the read and the
        // swap, so a concurrent subscription is not overwritten and lost.
        SelectionChangedCallback combined;
        SelectionChangedCallback original;
        do
        {
            original = changed;
            combined = (SelectionChangedCallback)Delegate.Combine(original, value);
        } while (Interlocked.CompareExchange(ref changed, combined, original) != original);
    }

    public static void RemoveChanged(SelectionChangedCallback value)
    {
        SelectionChangedCallback combined;
        SelectionChangedCallback original;
        do
        {
            original = changed;
            combined = (SelectionChangedCallback)Delegate.Remove(original, value);
        } while (Interlocked.CompareExchange(ref changed, combined, original) != original);
    }

    public static void SelectSlot(WorkspaceSession slot)
    {
        if (!WorkflowActions.ContainsEmployee(slot))
        {
            ClearSelection();
            return;
        }
        // Selecting the slot that is already selected raises no callback, so listeners hear only
        // real changes.
        if (slot != selectedSlot)
        {
            selectedSlot = slot;
            selectedSchedule = null;
            selectedRow = null;
            OnChanged(new EventArgs());
        }
    }

    public static void SelectRow(Booking2 row)
    {
        if (!WorkflowActions.IsCurrentShiftOwner(row))
        {
            ClearSelection();
            return;
        }
        if (row != selectedRow)
        {
            selectedRow = row;
            selectedSchedule = null;
            selectedSlot = null;
            OnChanged(new EventArgs());
        }
    }

    public static void SelectSchedule(DayRecord schedule)
    {
        if (selectedSchedule != schedule)
        {
            selectedSchedule = schedule;
            selectedSlot = null;
            selectedRow = null;
            OnChanged(new EventArgs());
        }
    }

    public static WorkspaceSession GetSelectedSlot()
    {
        return selectedSlot;
    }

    public static Booking2 GetSelectedRow()
    {
        return selectedRow;
    }

    public static DayRecord GetSelectedSchedule()
    {
        return selectedSchedule;
    }

    /// <summary>
    /// Unlike the Select methods, this raises the callback every time, even when nothing was
    /// selected.
    /// </summary>
    public static void ClearSelection()
    {
        selectedSchedule = null;
        selectedSlot = null;
        selectedRow = null;
        OnChanged(new EventArgs());
    }

    private static void OnChanged(EventArgs e)
    {
        if (changed != null)
        {
            changed(e);
        }
    }
}
