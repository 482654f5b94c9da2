/*
 * Moves the items of a Document2 between memory and a SQL Server Compact database through the
 * static DataAccess class. The Sync methods write inserts, updates and deletes, and the Load
 * methods turn reader rows into items that they add to the document. The FromFile methods delete a
 * single item over a connection they open themselves. The Sync and Load methods open no
 * connection, so a caller must already have handed DataAccess one. Page-zone relations are stored
 * as rows with two flags, which LogRelationshipChanges writes and LoadRelations reads back with
 * the same meaning.
 */
using System;
using System.Drawing;
using System.Data.SqlServerCe;
using System.Linq;

/// <summary>
/// Implements ChangeNotifier by forwarding each interface member to a public or private method of
/// this class, so the same work can be reached through the interface or called directly.
/// </summary>
internal sealed class DataSyncJob : ChangeNotifier
{
    // ChangeNotifier: label styles go before the shift types that use them, shift types and zones
    // before their relations; zones are purged after the employees that point at them are written.
    void ChangeNotifier.SyncDevices(Document2 document, bool insertAll) { SyncDevices(document, insertAll); }
    void ChangeNotifier.SyncPages(Document2 document, bool insertAll) { SyncPages(document, insertAll); }
    void ChangeNotifier.SyncZones(Document2 document, bool insertAll) { SyncZones(document, insertAll); }
    void ChangeNotifier.SyncSessions(Document2 document, bool insertAll) { SyncSessions(document, insertAll); }
    void ChangeNotifier.SyncGroups(Document2 document, bool insertAll) { SyncGroups(document, insertAll); }
    void ChangeNotifier.SyncTags(Document2 document, bool insertAll) { SyncTags(document, insertAll); }
    void ChangeNotifier.LogRelationshipChanges(Document2 document, bool insertAll) { LogRelationshipChanges(document, insertAll); }
    void ChangeNotifier.SyncAccounts(Document2 document, bool insertAll) { SyncAccounts(document, insertAll); }
    void ChangeNotifier.PurgeZones(Document2 document, bool insertAll) { PurgeZones(document, insertAll); }
    void ChangeNotifier.LoadDevices(Document2 document, string version) { LoadDevices(document, version); }
    void ChangeNotifier.LoadPages(Document2 document, string version) { LoadPages(document, version); }
    void ChangeNotifier.LoadZones(Document2 document, string version) { LoadZones(document, version); }
    void ChangeNotifier.LoadRelations(Document2 document) { LoadRelations(document); }
    void ChangeNotifier.LoadAppointments(Document2 document, string version) { LoadAppointments(document, version); }
    void ChangeNotifier.LoadGroups(Document2 document, string version) { LoadGroups(document, version); }
    void ChangeNotifier.LoadTags(Document2 document, string version) { LoadTags(document, version); }
    void ChangeNotifier.LoadAccounts(Document2 document) { LoadAccounts(document); }
    void ChangeNotifier.DeleteAccountFromFile(Account account, Document2 document) { DeleteAccountFromFile(account, document); }
    /// <summary>
    /// Four notification members route to delete methods with other names: NotifyItemRemoved goes
    /// to DeleteGroupFromFile, NotifySlotRemoved to DeleteZoneFromFile, NotifyRemoved to
    /// DeleteDeviceFromFile and NotifyBlockRemoved to DeletePageFromFile.
    /// </summary>
    void ChangeNotifier.NotifyItemRemoved(PriorityItem item, Document2 document) { DeleteGroupFromFile(item, document); }
    void ChangeNotifier.DeleteTagFromFile(ListEntry entry, Document2 document) { DeleteTagFromFile(entry, document); }
    void ChangeNotifier.NotifySlotRemoved(ColoredSlot slot, Document2 document) { DeleteZoneFromFile(slot, document); }
    void ChangeNotifier.NotifyRemoved(LabelStyle style, Document2 document) { DeleteDeviceFromFile(style, document); }
    void ChangeNotifier.NotifyBlockRemoved(TimeBlock block, Document2 document) { DeletePageFromFile(block, document); }

    #region "Sync"

