using System;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

/// <summary>
/// Holds the current selection, which is either a staff roster, a tracked item or a day record,
/// and notifies listeners when it changes.
/// </summary>
internal static class ItemListOps
{
    private static SelectionChangedHandler selectionChanged;
    private static StaffRoster selectedProject = null;
    private static TrackedItem selectedConfiguration = null;
    private static DayRecord selectedScope = null;

    /// <summary>
    /// Adds the specified event handler <paramref name="handler"/> to event <see cref="selectionChanged"/>.
    /// </summary>
    /// <param name="handler">Handler with the content of the event when it is invoked.</param>
    public static void AddChangedHandler(SelectionChangedHandler handler)
    {
        // Lock-free subscription: retries until no other thread has changed the delegate between
        // the read and the swap.
        SelectionChangedHandler afh;
        SelectionChangedHandler by = selectionChanged;
        do
        {
            afh = by;
            SelectionChangedHandler @do = (SelectionChangedHandler)Delegate.Combine(afh, handler);
            by = Interlocked.CompareExchange<SelectionChangedHandler>(ref selectionChanged, @do, afh);
        } while (by != afh);

    }
    /// <summary>
    /// Removes the specified event handler <paramref name="handler"/> from event <see cref="selectionChanged"/>.
    /// </summary>
    /// <param name="handler">Event handler to remove.</param>
    public static void RemoveChangedHandler(SelectionChangedHandler handler)
    {
        // Same compare-and-swap loop as the add; removing a handler that was never added leaves
        // the delegate unchanged.
        SelectionChangedHandler afh;
        SelectionChangedHandler by = selectionChanged;
        do
        {
            afh = by;
            SelectionChangedHandler @do = (SelectionChangedHandler)Delegate.Remove(afh, handler);
            by = Interlocked.CompareExchange<SelectionChangedHandler>(ref selectionChanged, @do, afh);
        } while (by != afh);
    }
    /// <summary>
    /// Selects the specified roster <paramref name="roster"/> if it differs from the currently stored one,
    /// clears the other two selections and invokes <see cref="selectionChanged"/>
    /// with empty <see cref="EventArgs"/>.
    /// If <paramref name="roster"/> is not listed, calls <see cref="ClearSelection"/>.
    /// </summary>
    /// <param name="roster">New roster to select</param>
    public static void SetSelectedProject(StaffRoster roster)
    {
        // An unlisted roster clears every selection and always notifies, even if nothing was
        // selected.
        if (!DeleteConfirmation.IsEmployeeListed(roster))
        {
            ClearSelection();
        }
        else if (roster != selectedProject)
        {
            // The three selections are exclusive; setting one clears the other two before
            // listeners run.
            selectedProject = roster;
            selectedScope = null;
            selectedConfiguration = null;
            OnSelectionChanged(new EventArgs());
        }
    }
    /// <summary>
    /// Selects the specified item <paramref name="item"/> if it differs from the currently stored one,
    /// clears the other two selections and invokes <see cref="selectionChanged"/>
    /// with empty <see cref="EventArgs"/>.
    /// If <paramref name="item"/> is not in the current schedule, calls <see cref="ClearSelection"/>.
    /// </summary>
    /// <param name="item">New item to select</param>
    public static void SetSelectedConfiguration(TrackedItem item)
    {
        // An item outside the current schedule clears the whole selection instead of being stored.
        if (!DeleteConfirmation.IsShiftInCurrentSchedule(item))
        {
            ClearSelection();
        }
        else if (item != selectedConfiguration)
        {
            selectedConfiguration = item;
            selectedScope = null;
            selectedProject = null;
            OnSelectionChanged(new EventArgs());
        }
    }
    /// <summary>
    /// Selects the specified day <paramref name="day"/> if it differs from the currently stored one,
    /// clears the other two selections and invokes <see cref="selectionChanged"/>
    /// with empty <see cref="EventArgs"/>.
    /// </summary>
    /// <param name="day">New day to select</param>
    public static void SetSelectedScope(DayRecord day)
    {
        // Days skip any listing check; any day, null included, is stored when it differs.
        if (day != selectedScope)
        {
            selectedScope = day;
            selectedProject = null;
            selectedConfiguration = null;
            OnSelectionChanged(new EventArgs());
        }
    }

    /// <summary>
    /// Getter: Returns the currently selected <see cref="StaffRoster"/> object.
    /// </summary>
    /// <returns>Currently selected roster.</returns>
    public static StaffRoster GetSelectedProject() => selectedProject;

    /// <summary>
    /// Getter: Returns the currently selected <see cref="TrackedItem"/> object.
    /// </summary>
    /// <returns>Currently selected item.</returns>
    public static TrackedItem GetSelectedConfiguration() => selectedConfiguration;

    /// <summary>
    /// Getter: Returns the currently selected <see cref="DayRecord"/> object.
    /// </summary>
    /// <returns>Currently selected day.</returns>
    public static DayRecord GetSelectedScope() => selectedScope;

    /// <summary>
    /// Clears the current selection.
    /// </summary>
    public static void ClearSelection()
    {
        // Listeners are notified even when the selection was already empty.
        selectedScope = null;
        selectedProject = null;
        selectedConfiguration = null;
        OnSelectionChanged(new EventArgs());
    }
    private static void OnSelectionChanged(EventArgs a)
    {
        // Copies the delegate before calling, so a handler removed on another thread cannot cause
        // a null call.
        selectionChanged?.Invoke(a);
    }
}
