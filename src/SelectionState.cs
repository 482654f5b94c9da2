/*
 * Holds the current drag operation in static fields and decides whether a drop is allowed. A drag
 * starts either from a DropTargetLabel inside an ItemListControl, where SelectNode records both
 * the label and its list, or from a ListViewItem through SelectListItem. Each start clears the
 * other kind, so at most one source is set. ResolveCurrentItem turns that source into a
 * StaffRoster. The two drop-message methods compare it with the target and return a formatted
 * error, or an empty string for a feasible drop. CloseCurrent collapses the source list and resets
 * everything.
 */
using System;

/// <summary>
/// Objects and methods used in drag and drop operations.
/// </summary>
internal static class SelectionState
{
    private static ItemListControl _selectedFolder;

    private static System.Windows.Forms.ListViewItem _selectedListItem;

    private static DropTargetLabel _selectedNode;

    /// <summary>
    /// Get the dragged list control.
    /// </summary>
    public static ItemListControl GetSelectedFolder()
    {
        return _selectedFolder;
    }

    private static void SetSelectedFolder(ItemListControl value)
    {
        _selectedFolder = value;
    }

    /// <summary>
    /// Get the dragged listviewitem.
    /// </summary>
    public static System.Windows.Forms.ListViewItem GetSelectedListItem()
    {
        return _selectedListItem;
    }

    private static void SetSelectedListItem(System.Windows.Forms.ListViewItem value)
    {
        _selectedListItem = value;
    }

    /// <summary>
    /// Return the item being dragged.
    /// </summary>
    public static DropTargetLabel GetSelectedNode()
    {
        return _selectedNode;
    }

    private static void SetSelectedNode(DropTargetLabel value)
    {
        _selectedNode = value;
    }

    public static StaffRoster ResolveCurrentItem()
    {
        StaffRoster result = null;

        // A selected node takes precedence over a list item; with neither set, or with a Tag that
        // is not a StaffRoster, the result is null.
        if (GetSelectedNode() != null)
        {
            result = GetSelectedNode().GetRoster();
        }
        else if (GetSelectedListItem() != null)
        {
            result = GetSelectedListItem().Tag as StaffRoster;
        }

        return result;
    }

    public static TrackedItem GetFolderIdentity()
    {
        // With no folder selected, null is returned instead of calling into a missing control.
        if (!HasFolderSelected())
        {
            return null;
        }

        return GetSelectedFolder().GetItemList();
    }

    public static bool HasFolderSelected()
    {
        return (GetSelectedFolder() != null);
    }

    public static bool HasListItemSelected()
    {
        return (GetSelectedListItem() != null);
    }

    /// <summary>
    /// Clear all dragged objects.
    /// </summary>
    public static void ClearSelection()
    {
        SetSelectedFolder(null);
        SetSelectedListItem(null);
        SetSelectedNode(null);
    }

    /// <summary>
    /// Set the dragged node and the list control that holds it.
    /// </summary>
    /// <param name="cliItem">Node to set.</param>
    public static void SelectNode(DropTargetLabel cliItem)
    {
        DropTargetLabel itm = cliItem;

        // The cast requires the label's parent to be an ItemListControl; any other parent throws
        // InvalidCastException before any state changes.
        SetSelectedFolder((ItemListControl)itm.Parent);
        SetSelectedNode(cliItem);
        SetSelectedListItem(null);
    }

    /// <summary>
    /// Set the dragged item from a ListView.
    /// </summary>
    /// <param name="lviItem">Item to set.</param>
    public static void SelectListItem(System.Windows.Forms.ListViewItem lviItem)
    {
        // A ListView source has no list control, so the folder is cleared and HasFolderSelected
        // then reports false.
        SetSelectedFolder(null);
        SetSelectedNode(null);
        SetSelectedListItem(lviItem);
    }