    /// <summary>
    /// Writes pages in two passes. The first pass inserts live pages that are new, or every live
    /// page under insertAll, and stores the returned id. It updates live, stored, modified pages
    /// and reads a stamp for each page in GetAllPages, deleted ones included. The second pass
    /// deletes stored pages that are marked deleted. Example: insertAll false and a page both new
    /// and modified leads to an insert only, because the insert branch is tested first.
    /// </summary>
    public void SyncPages(Document2 document, bool insertAll)
    {
        foreach (TimeBlock page in document.GetAllPages())
        {
            if (!page.IsDeleted() && (insertAll || page.IsNew()))
            {
                // SelectNullable turns the page's kind into its GetKey value as an int?, so a page
                // without a kind is written with a null kind column, and LoadPages then gives it a
                // null device.
                page.SetId(DataAccess.InsertPage(
                    page.GetPrimaryText(),
                    page.GetSecondaryText(),
                    page.GetShift().GetStart(),
                    page.GetShift().GetEnd(),
                    page.GetBarColor().ToArgb(),
                    ObjectExtensions.SelectNullable<LabelStyle, int>(page.GetKind(), d => d.GetKey()),
                    page.GetMinutes(),
                    page.IsLocked(),
                    page.GetRow(),
                    page.GetGuid().ToString()));
            }
            else if (!page.IsDeleted() && !page.IsNew() && page.IsModified())
            {
                // The update passes no guid, so the guid is written only once, at insert time.
                DataAccess.UpdatePage(
                    page.GetId(),
                    page.GetPrimaryText(),
                    page.GetSecondaryText(),
                    page.GetShift().GetStart(),
                    page.GetShift().GetEnd(),
                    page.GetBarColor().ToArgb(),
                    ObjectExtensions.SelectNullable<LabelStyle, int>(page.GetKind(), d => d.GetKey()),
                    page.GetMinutes(),
                    page.IsLocked(),
                    page.GetRow());
            }
            // This runs after whichever branch was taken, and also for deleted pages, so every
            // page's stamp is refreshed from the database using the page key and two
            // resource-string arguments.
            page.SetStamp(DataAccess.GetStamp(ResourceStrings.GetString(2000303980), ResourceStrings.GetString(2000328380), page.GetKey()));
        }

        // Deletion waits until every insert and update has run, and it is skipped entirely under
        // insertAll, where deleted pages are simply left unwritten.
        if (!insertAll)
        {
            foreach (TimeBlock page in document.GetAllPages())
            {
                // A new page that is also deleted got no row in the first pass, so only pages that
                // are not new reach DeletePage.
                if (page.IsDeleted() && !page.IsNew())
                {
                    DeletePage(page);
                }
            }
        }
    }

    /// <summary>
    /// Makes one pass, using the branch order that SyncTags, SyncAccounts, SyncDevices and
    /// SyncGroups also use. A deleted item is deleted from the database only when it is neither new
    /// nor synced under insertAll. Any other deleted item just gets id 0. A live item is inserted
    /// when it is new or insertAll is set, and otherwise updated if modified. Example: with
    /// insertAll true, a deleted stored item takes the second branch, gets id 0 and causes no
    /// database call.
    /// </summary>
    public void SyncSessions(Document2 document, bool insertAll)
    {
        foreach (Appointment appointment in document.GetAppointments())
        {
            if (appointment.IsDeleted() && !(insertAll || appointment.IsNew()))
            {
                DataAccess.DeleteAppointment(appointment.GetId());
            }
            else if (appointment.IsDeleted())
            {
                appointment.SetId(0);
            }
            else if (appointment.IsNew() || insertAll)
            {
                // Frequency is stored as its integer value, and LoadAppointments casts it back to
                // FrequencyType.
                appointment.SetId(DataAccess.InsertAppointment(
                    appointment.GetTitle(),
                    appointment.GetStartDate(),
                    appointment.GetEndDate(),
                    appointment.GetDescription(),
                    (int)appointment.GetFrequency(),
                    appointment.GetInterval(),
                    appointment.GetOccurrences(),
                    appointment.GetDayMask(),
                    appointment.GetGuid().ToString()));
            }
            else if (appointment.IsModified())
            {
                // The argument order differs from InsertAppointment: here the description comes
                // last, while the insert passes it before frequency.
                DataAccess.UpdateAppointment(
                    appointment.GetId(),
                    appointment.GetTitle(),
                    appointment.GetStartDate(),
                    appointment.GetEndDate(),
                    (int)appointment.GetFrequency(),
                    appointment.GetInterval(),
                    appointment.GetOccurrences(),
                    appointment.GetDayMask(),
                    appointment.GetDescription());
            }
            // The stamp is read for every appointment, deleted ones included, keyed by the
            // appointment's key.
            appointment.SetStamp(DataAccess.GetStamp(ResourceStrings.GetString(2000303772), ResourceStrings.GetString(2000324103), appointment.GetKey()));
        }
    }

