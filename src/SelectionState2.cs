/*
 * Holds the UI's one current selection and checks a drop against it. The selection is a shift
 * panel with one of its cells, a list item, or a time block. Each Select method clears all four
 * fields before setting its own, so only selecting a cell sets two fields at once: the cell and
 * its parent panel. ValidateAssignment and ValidateDayAssignment treat the selection as the source
 * of a move or swap. They return an empty string when the drop is allowed and a localized message
 * when it is not, and they pass out the flag from the availability check.
 */
using System;
using System.Windows.Forms;

internal static class SelectionState2
{
    /// <summary>
    /// SelectNode sets the day and the node together. The item and the interval are each set alone.
    /// </summary>
    private static ItemListPanel selectedDay;
    private static ListViewItem selectedItem;
    private static DraggableCell selectedNode;
    private static TimeBlock selectedInterval;

    public static ItemListPanel GetSelectedDay()
    {
        return selectedDay;
    }

    private static void SetSelectedDay(ItemListPanel a)
    {
        selectedDay = a;
    }

    public static ListViewItem GetSelectedItem()
    {
        return selectedItem;
    }

    private static void SetSelectedItem(ListViewItem a)
    {
        selectedItem = a;
    }

    public static DraggableCell GetSelectedNode()
    {
        return selectedNode;
    }

    private static void SetSelectedNode(DraggableCell a)
    {
        selectedNode = a;
    }

    public static TimeBlock GetSelectedInterval()
    {
        return selectedInterval;
    }

    private static void SetSelectedInterval(TimeBlock a)
    {
        selectedInterval = a;
    }

    public static WorkspaceSession GetCurrentEmployee()
    {
        // A selected cell takes priority over a list item. With neither selected, the result is
        // null.
        WorkspaceSession resource = null;
        if (GetSelectedNode() != null)
        {
            resource = GetSelectedNode().GetRoster();
        }
        else if (GetSelectedItem() != null)
        {
            // The as-cast returns null when the item's Tag is not a WorkspaceSession.
            resource = GetSelectedItem().Tag as WorkspaceSession;
        }
        return resource;
    }

    public static bool HasSelectedInterval()
    {
        return (GetSelectedInterval() != null);
    }

    public static Booking2 GetSelectedShift()
    {
        if (!HasSelectedDay())
        {
            return null;
        }
        // This is the shift of the selected panel. It is null when no panel is selected, for
        // example when a list item is selected.
        return GetSelectedDay().GetWorkspace();
    }

    public static bool HasSelectedDay()
    {
        return (GetSelectedDay() != null);
    }

    public static bool HasSelectedItem()
    {
        return (GetSelectedItem() != null);
    }

    public static void ClearSelection()
    {
        SetSelectedDay(null);
        SetSelectedItem(null);
        SetSelectedNode(null);
        SetSelectedInterval(null);
    }

    public static void SelectNode(DraggableCell a)
    {
        ClearSelection();
        // The cast throws if the cell's parent is not an ItemListPanel. Because ClearSelection has
        // already run, the selection is then left empty.
        SetSelectedDay((ItemListPanel)a.Parent);
        SetSelectedNode(a);
    }

    public static void SelectItem(ListViewItem a)
    {
        ClearSelection();
        SetSelectedItem(a);
    }

    public static void SelectInterval(TimeBlock a)
    {
        ClearSelection();
        SetSelectedInterval(a);
    }

