static class SessionStateExtensions
{
    // Methods

    public static void ResetSelection(Document2 document)
    {
        // Calls foi(false) on every item kind in the document, including bookings and groups
        // nested in each filter, then recurses into roster groups.
        foreach (TimeBlock block in document.hro())
        {
            block.foi(false);
        }
        foreach (ColoredSlot slot in document.hrm())
        {
            slot.foi(false);
        }
        foreach (ItemContainer container in document.hrt())
        {
            container.foi(false);
        }
        foreach (ReportFilter filter in document.hqr())
        {
            filter.foi(false);
            foreach (Booking booking in filter.GetFilteredItems())
            {
                booking.foi(false);
            }
            foreach (ContentHolder holder in filter.GetFilteredGroups())
            {
                holder.foi(false);
            }
        }
        foreach (Appointment appointment in document.hqs())
        {
            appointment.foi(false);
        }
        foreach (PriorityItem priority in document.hrr())
        {
            priority.foi(false);
        }
        foreach (ListEntry entry in document.hrv())
        {
            entry.foi(false);
        }
        foreach (LabelStyle style in document.hrx())
        {
            style.foi(false);
        }
        foreach (Account account in document.hrz())
        {
            account.foi(false);
        }
        foreach (RosterGroup group in document.hqb())
        {
            ResetSelectionRecursive(group);
        }
    }

    /// <summary>
    /// A group without shifts has only its own flag cleared; its entries and days are not visited.
    /// </summary>
    public static void ResetSelectionRecursive(RosterGroup group)
    {
        group.foi(false);
        if (group.HasShifts())
        {
            foreach (WorkspaceSession session in group.GetEntries())
            {
                session.foi(false);
            }
            foreach (DayRecord day in group.GetShifts())
            {
                day.foi(false);
                foreach (ViewState note in day.GetActiveNotes())
                {
                    note.foi(false);
                }
                foreach (Booking2 booking in day.GetActiveEntries())
                {
                    booking.foi(false);
                }
            }
        }
    }

    /// <summary>
    /// Calls hqv(false) and hrd(false), then fot on every document item, including each filter's
    /// items and groups. Each group also loses deleted shifts and entries and is collapsed. htb
    /// runs last, after the filters' export and view settings are reset.
    /// </summary>
    public static void ReleaseSessionState(Document2 document)
    {
        document.hqv(false);
        document.hrd(false);
        foreach (TimeBlock block in document.hrp())
        {
            block.fot();
        }
        foreach (ColoredSlot slot in document.hrn())
        {
            slot.fot();
        }
        foreach (ReportFilter filter in document.hrl())
        {
            filter.fot();
            foreach (Booking booking in filter.GetItems())
            {
                booking.fot();
            }
            foreach (ContentHolder holder in filter.GetFilteredGroups())
            {
                holder.fot();
            }
        }

        foreach (Appointment appointment in document.hqt())
        {
            appointment.fot();
        }
        foreach (PriorityItem priority in document.hrq())
        {
            priority.fot();
        }
        foreach (ListEntry entry in document.hru())
        {
            entry.fot();
        }
        foreach (LabelStyle style in document.hrw())
        {
            style.fot();
        }
        foreach (ItemContainer container in document.hrs())
        {
            container.fot();
        }
        foreach (Account account in document.hry())
        {
            account.fot();
        }
        foreach (RosterGroup group in document.hrk())
        {
            // Group state is released before deleted shifts and entries are removed.
            ReleaseGroupState(group);
            group.RemoveDeletedShifts();
            group.RemoveDeletedEntries();
            group.SetIsExpanded(false);
        }
        foreach (ReportFilter filter in document.hrl())
        {
            filter.GetExportSettings().cmy(false);
            filter.GetViewState().auo(true);
        }
        document.htb();
    }

    /// <summary>
    /// Resets certain Boolean variables in this object and its children.
    /// </summary>
    /// <param name="group">The schedule to reset.</param>
    public static void ClearPageState(RosterGroup group)
    {
        group.SetIsExpanded(false);
        group.fog(false);
        // Children are visited only when the group has shifts.
        if (group.HasShifts())
        {
            foreach (WorkspaceSession session in group.GetEntries())
            {
                session.fog(false);
            }
            foreach (DayRecord day in group.GetShifts())
            {
                foreach (Booking2 booking in day.GetActiveEntries())
                {
                    booking.fog(false);
                }
                foreach (ViewState note in day.GetActiveNotes())
                {
                    note.fog(false);
                }
            }
        }
    }

    /// <summary>
    /// Children are visited only when the group has shifts. Bookings come from GetEntries here, not
    /// the active subset, and each day's filters are refreshed after its contents.
    /// </summary>
    private static void ReleaseGroupState(RosterGroup group)
    {
        group.fot();
        if (group.HasShifts())
        {
            foreach (WorkspaceSession session in group.GetEntryList())
            {
                session.fot();
            }
            foreach (DayRecord day in group.GetShiftList())
            {
                day.fot();
                foreach (ViewState note in day.GetActiveNotes())
                {
                    note.fot();
                }
                foreach (Booking2 booking in day.GetEntries())
                {
                    booking.fot();
                }
                day.RefreshFilters();
            }
        }
    }
}
