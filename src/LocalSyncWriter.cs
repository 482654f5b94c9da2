/*
 * Moves catalog entities between an in-memory EntityCatalog and a SQL Server Compact database. The
 * Push methods walk folders, rosters, items, absences and assignments, and for each entity pick
 * from whole and its GetEnabled, GetDeleted and GetSynced results whether to clear, insert or
 * update rows. Inserts store the returned key with SetSecondaryId, and CreatedAt is then refreshed
 * from DataAccess.GetTimestamp. The Load methods rebuild the graph from readers and find parents
 * with First, which throws when no match exists, so items must be present before rosters, absences
 * and assignments are read, and rosters before their ranges and dates. The Push methods and
 * DeleteItem pass no connection to DataAccess; SavePage installs one for its own delete, while
 * FetchRanges opens a separate connection and returns failures in a ResultLog instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;

/// <summary>
/// Writes catalog entities to the local database and reads them back.
/// </summary>
internal sealed class LocalSyncWriter : ProfileSource {
    /// <summary>
    /// Both bounds are parsed once at type initialization with the current culture; FetchRanges
    /// uses them to replace a missing or out-of-window date. If either string fails to parse, the
    /// type initializer fails and every use of the class throws.
    /// </summary>
    private static System.DateTime lower_bound = System.DateTime.Parse(Strings.atg(607485887));
    private static System.DateTime upper_bound = System.DateTime.Parse(Strings.atg(607485870));

    /// <summary>
    /// Writes the rosters of the active folders.
    /// </summary>
    /// <param name="catalog">Entity catalog.</param>
    /// <param name="whole">Write all entities.</param>
    public void PushSiteChanges(EntityCatalog catalog, bool whole) {
        // Only active folders whose data is loaded are visited, and their rosters only when whole
        // is set or the folder reports IsFlagged or GetDeleted.
        foreach (Folder folder in catalog.GetActiveEntries()) {
            if (folder.IsDataLoaded()) {
                if (whole || folder.IsFlagged() || folder.GetDeleted()) {
                    foreach (StaffRoster roster in folder.BookmarkList()) {
                        // Enabled rosters are cleared through four DataAccess calls only in a
                        // partial push (whole false) and only while GetDeleted is false. With
                        // whole true, an enabled roster falls through to the next branch instead.
                        if (roster.GetEnabled() && !whole && !roster.GetDeleted()) {
                            DataAccess.SetOffset(roster.ResolveId());
                            DataAccess.SetLimitCount(roster.ResolveId());
                            DataAccess.SetCapacity(roster.ResolveId());
                            DataAccess.SetFormat(roster.ResolveId());
                            roster.SetSecondaryId(0);
                        } else {
                            // Any other enabled roster only has its secondary id reset, and
                            // continue skips the timestamp refresh at the end of the loop body.
                            if (roster.GetEnabled()) {
                                roster.SetSecondaryId(0);
                                continue;
                            }
                            // A non-enabled roster is inserted when GetDeleted is true or the push
                            // is whole; for example, whole=true with GetEnabled false always
                            // reaches InsertCounted, and the returned value becomes the secondary
                            // id.
                            if (roster.GetDeleted() || whole) {
                                roster.GetDeleted();
                                roster.SetSecondaryId(DataAccess.InsertCounted(roster.GetEmployee().ResolveId(), folder.ResolveId(), roster.GetIsLocked(), roster.GetRecordKey().ToString()));
                                roster.SetCreatedAt(DataAccess.GetTimestamp(Strings.atg(607485917), Strings.atg(607496976), roster.GetPrimaryId()));
                            } else if (roster.GetSynced()) {
                                // Rows that are neither enabled nor due for insert are updated
                                // only when GetSynced is true; otherwise nothing is written for
                                // them.
                                DataAccess.UpdateEnabled(roster.GetPrimaryId(), roster.GetIsLocked());
                            }
                        }
                        // Runs for every roster that did not hit continue, including those cleared
                        // in the first branch.
                        roster.SetCreatedAt(DataAccess.GetTimestamp(Strings.atg(607485917), Strings.atg(607496976), roster.GetPrimaryId()));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes the catalog items.
    /// </summary>
    /// <param name="catalog">Entity catalog.</param>
    /// <param name="whole">Write all entities.</param>
    public void PushNoteChanges(EntityCatalog catalog, bool whole) {
        // Unlike the roster and absence pushes, this walks every note from GetNotes, not only the
        // active ones.
        foreach (CatalogItem2 item in catalog.GetNotes()) {
            // The same three-way choice as for rosters: enabled items in a partial push are
            // removed through DeleteItem, other enabled items only get secondary id 0 and skip the
            // timestamp refresh, and the rest are inserted or updated.
            if (item.GetEnabled() && !whole && !item.GetDeleted()) {
                DeleteItem(item);
            } else if (item.GetEnabled()) {
                item.SetSecondaryId(0);
                continue;
            } else if (item.GetDeleted() || whole) {
                item.GetDeleted();
                // gic() is written as 2 for true and 1 for false; LoadItems likewise treats a
                // column value of 2 as true.
                item.SetSecondaryId(DataAccess.InsertDetailedRecord(item.ghm(), item.gho(), item.ghq(), item.ghs(), item.ghu(), item.gig(), item.ghw(), item.ghy(), item.gia(), item.gie().ResolveId(), item.gic() ? 2 : 1, item.gii(), item.gis(), item.giu(), item.GetRecordKey().ToString()));
            } else if (item.GetSynced()) {
                // Sends the same field list as the insert, keyed by the primary id, so both calls
                // must be changed together.
                DataAccess.UpdateDetailedRecord(item.GetPrimaryId(), item.ghm(), item.gho(), item.ghq(), item.ghs(), item.ghu(), item.gig(), item.ghw(), item.ghy(), item.gia(), item.gie().ResolveId(), item.gic() ? 2 : 1, item.gii(), item.gis(), item.giu());
            }
            item.SetCreatedAt(DataAccess.GetTimestamp(Strings.atg(607485888), Strings.atg(607500141), item.GetPrimaryId()));
        }
    }

    /// <summary>
    /// Writes the day ranges and entry states of the rosters.
    /// </summary>
    /// <param name="catalog">Entity catalog.</param>
    /// <param name="whole">Write all entities.</param>
    public void PushRowAssignments(EntityCatalog catalog, bool whole) {
        // Walks all folders from GetEntries, not only the active ones, skipping those whose data
        // is not loaded.
        foreach (Folder folder in catalog.GetEntries()) {
            if (!folder.IsDataLoaded()) {
                continue;
            }
            if (whole || folder.IsFlagged() || folder.GetDeleted()) {
                bool rebuild = false;
                // A rebuild is forced when Records and RecordList differ in length, or when any
                // day's GetEntryList count differs from its GetEntries length; for example 5
                // records against a RecordList of 6 sets rebuild.
                if (folder.Records().Length != folder.RecordList().Count) {
                    rebuild = true;
                } else {
                    foreach (DayRecord day in folder.Records()) {
                        if (day.GetEntryList().Count != day.GetEntries().Length) {
                            rebuild = true;
                        }
                    }
                }
                foreach (StaffRoster roster in folder.Bookmarks()) {
                    // Parsed as (!whole && !GetDeleted) || rebuild. In a partial push a roster is
                    // skipped unless its contract's eyc() is true, while a rebuild clears and
                    // rewrites every roster; whole pushes and GetDeleted rosters skip the clearing
                    // and write directly.
                    if (!whole && !roster.GetDeleted() || rebuild) {
                        if (!roster.GetContract().eyc() && !rebuild) {
                            continue;
                        }
                        DataAccess.SetLimitCount(roster.ResolveId());
                        DataAccess.SetCapacity(roster.ResolveId());
                    }
                    foreach (DayRecord day in folder.Records()) {
                        // Each roster gets one span per day, taken from its contract's eye(day),
                        // tagged with the day, roster and folder ids.
                        TimeRange range = roster.GetContract().eye(day);
                        DataAccess.UpdateScheduleSpan(day.ResolveId(), roster.ResolveId(), range.GetStart(), range.GetEnd(), folder.ResolveId());
                        foreach (TrackedItem tracked in day.GetEntries()) {
                            // The entry state is stored as 1 when eyg is true and 2 otherwise;
                            // LoadRosterRanges reads 1 back as true and any other value as false.
                            int state = roster.GetContract().eyg(tracked) ? 1 : 2;
                            DataAccess.UpdateCoordinates(roster.ResolveId(), tracked.ResolveId(), state, folder.ResolveId());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes the shift ranges of the rosters.
    /// </summary>
    /// <param name="catalog">Entity catalog.</param>
    /// <param name="whole">Write all entities.</param>
    public void PushRecordDates(EntityCatalog catalog, bool whole) {
        // Same folder filter as PushSiteChanges: active, loaded, and whole, IsFlagged or
        // GetDeleted.
        foreach (Folder folder in catalog.GetActiveEntries()) {
            if (folder.IsDataLoaded()) {
                if (whole || folder.IsFlagged() || folder.GetDeleted()) {
                    foreach (StaffRoster roster in folder.Bookmarks()) {
                        // In a partial push, rosters whose GetDeleted is false are written only
                        // when GetConflicts().gde() is true, after SetOffset for that roster;
                        // whole pushes and GetDeleted rosters skip both the check and SetOffset.
                        if (!whole && !roster.GetDeleted()) {
                            if (!roster.GetConflicts().gde()) {
                                continue;
                            }
                            DataAccess.SetOffset(roster.ResolveId());
                        }
                        foreach (TrackedItem tracked in roster.GetShifts()) {
                            TimeRange range = roster.GetConflicts().gdl(tracked);
                            // Checks that the range lies within the shift's booking window before it
                            // is stored; throws if not.
                            BookingRules.EnsureWithin(range, tracked);
                            // If EnsureWithin throws for a later shift, nothing here undoes the
                            // rows already written for earlier shifts.
                            DataAccess.UpdateSchedule(tracked.ResolveId(), roster.ResolveId(), range.GetStart(), range.GetEnd(), folder.ResolveId());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes the absences of the active items.
    /// </summary>
    /// <param name="catalog">Entity catalog.</param>
    /// <param name="whole">Write all entities.</param>
    public void PushLinkRecords(EntityCatalog catalog, bool whole) {
        // Only notes from GetActiveNotes are visited; their absences follow the insert, update or
        // SetMinimum choice used elsewhere, with no continue.
        foreach (CatalogItem2 item in catalog.GetActiveNotes()) {
            foreach (Absence absence in item.gik()) {
                // With whole true, an enabled absence matches neither branch and gets no write,
                // but its timestamp is still refreshed below.
                if (!whole && absence.GetEnabled()) {
                    DataAccess.SetMinimum(absence.ResolveId());
                } else if (!absence.GetEnabled()) {
                    if (absence.GetDeleted() || whole) {
                        absence.SetSecondaryId(DataAccess.InsertWindow(item.ResolveId(), absence.ane(), absence.ang(), absence.anb().ResolveId(), absence.ank(), absence.ani(), absence.GetRecordKey().ToString()));
                    } else if (absence.GetSynced()) {
                        DataAccess.UpdateWindow(absence.GetPrimaryId(), absence.ane(), absence.ang(), absence.anb().ResolveId(), absence.ank(), absence.ani());
                    }
                }
                // Runs for every absence, whichever branch was taken.
                absence.SetCreatedAt(DataAccess.GetTimestamp(Strings.atg(607485930), Strings.atg(607496784), absence.GetPrimaryId()));
            }
        }
    }

    /// <summary>
    /// Writes the assignments of the active items.
    /// </summary>
    /// <param name="catalog">Entity catalog.</param>
    /// <param name="whole">Write all entities.</param>
    public void PushLinkFlags(EntityCatalog catalog, bool whole) {
        foreach (CatalogItem2 item in catalog.GetActiveNotes()) {
            // Assignments have no update path: only SetMaximum for enabled ones in a partial push,
            // or an insert for non-enabled ones when GetDeleted is true or the push is whole.
            foreach (Assignment assignment in item.gim()) {
                if (!whole && assignment.GetEnabled()) {
                    DataAccess.SetMaximum(assignment.ResolveId());
                } else if (!assignment.GetEnabled()) {
                    if (assignment.GetDeleted() || whole) {
                        assignment.SetSecondaryId(DataAccess.InsertPair(item.ResolveId(), assignment.dxr().ResolveId(), assignment.GetRecordKey().ToString()));
                    }
                }
                assignment.SetCreatedAt(DataAccess.GetTimestamp(Strings.atg(607485470), Strings.atg(607498077), assignment.GetPrimaryId()));
            }
        }
    }

    /// <summary>
    /// Reads the day ranges and entry states of the folder's rosters.
    /// </summary>
    /// <param name="catalog">Entity catalog.</param>
    /// <param name="folder">The folder.</param>
    public void LoadRosterRanges(EntityCatalog catalog, Folder folder) {
        // Rows carry roster id in column 0, day id in column 1 and the range in columns 2 and 3.
        // The folder's Records and Bookmarks must already be loaded, since First throws when a row
        // names a day or roster that is not there.
        using (SqlCeDataReader reader = DataAccess.ReadByCode(folder.GetPrimaryId())) {
            while (reader.Read()) {
                DayRecord day = folder.Records().First(each => each.GetPrimaryId() == reader.GetInt32(1));
                StaffRoster roster = folder.Bookmarks().First(each => each.GetPrimaryId() == reader.GetInt32(0));
                roster.GetContract().eyf(day, new TimeRange(reader.GetDateTime(2), reader.GetDateTime(3)));
            }
        }
        // Entry rows carry roster id in column 0, entry id in column 1 and the state in column 2.
        // The entry is searched across all days of the folder, stopping at the first day that
        // holds it.
        using (SqlCeDataReader reader = DataAccess.ReadById(folder.GetPrimaryId())) {
            while (reader.Read()) {
                TrackedItem tracked = null;
                foreach (DayRecord day in folder.Records()) {
                    tracked = day.GetEntries().FirstOrDefault(each => each.GetPrimaryId() == reader.GetInt32(1));
                    if (tracked != null) {
                        break;
                    }
                }
                if (tracked == null) {
                    // An entry id matching no day is reported with the id appended to the message.
                    throw new InvalidOperationException(Strings.atg(607485442) + reader.GetInt32(1));
                }
                StaffRoster roster = folder.Bookmarks().First(each => each.GetPrimaryId() == reader.GetInt32(0));
                // Only a stored 1 becomes true, matching the 1/2 encoding written by
                // PushRowAssignments.
                roster.GetContract().eyh(tracked, reader.GetInt32(2) == 1);
            }
        }
    }

    /// <summary>
    /// Reads the dates of the folder's entries.
    /// </summary>
    /// <param name="catalog">Entity catalog.</param>
    /// <param name="folder">The folder.</param>
    public void LoadNodeDates(EntityCatalog catalog, Folder folder) {
        using (SqlCeDataReader reader = DataAccess.ReadByName(folder.GetPrimaryId())) {
            while (reader.Read()) {
                // The roster in column 1 must exist in Bookmarks, or First throws. A row whose
                // entry id in column 0 is found on no day is skipped silently, unlike in
                // LoadRosterRanges.
                StaffRoster roster = folder.Bookmarks().First(each => each.GetPrimaryId() == reader.GetInt32(1));
                foreach (DayRecord day in folder.Records()) {
                    TrackedItem tracked = day.GetEntries().FirstOrDefault(each => each.GetPrimaryId() == reader.GetInt32(0));
                    if (tracked != null) {
                        // Both ends have their seconds removed by TruncateSeconds before the range
                        // is attached to the entry.
                        tracked.AttachChild(roster, new TimeRange(DateTimeExtensions.TruncateSeconds(reader.GetDateTime(2)), DateTimeExtensions.TruncateSeconds(reader.GetDateTime(3))));
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the rosters of the folder.
    /// </summary>
    /// <param name="catalog">Entity catalog.</param>
    /// <param name="folder">The folder.</param>
    /// <param name="name">Not used.</param>
    public void RefreshItems(EntityCatalog catalog, Folder folder, string name) {
        LoadRosters(catalog, folder);
    }

    private void LoadRosters(EntityCatalog catalog, Folder folder) {
        // Column 1 must name an item already among the catalog's active notes, or First throws;
        // each row becomes a new StaffRoster added to the folder.
        using (SqlCeDataReader reader = DataAccess.ReadByParent(folder.GetPrimaryId())) {
            while (reader.Read()) {
                int itemId = reader.GetInt32(1);
                CatalogItem2 item = catalog.GetActiveNotes().First(each => each.GetPrimaryId() == itemId);
                StaffRoster roster = new StaffRoster(item);
                roster.SetPrimaryId(reader.GetInt32(0));
                roster.SetRecordKey(DataReaderExtensions.GetGuid(reader, 2));
                roster.SetIsLocked(reader.GetBoolean(4));
                // The stored creation time is taken through DateTimeExtensions.AsUtc before being
                // assigned.
                roster.SetCreatedAt(DateTimeExtensions.AsUtc(reader.GetDateTime(3)));
                folder.AddBookmark(roster);
            }
        }
    }

    /// <summary>
    /// Reads the absences of the active items.
    /// </summary>
    /// <param name="catalog">Entity catalog.</param>
    public void LoadDetailLinks(EntityCatalog catalog) {
        using (SqlCeDataReader reader = DataAccess.ReadAllItems()) {
            while (reader.Read()) {
                // Each row needs a matching active note (column 1) and active category (column 2);
                // a missing one makes First throw and aborts the rest of the read.
                CatalogItem2 item = catalog.GetActiveNotes().First(each => each.GetPrimaryId() == reader.GetInt32(1));
                int accountId = reader.GetInt32(2);
                Account account = catalog.GetActiveCategories().First(each => each.GetPrimaryId() == accountId);
                Absence absence = new Absence();
                absence.anc(account);
                absence.anf(reader.GetDateTime(3));
                absence.anh(reader.GetDateTime(4));
                absence.anl(reader.GetBoolean(5));
                // A null in column 6 becomes an empty string rather than null.
                absence.anj(DataReaderExtensions.GetStringOrDefault(reader, 6, string.Empty));
                absence.SetPrimaryId(reader.GetInt32(0));
                absence.SetRecordKey(DataReaderExtensions.GetGuid(reader, 7));
                absence.SetCreatedAt(DateTimeExtensions.AsUtc(reader.GetDateTime(8)));
                item.giw(absence);
            }
        }
    }

    /// <summary>
    /// Reads the assignments of the active items.
    /// </summary>
    /// <param name="catalog">Entity catalog.</param>
    public void LoadNodeLinks(EntityCatalog catalog) {
        using (SqlCeDataReader reader = DataAccess.ReadAllRecords()) {
            while (reader.Read()) {
                // Each row needs a matching active note (column 1) and active rule (column 2), or
                // First throws.
                CatalogItem2 item = catalog.GetActiveNotes().First(each => each.GetPrimaryId() == reader.GetInt32(1));
                int ruleId = reader.GetInt32(2);
                CatalogItem rule = catalog.GetActiveRules().First(each => each.GetPrimaryId() == ruleId);
                Assignment assignment = new Assignment();
                assignment.dxs(rule);
                assignment.SetPrimaryId(reader.GetInt32(0));
                assignment.SetRecordKey(DataReaderExtensions.GetGuid(reader, 3));
                assignment.SetCreatedAt(DateTimeExtensions.AsUtc(reader.GetDateTime(4)));
                item.giy(assignment);
            }
        }
    }

    /// <summary>
    /// Reads the catalog items.
    /// </summary>
    /// <param name="catalog">Entity catalog.</param>
    /// <param name="name">Not used.</param>
    public void RefreshPages(EntityCatalog catalog, string name) {
        LoadItems(catalog);
    }

    private void LoadItems(EntityCatalog catalog) {
        // The active tags must already be in the catalog, since the tier in column 11 is found
        // with First.
        using (SqlCeDataReader reader = DataAccess.ReadCategories()) {
            while (reader.Read()) {
                bool secondary = reader.GetInt32(10) == 2;
                string first = reader.GetString(1);
                string second = reader.GetString(2);
                string third = reader.GetString(3);
                bool flag = reader.GetBoolean(4);
                // Columns 8 and 9 stay null when the database holds null, while columns 6 and 12
                // fall back to empty strings and column 5 to null.
                decimal? lowRate = DataReaderExtensions.GetNullableDecimalOrDefault(reader, 8, null);
                decimal? highRate = DataReaderExtensions.GetNullableDecimalOrDefault(reader, 9, null);
                Tier tier = catalog.GetActiveTags().First(each => each.GetPrimaryId() == reader.GetInt32(11));
                CatalogItem2 item = new CatalogItem2(first, second, third, flag, lowRate, highRate, secondary, tier, reader.GetByte(7), DataReaderExtensions.GetStringOrDefault(reader, 6, string.Empty), DataReaderExtensions.GetStringOrDefault(reader, 12, string.Empty), DataReaderExtensions.GetStringOrDefault(reader, 5, null), DataReaderExtensions.GetBytes(reader, 13));
                item.giv(DataReaderExtensions.GetStringOrDefault(reader, 14, string.Empty));
                item.SetPrimaryId(reader.GetInt32(0));
                item.SetRecordKey(DataReaderExtensions.GetGuid(reader, 15));
                item.SetCreatedAt(DateTimeExtensions.AsUtc(reader.GetDateTime(16)));
                catalog.AddNote(item);
            }
        }
    }

    /// <summary>
    /// Reads the booked time ranges of an item within a date window.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="from">Start of the window.</param>
    /// <param name="to">End of the window.</param>
    /// <param name="catalog">Entity catalog.</param>
    /// <returns>The ranges, or the error that occurred.</returns>
    public ResultLog FetchRanges(CatalogItem2 item, DateTime? from, DateTime? to, EntityCatalog catalog) {
        ResultLog result = new ResultLog();
        try {
            // Uses the temp-path connection string rather than the one SavePage builds, and owns
            // its connection instead of going through DataAccess.
            string connectionString = SqlCeDatabaseHelper.BuildTempPathConnectionString(catalog.GetSubtitle(), catalog.GetPrefix());
            using (SqlCeConnection connection = new SqlCeConnection(connectionString)) {
                string query = Strings.atg(607485493);
                SqlCeCommand command = new SqlCeCommand(query, connection);
                command.Parameters.Add(Strings.atg(607496726), SqlDbType.DateTime);
                command.Parameters.Add(Strings.atg(607496710), SqlDbType.DateTime);
                command.Parameters.Add(Strings.atg(607486136), SqlDbType.Int);
                // A missing start, or one not after lower_bound, is replaced by lower_bound; for
                // example from = null sends lower_bound. The end is clamped the same way to
                // upper_bound, so both date parameters always get a value.
                if (from.HasValue && from.Value > lower_bound) {
                    command.Parameters[Strings.atg(607496726)].Value = from;
                } else {
                    command.Parameters[Strings.atg(607496726)].Value = lower_bound;
                }
                if (to.HasValue && to.Value < upper_bound) {
                    command.Parameters[Strings.atg(607496710)].Value = to;
                } else {
                    command.Parameters[Strings.atg(607496710)].Value = upper_bound;
                }
                command.Parameters[Strings.atg(607486136)].Value = item.GetPrimaryId();
                connection.Open();
                // Each row gives a range from columns 0 and 1 and an integer from column 2; with
                // no rows the payload is an empty array.
                List<SlotRecord> slots = new List<SlotRecord>();
                SqlCeDataReader reader = command.ExecuteReader();
                while (reader.Read()) {
                    SlotRecord slot = new SlotRecord();
                    slot.ays(new TimeRange(reader.GetDateTime(0), reader.GetDateTime(1)));
                    slot.ayu(reader.GetInt32(2));
                    slots.Add(slot);
                }
                result.SetPayload(slots.ToArray());
            }
        } catch (SqlCeException ex) {
            ErrorLogger.LogError(ex);
            // Specific native error numbers map to their own messages, each formatted with the
            // catalog subtitle; 25046 and 25009 share one message, and any other SqlCeException
            // gets the generic error result.
            if (ex.NativeError == 25035) {
                return new ResultLog(new ErrorMessage(Strings.atg(607511465), new string[] { catalog.GetSubtitle() }), ex);
            }
            if (ex.NativeError == 25039) {
                return new ResultLog(new ErrorMessage(Strings.atg(607511509), new string[] { catalog.GetSubtitle() }), ex);
            }
            if (ex.NativeError == 25046 || ex.NativeError == 25009) {
                return new ResultLog(new ErrorMessage(Strings.atg(607511437), new string[] { catalog.GetSubtitle() }), ex);
            }
            return new ResultLog(Strings.atg(607516058), true, ex);
        } catch (Exception ex) {
            ErrorLogger.LogError(ex);
            // Any other failure is logged and returned as the generic error result rather than
            // rethrown.
            return new ResultLog(Strings.atg(607516058), true, ex);
        }
        return result;
    }

    /// <summary>
    /// Removes an item from the catalog's database.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="catalog">Entity catalog.</param>
    public void SavePage(CatalogItem2 item, EntityCatalog catalog) {
        // DeleteItem's DataAccess calls take no connection argument, so the connection is opened
        // and installed with SetConnection before it runs.
        string connectionString = SqlCeDatabaseHelper.BuildConnectionString(catalog.GetSubtitle(), catalog.GetPrefix());
        using (SqlCeConnection connection = new SqlCeConnection(connectionString)) {
            connection.Open();
            try {
                DataAccess.SetConnection(connection);
                DeleteItem(item);
            } finally {
                // The finally releases the DataAccess connection even when DeleteItem throws; the
                // using block then disposes the connection itself.
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// Runs five DataAccess calls keyed by the item id and then resets the secondary id to 0, the
    /// same reset the enabled branches in the Push methods use. PushNoteChanges calls it under the
    /// connection its caller supplied, SavePage under its own.
    /// </summary>
    private static void DeleteItem(CatalogItem2 item) {
        DataAccess.SetLocale(item.ResolveId());
        DataAccess.SetTimeZone(item.ResolveId());
        DataAccess.SetCulture(item.ResolveId());
        DataAccess.UpdateScore(Strings.atg(607482264), new float?(item.ResolveId()));
        DataAccess.SetEncoding(item.ResolveId());
        item.SetSecondaryId(0);
    }
}