    /// <summary>
    /// Follows the same branches as SyncSessions. A stored deleted entry goes through
    /// DeleteListEntry, which removes its links before its row and resets the id.
    /// </summary>
    public void SyncTags(Document2 document, bool insertAll)
    {
        foreach (ListEntry entry in document.GetListEntries())
        {
            if (entry.IsDeleted() && !(insertAll || entry.IsNew()))
            {
                DeleteListEntry(entry);
            }
            else if (entry.IsDeleted())
            {
                entry.SetId(0);
            }
            else if (entry.IsNew() || insertAll)
            {
                // The swatch color is stored as an ARGB int, and LoadTags rebuilds it from column
                // 4.
                entry.SetId(DataAccess.InsertListEntry(
                    entry.GetPrimaryText(),
                    entry.GetSecondaryText(),
                    entry.IsActive(),
                    entry.GetSwatchColor().ToArgb(),
                    entry.GetGuid().ToString()));
            }
            else if (entry.IsModified())
            {
                DataAccess.UpdateListEntry(
                    entry.GetId(),
                    entry.GetPrimaryText(),
                    entry.GetSecondaryText(),
                    entry.IsActive(),
                    entry.GetSwatchColor().ToArgb());
            }
            entry.SetStamp(DataAccess.GetStamp(ResourceStrings.GetString(2000303752), ResourceStrings.GetString(2000329629), entry.GetKey()));
        }
    }

    /// <summary>
    /// Follows the same branches as SyncSessions. An account carries only two texts and a guid, and
    /// a stored deleted account has its links removed by DeleteAccount before its row.
    /// </summary>
    public void SyncAccounts(Document2 document, bool insertAll)
    {
        foreach (Account account in document.GetAccounts())
        {
            if (account.IsDeleted() && !(insertAll || account.IsNew()))
            {
                DeleteAccount(account);
            }
            else if (account.IsDeleted())
            {
                account.SetId(0);
            }
            else if (account.IsNew() || insertAll)
            {
                account.SetId(DataAccess.InsertAccount(
                    account.GetPrimaryText(),
                    account.GetSecondaryText(),
                    account.GetGuid().ToString()));
            }
            else if (account.IsModified())
            {
                DataAccess.UpdateAccount(
                    account.GetId(),
                    account.GetPrimaryText(),
                    account.GetSecondaryText());
            }
            account.SetStamp(DataAccess.GetStamp(ResourceStrings.GetString(2000303800), ResourceStrings.GetString(2000329362), account.GetKey()));
        }
    }

    /// <summary>
    /// Follows the same branches as SyncSessions, but unlike the other sync methods it reads back
    /// no stamp. A stored deleted device goes through DeleteDevice, which keeps the page and
    /// schedule rows that refer to it and nulls their reference.
    /// </summary>
    public void SyncDevices(Document2 document, bool insertAll)
    {
        foreach (LabelStyle device in document.GetAllDevices())
        {
            if (device.IsDeleted() && !(insertAll || device.IsNew()))
            {
                DeleteDevice(device);
            }
            else if (device.IsDeleted())
            {
                device.SetId(0);
            }
            else if (device.IsNew() || insertAll)
            {
                // The third text may be null, because LoadDevices reads that column back with a
                // null default.
                device.SetId(DataAccess.InsertDevice(
                    device.GetPrimaryText(),
                    device.GetSecondaryText(),
                    device.GetText(),
                    device.GetColor().ToArgb(),
                    device.GetGuid().ToString()));
            }
            else if (device.IsModified())
            {
                DataAccess.UpdateDevice(
                    device.GetId(),
                    device.GetPrimaryText(),
                    device.GetSecondaryText(),
                    device.GetText(),
                    device.GetColor().ToArgb());
            }
        }
    }