    /// <summary>
    /// Checks dropping the current selection onto cell a. If a cell in another panel is selected,
    /// the drop is a swap: the selected employee goes to a's shift and a's employee goes to the
    /// selected shift. If a list item is selected, the drop assigns that employee to a's shift. The
    /// first check that fails supplies the returned message.
    /// </summary>
    public static string ValidateAssignment(DraggableCell a, out bool flag)
    {
        flag = false;
        string message = string.Empty;
        // The code expects a's parent to be a panel. If it is not, the as-cast gives null and the
        // next line throws.
        var ownerDay = a.Parent as ItemListPanel;
        var shift = ownerDay.GetWorkspace();
        var target = a.GetRoster();
        var from = GetCurrentEmployee();
        // This is the permission check. WorkflowActions must accept the source employee, and the
        // current user must own a's shift and also the selected shift when a panel is selected.
        // The message's only argument is the current group's database name.
        if (!WorkflowActions.ContainsEmployee(from) ||
            !(WorkflowActions.IsCurrentShiftOwner(shift) && (!HasSelectedDay() || WorkflowActions.IsCurrentShiftOwner(GetSelectedShift()))))
        {
            var str = ResourceStrings.GetText(2000418478);
            var args = new string[1];
            args[0] = MainForm.GetCurrentDocument().GetConfig().GetCurrentGroup().GetDBName();
            return LocalizedText.GetTextUnflagged(str, args);
        }

        TimeWindow slot;
        bool overlaps;
        // A read-only panel sets the message instead of returning. It still leaves through the
        // shared exit below, without running the availability checks.
        if (ownerDay.IsReadOnly())
        {
            message = ResourceStrings.GetText(2000418520);
        }
        else
        {
            // These checks apply in every case and return at once: the target employee is locked,
            // the target is blocked from this shift, or the source employee already has an item
            // spanning this shift's period.
            if (target.IsLocked())
            {
                var args1 = new string[1];
                args1[0] = target.GetOwnerName();
                return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418506), args1);
            }
            if (target.GetOwnerRoot().IsBlocked(shift))
            {
                var args2 = new string[2];
                args2[0] = target.GetOwnerName();
                args2[1] = shift.GetTitle();
                return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418548), args2);
            }
            if (from.GetOwner().HasItemSpanning(shift.GetPeriod()))
            {
                var args3 = new string[1];
                args3[0] = from.GetOwnerName();
                return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418534), args3);
            }
            if (HasSelectedDay())
            {
                var shift2 = GetSelectedShift();
                // Dropping onto the selected cell itself, or onto the same employee, gives one
                // message. Dropping onto another cell of the same panel gives another message.
                if ((GetSelectedNode() == a) || (from == target))
                {
                    message = ResourceStrings.GetText(2000418320);
                }
                else if (GetSelectedDay() == ownerDay)
                {
                    message = ResourceStrings.GetText(2000418306);
                }
                else
                {
                    // Each employee must not already be on the shift they would move to.
                    if (shift.ContainsEntry(from))
                    {
                        var args4 = new string[2];
                        args4[0] = from.GetOwnerName();
                        args4[1] = shift.GetTitle();
                        return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418316), args4);
                    }
                    if (shift2.ContainsEntry(target))
                    {
                        var args5 = new string[2];
                        args5[0] = target.GetOwnerName();
                        args5[1] = shift2.GetTitle();
                        return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418316), args5);
                    }
                    // GetFirstGap receives the shift the employee would join first and the shift
                    // they would leave second. The target's call uses the same order with the
                    // shifts reversed. An unset result gives a message naming that employee and
                    // that shift.
                    var fromGap = from.GetOwnerRoot().GetFirstGap(ownerDay.GetWorkspace(), shift2);
                    if (fromGap.IsUnset())
                    {
                        var args6 = new string[2];
                        args6[0] = from.GetOwnerName();
                        args6[1] = ownerDay.GetWorkspace().GetTitle();
                        return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418366), args6);
                    }
                    var targetGap = target.GetOwnerRoot().GetFirstGap(shift2, ownerDay.GetWorkspace());
                    if (targetGap.IsUnset())
                    {
                        var args7 = new string[2];
                        args7[0] = target.GetOwnerName();
                        args7[1] = shift2.GetTitle();
                        return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418366), args7);
                    }
                    // This is the target's side of the span check, made against the selected
                    // shift, where the target would go.
                    if (target.GetOwner().HasItemSpanning(shift2.GetPeriod()))
                    {
                        var args8 = new string[1];
                        args8[0] = target.GetOwnerName();
                        return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418534), args8);
                    }
                }
            }
            else if (HasSelectedItem())
            {
                // Assigning from the list checks, in order, that the employee is not locked, is
                // not already on a's shift, and has a slot for that shift.
                if (from.IsLocked())
                {
                    var args9 = new string[1];
                    args9[0] = from.GetOwnerName();
                    return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418506), args9);
                }
                if (ownerDay.GetWorkspace().ContainsEntry(from))
                {
                    var args10 = new string[2];
                    args10[0] = from.GetOwnerName();
                    args10[1] = ownerDay.GetWorkspace().GetTitle();
                    return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418316), args10);
                }
                if (from.GetOwnerRoot().GetSlotFor(ownerDay.GetWorkspace()).IsUnset())
                {
                    var args11 = new string[2];
                    args11[0] = from.GetOwnerName();
                    args11[1] = ownerDay.GetWorkspace().GetTitle();
                    return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418366), args11);
                }
            }
        }

        if (message != string.Empty)
        {
            return LocalizedText.GetTextUnflagged(message, new string[0]);
        }
        // For a list-item drop, the third argument is null because no panel is selected. If an
        // overlap is reported, the check ends with the overlap message.
        flag = AssignmentRules.CheckAvailability(from, shift, GetSelectedShift(), out slot, out overlaps);
        if (overlaps)
        {
            return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418344), new string[0]);
        }
        // The target's side is checked only in a swap and only when the source's check returned
        // false. A true flag from the source is kept without checking the target.
        if (!flag && HasSelectedDay())
        {
            flag = AssignmentRules.CheckAvailability(target, GetSelectedShift(), shift, out slot, out overlaps);
        }
        // overlaps now holds the result of whichever availability check ran last.
        if (overlaps)
        {
            return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418344), new string[0]);
        }
        return string.Empty;
    }

    /// <summary>
    /// Checks dropping the current selection onto panel a instead of onto a cell. This moves or
    /// adds the current employee to a's shift.
    /// </summary>
    public static string ValidateDayAssignment(ItemListPanel a, out bool flag)
    {
        flag = false;
        string message = string.Empty;
        var resource = GetCurrentEmployee();
        var shift = a.GetWorkspace();
        if (!WorkflowActions.ContainsEmployee(resource) || !WorkflowActions.IsCurrentShiftOwner(shift))
        {
            var str = ResourceStrings.GetText(2000418478);
            var args = new string[1];
            args[0] = MainForm.GetCurrentDocument().GetConfig().GetCurrentGroup().GetDBName();
            return LocalizedText.GetTextUnflagged(str, args);
        }

        TimeWindow slot;
        bool overlaps;
        // Unlike ValidateAssignment, this tests whether the shift is locked, not whether the panel
        // is read-only.
        if (shift.IsLocked())
        {
            message = ResourceStrings.GetText(2000418520);
        }
        else
        {
            if (resource.GetOwner().HasItemSpanning(shift.GetPeriod()))
            {
                var args2 = new string[1];
                args2[0] = resource.GetOwnerName();
                return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418534), args2);
            }
            if (HasSelectedDay())
            {
                if (GetSelectedDay() == a)
                {
                    // Dropping back onto the selected panel sets no message, so the gap check
                    // below still runs.
                    message = string.Empty;
                }
                else if (shift.ContainsEntry(resource))
                {
                    message = ResourceStrings.GetText(2000418394);
                }
            }
            else if (HasSelectedItem())
            {
                if (resource.IsLocked())
                {
                    message = ResourceStrings.GetText(2000418372);
                }
                else if (shift.ContainsEntry(resource))
                {
                    message = ResourceStrings.GetText(2000418394);
                }
            }
        }

        if (message == string.Empty)
        {
            // The gap check runs only when nothing earlier set a message. If it sets a message,
            // the availability check below is skipped.
            if (resource.GetOwnerRoot().GetFirstGap(shift, GetSelectedShift()).IsUnset())
            {
                message = ResourceStrings.GetText(2000418344);
            }
        }
        if (message != string.Empty)
        {
            return LocalizedText.GetTextUnflagged(message, new string[0]);
        }
        flag = AssignmentRules.CheckAvailability(resource, shift, GetSelectedShift(), out slot, out overlaps);
        if (overlaps)
        {
            return LocalizedText.GetTextUnflagged(ResourceStrings.GetText(2000418344), new string[0]);
        }
        return string.Empty;
    }

    public static void ResetDisplay()
    {
        if (HasSelectedDay())
        {
            // The panel is collapsed before the selection is cleared, because the panel reference
            // is gone after ClearSelection.
            GetSelectedDay().CollapseLayout();
        }
        ClearSelection();
        MainForm.GetInstance().GetStatusLabel().Text = string.Empty;
    }

    /// <summary>
    /// Any exception from act is shown in an error dialog and not thrown again, so the caller
    /// cannot tell that act failed.
    /// </summary>
    public static void InvokeSafely(Action act)
    {
        try
        {
            act();
        }
        catch (Exception exception)
        {
            ErrorReporter.ShowErrorDialog(exception, ResourceStrings.GetText(2000418422), string.Empty);
        }
    }
}
