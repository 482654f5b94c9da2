/*
 * Writes a document's roster groups, days, bookings and day notes to a SQL Server Compact database
 * through DataAccess, and reads them back. The RelationWriter members forward to the public
 * methods. When saving, WriteSummaries inserts days and stores their new ids. WriteRecords and
 * WriteDetails then pass those ids as the parent key, so for new days WriteSummaries has to run
 * first. When loading, LoadChildren builds the days, and LoadSections and LoadDetails look those
 * days up by id. QueryTable opens its own connection to fill a table for one time block.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;

/// <summary>
/// Has no fields, so each call works only on the document it is given and on the database reached
/// through DataAccess.
/// </summary>
internal sealed class ProjectDataSync : RelationWriter {

    /// <summary>
    /// These explicit interface members forward unchanged to the public methods below, so a call
    /// through RelationWriter behaves the same as a direct call.
    /// </summary>
    void RelationWriter.WriteSummaries(Document2 document, bool writeAll) { WriteSummaries(document, writeAll); }
    void RelationWriter.WriteRecords(Document2 document, bool writeAll) { WriteRecords(document, writeAll); }
    void RelationWriter.WriteDetails(Document2 document, bool writeAll) { WriteDetails(document, writeAll); }
    void RelationWriter.LoadChildren(Document2 document, RosterGroup group, string version) { LoadChildren(document, group, version); }
    void RelationWriter.LoadSections(Document2 document, RosterGroup group, string version) { LoadSections(document, group, version); }
    void RelationWriter.LoadDetails(Document2 document, RosterGroup group, string version) { LoadDetails(document, group, version); }
    /// <summary>
    /// The interface's LoadScheduleTable is served by QueryTable, with the argument order kept.
    /// </summary>
    DataTable RelationWriter.LoadScheduleTable(TimeBlock block, Document2 document) { return QueryTable(block, document); }

    /// <summary>
    /// Saves bookings for each group that has shifts and is expanded or new, or for every such
    /// group when writeAll is set. Days marked deleted are skipped because WriteSummaries removes
    /// their bookings.
    /// </summary>
    public void WriteRecords(Document2 document, bool writeAll) {
        foreach (RosterGroup group in document.GetGroups()) {
            if (group.HasShifts()) {
                if (writeAll || group.IsExpanded() || group.IsNew()) {
                    foreach (DayRecord day in group.GetShiftList()) {
                        if (day.IsDeleted()) {
                            continue;
                        }
                        foreach (Booking2 booking in day.GetEntries()) {
                            // Only a deleted booking that is not new, with writeAll off, has rows
                            // to remove. Its entries are deleted before the booking row they are
                            // keyed to.
                            if (booking.IsDeleted() && !(booking.IsNew() || writeAll)) {
                                DataAccess.DeleteBookingEntries(booking.GetStoredId());
                                DataAccess.DeleteBooking(booking.GetStoredId());
                                // With the stored id at 0, the timestamp read below uses id 0 for
                                // this booking.
                                booking.SetStoredId(0);
                            } else if (booking.IsDeleted()) {
                                booking.SetStoredId(0);
                                // A deleted booking that was new, or any deleted booking under
                                // writeAll, only loses its id, and continue skips the timestamp
                                // read.
                                continue;
                            } else if (booking.IsNew() || writeAll) {
                                // Each session entry is checked against its booking before the row
                                // is written, and the update branch does the same.
                                foreach (WorkspaceSession session in booking.GetEntries()) {
                                    ScheduleRules.EnsureValid(session, booking);
                                }
                                // The message holds the booking title, its id, the day id, the new
                                // flags, writeAll and the owner's id and flags. It stays set until
                                // the next booking replaces it or the method clears it at the end.
                                string format = ResourceStrings.GetString(2000342865);
                                object[] args = new object[9];
                                args[0] = booking.GetTitle();
                                args[1] = booking.GetStoredId();
                                args[2] = day.GetStoredId();
                                args[3] = day.IsNew();
                                args[4] = booking.IsNew();
                                args[5] = writeAll;
                                // A booking may have no owner, so the owner's id and flags are
                                // read through SelectNullable.
                                args[6] = ObjectExtensions.SelectNullable<LabelStyle, int>(
                                    booking.GetOwner(), owner => owner.GetStoredId());
                                args[7] = ObjectExtensions.SelectNullable<LabelStyle, bool>(
                                    booking.GetOwner(), owner => owner.IsNew());
                                args[8] = ObjectExtensions.SelectNullable<LabelStyle, bool>(
                                    booking.GetOwner(), owner => owner.IsDeleted());
                                DatabaseDeployer.SetLastMessage(string.Format(format, args));
                                int? color;
                                // A colour equal to the style's bar colour is stored as null, and
                                // only a different colour is saved as its ARGB int. On load, a
                                // null colour column leaves the colour unset.
                                if (booking.GetColor() == booking.GetStyle().GetBarColor()) {
                                    color = null;
                                } else {
                                    color = booking.GetColor().ToArgb();
                                }
                                // InsertBooking returns the new row id, which replaces the stored
                                // id. The day's stored id is the parent key, and the GUID is saved
                                // as text.
                                booking.SetStoredId(DataAccess.InsertBooking(
                                    booking.GetTitle(),
                                    booking.GetPeriod().GetStart(),
                                    booking.GetPeriod().GetEnd(),
                                    booking.IsLocked(),
                                    color,
                                    booking.GetNotes(),
                                    booking.GetStyle().GetStoredId(),
                                    day.GetStoredId(),
                                    ObjectExtensions.SelectNullable<LabelStyle, int>(
                                        booking.GetOwner(), owner => owner.GetStoredId()),
                                    booking.GetGuid().ToString()));
                            } else if (booking.IsDirty()) {
                                foreach (WorkspaceSession session in booking.GetEntries()) {
                                    ScheduleRules.EnsureValid(session, booking);
                                }
                                string format = ResourceStrings.GetString(2000342865);
                                object[] args = new object[9];
                                args[0] = booking.GetTitle();
                                args[1] = booking.GetStoredId();
                                args[2] = day.GetStoredId();
                                args[3] = day.IsNew();
                                args[4] = booking.IsNew();
                                args[5] = writeAll;
                                args[6] = ObjectExtensions.SelectNullable<LabelStyle, int>(
                                    booking.GetOwner(), owner => owner.GetStoredId());
                                args[7] = ObjectExtensions.SelectNullable<LabelStyle, bool>(
                                    booking.GetOwner(), owner => owner.IsNew());
                                args[8] = ObjectExtensions.SelectNullable<LabelStyle, bool>(
                                    booking.GetOwner(), owner => owner.IsDeleted());
                                DatabaseDeployer.SetLastMessage(string.Format(format, args));
                                int? color;
                                if (booking.GetColor() == booking.GetStyle().GetBarColor()) {
                                    color = null;
                                } else {
                                    color = booking.GetColor().ToArgb();
                                }
                                // The update keeps the booking's current stored id and, unlike the
                                // insert, does not write the GUID.
                                DataAccess.UpdateBooking(
                                    booking.GetStoredId(),
                                    booking.GetTitle(),
                                    booking.GetPeriod().GetStart(),
                                    booking.GetPeriod().GetEnd(),
                                    booking.IsLocked(),
                                    color,
                                    booking.GetNotes(),
                                    booking.GetStyle().GetStoredId(),
                                    day.GetStoredId(),
                                    ObjectExtensions.SelectNullable<LabelStyle, int>(
                                        booking.GetOwner(), owner => owner.GetStoredId()));
                            }
                            // Every booking that reaches this point gets its timestamp read back
                            // from the database by its stored id. That includes inserted, updated,
                            // unchanged and just-deleted bookings.
                            booking.SetTimestamp(DataAccess.GetTimestamp(
                                ResourceStrings.GetString(2000342748),
                                ResourceStrings.GetString(2000353240),
                                booking.GetStoredId()));
                        }
                    }
                }
            }
        }
        // Clears the message once all groups are written, so no booking text is left behind.
        DatabaseDeployer.SetLastMessage(string.Empty);
    }

    /// <summary>
    /// The group test is writeAll || (HasShifts &amp;&amp; (IsExpanded || IsNew)), because
    /// &amp;&amp; binds tighter. So writeAll alone picks a group even when HasShifts is false,
    /// which WriteRecords and WriteDetails do not allow.
    /// </summary>
    public void WriteSummaries(Document2 document, bool writeAll) {
        foreach (RosterGroup group in document.GetGroups()) {
            if (writeAll || group.HasShifts() && (group.IsExpanded() || group.IsNew())) {
                // A chosen group with an empty shift array stops the whole save, with the group
                // name and list count in the message.
                if (group.GetShifts().Length == 0) {
                    throw new InvalidOperationException(string.Format(
                        ResourceStrings.GetString(2000342728),
                        group.GetName(), group.GetShiftList().Count));
                }
                foreach (DayRecord day in group.GetShiftList()) {
                    // For a stored day that was deleted, its details, then each booking's entries
                    // and booking row, then the day row are removed, children before parents.
                    // Every id involved is reset to 0.
                    if (day.IsDeleted() && !(day.IsNew() || writeAll)) {
                        DataAccess.DeleteDayDetails(day.GetStoredId());
                        foreach (Booking2 booking in day.GetEntries()) {
                            DataAccess.DeleteBookingEntries(booking.GetStoredId());
                            DataAccess.DeleteBooking(booking.GetStoredId());
                            booking.SetStoredId(0);
                        }
                        DataAccess.DeleteDay(day.GetId());
                        day.SetStoredId(0);
                    } else if (day.IsDeleted()) {
                        day.SetStoredId(0);
                        foreach (Booking2 booking in day.GetEntries()) {
                            DataAccess.DeleteBooking(booking.GetStoredId());
                            booking.SetStoredId(0);
                        }
                    } else if (day.IsNew() || writeAll) {
                        day.SetStoredId(DataAccess.InsertDay(day.GetDate(),
                            group.GetStoredId(), day.GetGuid().ToString()));
                    }
                    // Every day in the list gets a timestamp read, deleted ones included, using
                    // whatever stored id it now has.
                    day.SetTimestamp(DataAccess.GetTimestamp(
                        ResourceStrings.GetString(2000337406),
                        ResourceStrings.GetString(2000324949),
                        day.GetStoredId()));
                }
            }
        }
    }

    /// <summary>
    /// Groups are chosen as in WriteRecords, but days come from GetShifts rather than GetShiftList.
    /// </summary>
    public void WriteDetails(Document2 document, bool writeAll) {
        foreach (RosterGroup group in document.GetGroups()) {
            if (group.HasShifts()) {
                if (writeAll || group.IsExpanded() || group.IsNew()) {
                    foreach (DayRecord day in group.GetShifts()) {
                        foreach (ViewState note in day.GetNotes()) {
                            // Deletion is keyed by the day's stored id and the note's PriorityItem
                            // id, not by the note's own id. Under writeAll, a deleted note is
                            // neither removed nor written.
                            if (!writeAll && note.IsDeleted()) {
                                DataAccess.DeleteDayNote(day.GetStoredId(),
                                    note.GetParameters().GetStoredId());
                            } else if (!note.IsDeleted()) {
                                // The insert's return value is not kept, so the note's stored id
                                // is unchanged here. The timestamp below reads by that id.
                                if (note.IsNew() || writeAll) {
                                    DataAccess.InsertDayNote(day.GetStoredId(),
                                        note.GetParameters().GetStoredId(),
                                        note.GetPageIndex(), note.GetFilterText(),
                                        note.GetGuid().ToString());
                                } else if (note.IsDirty()) {
                                    DataAccess.UpdateDayNote(day.GetStoredId(),
                                        note.GetParameters().GetStoredId(),
                                        note.GetPageIndex(), note.GetFilterText());
                                }
                            }
                            note.SetTimestamp(DataAccess.GetTimestamp(
                                ResourceStrings.GetString(2000342539),
                                ResourceStrings.GetString(2000342584),
                                note.GetStoredId()));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds a group's bookings from booking rows. The columns are: 0 id, 1 title, 2 and 3 start
    /// and end, 4 locked, 5 colour, 6 notes, 7 time block id, 8 day id, 9 owner id, 10 GUID and 11
    /// timestamp.
    /// </summary>
    public void LoadSections(Document2 document, RosterGroup group, string path) {
        using (SqlCeDataReader reader = DataAccess.ReadBookings(group.GetId())) {
            while (reader.Read()) {
                int bookingId = reader.GetInt32(0);
                // First throws if no loaded day has the row's day id, so LoadChildren must have
                // filled the group before this runs.
                DayRecord day = group.GetShifts().First(
                    shift => shift.GetId() == reader.GetInt32(8));
                int blockId = reader.GetInt32(7);
                TimeBlock block = document.GetTimeBlocks().FirstOrDefault(
                    item => item.GetId() == blockId);
                // A row that points at a time block marked deleted aborts the whole load, with the
                // block's id and text in the message.
                if (block.IsDeleted()) {
                    throw new InvalidOperationException(
                        ResourceStrings.GetString(2000342568) + block.GetId() +
                        ResourceStrings.GetString(2000336555) + block.GetPrimaryText());
                }
                // When the owner column is null, no style id matches it, so the owner stays null.
                LabelStyle owner = document.GetLabelStyles().FirstOrDefault(
                    style => style.GetId() ==
                        SqlCeReaderExtensions.GetNullableInt(reader, 9, null));
                Booking2 booking = new Booking2(
                    reader.GetString(1),
                    day,
                    new TimeWindow(reader.GetDateTime(2), reader.GetDateTime(3)),
                    block, owner);
                // The colour is set only when the column is not null, which mirrors how writes
                // store the style's own bar colour as null.
                if (!reader.IsDBNull(5)) {
                    booking.SetColor(SqlCeReaderExtensions.GetColor(reader, 5));
                }
                // A null notes column gives null notes.
                booking.SetNotes(SqlCeReaderExtensions.GetStringOrDefault(reader, 6, null));
                booking.SetLocked(reader.GetBoolean(4));
                booking.SetId(bookingId);
                day.AddEntry(booking);
                // The dirty flag is cleared after every setter and AddEntry have run. This stops a
                // freshly loaded booking from taking the update branch in WriteRecords on the next
                // save.
                booking.SetDirty(false);
                // The GUID and timestamp are read only when the GUID column is set, and the
                // timestamp is marked as UTC.
                if (!reader.IsDBNull(10)) {
                    booking.SetGuid(SqlCeReaderExtensions.GetGuid(reader, 10));
                    booking.SetTimestamp(DateTimeExtensions.AsUtc(reader.GetDateTime(11)));
                }
            }
        }
        // This second pass copies each active booking whose period has its start day set into the
        // next day's full entry list, so it shows on both days. The last shift, and any day with
        // no next day, is skipped.
        foreach (DayRecord day in group.GetShifts()) {
            if (day == group.GetShifts()[group.GetShifts().Length - 1]) {
                continue;
            }
            DayRecord nextDay = day.GetNextDay();
            if (nextDay == null) { continue; }
            foreach (Booking2 booking in day.GetActiveEntries()) {
                if (booking.GetPeriod().IsStartDaySet()) {
                    nextDay.GetAllEntries().Add(booking);
                }
            }
        }
    }

    /// <summary>
    /// Creates one DayRecord per row (0 id, 1 date, 2 GUID, 3 timestamp), sets the day's group and
    /// adds it to that group. The row id set here is what LoadSections and LoadDetails match on.
    /// </summary>
    public void LoadChildren(Document2 document, RosterGroup group, string path) {
        using (SqlCeDataReader reader = DataAccess.ReadDays(group.GetId())) {
            while (reader.Read()) {
                DateTime date = reader.GetDateTime(1);
                DayRecord day = new DayRecord(date);
                day.SetId(reader.GetInt32(0));
                day.SetGroup(group);
                group.AddShift(day);
                // A row without a GUID leaves the day's GUID and timestamp unset.
                if (!reader.IsDBNull(2)) {
                    day.SetGuid(SqlCeReaderExtensions.GetGuid(reader, 2));
                    day.SetTimestamp(DateTimeExtensions.AsUtc(reader.GetDateTime(3)));
                }
            }
        }
    }

    /// <summary>
    /// Builds day notes from rows with columns 0 day id, 1 priority item id, 2 page index, 3 filter
    /// text, 4 note id, 5 GUID and 6 timestamp. Both lookups use First, so a row naming an unknown
    /// day or item throws.
    /// </summary>
    public void LoadDetails(Document2 document, RosterGroup group, string path) {
        using (SqlCeDataReader reader = DataAccess.ReadDayNotes(group.GetId())) {
            while (reader.Read()) {
                int recordId = reader.GetInt32(0);
                DayRecord day = group.GetShifts().First(shift => shift.GetId() == recordId);
                int itemId = reader.GetInt32(1);
                PriorityItem item = document.GetPriorityItems().First(
                    priority => priority.GetId() == itemId);
                ViewState note = new ViewState();
                note.SetParameters(item);
                note.SetPageIndex(reader.GetInt16(2));
                // A null filter column becomes an empty string rather than null.
                note.SetFilterText(SqlCeReaderExtensions.GetStringOrDefault(reader, 3, string.Empty));
                // Only the id column is tested for null, so columns 5 and 6 are read whenever the
                // id is present.
                if (!reader.IsDBNull(4)) {
                    note.SetId(reader.GetInt32(4));
                    note.SetGuid(SqlCeReaderExtensions.GetGuid(reader, 5));
                    note.SetTimestamp(DateTimeExtensions.AsUtc(reader.GetDateTime(6)));
                }
                day.AddNote(note);
            }
        }
    }

    /// <summary>
    /// Builds a connection string with the document's file path passed as both arguments, runs a
    /// resource query filtered by the block id, and returns the first table. The connection,
    /// command and adapter are disposed on return, but the table keeps its rows because Fill has
    /// already loaded them.
    /// </summary>
    public DataTable QueryTable(TimeBlock block, Document2 document) {
        string connectionString = DatabaseHelper.BuildTempPathConnectionString(
            document.GetFilePath(), document.GetFilePath());
        using (SqlCeConnection connection = new SqlCeConnection(connectionString)) {
            connection.Open();
            int blockId = block.GetId();
            // Only the parameter name is added to the query text, and the block id is bound as a
            // value on the next statement.
            string query = ResourceStrings.GetString(2000342598) + "@blockId";
            using (SqlCeCommand command = new SqlCeCommand(query, connection)) {
                command.Parameters.AddWithValue("@blockId", blockId);
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(command)) {
                    DataSet dataSet = new DataSet();
                    dataSet.DataSetName = ResourceStrings.GetString(2000342332);
                    adapter.Fill(dataSet);
                    return dataSet.Tables[0];
                }
            }
        }
    }
}