    /// <summary>
    /// Return an error message if the node is not a feasible drop location, otherwise an empty string.
    /// </summary>
    /// <param name="target">Drop target.</param>
    /// <returns>The error message or an empty string.</returns>
    public static string GetNodeDropMessage(DropTargetLabel target)
    {
        string strError = string.Empty;
        // Precondition: target's parent must be an ItemListControl, because inc is used without a
        // null check.
        ItemListControl inc = target.Parent as ItemListControl;
        TrackedItem sked = inc.GetItemList();
        StaffRoster rteTarget = target.GetRoster();
        StaffRoster rteSource = ResolveCurrentItem();

        // In this first gate, the dragged roster must be listed, and the target list must belong
        // to the current schedule (so must the source list for a folder drag). Otherwise a message
        // naming the parent folder is returned at once.
        if (!DeleteConfirmation.IsEmployeeListed(rteSource)
            || !(DeleteConfirmation.IsShiftInCurrentSchedule(sked)
                 && (!HasFolderSelected() || DeleteConfirmation.IsShiftInCurrentSchedule(GetFolderIdentity()))))
        {
            return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514450), new string[] { DeleteConfirmation.GetParentFolderName() });
        }

        // A read-only target list only sets strError, which is formatted at the end; the other
        // failures below return an already formatted message at once.
        if (inc.IsReadOnly())
        {
            strError = Strings.atg(607513766);
        }
        else
        {
            if (rteTarget.GetIsLocked())
            {
                return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514422), new string[] { rteTarget.GetEmployeeName() });
            }

            // The source employee is tested with gjc against the target list's Style, and a true
            // result rejects the drop.
            if (rteSource.GetEmployee().gjc(sked.Style()))
            {
                return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514400), new string[] { rteSource.GetEmployeeName() });
            }

            // A node dropped on a node of another list is checked in both directions: each roster
            // against the other's list.
            if (HasFolderSelected())
            {
                TrackedItem sourceSked = GetFolderIdentity();

                // Dropping onto the same label, or onto the same roster, is rejected.
                if (GetSelectedNode() == target || rteSource == rteTarget)
                {
                    strError = Strings.atg(607513838);
                }
                else if (GetSelectedFolder() == inc)
                {
                    // A drop onto another node of the same list gets its own message.
                    strError = Strings.atg(607514392);
                }
                else
                {
                    // The duplicate check runs both ways: the source roster must not already be in
                    // the target list, nor the target roster in the source list.
                    if (sked.ContainsChild(rteSource))
                    {
                        return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514378), new string[] { rteSource.GetEmployeeName(), sked.Label() });
                    }

                    if (sourceSked.ContainsChild(rteTarget))
                    {
                        return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514378), new string[] { rteTarget.GetEmployeeName(), sourceSked.Label() });
                    }

                    // gds takes the destination list first and the origin list second; an empty
                    // TimeRange rejects the move, and the same test then runs for the target
                    // roster with the lists swapped.
                    TimeRange owa = rteSource.GetConflicts().gds(inc.GetItemList(), sourceSked);

                    if (owa.IsEmpty())
                    {
                        return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514372), new string[] { rteSource.GetEmployeeName(), inc.GetItemList().Label() });
                    }

                    TimeRange owaTarget = rteTarget.GetConflicts().gds(sourceSked, inc.GetItemList());

                    if (owaTarget.IsEmpty())
                    {
                        return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514372), new string[] { rteTarget.GetEmployeeName(), sourceSked.Label() });
                    }

                    // The Style test is repeated for the target employee going into the source
                    // list.
                    if (rteTarget.GetEmployee().gjc(sourceSked.Style()))
                    {
                        return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514400), new string[] { rteTarget.GetEmployeeName() });
                    }

                    //feasible drop
                }
            }
            else if (HasListItemSelected())
            {
                // A list-item source is checked one way only, with gdr taking just the target
                // list.
                if (rteSource.GetIsLocked())
                {
                    return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514422), new string[] { rteSource.GetEmployeeName() });
                }

                if (inc.GetItemList().ContainsChild(rteSource))
                {
                    return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514378), new string[] { rteSource.GetEmployeeName(), inc.GetItemList().Label() });
                }

                if (rteSource.GetConflicts().gdr(inc.GetItemList()).IsEmpty())
                {
                    return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514372), new string[] { rteSource.GetEmployeeName(), inc.GetItemList().Label() });
                }
            }
        }

        // strError is set only on the read-only, self-drop and same-list paths, and it is
        // formatted with FormatFallbackMessage; early returns use FormatWithDefaultArgs instead.
        if (strError != string.Empty)
        {
            return MessageFormatter.FormatFallbackMessage(strError);
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Return an error message if the list control is not a feasible drop location, otherwise an empty string.
    /// </summary>
    /// <param name="source">Drop target.</param>
    public static string GetFolderDropMessage(ItemListControl source)
    {
        // Unlike GetNodeDropMessage, most later checks here overwrite strError instead of
        // returning, so the last failing check decides the message.
        string strError = string.Empty;
        StaffRoster rteDrop = ResolveCurrentItem();
        TrackedItem skdTarget = source.GetItemList();

        if (!DeleteConfirmation.IsEmployeeListed(rteDrop) || !DeleteConfirmation.IsShiftInCurrentSchedule(skdTarget))
        {
            return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514450), new string[] { DeleteConfirmation.GetParentFolderName() });
        }

        // Here the target's IsSelected state, not the control's IsReadOnly, produces the message
        // used for a read-only list.
        if (skdTarget.IsSelected())
        {
            strError = Strings.atg(607513766);
        }
        else
        {
            if (rteDrop.GetEmployee().gjc(skdTarget.Style()))
            {
                return MessageFormatter.FormatWithDefaultArgs(Strings.atg(607514400), new string[] { rteDrop.GetEmployeeName() });
            }

            if (HasFolderSelected())
            {
                // Dropping back onto the source list clears strError; only the conflict check
                // below can still reject it.
                if (GetSelectedFolder() == source)
                {
                    strError = string.Empty;
                }
                else if (skdTarget.ContainsChild(rteDrop))
                {
                    strError = Strings.atg(607513808);
                }
            }
            else if (HasListItemSelected())
            {
                // Both tests run, so if the roster is locked and already in the list, the
                // membership message wins because it is assigned last.
                if (rteDrop.GetIsLocked())
                {
                    strError = Strings.atg(607513852);
                }

                if (skdTarget.ContainsChild(rteDrop))
                {
                    strError = Strings.atg(607513808);
                }
            }
        }

        // This check runs on every path, including the read-only one, and replaces any earlier
        // message; with a list-item source, GetFolderIdentity passes null.
        if (rteDrop.GetConflicts().gds(skdTarget, GetFolderIdentity()).IsEmpty())
        {
            strError = Strings.atg(607513794);
        }

        if (strError != string.Empty)
        {
            return MessageFormatter.FormatFallbackMessage(strError);
        }

        return string.Empty;
    }

    /// <summary>
    /// Ends the current drag operation.
    /// </summary>
    public static void CloseCurrent()
    {
        // Only a folder source is collapsed before the state is reset.
        if (HasFolderSelected())
        {
            GetSelectedFolder().Collapse();
        }

        ClearSelection();

        // The status text on the main form is cleared after the selection reset.
        MainForm.GetInstance().GetStatusMessage().Text = string.Empty;
    }

    public static void SafeInvoke(System.Action method)
    {
        try
        {
            // Any exception from the action is caught and handed to ErrorHandler with an empty
            // extra argument, so it does not reach the caller.
            method();
        }
        catch (Exception ex)
        {
            ErrorHandler.HandleException(ex, Strings.atg(607432830), string.Empty);
        }
    }
}