    /// <summary>
    /// Follows the same branches as SyncSessions. DeletePriorityItem removes the item's links by
    /// key before deleting its row by id.
    /// </summary>
    public void SyncGroups(Document2 document, bool insertAll)
    {
        foreach (PriorityItem item in document.GetPriorityItems())
        {
            if (item.IsDeleted() && !(insertAll || item.IsNew()))
            {
                DeletePriorityItem(item);
            }
            else if (item.IsDeleted())
            {
                item.SetId(0);
            }
            else if (item.IsNew() || insertAll)
            {
                // LoadGroups reads the priority column back as a 16-bit value.
                item.SetId(DataAccess.InsertPriorityItem(
                    item.GetPrimaryText(),
                    item.GetSecondaryText(),
                    item.GetPriority(),
                    item.GetGuid().ToString()));
            }
            else if (item.IsModified())
            {
                DataAccess.UpdatePriorityItem(
                    item.GetId(),
                    item.GetPrimaryText(),
                    item.GetSecondaryText(),
                    item.GetPriority());
            }
            item.SetStamp(DataAccess.GetStamp(ResourceStrings.GetString(2000303784), ResourceStrings.GetString(2000330462), item.GetKey()));
        }
    }

    /// <summary>
    /// Writes zones in the same two-pass shape as SyncPages. In the second pass, DeleteZone removes
    /// only links and a text reference and leaves the row and id in place. PurgeZones removes the
    /// row later.
    /// </summary>
    public void SyncZones(Document2 document, bool insertAll)
    {
        foreach (ColoredSlot zone in document.GetAllZones())
        {
            if (!zone.IsDeleted() && (insertAll || zone.IsNew()))
            {
                // LoadZones reads the weight column back as a 16-bit value, and the color is
                // stored as ARGB.
                zone.SetId(DataAccess.InsertZone(
                    zone.GetPrimaryText(),
                    zone.GetSecondaryText(),
                    zone.GetWeight(),
                    zone.GetColor().ToArgb(),
                    zone.GetGuid().ToString()));
            }
            else if (!zone.IsDeleted() && !zone.IsNew() && zone.IsModified())
            {
                DataAccess.UpdateZone(
                    zone.GetId(),
                    zone.GetPrimaryText(),
                    zone.GetSecondaryText(),
                    zone.GetWeight(),
                    zone.GetColor().ToArgb());
            }
            // The stamp is read for every zone in GetAllZones, deleted ones included.
            zone.SetStamp(DataAccess.GetStamp(ResourceStrings.GetString(2000303838), ResourceStrings.GetString(2000328402), zone.GetKey()));
        }

        if (!insertAll)
        {
            foreach (ColoredSlot zone in document.GetAllZones())
            {
                if (zone.IsDeleted() && !zone.IsNew())
                {
                    // The zone row and its id survive this call; only PurgeZones or
                    // DeleteZoneFromFile delete the row itself.
                    DeleteZone(zone);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the relation table from memory, inserting one row per page-zone pair from GetPages
    /// and GetZones. The two booleans are fromZone and isIncluded, as LoadRelations reads them.
    /// Page items are written as (false, true), page conflicts as (false, false), pages allowed by
    /// a zone as (true, true) and pages blocked by a zone as (true, false).
    /// </summary>
    public void LogRelationshipChanges(Document2 document, bool insertAll)
    {
        if (!insertAll)
        {
            // Nothing below deletes single relation rows, so without this clear, pairs removed in
            // memory would remain in the table next to the reinserted ones.
            DataAccess.ClearRelations();
        }

        foreach (TimeBlock page in document.GetPages())
        {
            foreach (ColoredSlot zone in page.GetItems())
            {
                // Details of each pair are formatted and handed to DatabaseDeployer before that
                // pair's insert. Because the message is set back to empty only after the last
                // insert, an exception partway leaves the message describing the pair being
                // written.
                DatabaseDeployer.SetLastMessage(string.Format(
                    ResourceStrings.GetString(2000303857),
                    page.GetPrimaryText(),
                    page.GetKey(),
                    page.IsNew(),
                    zone.GetKey(),
                    zone.IsNew(),
                    zone.IsDeleted(),
                    insertAll));
                // This row records that the zone is in the page's items, with fromZone false and
                // isIncluded true.
                DataAccess.InsertRelation(page.GetKey(), zone.GetKey(), false, true);
            }
            foreach (ColoredSlot zone in page.GetConflicts())
            {
                DatabaseDeployer.SetLastMessage(string.Format(
                    ResourceStrings.GetString(2000303704),
                    page.GetPrimaryText(),
                    page.GetKey(),
                    page.IsNew(),
                    zone.GetKey(),
                    zone.IsNew(),
                    zone.IsDeleted(),
                    insertAll));
                // This row records that the zone is among the page's conflicts, with fromZone
                // false and isIncluded false.
                DataAccess.InsertRelation(page.GetKey(), zone.GetKey(), false, false);
            }
        }

        foreach (ColoredSlot zone in document.GetZones())
        {
            foreach (TimeBlock page in zone.GetAllowedItems())
            {
                DatabaseDeployer.SetLastMessage(string.Format(
                    ResourceStrings.GetString(2000303523),
                    page.GetPrimaryText(),
                    page.GetKey(),
                    page.IsNew(),
                    zone.GetKey(),
                    zone.IsNew(),
                    zone.IsDeleted(),
                    insertAll));
                // This row records that the zone allows the page, with fromZone true and
                // isIncluded true.
                DataAccess.InsertRelation(page.GetKey(), zone.GetKey(), true, true);
            }
            foreach (TimeBlock page in zone.GetBlockedItems())
            {
                DatabaseDeployer.SetLastMessage(string.Format(
                    ResourceStrings.GetString(2000303370),
                    page.GetPrimaryText(),
                    page.GetKey(),
                    page.IsNew(),
                    zone.GetKey(),
                    zone.IsNew(),
                    zone.IsDeleted(),
                    insertAll));
                // This row records that the zone blocks the page, with fromZone true and
                // isIncluded false.
                DataAccess.InsertRelation(page.GetKey(), zone.GetKey(), true, false);
            }
        }

        // The message is reset only after every insert above has returned.
        DatabaseDeployer.SetLastMessage(string.Empty);
    }

    /// <summary>
    /// Completes zone deletion. For each stored zone marked deleted, it removes the zone's links,
    /// deletes the row by id and resets the id to 0. Like the delete pass in SyncZones, it does
    /// nothing under insertAll.
    /// </summary>
    public void PurgeZones(Document2 document, bool insertAll)
    {
        if (!insertAll)
        {
            foreach (ColoredSlot zone in document.GetAllZones())
            {
                if (zone.IsDeleted() && !zone.IsNew())
                {
                    DataAccess.DeleteZoneLinks(zone.GetId());
                    DataAccess.DeleteZone(zone.GetId());
                    zone.SetId(0);
                }
            }
        }
    }
    #endregion

    #region "Load"

    /// <summary>
    /// Builds one page per row from these columns: 0 id, 1 and 2 texts, 3 and 4 window start and
    /// end, 5 color, 6 nullable device id, 7 minutes, 8 locked, 9 row, 10 guid and 11 stamp.
    /// Devices must already be in the document before this runs.
    /// </summary>
    public void LoadPages(Document2 document, string password)
    {
        using (SqlCeDataReader reader = DataAccess.SelectPages())
        {
            while (reader.Read())
            {
                Color color = SqlCeReaderExtensions.GetColor(reader, 5);
                // The nullable device id is compared with each loaded device's id, and a null
                // column equals no int id. Example: a null column 6 gives FirstOrDefault no match,
                // so the page gets a null device. The column is read again for every device
                // compared.
                LabelStyle device = document.GetDevices().FirstOrDefault(d => d.GetId() == SqlCeReaderExtensions.GetNullableInt(reader, 6, null));

                TimeBlock page = new TimeBlock(
                    reader.GetString(1),
                    reader.GetString(2),
                    new TimeWindow(reader.GetDateTime(3), reader.GetDateTime(4)),
                    color,
                    device,
                    reader.GetInt32(7),
                    null,
                    null);
                page.LoadId(reader.GetInt32(0));
                page.SetLocked(reader.GetBoolean(8));
                page.SetRow(reader.GetInt32(9));
                page.SetGuid(SqlCeReaderExtensions.GetGuid(reader, 10));
                // The stored stamp is passed through AsUtc before it is set.
                page.SetStamp(DateTimeExtensions.AsUtc(reader.GetDateTime(11)));

                document.AddPage(page);
            }
        }
        // RefreshPages is called once, after every row has been added, not once per page.
        document.RefreshPages();
    }

    /// <summary>
    /// Requires pages and zones to be loaded first, because the two ids in each row are looked up
    /// among GetPages and GetZones. The flags in columns 2 and 3 send each pair into one of four
    /// lists, undoing the four kinds of insert in LogRelationshipChanges.
    /// </summary>
    public void LoadRelations(Document2 document)
    {
        using (SqlCeDataReader reader = DataAccess.SelectRelations())
        {
            while (reader.Read())
            {
                int pageId = reader.GetInt32(0);
                int zoneId = reader.GetInt32(1);

                TimeBlock page = document.GetPages().FirstOrDefault(p => p.GetId() == pageId);
                ColoredSlot zone = document.GetZones().FirstOrDefault(z => z.GetId() == zoneId);

                bool fromZone = reader.GetBoolean(2);
                bool isIncluded = reader.GetBoolean(3);

                // When fromZone is true, the page goes into one of the zone's lists; when it is
                // false, the zone goes into one of the page's lists. isIncluded then chooses
                // between allowed and blocked, or between items and conflicts.
                if (fromZone)
                {
                    if (isIncluded)
                    {
                        zone.GetAllowedItems().Add(page);
                    }
                    else
                    {
                        zone.GetBlockedItems().Add(page);
                    }
                }
                else
                {
                    if (isIncluded)
                    {
                        page.GetItems().Add(zone);
                    }
                    else
                    {
                        page.GetConflicts().Add(zone);
                    }
                }
            }
        }
    }

    public void LoadAppointments(Document2 document, string password)
    {
        using (SqlCeDataReader reader = DataAccess.SelectAppointments())
        {
            while (reader.Read())
            {
                Appointment appointment = new Appointment(reader.GetString(1), reader.GetString(2), reader.GetDateTime(3));
                // A null column 4 leaves the appointment with no end date instead of failing in
                // GetDateTime.
                appointment.SetEndDate(reader.IsDBNull(4) ? default(DateTime?) : reader.GetDateTime(4));
                // Column 5 holds the integer that SyncSessions wrote, cast back to FrequencyType.
                appointment.SetFrequency((FrequencyType)reader.GetInt32(5));
                appointment.SetInterval(reader.GetInt32(6));
                appointment.SetOccurrences(reader.GetInt32(7));
                appointment.SetDayMask(reader.GetInt32(8));
                appointment.LoadId(reader.GetInt32(0));
                appointment.SetGuid(SqlCeReaderExtensions.GetGuid(reader, 9));
                appointment.SetStamp(DateTimeExtensions.AsUtc(reader.GetDateTime(10)));

                document.AddAppointment(appointment);
            }
        }
    }

    /// <summary>
    /// Builds zones from these columns: 0 id, 1 and 2 texts, 3 a 16-bit weight, 4 color, 5 guid and
    /// 6 stamp. Pages refer to zones only through relations, which LoadRelations reads later.
    /// </summary>
    public void LoadZones(Document2 document, string password)
    {
        using (SqlCeDataReader reader = DataAccess.SelectZones())
        {
            while (reader.Read())
            {
                Color color = SqlCeReaderExtensions.GetColor(reader, 4);
                ColoredSlot zone = new ColoredSlot(reader.GetString(1), reader.GetString(2), reader.GetInt16(3), color, null, null);
                // The color read from column 4 is applied again after construction with the same
                // value that was passed to the constructor.
                zone.SetColor(color);
                zone.LoadId(reader.GetInt32(0));
                zone.SetGuid(SqlCeReaderExtensions.GetGuid(reader, 5));
                zone.SetStamp(DateTimeExtensions.AsUtc(reader.GetDateTime(6)));

                document.AddZone(zone);
            }
        }
    }

    /// <summary>
    /// Builds groups from these columns: 0 id, 1 and 2 texts, 3 a 16-bit priority, 4 guid and 5
    /// stamp.
    /// </summary>
    public void LoadGroups(Document2 document, string password)
    {
        using (SqlCeDataReader reader = DataAccess.SelectPriorityItems())
        {
            while (reader.Read())
            {
                PriorityItem item = new PriorityItem(reader.GetString(1), reader.GetString(2), reader.GetInt16(3));
                item.LoadId(reader.GetInt32(0));
                item.SetGuid(SqlCeReaderExtensions.GetGuid(reader, 4));
                item.SetStamp(DateTimeExtensions.AsUtc(reader.GetDateTime(5)));

                document.AddPriorityItem(item);
            }
        }
    }

    /// <summary>
    /// Builds accounts from these columns: 0 id, 1 and 2 texts, 3 guid and 4 stamp.
    /// </summary>
    public void LoadAccounts(Document2 document)
    {
        using (SqlCeDataReader reader = DataAccess.SelectAccounts())
        {
            while (reader.Read())
            {
                Account account = new Account(reader.GetString(1), reader.GetString(2));
                account.LoadId(reader.GetInt32(0));
                account.SetGuid(SqlCeReaderExtensions.GetGuid(reader, 3));
                account.SetStamp(DateTimeExtensions.AsUtc(reader.GetDateTime(4)));

                document.AddAccount(account);
            }
        }
    }

    /// <summary>
    /// Builds list entries from these columns: 0 id, 1 and 2 texts, 3 an active flag, 4 color, 5
    /// guid and 6 stamp.
    /// </summary>
    public void LoadTags(Document2 document, string password)
    {
        using (SqlCeDataReader reader = DataAccess.SelectListEntries())
        {
            while (reader.Read())
            {
                ListEntry entry = new ListEntry(reader.GetString(1), reader.GetString(2), reader.GetBoolean(3), SqlCeReaderExtensions.GetColor(reader, 4));
                entry.LoadId(reader.GetInt32(0));
                entry.SetGuid(SqlCeReaderExtensions.GetGuid(reader, 5));
                entry.SetStamp(DateTimeExtensions.AsUtc(reader.GetDateTime(6)));

                document.AddListEntry(entry);
            }
        }
    }

    /// <summary>
    /// Builds devices, which LoadPages then matches by id. Column 3 may be null, in which case the
    /// third text is null.
    /// </summary>
    public void LoadDevices(Document2 document, string password)
    {
        using (SqlCeDataReader reader = DataAccess.SelectDevices())
        {
            while (reader.Read())
            {
                LabelStyle device = new LabelStyle(reader.GetString(1), reader.GetString(2), SqlCeReaderExtensions.GetStringOrDefault(reader, 3, null), SqlCeReaderExtensions.GetColor(reader, 4));
                device.LoadId(reader.GetInt32(0));
                device.SetGuid(SqlCeReaderExtensions.GetGuid(reader, 5));
                device.SetStamp(DateTimeExtensions.AsUtc(reader.GetDateTime(6)));

                document.AddDevice(device);
            }
        }
    }
    #endregion

    #region "Delete from file"

    /// <summary>
    /// Each FromFile method opens its own connection from the document's path and password and hands it
    /// to DataAccess. CloseConnection runs in finally, so DataAccess is released even if the delete
    /// throws. The using block then disposes the connection. These methods only remove the item;
    /// nothing is inserted or updated.
    /// </summary>
    public void DeletePageFromFile(TimeBlock page, Document2 document)
    {
        string connectionString = DatabaseHelper.BuildConnectionString(document.GetDatabasePath(), document.GetDatabasePassword());
        using (SqlCeConnection connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            try
            {
                DataAccess.OpenConnection(connection);

                DeletePage(page);
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// Unlike the sync path, removes a zone completely in one call. DeleteZone clears its links and
    /// text reference, then the row is deleted by id and the id is reset to 0, the same row steps
    /// that PurgeZones performs.
    /// </summary>
    public void DeleteZoneFromFile(ColoredSlot zone, Document2 document)
    {
        string connectionString = DatabaseHelper.BuildConnectionString(document.GetDatabasePath(), document.GetDatabasePassword());
        using (SqlCeConnection connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            try
            {
                DataAccess.OpenConnection(connection);

                DeleteZone(zone);
                DataAccess.DeleteZone(zone.GetId());
                zone.SetId(0);
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// DeletePriorityItem removes the item's links by key, then its row by id, and resets the id.
    /// </summary>
    public void DeleteGroupFromFile(PriorityItem item, Document2 document)
    {
        string connectionString = DatabaseHelper.BuildConnectionString(document.GetDatabasePath(), document.GetDatabasePassword());
        using (SqlCeConnection connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            try
            {
                DataAccess.OpenConnection(connection);

                DeletePriorityItem(item);
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// DeleteDevice keeps the page and schedule rows that refer to the device and only nulls their
    /// device reference before the device row is deleted.
    /// </summary>
    public void DeleteDeviceFromFile(LabelStyle device, Document2 document)
    {
        string connectionString = DatabaseHelper.BuildConnectionString(document.GetDatabasePath(), document.GetDatabasePassword());
        using (SqlCeConnection connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            try
            {
                DataAccess.OpenConnection(connection);

                DeleteDevice(device);
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// DeleteListEntry removes the entry's links, then its row, and resets the id to 0.
    /// </summary>
    public void DeleteTagFromFile(ListEntry entry, Document2 document)
    {
        string connectionString = DatabaseHelper.BuildConnectionString(document.GetDatabasePath(), document.GetDatabasePassword());
        using (SqlCeConnection connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            try
            {
                DataAccess.OpenConnection(connection);

                DeleteListEntry(entry);
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// DeleteAccount removes the account's links, then its row, and resets the id to 0.
    /// </summary>
    public void DeleteAccountFromFile(Account account, Document2 document)
    {
        string connectionString = DatabaseHelper.BuildConnectionString(document.GetDatabasePath(), document.GetDatabasePassword());
        using (SqlCeConnection connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            try
            {
                DataAccess.OpenConnection(connection);

                DeleteAccount(account);
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }
    #endregion

    #region "Delete"

    /// <summary>
    /// Removes every dependent record keyed to the page before the page row itself: relations, a
    /// numeric reference, a text reference, attachments, items and conflicts. It then resets the id
    /// to 0.
    /// </summary>
    private void DeletePage(TimeBlock page)
    {
        DataAccess.DeletePageRelations(page.GetKey());
        DataAccess.ClearNumericReference(ResourceStrings.GetString(2000303469), page.GetKey());
        // The text reference is matched on the page key joined to a resource-string suffix;
        // DeleteZone builds its value with the same suffix.
        DataAccess.ClearTextReference(ResourceStrings.GetString(2000303256), page.GetKey() + ResourceStrings.GetString(2000303238));
        DataAccess.DeletePageAttachments(page.GetKey());
        DataAccess.DeletePageItems(page.GetKey());
        DataAccess.DeletePageConflicts(page.GetKey());
        DataAccess.DeletePage(page.GetKey());
        page.SetId(0);
    }

    /// <summary>
    /// Links are removed by key, and only then is the row deleted by id.
    /// </summary>
    private void DeletePriorityItem(PriorityItem item)
    {
        DataAccess.DeletePriorityItemLinks(item.GetKey());
        DataAccess.DeletePriorityItem(item.GetId());
        item.SetId(0);
    }

    private void DeleteDevice(LabelStyle device)
    {
        // Passing null replaces the device id in page rows and schedule rows, so those rows remain
        // without a device.
        DataAccess.ReplaceDeviceInPages(device.GetId(), null);
        DataAccess.ReplaceDeviceInSchedule(device.GetId(), null);
        DataAccess.DeleteDevice(device.GetId());
        device.SetId(0);
    }

    private void DeleteListEntry(ListEntry entry)
    {
        // Links are removed before the row, and the id is reset to 0 afterwards.
        DataAccess.DeleteListEntryLinks(entry.GetKey());
        DataAccess.DeleteListEntry(entry.GetId());
        entry.SetId(0);
    }

    private void DeleteAccount(Account account)
    {
        // Links are removed before the row, and the id is reset to 0 afterwards.
        DataAccess.DeleteAccountLinks(account.GetKey());
        DataAccess.DeleteAccount(account.GetId());
        account.SetId(0);
    }

    /// <summary>
    /// Removes only the zone's links and its text reference, and leaves both the row and the id in
    /// place. The row is deleted only where a caller follows this with DataAccess.DeleteZone, as
    /// DeleteZoneFromFile does, or where PurgeZones runs.
    /// </summary>
    private void DeleteZone(ColoredSlot zone)
    {
        DataAccess.DeleteZoneLinks(zone.GetId());
        DataAccess.ClearTextReference(ResourceStrings.GetString(2000303247), zone.GetKey() + ResourceStrings.GetString(2000303238));
    }
    #endregion
}
