/*
 * Saves catalog folders to the local SQL Server Compact store and loads them back. SaveRecords
 * uses each folder's enabled, deleted and synced flags to choose between resetting, inserting or
 * updating its record. LoadAndLinkRecords builds folders from the stored rows and fills in their
 * date range from their dated rows. It links parents only after every folder exists.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;

internal sealed class ImportService : PaymentSource
{
    public void SaveRecords(EntityCatalog catalog, bool forceInsert)
    {
        Folder current = default;
        Guid repeatGuid = default;

        DataAccess.SetRetryCount(default);

        foreach (Folder entry in catalog.GetEntries())
        {
            current = entry;

            // Branch order matters: an enabled folder never reaches the insert branch, so with
            // forceInsert or a deleted flag it only has its secondary id cleared and skips the
            // timestamp refresh at the end.
            if (current.GetEnabled() && !forceInsert && !current.GetDeleted())
            {
                DataAccess.SetBatchSize(current.GetPrimaryId());
                DataAccess.SetState(current.GetPrimaryId());
                DataAccess.SetTimeout(current.GetPrimaryId());

                current.SetSecondaryId(0);
            }
            else if (current.GetEnabled())
            {
                current.SetSecondaryId(0);
                continue;
            }
            else if (current.GetDeleted() | forceInsert)
            {
                Folder target = current;

                repeatGuid = current.GetRecordKey();
                // Names of 20 characters or more are cut to their first 20, so a 25-character name
                // loses its last five. The new record's id becomes the folder's secondary id, and
                // a missing parent is stored as null.
                target.SetSecondaryId(DataAccess.InsertDatedRecord(current.Name().Length < 20 ? current.Name() : current.Name().Substring(0, 20), current.IsLoaded(), current.Level(), current.Created(), current.FirstDate(), current.LastDate(), current.Parent() is null ? default(int?) : current.Parent().ResolveId(), repeatGuid.ToString()));
            }
            else if (current.GetSynced())
            {
                DataAccess.UpdateTimedRecord(current.GetPrimaryId(), current.Name().Length < 20 ? current.Name() : current.Name().Substring(0, 20), current.IsLoaded(), current.Created(), current.FirstDate(), current.LastDate(), current.Parent() is null ? default(int?) : current.Parent().ResolveId());
            }

            current.SetCreatedAt(DataAccess.GetTimestamp("First", "Last", current.GetPrimaryId()));
        }
    }

    public void LoadAndLinkRecords(EntityCatalog catalog, string source)
    {
        DateTime created = default;
        Dictionary<Folder, int> parentIds = new Dictionary<Folder, int>();
        using (SqlCeDataReader dr = DataAccess.ReadDefaults())
        {
            while (dr.Read())
            {
                var log = dr.GetDateTime(5);
                created = log;
                // Columns read: 0 id, 1 name, 2 and 3 constructor values, 4 optional parent id, 5
                // created date, 6 last date, 7 first date, 8 record key, 9 created-at stored as
                // UTC.
                Folder folder = new Folder(dr.GetString(1), created, dr.GetInt32(2), dr.GetBoolean(3));

                folder.SetPrimaryId(dr.GetInt32(0));

                if (!dr.IsDBNull(4))
                    parentIds.Add(folder, dr.GetInt32(4));

                if (!dr.IsDBNull(6)) folder.SetLastDate(dr.GetDateTime(6));
                if (!dr.IsDBNull(7)) folder.SetFirstDate(dr.GetDateTime(7));

                folder.SetRecordKey(DataReaderExtensions.GetGuid(dr, 8));
                folder.SetCreatedAt(DateTimeExtensions.AsUtc(dr.GetDateTime(9)));
                // Overwrites the start and end dates just read from columns 6 and 7 with the range
                // of the folder's dated rows, when it has any.
                LoadDateRange(folder);
                catalog.AddEntry(folder);
            }
        }

        // Parents are resolved after the reader is finished because a parent's row may come after
        // its child's. An id with no matching folder leaves the parent null.
        foreach (var kvp in parentIds)
        {
            kvp.Key.SetParent(catalog.GetEntries().Find(x => x.GetPrimaryId() == kvp.Value));
        }

        catalog.ReorderEntries();
    }

    static void LoadDateRange(Folder folder)
    {
        List<DateTime> dates = new List<DateTime>();

        using (SqlCeDataReader dr = DataAccess.ReadByIdentifier(folder.GetPrimaryId()))
        {
            while (dr.Read())
            {
                dates.Add(dr.GetDateTime(0));
            }
        }

        dates.Sort();

        // The earliest date goes to the first date and the latest to the last date. A folder with
        // no dated rows keeps the dates read from its record.
        if (dates.Count == 0)
            return;

        folder.SetFirstDate(dates.First());
        folder.SetLastDate(dates.Last());
    }
}
