/// <summary>
/// Walks a document or a roster group and resets state flags on its items. ResetSelection and
/// ResetSelectionRecursive clear IsNew on each item kind. ReleaseSessionState marks everything
/// saved, drops deleted shifts and entries, collapses groups, resets the filters' export and view
/// state, and purges removed items last. ClearPageState clears Modified on one group's tree. A
/// group's sessions, shifts, notes and bookings are visited only when the group reports HasShifts.
/// </summary>
static class SessionStateExtensions
{
    // Methods

    public static void ResetSelection(Document2 document)
    {
        // Calls SetIsNew(false) on every item kind in the document, including bookings and groups
        // nested in each filter, then recurses into roster groups.
        foreach (TimeBlock block in document.GetTimeBlocks())
        {
            block.SetIsNew(false);
        }
        foreach (ColoredSlot slot in document.GetSlots())
        {
            slot.SetIsNew(false);
        }
        foreach (ItemContainer container in document.GetContainers())
        {
            container.SetIsNew(false);
        }
        foreach (ReportFilter filter in document.GetReportFilters())
        {
            filter.SetIsNew(false);
            foreach (Booking booking in filter.GetFilteredItems())
            {
                booking.SetIsNew(false);
            }
            foreach (ContentHolder holder in filter.GetFilteredGroups())
            {
                holder.SetIsNew(false);
            }
        }
        foreach (Appointment appointment in document.GetActiveAppointments())
        {
            appointment.SetIsNew(false);
        }
        foreach (PriorityItem priority in document.GetActivePriorityItems())
        {
            priority.SetIsNew(false);
        }
        foreach (ListEntry entry in document.GetActiveListEntries())
        {
            entry.SetIsNew(false);
        }
        foreach (LabelStyle style in document.GetLabelStyles())
        {
            style.SetIsNew(false);
        }
        foreach (Account account in document.GetProfiles())
        {
            account.SetIsNew(false);
        }
        foreach (RosterGroup group in document.GetGroups())
        {
            ResetSelectionRecursive(group);
        }
    }

    /// <summary>
    /// Clears IsNew on the group, and only when HasShifts is true on its entries, each shift, and
    /// each shift's active notes and bookings; a group without shifts has only its own flag
    /// cleared.
    /// </summary>
    public static void ResetSelectionRecursive(RosterGroup group)
    {
        group.SetIsNew(false);
        if (group.HasShifts())
        {
            foreach (WorkspaceSession session in group.GetEntries())
            {
                session.SetIsNew(false);
            }
            foreach (DayRecord day in group.GetShifts())
            {
                day.SetIsNew(false);
                foreach (ViewState note in day.GetActiveNotes())
                {
                    note.SetIsNew(false);
                }
                foreach (Booking2 booking in day.GetActiveEntries())
                {
                    booking.SetIsNew(false);
                }
            }
        }
    }

    /// <summary>
    /// Calls SetNeedsRebuild(false) and SetModified(false), then MarkSaved on every document item, including each filter's
    /// items and groups. Each group also loses deleted shifts and entries and is collapsed. PurgeRemoved
    /// runs last, after the filters' export and view settings are reset.
    /// </summary>
    public static void ReleaseSessionState(Document2 document)
    {
        // Document-level flags are cleared before its items are marked saved.
        document.SetNeedsRebuild(false);
        document.SetModified(false);
        foreach (TimeBlock block in document.GetAllPages())
        {
            block.MarkSaved();
        }
        foreach (ColoredSlot slot in document.GetAllZones())
        {
            slot.MarkSaved();
        }
        foreach (ReportFilter filter in document.GetFilters())
        {
            filter.MarkSaved();
            foreach (Booking booking in filter.GetItems())
            {
                booking.MarkSaved();
            }
            foreach (ContentHolder holder in filter.GetFilteredGroups())
            {
                holder.MarkSaved();
            }
        }

        foreach (Appointment appointment in document.GetAppointments())
        {
            appointment.MarkSaved();
        }
        foreach (PriorityItem priority in document.GetPriorityItems())
        {
            priority.MarkSaved();
        }
        foreach (ListEntry entry in document.GetListEntries())
        {
            entry.MarkSaved();
        }
        foreach (LabelStyle style in document.GetAllDevices())
        {
            style.MarkSaved();
        }
        foreach (ItemContainer container in document.GetAllContainers())
        {
            container.MarkSaved();
        }
        foreach (Account account in document.GetAccounts())
        {
            account.MarkSaved();
        }
        foreach (RosterGroup group in document.GetAllGroups())
        {
            // Each group's tree is marked saved first. Deleted shifts and entries are dropped
            // afterwards, then the group is collapsed.
            ReleaseGroupState(group);
            group.RemoveDeletedShifts();
            group.RemoveDeletedEntries();
            group.SetIsExpanded(false);
        }
        // Second pass over the filters, after all groups are released: export is switched off and
        // the view state is flagged dirty.
        foreach (ReportFilter filter in document.GetFilters())
        {
            filter.GetExportSettings().SetEnabled(false);
            filter.GetViewState().SetDirty(true);
        }
        document.PurgeRemoved();
    }

    /// <summary>
    /// Resets certain Boolean variables in this object and its children.
    /// </summary>
    /// <param name="group">The schedule to reset.</param>
    public static void ClearPageState(RosterGroup group)
    {
        // Collapses the group and clears Modified on it; its sessions, bookings and notes are
        // cleared only when HasShifts is true. IsNew and saved state are left as they are.
        group.SetIsExpanded(false);
        group.SetModified(false);
        if (group.HasShifts())
        {
            foreach (WorkspaceSession session in group.GetEntries())
            {
                session.SetModified(false);
            }
            foreach (DayRecord day in group.GetShifts())
            {
                foreach (Booking2 booking in day.GetActiveEntries())
                {
                    booking.SetModified(false);
                }
                foreach (ViewState note in day.GetActiveNotes())
                {
                    note.SetModified(false);
                }
            }
        }
    }

    /// <summary>
    /// Marks the group saved and, when it has shifts, each entry, each shift, the shift's active
    /// notes and the bookings from GetEntries rather than GetActiveEntries; RefreshFilters then
    /// runs once per shift, after that shift's items are saved.
    /// </summary>
    private static void ReleaseGroupState(RosterGroup group)
    {
        group.MarkSaved();
        if (group.HasShifts())
        {
            foreach (WorkspaceSession session in group.GetEntryList())
            {
                session.MarkSaved();
            }
            foreach (DayRecord day in group.GetShiftList())
            {
                day.MarkSaved();
                foreach (ViewState note in day.GetActiveNotes())
                {
                    note.MarkSaved();
                }
                foreach (Booking2 booking in day.GetEntries())
                {
                    booking.MarkSaved();
                }
                day.RefreshFilters();
            }
        }
    }
}
