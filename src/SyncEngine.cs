/*
 * Saves an in-memory roster document to a SQL Server Compact database and rebuilds one from it, as
 * the DataService implementation. The save methods walk the filters, groups, sessions, bookings,
 * content holders and containers. For each object they choose delete, insert, update or skip from
 * its new, modified and marked-for-deletion flags and a saveAll switch. Under saveAll every live
 * object is inserted again, and deleted objects only have their id set to 0. The load methods read
 * DataAccess readers and attach each new object to an already loaded parent found by database id
 * with First, so parents must be loaded before their children. QueryRanges and ResetWithConnection
 * open their own connections, and the other methods open none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Data;
using System.Data.SqlServerCe;

/// <summary>
/// Holds no instance state: every method works only on the document or group passed in and on the
/// static DataAccess, ResourceStrings and DatabaseDeployer calls.
/// </summary>
internal sealed class SyncEngine : DataService
{
    /// <summary>
    /// Query bounds for QueryRanges, parsed from resource strings when the query runs. A string
    /// that does not parse fails that query, not the type.
    /// </summary>
    private static DateTime MinimumDate { get { return DateTime.Parse(ResourceStrings.GetString(2000303285)); } }
    private static DateTime MaximumDate { get { return DateTime.Parse(ResourceStrings.GetString(2000303274)); } }

    // DataService: the save transaction writes filters first, then sessions and their links,
    // bindings, bookings, notes and containers; opening reads filters before their bookings,
    // notes and containers, and a group's sessions before their links and bindings.
    void DataService.SubmitUnitChanges(Document2 document, bool saveAll) { SubmitUnitChanges(document, saveAll); }
    void DataService.SaveSessions(Document2 document, bool saveAll) { SaveSessions(document, saveAll); }
    void DataService.SaveSessionLinks(Document2 document, bool saveAll) { SaveSessionLinks(document, saveAll); }
    void DataService.SyncBindingRecords(Document2 document, bool saveAll) { SyncBindingRecords(document, saveAll); }
    void DataService.SyncScheduleRecords(Document2 document, bool saveAll) { SyncScheduleRecords(document, saveAll); }
    void DataService.SaveContentHolders(Document2 document, bool saveAll) { SaveContentHolders(document, saveAll); }
    void DataService.SaveContainers(Document2 document, bool saveAll) { SaveContainers(document, saveAll); }
    void DataService.ReloadUnits(Document2 document, string version) { ReloadUnits(document, version); }
    void DataService.LoadSchedules(Document2 document) { LoadSchedules(document); }
    void DataService.LoadNotes(Document2 document) { LoadNotes(document); }
    void DataService.LoadGroups(Document2 document) { LoadGroups(document); }
    void DataService.ReloadItems(Document2 document, RosterGroup group, string version) { ReloadItems(document, group, version); }
    void DataService.LoadSessionLinks(Document2 document, RosterGroup group) { LoadSessionLinks(document, group); }
    void DataService.LoadAssignments(Document2 document, RosterGroup group) { LoadAssignments(document, group); }
    /// <summary>
    /// Unlike the members above, QueryStates and DeleteFilter forward to methods with other names,
    /// QueryRanges and ResetWithConnection.
    /// </summary>
    ValidationReport DataService.QueryStates(ReportFilter filter, DateTime? from, DateTime? to, Document2 document) { return QueryRanges(filter, from, to, document); }
    void DataService.DeleteFilter(ReportFilter filter, Document2 document) { ResetWithConnection(filter, document); }

    /// <summary>
    /// Only groups that have shifts and are expanded, new, or covered by saveAll are written, and
    /// sessions in other groups are left as they are in the database. Within those groups, a saved
    /// session that is marked for deletion is removed outside saveAll. A deleted session that was
    /// never saved, or any deleted session under saveAll, only gets id 0. New sessions, or all
    /// sessions under saveAll, are inserted, and the remaining modified ones are updated.
    /// </summary>
    public void SaveSessions(Document2 document, bool saveAll)
    {
        foreach (RosterGroup group in document.GetGroups())
        {
            if (group.HasShifts())
            {
                if (saveAll || group.IsExpanded() || group.IsNew())
                {
                    foreach (WorkspaceSession session in group.GetEntryList())
                    {
                        if (session.IsMarkedForDeletion() && (!saveAll) && (!session.IsNew()))
                        {
                            // The session's bindings, day links and entry links are deleted before
                            // the session row itself, so no child row is left referring to a
                            // removed session id.
                            DataAccess.DeleteSessionBindings(new Int32?(session.GetId()));
                            DataAccess.DeleteSessionDayLinks(new Int32?(session.GetId()));
                            DataAccess.DeleteSessionEntryLinks(new Int32?(session.GetId()));
                            DataAccess.DeleteSession(new Int32?(session.GetId()));

                            // The id is cleared after the delete, so the last-modified read at the
                            // end of the loop runs with id 0.
                            session.SetId(0);
                        }
                        else
                        {
                            if (session.IsMarkedForDeletion())
                            {
                                session.SetId(0);
                                // The continue skips the last-modified read at the end of the
                                // loop, so an unsaved deleted session only loses its id.
                                continue;
                            }

                            if (session.IsNew() || saveAll)
                            {
                                // The id returned by the insert replaces the session's id.
                                // SaveSessionLinks and SyncBindingRecords later write rows keyed
                                // by this new id, which is why sessions are saved before their
                                // links and bindings.
                                session.SetId(DataAccess.InsertSession(new Int32?(session.GetOwner().GetId()), new Int32?(group.GetId()), new Boolean?(session.IsLocked()), session.GetRowGuid().ToString()));
                                session.SetLastModified(DataAccess.GetLastModified(ResourceStrings.GetString(2000303323), ResourceStrings.GetString(2000351520), session.GetId()));
                            }
                            else
                            {
                                if (session.IsModified())
                                {
                                    DataAccess.UpdateSession(new Int32?(session.GetDatabaseId()), new Boolean?(session.IsLocked()));
                                }
                            }
                        }

                        // This read runs for every session that reaches the end of the loop,
                        // including deleted ones and unchanged ones. It takes the timestamp stored
                        // in the database for the session's current id.
                        session.SetLastModified(DataAccess.GetLastModified(ResourceStrings.GetString(2000303323), ResourceStrings.GetString(2000351520), session.GetId()));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies the same delete, insert or update choice as SaveSessions, but to every filter in the
    /// document, with no group or expansion check.
    /// </summary>
    public void SubmitUnitChanges(Document2 document, bool saveAll)
    {
        foreach (ReportFilter filter in document.GetFilters())
        {
            if (filter.IsMarkedForDeletion() && ((!saveAll) && (!filter.IsNew())))
            {
                // DeleteFilterRows removes the filter's dependent rows before the filter row and
                // then sets the filter's id to 0, so later steps see the deleted filter as id 0.
                DeleteFilterRows(filter);
            }
            else
            {
                if (filter.IsMarkedForDeletion())
                {
                    filter.SetId(0);
                    // An unsaved deleted filter, or any deleted filter under saveAll, skips the
                    // last-modified read below.
                    continue;
                }

                if (filter.IsNew() || saveAll)
                {
                    // The new id is kept on the filter, and bookings, content holders and
                    // container members saved afterwards use it. Full time is stored as 2 and
                    // anything else as 1, and LoadFilterRows reads column 10 back as full time
                    // only when it equals 2.
                    filter.SetId
                    (
                        DataAccess.InsertFilter
                        (
                            filter.GetTitle(),
                            filter.GetLastName(),
                            filter.GetOwnerName(),
                            new Boolean?(filter.GetIsEnabled()),
                            filter.GetEmail(),
                            filter.GetKeyFob(),
                            new Int32?(filter.GetPageSize()),
                            filter.GetSalary(),
                            filter.GetHourlyRate(),
                            new Int32?(filter.GetKind().GetId()),
                            new Int32?(((filter.IsFullTime())) ? (2) : (1)),
                            filter.GetPermission(),
                            filter.GetPhoto(),
                            filter.GetNote(),
                            filter.GetJoinDate(),
                            filter.GetRowGuid().ToString()
                        )
                    );
                }
                else
                {
                    if (filter.IsModified())
                    {
                        // The update writes the same fields as the insert except the row guid,
                        // which is set only when the row is created.
                        DataAccess.UpdateFilter
                        (
                            new Int32?(filter.GetDatabaseId()),
                            filter.GetTitle(),
                            filter.GetLastName(),
                            filter.GetOwnerName(),
                            new Boolean?(filter.GetIsEnabled()),
                            filter.GetEmail(),
                            filter.GetKeyFob(),
                            new Int32?(filter.GetPageSize()),
                            filter.GetSalary(),
                            filter.GetHourlyRate(),
                            new Int32?(filter.GetKind().GetId()),
                            new Int32?(((filter.IsFullTime())) ? (2) : (1)),
                            filter.GetPermission(),
                            filter.GetPhoto(),
                            filter.GetNote(),
                            filter.GetJoinDate()
                        );
                    }
                }
            }

            // This read also runs for a filter deleted through DeleteFilterRows, whose id is then
            // 0.
            filter.SetLastModified(DataAccess.GetLastModified(ResourceStrings.GetString(2000303308), ResourceStrings.GetString(2000352399), filter.GetId()));
        }
    }

    /// <summary>
    /// Rewrites the rows that link each session to the group's days and to the day's active
    /// bookings, only for groups that have shifts and are expanded, new or covered by saveAll.
    /// </summary>
    public void SaveSessionLinks(Document2 document, bool saveAll)
    {
        foreach (RosterGroup group in document.GetGroupList())
        {
            if (!group.HasShifts())
                continue;

            if (saveAll || group.IsExpanded() || group.IsNew())
            {
                // changed becomes true when the group's shift array and shift list differ in size,
                // or when any day has a different number of entries and active entries. It then
                // forces every session in the group to have its links deleted and rewritten.
                // Example: three shifts in the array but four in the list gives changed = true.
                Boolean changed = false;

                if (group.GetShifts().Length != group.GetShiftList().Count)
                {
                    changed = true;
                }
                else
                {
                    foreach (DayRecord day in group.GetShifts())
                    {
                        if (day.GetEntries().Count != day.GetActiveEntries().Length)
                        {
                            changed = true;
                            break;
                        }
                    }
                }

                foreach (WorkspaceSession session in group.GetEntries())
                {
                    // Under saveAll, or for a new session, no old links are deleted unless changed
                    // is set. Such a session was just given a fresh id by SaveSessions.
                    if (((!saveAll) && (!session.IsNew())) || changed)
                    {
                        // An already saved session whose owner schema reports no changes keeps its
                        // existing links when nothing in the group changed.
                        if (!session.GetOwnerSchema().HasChanges() && (!changed))
                            continue;

                        // Day links and entry links are both cleared before any insert, so the
                        // loops below rebuild the full set rather than adding duplicates.
                        DataAccess.DeleteSessionDayLinks(new Int32?(session.GetId()));
                        DataAccess.DeleteSessionEntryLinks(new Int32?(session.GetId()));
                    }

                    foreach (DayRecord day in group.GetShifts())
                    {
                        string dayMessage = (ResourceStrings.GetString(2000303334));
                        object[] dayArguments = new object[] {
                                                    session.GetOwnerName(),
                                                    day.GetDateLabel(),
                                                    day.GetId(),
                                                    session.GetId(),
                                                    session.IsMarkedForDeletion(),
                                                    session.IsNew(),
                                                    saveAll
                                                };
                        // The progress message is set before each day-link insert and replaced
                        // before the next one. It is set to an empty string at the end of the
                        // method.
                        DatabaseDeployer.SetLastMessage
                        (
                            string.Format
                            (
                                dayMessage,
                                dayArguments
                            )
                        );
                        // The stored start and end come from the session's owner schema for this
                        // particular day. LoadSessionLinks reads them back as columns 2 and 3.
                        TimeWindow window = session.GetOwnerSchema().GetWindow(day);
                        DataAccess.InsertSessionDayLink
                        (
                            new Int32?(day.GetId()),
                            new Int32?(session.GetId()),
                            new DateTime?(window.GetStart()),
                            new DateTime?(window.GetEnd()),
                            new Int32?(group.GetId())
                        );

                        foreach (Booking2 entry in day.GetActiveEntries())
                        {
                            string entryMessage = ResourceStrings.GetString(2000303189);
                            object[] entryArguments = new object[] {
                                                        session.GetOwnerName(),
                                                        entry.GetTitle(),
                                                        entry.GetSchedule().GetDateLabel(),
                                                        entry.GetId(),
                                                        session.GetId(),
                                                        entry.IsNew(),
                                                        entry.IsMarkedForDeletion(),
                                                        session.IsNew(),
                                                        session.IsMarkedForDeletion(),
                                                        saveAll
                                                    };
                            DatabaseDeployer.SetLastMessage
                            (
                                string.Format
                                (
                                    entryMessage,
                                    entryArguments
                                )
                            );

                            // A link type of 1 marks a booking as assigned in the session's owner
                            // schema, and 2 marks any other active booking. LoadSessionLinks turns
                            // a stored 1 back into assigned and any other value into not assigned.
                            Int32 linkType = ((session.GetOwnerSchema().IsAssigned(entry)) ? (1) : (2));

                            // The booking is referenced by its database id, and the group id is
                            // stored with each link so the group's links can be loaded together.
                            DataAccess.InsertSessionEntryLink(new Int32?(session.GetId()), new Int32?(entry.GetDatabaseId()), new Int32?(linkType), new Int32?(group.GetId()));
                        }
                    }
                }
            }
        }

        DatabaseDeployer.SetLastMessage(string.Empty);
    }

    /// <summary>
    /// Rewrites the bindings between sessions and their bookings, with the same group filter as
    /// SaveSessionLinks.
    /// </summary>
    public void SyncBindingRecords(Document2 document, bool saveAll)
    {
        foreach (RosterGroup group in document.GetGroups())
        {
            if (group.HasShifts())
            {
                if (saveAll || group.IsExpanded() || group.IsNew())
                {
                    foreach (WorkspaceSession session in group.GetEntries())
                    {
                        // Outside saveAll, a saved session has its bindings deleted and rewritten
                        // only when its owner root has pending changes. Otherwise the session is
                        // skipped entirely and its stored bindings stay as they are.
                        if ((!saveAll) && (!session.IsNew()))
                        {
                            if (session.GetOwnerRoot().HasPendingChanges())
                            {
                                DataAccess.DeleteSessionBindings(new Int32?(session.GetId()));
                            }
                            else
                            {
                                continue;
                            }
                        }

                        foreach (Booking2 entry in session.GetItems())
                        {
                            string message = ResourceStrings.GetString(2000303060);
                            object[] arguments = new object[] {
                                                        session.GetOwnerName(),
                                                        entry.GetTitle(),
                                                        entry.GetSchedule().GetDateLabel(),
                                                        entry.GetId(),
                                                        session.GetId(),
                                                        session.IsMarkedForDeletion(),
                                                        session.IsNew(),
                                                        saveAll
                                                    };
                            DatabaseDeployer.SetLastMessage(string.Format(message, arguments));

                            // The schedule rules are run on each session and booking pair before
                            // its binding is written, so an exception raised there stops the save
                            // before this row is written.
                            ScheduleRules.EnsureValid(session, entry);

                            TimeWindow window = session.GetOwnerRoot().GetBindingWindow(entry);
                            // The window and flag come from the session's owner root.
                            // LoadAssignments reads them back as columns 2 to 4, dropping the
                            // seconds from the window.
                            DataAccess.InsertSessionBinding(new Int32?(entry.GetDatabaseId()), new Int32?(session.GetId()), window.GetStart(), window.GetEnd(), new Int32?(group.GetId()), new Boolean?(session.GetOwnerRoot().IsFlagged(entry)));
                        }
                    }
                }
            }
        }
        DatabaseDeployer.SetLastMessage(string.Empty);
    }

    /// <summary>
    /// Writes each filter's bookings. Outside saveAll, a booking marked for deletion is deleted by
    /// its id whether or not it was ever saved. Under saveAll, deleted bookings are neither deleted
    /// nor written. Every other booking is inserted when it is new or saveAll is set, and otherwise
    /// updated only if modified.
    /// </summary>
    public void SyncScheduleRecords(Document2 document, bool saveAll)
    {
        foreach (ReportFilter filter in document.GetFilterArray())
        {
            foreach (Booking booking in filter.GetItems())
            {
                if (!saveAll && booking.IsMarkedForDeletion())
                {
                    DataAccess.DeleteBooking(new Int32?(booking.GetId()));
                }
                else if (!booking.IsMarkedForDeletion())
                {
                    if (booking.IsNew() || saveAll)
                    {
                        // filter.GetId() is the id SubmitUnitChanges has just assigned, so a
                        // filter inserted in the same save already has a usable id here.
                        booking.SetId
                        (
                            DataAccess.InsertBooking
                            (
                                new Int32?(filter.GetId()),
                                new DateTime?(booking.GetStart()),
                                new DateTime?(booking.GetEnd()),
                                new Int32?(booking.GetEntry().GetId()),
                                new Boolean?(booking.IsActive()),
                                booking.GetLabel(),
                                booking.GetRowGuid().ToString()
                            )
                        );
                    }
                    else if (booking.IsModified())
                    {
                        DataAccess.UpdateBooking
                        (
                            new Int32?(booking.GetId()),
                            new DateTime?(booking.GetStart()),
                            new DateTime?(booking.GetEnd()),
                            new Int32?(booking.GetEntry().GetId()),
                            new Boolean?(booking.IsActive()),
                            booking.GetLabel()
                        );
                    }
                }

                // The last-modified read runs for every booking, including deleted ones whose id
                // is not reset here.
                booking.SetLastModified(DataAccess.GetLastModified(ResourceStrings.GetString(2000302863), ResourceStrings.GetString(2000351328), booking.GetId()));
            }
        }
    }

    /// <summary>
    /// Content holders are only inserted or deleted. There is no update branch, so a change to an
    /// existing holder that is neither new nor deleted writes nothing outside saveAll.
    /// </summary>
    public void SaveContentHolders(Document2 document, bool saveAll)
    {
        foreach (ReportFilter filter in document.GetFilterArray())
        {
            foreach (ContentHolder holder in filter.GetGroups())
            {
                if (!saveAll && holder.IsMarkedForDeletion())
                {
                    DataAccess.DeleteContentHolder(new Int32?(holder.GetId()));
                }
                else if (!holder.IsMarkedForDeletion())
                {
                    if (holder.IsNew() || saveAll)
                    {
                        // The holder row stores the owning filter's id and the id of the account
                        // it holds.
                        holder.SetId
                        (
                            DataAccess.InsertContentHolder
                            (
                                new Int32?(filter.GetId()),
                                new Int32?(holder.GetContent().GetId()),
                                holder.GetRowGuid().ToString()
                            )
                        );
                    }
                }

                holder.SetLastModified(DataAccess.GetLastModified(ResourceStrings.GetString(2000302883), ResourceStrings.GetString(2000354687), holder.GetId()));
            }
        }
    }

    /// <summary>
    /// Containers are saved after filters because their member rows store filter ids.
    /// </summary>
    public void SaveContainers(Document2 document, bool saveAll)
    {
        foreach (ItemContainer container in document.GetContainers())
        {
            if (container.IsMarkedForDeletion() && ((!saveAll) && (!container.IsNew())))
            {
                // The container's member rows are removed before the container row, so no
                // membership refers to a deleted container.
                DataAccess.DeleteContainerMembers(new Int32?(container.GetDatabaseId()));
                DataAccess.DeleteContainer(new Int32?(container.GetDatabaseId()));
            }
            else
            {
                if (container.IsMarkedForDeletion())
                {
                    container.SetId(0);
                    continue;
                }

                if (container.IsNew() || saveAll)
                {
                    Guid rowGuid = container.GetRowGuid();
                    // The insert sets the container's id first, so the member rows written next
                    // use the new id.
                    container.SetId(DataAccess.InsertContainer(container.GetTitle(), rowGuid.ToString()));

                    foreach (ReportFilter filter in container.GetEntries())
                    {
                        DataAccess.InsertContainerMember(new Int32?(container.GetId()), new Int32?(filter.GetId()));
                    }
                }
                else if (container.IsModified())
                {
                    // A modified container replaces its whole membership: all member rows are
                    // deleted and the current entries are inserted again. Example: members A and B
                    // becoming B and C gives one delete of both rows, then inserts for B and C.
                    DataAccess.UpdateContainer(new Int32?(container.GetDatabaseId()), container.GetTitle());
                    DataAccess.DeleteContainerMembers(new Int32?(container.GetDatabaseId()));

                    foreach (ReportFilter filter in container.GetEntries())
                    {
                        DataAccess.InsertContainerMember(new Int32?(container.GetDatabaseId()), new Int32?(filter.GetId()));
                    }
                }
            }

            // The timestamp is read for every container that reaches this point, including
            // existing deleted ones that still keep their database id.
            container.SetLastModified(DataAccess.GetLastModified(ResourceStrings.GetString(2000302935), ResourceStrings.GetString(2000349202), container.GetId()));
        }
    }

    /// <summary>
    /// Needs the group's shifts, active entries and sessions already loaded. Every lookup uses
    /// First or an explicit throw, so a row with no matching object in memory raises
    /// InvalidOperationException.
    /// </summary>
    public void LoadSessionLinks(Document2 document, RosterGroup group)
    {
        // Day-link columns: 0 is the session id, 1 the day id, and 2 and 3 the window start and
        // end.
        using (SqlCeDataReader reader = DataAccess.LoadSessionDayLinks(new Int32?(group.GetDatabaseId())))
        {
            while (reader.Read())
            {
                DayRecord day = group.GetShifts().First
                (
                    shift => shift.GetDatabaseId() == reader.GetInt32(1)
                );

                WorkspaceSession session = group.GetEntries().First
                (
                    entry => entry.GetDatabaseId() == reader.GetInt32(0)
                );

                session.GetOwnerSchema().SetWindow(day, new TimeWindow(reader.GetDateTime(2), reader.GetDateTime(3)));
            }
        }

        using (SqlCeDataReader reader = DataAccess.LoadSessionEntryLinks(new Int32?(group.GetDatabaseId())))
        {
            while (reader.Read())
            {
                Booking2 entry = null;

                // A booking can sit under any day of the group, so each day's active entries are
                // searched until one matches column 1.
                foreach (DayRecord day in group.GetShifts())
                {
                    entry = day.GetActiveEntries().FirstOrDefault
                    (
                        item => item.GetDatabaseId() == reader.GetInt32(1)
                    );
                    if (entry != null)
                        break;
                }

                // The exception message ends with the booking id that could not be found.
                if (entry == null)
                    throw new InvalidOperationException(ResourceStrings.GetString(2000302923) + reader.GetInt32(1));

                WorkspaceSession session = group.GetEntries().First
                (
                    item => item.GetDatabaseId() == reader.GetInt32(0)
                );

                // Column 2 equal to 1 marks the booking as assigned, the inverse of the link type
                // chosen in SaveSessionLinks.
                session.GetOwnerSchema().SetAssigned(entry, reader.GetInt32(2) == 1);
            }
        }
    }

    /// <summary>
    /// Binding columns: 0 is the booking id, 1 the session id, 2 and 3 the window, and 4 the flag.
    /// The session lookup throws if no session matches.
    /// </summary>
    public void LoadAssignments(Document2 document, RosterGroup group)
    {
        using (SqlCeDataReader reader = DataAccess.LoadSessionBindings(new Int32?(group.GetDatabaseId())))
        {
            while (reader.Read())
            {
                WorkspaceSession session = group.GetEntries().First
                (
                    entry => entry.GetDatabaseId() == reader.GetInt32(1)
                );

                foreach (DayRecord day in group.GetShifts())
                {
                    Booking2 entry = day.GetActiveEntries().FirstOrDefault
                    (
                        item => item.GetDatabaseId() == reader.GetInt32(0)
                    );
                    if (entry != null)
                    {
                        // Seconds are stripped from both stored times before the window is
                        // validated and attached.
                        TimeWindow window = new TimeWindow(DateTimeExtensions.WithoutSeconds(reader.GetDateTime(2)), DateTimeExtensions.WithoutSeconds(reader.GetDateTime(3)));

                        // The schedule rules check the rebuilt window against the booking and
                        // session before the booking receives it.
                        ScheduleRules.ValidateRange(window, entry, session, true);

                        entry.AddEntry(session, window);

                        if (reader.GetBoolean(4))
                        {
                            session.GetOwnerRoot().SetFlagged(entry, true);
                        }

                        // The first day holding the booking wins. A binding whose booking is in no
                        // day's active entries adds nothing and raises no error.
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The tag argument is not used, and the group's sessions are loaded from its database id.
    /// </summary>
    public void ReloadItems(Document2 document, RosterGroup group, string tag)
    {
        LoadGroupSessions(document, group);
    }

    #region Helper methods
    /// <summary>
    /// Each session row names its filter in column 1, so ReloadUnits must have added the filters to
    /// the document first, or First throws.
    /// </summary>
    private void LoadGroupSessions(Document2 document, RosterGroup group)
    {
        using (SqlCeDataReader reader = DataAccess.LoadSessions(new Int32?(group.GetDatabaseId())))
        {
            while (reader.Read())
            {
                Int32 filterId = reader.GetInt32(1);

                ReportFilter filter = document.GetFilterArray().First(
                    item =>
                        item.GetDatabaseId() == filterId
                );

                WorkspaceSession session = new WorkspaceSession(filter);

                session.SetDatabaseId(reader.GetInt32(0));
                session.SetRowGuid(SqlCeReaderExtensions.GetGuid(reader, 2));
                session.SetLocked(reader.GetBoolean(4));
                // The stored time is passed through AsUtc before it is kept as the session's
                // last-modified value.
                session.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(3)));

                group.AddEntry(session);
            }
        }
    }
    #endregion Helper methods

    /// <summary>
    /// Needs the document's filters and list entries already loaded, and First throws when a
    /// booking row names one that is missing. Columns 3 to 8 map to start, end, active, label, row
    /// guid and last modified.
    /// </summary>
    public void LoadSchedules(Document2 document)
    {
        using (SqlCeDataReader reader = DataAccess.LoadBookings())
        {
            while (reader.Read())
            {
                ReportFilter filter = document.GetFilterArray().First
                (
                    item => item.GetDatabaseId() == reader.GetInt32(1)
                );

                Int32 entryId = reader.GetInt32(2);

                ListEntry listEntry = document.GetListEntries().First
                (
                    item => item.GetDatabaseId() == entryId
                );

                Booking booking = new Booking();

                booking.SetEntry(listEntry);
                booking.SetStart(reader.GetDateTime(3));
                booking.SetEnd(reader.GetDateTime(4));
                booking.SetActive(reader.GetBoolean(5));
                // A null label in column 6 becomes an empty string.
                booking.SetLabel(SqlCeReaderExtensions.GetStringOrDefault(reader, 6, string.Empty));

                booking.SetDatabaseId(reader.GetInt32(0));
                booking.SetRowGuid(SqlCeReaderExtensions.GetGuid(reader, 7));
                booking.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(8)));

                filter.AddItem(booking);
            }
        }
    }

    /// <summary>
    /// Each row links a filter in column 1 to an account in column 2, and both must already be in
    /// the document.
    /// </summary>
    public void LoadNotes(Document2 document)
    {
        using (SqlCeDataReader reader = DataAccess.LoadContentHolders())
        {
            while (reader.Read())
            {
                ReportFilter filter = document.GetFilterArray().First
                (
                    item => item.GetDatabaseId() == reader.GetInt32(1)
                );

                Int32 accountId = reader.GetInt32(2);

                Account account = document.GetAccounts().First
                (
                    item => item.GetDatabaseId() == accountId
                );

                ContentHolder holder = new ContentHolder();
                holder.SetContent(account);
                holder.SetDatabaseId(reader.GetInt32(0));
                holder.SetRowGuid(SqlCeReaderExtensions.GetGuid(reader, 3));
                holder.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(4)));

                filter.AddGroup(holder);
            }
        }
    }

    /// <summary>
    /// Containers are read in full before the membership pass, so that pass can find every
    /// container by its database id.
    /// </summary>
    public void LoadGroups(Document2 document)
    {
        using (SqlCeDataReader reader = DataAccess.LoadContainers())
        {
            while (reader.Read())
            {
                ItemContainer container = new ItemContainer(reader.GetString(1));
                container.SetDatabaseId(reader.GetInt32(0));
                container.SetRowGuid(SqlCeReaderExtensions.GetGuid(reader, 2));
                container.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(3)));
                document.AddContainer(container);
            }
        }

        using (SqlCeDataReader reader = DataAccess.LoadContainerMembers())
        {
            while (reader.Read())
            {
                ReportFilter filter = document.GetFilterArray().First
                (
                    item => item.GetDatabaseId() == reader.GetInt32(1)
                );

                Int32 containerId = reader.GetInt32(0);

                ItemContainer container = document.GetContainerArray().First
                (
                    item => item.GetDatabaseId() == containerId
                );

                // The filter is added straight to the container's entry list, and these are the
                // entries SaveContainers writes back as member rows.
                container.GetEntries().Add(filter);
            }
        }
    }

    /// <summary>
    /// The tag argument is not used, and all filter rows are loaded.
    /// </summary>
    public void ReloadUnits(Document2 document, string tag)
    {
        LoadFilterRows(document);
    }

    #region Helper methods
    /// <summary>
    /// Filters are loaded before anything that refers to them: sessions, bookings, content holders
    /// and container members all look filters up by database id.
    /// </summary>
    private void LoadFilterRows(Document2 document)
    {
        using (SqlCeDataReader reader = DataAccess.LoadFilters())
        {
            while (reader.Read())
            {
                ReportFilter filter = null;

                // Column 10 is full time only when it equals 2, matching the 2-or-1 value written
                // on save.
                Boolean isFullTime = reader.GetInt32(10) == 2;

                String title = reader.GetString(1);
                String subtitle = reader.GetString(2);
                String ownerName = reader.GetString(3);

                Boolean isEnabled = reader.GetBoolean(4);

                Decimal? salary =
                    SqlCeReaderExtensions.GetNullableDecimal(reader, 8, default(Decimal?));

                Decimal? hourlyRate =
                    SqlCeReaderExtensions.GetNullableDecimal(reader, 9, default(Decimal?));

                // The filter's kind is the colored slot whose database id equals column 11, and
                // First throws if there is none. Column 5 falls back to null, while columns 6 and
                // 12 fall back to an empty string.
                filter = new ReportFilter(title, subtitle, ownerName, isEnabled,
                    salary, hourlyRate, isFullTime, document.GetColoredSlots().First(slot =>
                    {
                        return slot.GetDatabaseId() == reader.GetInt32(11);
                    }), reader.GetByte(7), SqlCeReaderExtensions.GetStringOrDefault(reader, 6, string.Empty), SqlCeReaderExtensions.GetStringOrDefault(reader, 12, string.Empty),
                    SqlCeReaderExtensions.GetStringOrDefault(reader, 5, default(string)), SqlCeReaderExtensions.GetBytes(reader, 13));

                filter.SetNote(SqlCeReaderExtensions.GetStringOrDefault(reader, 14, string.Empty));
                filter.SetJoinDate(SqlCeReaderExtensions.GetNullableDateTime(reader, 15, default(System.DateTime?)));
                filter.SetDatabaseId(reader.GetInt32(0));
                filter.SetRowGuid(SqlCeReaderExtensions.GetGuid(reader, 16));
                filter.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(17)));

                document.AddFilter(filter);
            }
        }
    }
    #endregion Helper methods

    /// <summary>
    /// Opens its own connection from the document's path and password and runs one parameterised
    /// query for the filter. The query returns rows of a time window and an attempt count. Failures
    /// are reported through the returned ValidationReport, and nothing is thrown out of this
    /// method.
    /// </summary>
    public ValidationReport QueryRanges(ReportFilter filter, DateTime? from, DateTime? to, Document2 document)
    {
        ValidationReport report = new ValidationReport();

        try
        {
            string connectionString = DatabaseHelper.BuildTempPathConnectionString(document.GetFilePath(), document.GetPassword());

            using (SqlCeConnection connection = new SqlCeConnection(connectionString))
            {
                string query = ResourceStrings.GetString(2000302972);
                SqlCeCommand command = new SqlCeCommand(query, connection);

                command.Parameters.Add(ResourceStrings.GetString(2000351270), SqlDbType.DateTime);
                command.Parameters.Add(ResourceStrings.GetString(2000351318), SqlDbType.DateTime);
                command.Parameters.Add(ResourceStrings.GetString(2000340389), SqlDbType.Int);

                // Bounds are clamped to the resource date range: a missing or earlier from becomes
                // MinimumDate, and a missing or later to becomes MaximumDate. If a resource date
                // fails to parse, the exception is raised inside the try and is returned as the
                // generic failure report.
                if (from.HasValue && from.Value > MinimumDate)
                    command.Parameters[ResourceStrings.GetString(2000351270)].Value = from;
                else
                    command.Parameters[ResourceStrings.GetString(2000351270)].Value = MinimumDate;

                if (to.HasValue && to.Value < MaximumDate)
                    command.Parameters[ResourceStrings.GetString(2000351318)].Value = to;
                else
                    command.Parameters[ResourceStrings.GetString(2000351318)].Value = MaximumDate;

                // The third parameter is the filter's database id, so only that filter's rows are
                // read.
                command.Parameters[ResourceStrings.GetString(2000340389)].Value = filter.GetDatabaseId();

                connection.Open();

                List<RecordState> states = new List<RecordState>();
                SqlCeDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    RecordState state = new RecordState();
                    // Columns 0 and 1 form the window, and column 2 is the attempt count.
                    state.SetCurrentState(new TimeWindow(reader.GetDateTime(0), reader.GetDateTime(1)));
                    state.SetAttemptCount(reader.GetInt32(2));
                    states.Add(state);
                }

                report.SetContext(states.ToArray());
            }
        }
        catch (SqlCeException ex)
        {
            ErrorLog.LogException(ex);

            // The native error codes 25035, 25039, 25046 and 25009 each produce a report carrying
            // the document path. Any other SQL CE error gets the generic message, and every
            // exception is logged first.
            if (ex.NativeError == 25035)
                return new ValidationReport(new MetaHolder(ResourceStrings.GetString(2000334599), new string[] { document.GetFilePath() }), ex);

            if (ex.NativeError == 25039)
                return new ValidationReport(new MetaHolder(ResourceStrings.GetString(2000302545), new string[] { document.GetFilePath() }), ex);

            if (ex.NativeError == 25046 || ex.NativeError == 25009)
                return new ValidationReport(new MetaHolder(ResourceStrings.GetString(2000302531), new string[] { document.GetFilePath() }), ex);

            return new ValidationReport(ResourceStrings.GetString(2000337208), true, ex);
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
            return new ValidationReport(ResourceStrings.GetString(2000337208), true, ex);
        }

        return report;
    }

    /// <summary>
    /// Opens its own connection and hands it to DataAccess only for the duration of
    /// DeleteFilterRows. The finally block releases it even when a delete throws, before the using
    /// block disposes the connection.
    /// </summary>
    public void ResetWithConnection(ReportFilter filter, Document2 document)
    {
        string connectionString = DatabaseHelper.BuildConnectionString(document.GetFilePath(), document.GetPassword());

        using (SqlCeConnection connection = new SqlCeConnection(connectionString))
        {
            connection.Open();

            try
            {
                DataAccess.UseConnection(connection);
                DeleteFilterRows(filter);
            }
            finally
            {
                DataAccess.ReleaseConnection();
            }
        }
    }

    /// <summary>
    /// Rows that refer to the filter are removed first: bookings, content holders, container
    /// memberships and two reference clears. The filter row is deleted last, and the in-memory id
    /// is reset to 0.
    /// </summary>
    private static void DeleteFilterRows(ReportFilter filter)
    {
        DataAccess.DeleteFilterBookings(new Int32?(filter.GetId()));
        DataAccess.DeleteFilterContentHolders(new Int32?(filter.GetId()));
        DataAccess.DeleteFilterMemberships(new Int32?(filter.GetId()));
        DataAccess.ClearReferences(ResourceStrings.GetString(2000302541), new Single?(filter.GetId()));
        DataAccess.ClearReferences(ResourceStrings.GetString(2000302587), new Single?(filter.GetId()));
        DataAccess.DeleteFilter(new Int32?(filter.GetId()));
        filter.SetId(0);
    }
}
