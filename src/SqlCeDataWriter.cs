/*
 * Writes a catalog's folders, days, tracked items and per-day line items to a SQL Server Compact
 * database through DataAccess, and reads them back. Each Save method branches on every record's
 * enabled, deleted and synced flags to choose which DataAccess calls, inserts or updates to make,
 * and then reads back the stored timestamp. The Load methods find parent records by primary id
 * with First, so LoadDays must fill a folder's records before LoadItems or LoadEntries run, or
 * those lookups throw.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;

internal sealed class SqlCeDataWriter : CustomerSource
{
    /// <summary>
    /// Returns the ARGB value only when the display color differs from the theme's highlight color.
    /// Otherwise it returns null, and LoadItems sets no custom color for a NULL column.
    /// </summary>
    private static int? GetStoredColor(TrackedItem shift)
    {
        if (shift.GetDisplayColor() != shift.Theme().GetHighlightColor())
        {
            return shift.GetDisplayColor().ToArgb();
        }
        return null;
    }

    public void SaveItems(
        EntityCatalog roster, bool showTimestamps)
    {
        // Only folders that pass the IsDataLoaded, flag and deletion tests are written, unless
        // showTimestamps forces every active folder.
        foreach (Folder generator in roster.GetActiveEntries())
        {
            if (!generator.IsDataLoaded() || !(
                showTimestamps || 
                generator.IsFlagged() || generator.GetDeleted()))
            {
                continue;
            }
            foreach (DayRecord month in generator.RecordList())
            {
                // Items of enabled days are skipped here, because SaveDays makes the per-item
                // DataAccess calls for them.
                if (month.GetEnabled())
                {
                    continue;
                }
                foreach (TrackedItem shift in month.GetEntryList())
                {
                    // There are four cases. An enabled item that is neither deleted nor under
                    // showTimestamps gets SetRegion and SetChecksum. Any other enabled item only
                    // has its secondary id zeroed and skips the timestamp read. A disabled item
                    // that is deleted or under showTimestamps is inserted, with the new row id
                    // kept as its secondary id. Otherwise only a synced item is updated.
                    if (shift.GetEnabled() && !(shift.GetDeleted() || showTimestamps))
                    {
                        DataAccess.SetRegion(shift.ResolveId());
                        DataAccess.SetChecksum(shift.ResolveId());
                        shift.SetSecondaryId(0);
                    }
                    else if (shift.GetEnabled())
                    {
                        shift.SetSecondaryId(0);
                        continue;
                    }
                    else if (shift.GetDeleted() || showTimestamps)
                    {
                        shift.SetSecondaryId(DataAccess.InsertTrackedRecord(
                            shift.Label(),
                            shift.Style().GetStart(),
                            shift.Style().GetEnd(),
                            shift.IsSelected(),
                            GetStoredColor(shift),
                            shift.Theme().ResolveId(),
                            month.ResolveId(),
                            EnumExtensions.ApplyOrNull<Category, int>(shift.Binding(), c => c.ResolveId()),
                            shift.GetRecordKey().ToString()));
                    }
                    else if (shift.GetSynced())
                    {
                        // Loaded items start unsynced, so only items that have since been marked
                        // synced reach this update.
                        DataAccess.UpdateDatedRecord(
                            shift.ResolveId(),
                            shift.Label(),
                            shift.Style().GetStart(),
                            shift.Style().GetEnd(),
                            shift.IsSelected(),
                            GetStoredColor(shift),
                            shift.Theme().ResolveId(),
                            month.ResolveId(),
                            EnumExtensions.ApplyOrNull<Category, int>(shift.Binding(), c => c.ResolveId()));
                    }
                    // Reached by every item except enabled ones that are deleted or under
                    // showTimestamps, which continue above.
                    shift.SetCreatedAt(DataAccess.GetTimestamp(
                        Strings.Get(607484168), Strings.Get(607498913), shift.GetPrimaryId()));
                }
            }
        }
    }

    /// <summary>
    /// Admits folders as SaveItems does. An enabled day that is neither deleted nor under
    /// showTimestamps gets SetBuild, SetRegion and SetChecksum on each item, then SetVersion. Any
    /// other enabled day only has item checksums set and secondary ids zeroed. A disabled day that
    /// is deleted or under showTimestamps is inserted. Every visited day then has its timestamp
    /// re-read.
    /// </summary>
    public void SaveDays(EntityCatalog roster, bool showTimestamps)
    {
        foreach (Folder generator in roster.GetActiveEntries())
        {
            // As in SaveItems, showTimestamps admits a folder only when IsDataLoaded is true.
            if (generator.IsDataLoaded() &&
                (showTimestamps || generator.IsFlagged() || generator.GetDeleted()))
            {
                foreach (DayRecord month in generator.RecordList())
                {
                    if (month.GetEnabled() && !month.GetDeleted() && !showTimestamps)
                    {
                        DataAccess.SetBuild(month.ResolveId());
                        foreach (TrackedItem shift in month.GetEntryList())
                        {
                            DataAccess.SetRegion(shift.ResolveId());
                            DataAccess.SetChecksum(shift.ResolveId());
                            shift.SetSecondaryId(0);
                        }
                        DataAccess.SetVersion(month.GetPrimaryId());
                        month.SetSecondaryId(0);
                    }
                    else if (month.GetEnabled())
                    {
                        month.SetSecondaryId(0);
                        foreach (TrackedItem shift in month.GetEntryList())
                        {
                            DataAccess.SetChecksum(shift.ResolveId());
                            shift.SetSecondaryId(0);
                        }
                    }
                    else if (month.GetDeleted() || showTimestamps)
                    {
                        month.SetSecondaryId(
                            DataAccess.InsertDatedEvent(month.GetDate(), generator.ResolveId(), month.GetRecordKey().ToString()));
                    }
                    month.SetCreatedAt(DataAccess.GetTimestamp(
                        Strings.Get(607484164), Strings.Get(607499083), month.GetPrimaryId()));
                }
            }
        }
    }

    /// <summary>
    /// Walks Records() rather than RecordList(). An enabled line item gets UpdateSize unless
    /// showTimestamps is set, in which case no write is made. A disabled one is written with its
    /// record key when deleted or under showTimestamps, or updated without the key when synced.
    /// </summary>
    public void SaveEntries(EntityCatalog roster, bool showTimestamps)
    {
        foreach (Folder generator in roster.GetActiveEntries())
        {
            if (!generator.IsDataLoaded() || !(
                showTimestamps ||
                generator.IsFlagged() || generator.GetDeleted()))
            {
                continue;
            }
            foreach (DayRecord month in generator.Records())
            {
                foreach (RecordState state in month.GetLineItemList())
                {
                    if (!showTimestamps && state.GetEnabled())
                    {
                        DataAccess.UpdateSize(month.ResolveId(), state.GetOwner().ResolveId());
                    }
                    else if (!state.GetEnabled())
                    {
                        if (state.GetDeleted() || showTimestamps)
                        {
                            DataAccess.UpdateNamedBounds(month.ResolveId(), state.GetOwner().ResolveId(),
                                state.GetCount(), state.GetLabel(), state.GetRecordKey().ToString());
                        }
                        else if (state.GetSynced())
                        {
                            DataAccess.UpdateBounds(month.ResolveId(), state.GetOwner().ResolveId(),
                                state.GetCount(), state.GetLabel());
                        }
                    }
                    // Every line item has its timestamp re-read, including those that no branch
                    // wrote.
                    state.SetCreatedAt(DataAccess.GetTimestamp(
                        Strings.Get(607484210), Strings.Get(607484193), state.GetPrimaryId()));
                }
            }
        }
    }

    /// <summary>
    /// Reads row columns by position: id, label, start, end, selected, color, schedule id, day id,
    /// nullable category id, record key and creation time.
    /// </summary>
    public void LoadItems(EntityCatalog roster, Folder generator, string path)
    {
        using (SqlCeDataReader reader = DataAccess.ReadByOwner(generator.GetPrimaryId()))
        {
            while (reader.Read())
            {
                int itemid = reader.GetInt32(0);
                DayRecord month = generator.Records().First(d => d.GetPrimaryId() == reader.GetInt32(7));
                int typeid = reader.GetInt32(6);
                ScheduleEntry schedule = roster.GetActiveLinks().FirstOrDefault(s => s.GetPrimaryId() == typeid);
                // One item pointing to an enabled schedule stops the whole load, with an exception
                // that names the schedule's id and name.
                if (schedule.GetEnabled())
                {
                    throw new InvalidOperationException(
                        Strings.Get(607484241) + schedule.GetPrimaryId() +
                        Strings.Get(607517093) + schedule.GetName());
                }
                // A NULL category column is unequal to every int id, so the item gets a null
                // category, the same result as when no template matches.
                Category category = roster.GetActiveTemplates().FirstOrDefault(
                    c => c.GetPrimaryId() == DataReaderExtensions.GetNullableIntOrDefault(reader, 8, default(int?)));
                TrackedItem shift = new TrackedItem(reader.GetString(1), month,
                    new TimeRange(reader.GetDateTime(2), reader.GetDateTime(3)), schedule, category);
                if (!reader.IsDBNull(5))
                {
                    shift.SetCustomColor(DataReaderExtensions.GetColor(reader, 5));
                }
                shift.SetSelected(reader.GetBoolean(4));
                shift.SetPrimaryId(itemid);
                month.AddEntry(shift);
                // Loaded items start unsynced, which keeps SaveItems from updating them until an
                // edit marks them synced.
                shift.SetSynced(false);
                // A row with no record key leaves the item with no key and no creation time.
                if (!reader.IsDBNull(9))
                {
                    shift.SetRecordKey(DataReaderExtensions.GetGuid(reader, 9));
                    shift.SetCreatedAt(DateTimeExtensions.AsUtc(reader.GetDateTime(10)));
                }
            }
        }
        // After all rows are read, every day except the folder's final record passes each item
        // that has a range to its next day's pending entries, matching what AppointmentEditAction
        // maintains.
        foreach (DayRecord month in generator.Records())
        {
            if (month != generator.Records()[generator.Records().Length - 1])
            {
                DayRecord nextmonth = month.GetNextDay();
                if (nextmonth != null)
                {
                    foreach (TrackedItem shift in month.GetEntries())
                    {
                        if (shift.Style().HasValue())
                        {
                            nextmonth.GetPendingEntries().Add(shift);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds one DayRecord per row in reader order, with this folder as its group. A NULL key column
    /// skips setting the key and timestamp.
    /// </summary>
    public void LoadDays(EntityCatalog roster, Folder generator, string path)
    {
        using (SqlCeDataReader reader = DataAccess.ReadByGroup(generator.GetPrimaryId()))
        {
            while (reader.Read())
            {
                DayRecord month = new DayRecord(reader.GetDateTime(1));
                month.SetPrimaryId(reader.GetInt32(0));
                month.SetGroup(generator);
                generator.AddRecord(month);
                if (reader.IsDBNull(2))
                {
                    continue;
                }
                month.SetRecordKey(DataReaderExtensions.GetGuid(reader, 2));
                month.SetCreatedAt(DateTimeExtensions.AsUtc(reader.GetDateTime(3)));
            }
        }
    }

    /// <summary>
    /// Attaches each line item to the day matching column 0 and the schedule matching column 1. A
    /// NULL in column 4 leaves it with no primary id, key or timestamp.
    /// </summary>
    public void LoadEntries(EntityCatalog roster, Folder generator, string path)
    {
        using (SqlCeDataReader reader = DataAccess.ReadByKey(generator.GetPrimaryId()))
        {
            while (reader.Read())
            {
                int parentid = reader.GetInt32(0);
                DayRecord month = generator.Records().First(d => d.GetPrimaryId() == parentid);
                int ownerid = reader.GetInt32(1);
                Category2 owner = roster.GetActiveSchedules().First(s => s.GetPrimaryId() == ownerid);
                RecordState state = new RecordState();
                state.SetOwner(owner);
                state.SetCount(reader.GetInt16(2));
                state.SetLabel(DataReaderExtensions.GetStringOrDefault(reader, 3, string.Empty));
                if (!reader.IsDBNull(4))
                {
                    state.SetPrimaryId(reader.GetInt32(4));
                    state.SetRecordKey(DataReaderExtensions.GetGuid(reader, 5));
                    state.SetCreatedAt(DateTimeExtensions.AsUtc(reader.GetDateTime(6)));
                }
                month.AddLineItem(state);
            }
        }
    }

    /// <summary>
    /// Opens its own connection built from the catalog's subtitle and prefix, appends the schedule
    /// id to the query text and returns the first table of the filled DataSet. A DataTable stays
    /// readable after the connection is disposed.
    /// </summary>
    public DataTable QueryTable(ScheduleEntry schedule, EntityCatalog roster)
    {
        string connectionstring = SqlCeDatabaseHelper.BuildTempPathConnectionString(roster.GetSubtitle(), roster.GetPrefix());
        using (SqlCeConnection connection = new SqlCeConnection(connectionstring))
        {
            connection.Open();
            string sql = Strings.Get(607484287) + schedule.GetPrimaryId().ToString();
            using (SqlCeCommand command = new SqlCeCommand(sql, connection))
            using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(command))
            {
                DataSet dataset = new DataSet();
                dataset.DataSetName = Strings.Get(607483941);
                adapter.Fill(dataset);
                return dataset.Tables[0];
            }
        }
    }
}
