/*
 * Moves the entity collections of an EntityCatalog between memory and a SQL Server Compact
 * database through the static DataAccess. Each Save method walks one collection and picks insert,
 * update or delete from the item's IsDeleted, IsNew and IsModified flags. It stores the id an
 * insert returns and, for most collections, refreshes the item's last-modified value from
 * DataAccess.GetTimestamp. Passing removed as true makes every non-deleted item an insert and
 * skips the database deletes. Load methods build objects from reader columns by position and add
 * them to the catalog, and the Delete...FromDatabase methods open their own connection for a
 * single delete.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;

/// <summary>
/// Declares no fields; all state lives in the catalog passed in and in DataAccess.
/// </summary>
internal sealed class ProjectStore : AuditRecord
{
    /// <summary>
    /// Works in two passes. The first inserts or updates every entry not marked deleted. The second
    /// runs only when removed is false and deletes entries that are marked deleted and already
    /// stored. An entry that is both new and deleted is never written.
    /// </summary>
    public void SaveProjects(EntityCatalog catalog, bool removed)
    {
        foreach (ScheduleEntry entry in catalog.GetLinks())
        {
            if (entry.IsDeleted() == false)
            {
                // With removed true, even unchanged entries that are already stored take the
                // insert path, so each surviving entry gets its id from this call.
                if (removed || entry.IsNew())
                {
                    String name = entry.GetName();
                    String shortName = entry.GetShortName();
                    Nullable<DateTime> start = entry.GetTeacher().GetStart();
                    Nullable<DateTime> end = entry.GetTeacher().GetEnd();
                    Color color = entry.GetHighlightColor();
                    // ToArgb packs alpha, red, green and blue into one int; for example, opaque
                    // red is 0xFFFF0000, which is stored as -65536.
                    Nullable<int> colorArgb = color.ToArgb();
                    Category subject = entry.GetSubject();

                    // The subject is passed as its GetKey value, or as null through ApplyOrNull
                    // when the entry has none.
                    entry.SetId(DataAccess.InsertFullRecord(name, shortName, start, end, colorArgb,
                        EnumExtensions.ApplyOrNull<Category, int>(subject, c => c.GetKey()),
                        entry.GetMinutes(), entry.IsLocked(), entry.GetLastUser().ToString()));
                }
                else if (entry.IsModified())
                {
                    DataAccess.UpdateFullRecord(entry.GetId(), entry.GetName(), entry.GetShortName(),
                        entry.GetTeacher().GetStart(), entry.GetTeacher().GetEnd(),
                        entry.GetHighlightColor().ToArgb(),
                        EnumExtensions.ApplyOrNull<Category, int>(entry.GetSubject(), c => c.GetKey()),
                        entry.GetMinutes(), entry.IsLocked());
                }
            }
            // Runs for every entry, deleted ones included. At this point a deleted entry still has
            // its old id, because DeleteProject only clears it in the second pass.
            entry.SetLastModified(DataAccess.GetTimestamp(
                Strings.Get(607485743), Strings.Get(607508270), entry.GetId()));
        }

        if (!removed)
        {
            foreach (ScheduleEntry entry in catalog.GetLinks())
            {
                if (entry.IsDeleted() && !entry.IsNew())
                {
                    DeleteProject(entry);
                }
            }
        }
    }

    /// <summary>
    /// Branch order matters. A deleted note that is already stored, with removed false, gets
    /// DataAccess.SetDuration on its id. Any other deleted note, whether new or under removed true,
    /// only has its id set to 0 and touches no row. Surviving notes are inserted when new or when
    /// removed is true, and otherwise updated if modified.
    /// </summary>
    public void SaveNotes(EntityCatalog catalog, bool removed)
    {
        foreach (Attachment2 note in catalog.GetAttachments())
        {
            if (note.IsDeleted() && !removed && !note.IsNew())
            {
                DataAccess.SetDuration(note.GetId());
            }
            else if (note.IsDeleted())
            {
                note.SetId(0);
            }
            else if (note.IsNew() || removed)
            {
                String title = note.GetTitle();
                Nullable<DateTime> date = note.GetDate();
                String body = note.GetBody();
                String user = note.GetLastUser().ToString();

                note.SetId(DataAccess.InsertScheduledItem(title, date, body, user));
            }
            else if (note.IsModified())
            {
                DataAccess.UpdateScheduledItem(note.GetId(), note.GetTitle(), note.GetDate(), note.GetBody());
            }
            // The timestamp is fetched for every note, so a note whose id was just set to 0 is
            // looked up with id 0.
            note.SetLastModified(DataAccess.GetTimestamp(
                Strings.Get(607485791), Strings.Get(607504137), note.GetId()));
        }
    }

    /// <summary>
    /// Uses the same branch order as SaveNotes, with DeleteReminder doing the database delete and
    /// an insert that carries the active flag and the packed color.
    /// </summary>
    public void SaveReminders(EntityCatalog catalog, bool removed)
    {
        foreach (Account reminder in catalog.GetCategories())
        {
            if (reminder.IsDeleted() && !removed && !reminder.IsNew())
            {
                DeleteReminder(reminder);
            }
            else if (reminder.IsDeleted())
            {
                reminder.SetId(0);
            }
            else if (reminder.IsNew() || removed)
            {
                String name = reminder.GetName();
                String shortName = reminder.GetShortName();
                Nullable<bool> isActive = reminder.IsActive();
                Color color = reminder.GetColor();
                Nullable<int> colorArgb = color.ToArgb();

                reminder.SetId(DataAccess.InsertRecordWithFlag(
                    name, shortName, isActive, colorArgb, reminder.GetLastUser().ToString()));
            }
            else if (reminder.IsModified())
            {
                DataAccess.UpdateRecordStatus(reminder.GetId(), reminder.GetName(), reminder.GetShortName(),
                    reminder.IsActive(), reminder.GetColor().ToArgb());
            }
            reminder.SetLastModified(DataAccess.GetTimestamp(
                Strings.Get(607485771), Strings.Get(607502403), reminder.GetId()));
        }
    }

    /// <summary>
    /// Uses the same branch order as SaveNotes; folders store only a name, a short name and the
    /// last user.
    /// </summary>
    public void SaveFolders(EntityCatalog catalog, bool removed)
    {
        foreach (CatalogItem folder in catalog.GetRules())
        {
            if (folder.IsDeleted() && !removed && !folder.IsNew())
            {
                DeleteFolder(folder);
            }
            else if (folder.IsDeleted())
            {
                folder.SetId(0);
            }
            else if (folder.IsNew() || removed)
            {
                String name = folder.GetName();
                String shortName = folder.GetShortName();
                String user = folder.GetLastUser().ToString();

                folder.SetId(DataAccess.InsertKeyedRecord(name, shortName, user));
            }
            else if (folder.IsModified())
            {
                DataAccess.UpdateNote(folder.GetId(), folder.GetName(), folder.GetShortName());
            }
            folder.SetLastModified(DataAccess.GetTimestamp(
                Strings.Get(607485819), Strings.Get(607503186), folder.GetId()));
        }
    }

    /// <summary>
    /// Uses the same branch order as SaveNotes, but no last-modified value is read back for labels
    /// after the write.
    /// </summary>
    public void SaveLabels(EntityCatalog catalog, bool removed)
    {
        foreach (Category label in catalog.GetTemplates())
        {
            if (label.IsDeleted() && !removed && !label.IsNew())
            {
                DeleteLabel(label);
            }
            else if (label.IsDeleted())
            {
                label.SetId(0);
            }
            else if (label.IsNew() || removed)
            {
                String name = label.GetName();
                String shortName = label.GetShortName();
                // The note may be null, matching LoadLabels, which reads column 3 with
                // GetStringOrDefault and a null default.
                String note = label.GetNote();
                Color color = label.GetColor();
                Nullable<int> colorArgb = color.ToArgb();

                label.SetId(DataAccess.InsertNamedEntry(
                    name, shortName, note, colorArgb, label.GetLastUser().ToString()));
            }
            else if (label.IsModified())
            {
                DataAccess.UpdateNamedEntry(label.GetId(), label.GetName(), label.GetShortName(),
                    label.GetNote(), label.GetColor().ToArgb());
            }
        }
    }

    /// <summary>
    /// Uses the same branch order as SaveNotes; the sort order travels as a nullable int.
    /// </summary>
    public void SaveCategories(EntityCatalog catalog, bool removed)
    {
        foreach (Category2 category in catalog.GetSchedules())
        {
            if (category.IsDeleted() && !removed && !category.IsNew())
            {
                DeleteCategory(category);
            }
            else if (category.IsDeleted())
            {
                category.SetId(0);
            }
            else if (category.IsNew() || removed)
            {
                String name = category.GetName();
                String shortName = category.GetShortName();
                Nullable<int> sortOrder = category.GetSortOrder();
                String user = category.GetLastUser().ToString();

                category.SetId(DataAccess.InsertTitledRecord(name, shortName, sortOrder, user));
            }
            else if (category.IsModified())
            {
                DataAccess.UpdateNamedRecord(category.GetId(), category.GetName(),
                    category.GetShortName(), category.GetSortOrder());
            }
            category.SetLastModified(DataAccess.GetTimestamp(
                Strings.Get(607485803), Strings.Get(607506318), category.GetId()));
        }
    }

    /// <summary>
    /// Mirrors the two passes of SaveProjects, but the delete pass only calls
    /// DataAccess.UpdateLevel and leaves each deleted tier's id unchanged. PurgeDeletedTasks is the
    /// method that clears those ids.
    /// </summary>
    public void SaveTasks(EntityCatalog catalog, bool removed)
    {
        foreach (Tier tier in catalog.GetTags())
        {
            if (tier.IsDeleted() == false)
            {
                if (removed || tier.IsNew())
                {
                    String name = tier.GetName();
                    String shortName = tier.GetShortName();
                    Nullable<int> rank = tier.GetRank();
                    Color color = tier.GetColor();
                    Nullable<int> colorArgb = color.ToArgb();

                    tier.SetId(DataAccess.InsertAndGetId(
                        name, shortName, rank, colorArgb, tier.GetLastUser().ToString()));
                }
                else if (tier.IsModified())
                {
                    DataAccess.UpdateRecordDetails(tier.GetId(), tier.GetName(), tier.GetShortName(),
                        tier.GetRank(), tier.GetColor().ToArgb());
                }
            }
            // Also runs for deleted tiers, whose ids are still set at this point.
            tier.SetLastModified(DataAccess.GetTimestamp(
                Strings.Get(607485849), Strings.Get(607508316), tier.GetId()));
        }

        if (!removed)
        {
            foreach (Tier tier in catalog.GetTags())
            {
                if (tier.IsDeleted() && !tier.IsNew())
                {
                    DataAccess.UpdateLevel(tier.GetId());
                }
            }
        }
    }

    /// <summary>
    /// Writes the link rows between entries and tiers from both sides. DataAccess.RunCleanupCommand
    /// runs first only when removed is false; with removed true it is skipped.
    /// </summary>
    public void SaveTaskLinks(EntityCatalog catalog, bool removed)
    {
        if (!removed)
        {
            DataAccess.RunCleanupCommand();
        }

        // Entry side: each slot is written with flags false, true, and each conflict with false,
        // false.
        foreach (ScheduleEntry entry in catalog.GetActiveLinks())
        {
            foreach (Tier slot in entry.GetSlots())
            {
                DataAccess.UpdateFlags(entry.GetKey(), slot.GetKey(), false, true);
            }

            foreach (Tier conflict in entry.GetConflicts())
            {
                DataAccess.UpdateFlags(entry.GetKey(), conflict.GetKey(), false, false);
            }
        }

        // Tier side: primary items use true, true and secondary items use false, true. The first
        // argument is always the entry key and the second the tier key.
        foreach (Tier tier in catalog.GetActiveTags())
        {
            foreach (ScheduleEntry entry in tier.GetPrimaryItems())
            {
                DataAccess.UpdateFlags(entry.GetKey(), tier.GetKey(), true, true);
            }

            foreach (ScheduleEntry entry in tier.GetSecondaryItems())
            {
                DataAccess.UpdateFlags(entry.GetKey(), tier.GetKey(), false, true);
            }
        }
    }

    /// <summary>
    /// Does nothing when removed is true. Otherwise each tier that is deleted and already stored
    /// gets UpdateLevel and UpdateRank on its id and then id 0. The id is cleared last because both
    /// calls need it.
    /// </summary>
    public void PurgeDeletedTasks(EntityCatalog catalog, bool removed)
    {
        if (!removed)
        {
            foreach (Tier tier in catalog.GetTags())
            {
                if (tier.IsDeleted() && !tier.IsNew())
                {
                    DataAccess.UpdateLevel(tier.GetId());
                    DataAccess.UpdateRank(tier.GetId());
                    tier.SetId(0);
                }
            }
        }
    }

    /// <summary>
    /// Reads columns by fixed position, so the DataAccess query must keep its column order: 0 is
    /// the id, 8 the locked flag, 9 the last user and 10 the last-modified time.
    /// </summary>
    public void LoadProjects(EntityCatalog catalog, String sqlConnect)
    {
        using (SqlCeDataReader reader = DataAccess.ReadAllSummaries())
        {
            while (reader.Read())
            {
                Color color = DataReaderExtensions.GetColor(reader, 5);

                // The lambda re-reads column 6 for every active template it tests; when no active
                // template's id equals that value, subject is null.
                Category subject = catalog.GetActiveTemplates().FirstOrDefault(
                    c => c.GetId() == DataReaderExtensions.GetNullableIntOrDefault(reader, 6, null));

                // GetDateTime on columns 3 and 4 throws if either value is null, so both ends of
                // the range must be stored; slots and conflicts are added later by LoadTaskLinks.
                ScheduleEntry entry = new ScheduleEntry(
                    reader.GetString(1), reader.GetString(2),
                    new TimeRange(reader.GetDateTime(3), reader.GetDateTime(4)),
                    color, subject, reader.GetInt32(7), null, null);

                entry.InitializeId(reader.GetInt32(0));
                entry.SetLocked(reader.GetBoolean(8));
                entry.SetLastUser(DataReaderExtensions.GetGuid(reader, 9));
                entry.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(10)));

                catalog.AddLink(entry);
            }
        }
    }

    /// <summary>
    /// Each row links an entry id in column 0 to a tier id in column 1. Ids are resolved among the
    /// catalog's active links and tags, so those collections need to be filled before this runs.
    /// </summary>
    public void LoadTaskLinks(EntityCatalog catalog)
    {
        using (SqlCeDataReader reader = DataAccess.ReadCurrentSet())
        {
            while (reader.Read())
            {
                int parentId = reader.GetInt32(0);
                int childId = reader.GetInt32(1);

                // FirstOrDefault yields null when no item has the id, and this linear search makes
                // the load cost grow with rows times collection size.
                ScheduleEntry entry = catalog.GetActiveLinks().FirstOrDefault(e => e.GetId() == parentId);
                Tier tier = catalog.GetActiveTags().FirstOrDefault(t => t.GetId() == childId);

                Boolean isTierLink = reader.GetBoolean(2);
                Boolean isPrimary = reader.GetBoolean(3);

                // Column 2 picks the side that holds the link and column 3 picks the list. True,
                // true goes to the tier's primary items and true, false to its secondary items.
                // False, true goes to the entry's slots and false, false to its conflicts.
                if (isTierLink)
                {
                    if (isPrimary)
                    {
                        tier.GetPrimaryItems().Add(entry);
                    }
                    else
                    {
                        tier.GetSecondaryItems().Add(entry);
                    }
                }
                else
                {
                    if (isPrimary)
                    {
                        entry.GetSlots().Add(tier);
                    }
                    else
                    {
                        entry.GetConflicts().Add(tier);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Column 0 is the id, column 4 the last user and column 5 the last-modified time. Columns 1 to
    /// 3 feed the constructor, with column 3 read through GetDateTime, which throws on a null
    /// value.
    /// </summary>
    public void LoadNotes(EntityCatalog catalog, String sqlConnect)
    {
        using (SqlCeDataReader reader = DataAccess.ReadOpenItems())
        {
            while (reader.Read())
            {
                Attachment2 note = new Attachment2(
                    reader.GetString(1), reader.GetString(2), reader.GetDateTime(3));

                note.InitializeId(reader.GetInt32(0));
                note.SetLastUser(DataReaderExtensions.GetGuid(reader, 4));
                note.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(5)));

                catalog.AddAttachment(note);
            }
        }
    }

    /// <summary>
    /// Column 3 is read with GetInt16, so it must hold a 16-bit integer; any other column type
    /// makes the typed getter throw InvalidCastException.
    /// </summary>
    public void LoadTasks(EntityCatalog catalog, String sqlConnect)
    {
        using (SqlCeDataReader reader = DataAccess.ReadPendingItems())
        {
            while (reader.Read())
            {
                Color color = DataReaderExtensions.GetColor(reader, 4);

                Tier tier = new Tier(reader.GetString(1), reader.GetString(2),
                    reader.GetInt16(3), color, null, null);

                tier.SetColor(color);
                tier.InitializeId(reader.GetInt32(0));
                tier.SetLastUser(DataReaderExtensions.GetGuid(reader, 5));
                tier.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(6)));

                catalog.AddTag(tier);
            }
        }
    }

    /// <summary>
    /// Also reads column 3 with GetInt16 for the sort order; 0 is the id, 4 the last user and 5 the
    /// last-modified time.
    /// </summary>
    public void LoadCategories(EntityCatalog catalog, String sqlConnect)
    {
        using (SqlCeDataReader reader = DataAccess.ReadRecentItems())
        {
            while (reader.Read())
            {
                Category2 category = new Category2(
                    reader.GetString(1), reader.GetString(2), reader.GetInt16(3));

                category.InitializeId(reader.GetInt32(0));
                category.SetLastUser(DataReaderExtensions.GetGuid(reader, 4));
                category.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(5)));

                catalog.AddSchedule(category);
            }
        }
    }

    /// <summary>
    /// Folders carry only two text columns besides the id, with the last user at column 3 and the
    /// last-modified time at column 4.
    /// </summary>
    public void LoadFolders(EntityCatalog catalog)
    {
        using (SqlCeDataReader reader = DataAccess.ReadArchivedItems())
        {
            while (reader.Read())
            {
                CatalogItem folder = new CatalogItem(reader.GetString(1), reader.GetString(2));

                folder.InitializeId(reader.GetInt32(0));
                folder.SetLastUser(DataReaderExtensions.GetGuid(reader, 3));
                folder.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(4)));

                catalog.AddRule(folder);
            }
        }
    }

    /// <summary>
    /// Column 3 must be a non-null bit because GetBoolean is used, while the color at column 4 goes
    /// through DataReaderExtensions.GetColor.
    /// </summary>
    public void LoadReminders(EntityCatalog catalog, String sqlConnect)
    {
        using (SqlCeDataReader reader = DataAccess.ReadActiveItems())
        {
            while (reader.Read())
            {
                Account reminder = new Account(reader.GetString(1), reader.GetString(2),
                    reader.GetBoolean(3), DataReaderExtensions.GetColor(reader, 4));

                reminder.InitializeId(reader.GetInt32(0));
                reminder.SetLastUser(DataReaderExtensions.GetGuid(reader, 5));
                reminder.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(6)));

                catalog.AddCategory(reminder);
            }
        }
    }

    /// <summary>
    /// Only the note at column 3 is read null-tolerantly; name and short name use GetString and
    /// must not be null.
    /// </summary>
    public void LoadLabels(EntityCatalog catalog, String sqlConnect)
    {
        using (SqlCeDataReader reader = DataAccess.ReadDeletedItems())
        {
            while (reader.Read())
            {
                Category label = new Category(reader.GetString(1), reader.GetString(2),
                    DataReaderExtensions.GetStringOrDefault(reader, 3, null),
                    DataReaderExtensions.GetColor(reader, 4));

                label.InitializeId(reader.GetInt32(0));
                label.SetLastUser(DataReaderExtensions.GetGuid(reader, 5));
                label.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(6)));

                catalog.AddTemplate(label);
            }
        }
    }

    /// <summary>
    /// Opens a dedicated connection from the catalog's subtitle and prefix and hands it to
    /// DataAccess so the delete statements run on it. CloseConnection is called in finally so
    /// DataAccess is released even if a statement throws, and the using block then disposes the
    /// connection.
    /// </summary>
    public void DeleteProjectFromDatabase(ScheduleEntry entry, EntityCatalog catalog)
    {
        String connectionString = SqlCeDatabaseHelper.BuildConnectionString(
            catalog.GetSubtitle(), catalog.GetPrefix());

        using (SqlCeConnection connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            try
            {
                DataAccess.SetConnection(connection);
                DeleteProject(entry);
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// Uses the same connection handling as DeleteProjectFromDatabase, around DeleteCategory.
    /// </summary>
    public void DeleteCategoryFromDatabase(Category2 category, EntityCatalog catalog)
    {
        String connectionString = SqlCeDatabaseHelper.BuildConnectionString(
            catalog.GetSubtitle(), catalog.GetPrefix());

        using (SqlCeConnection connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            try
            {
                DataAccess.SetConnection(connection);
                DeleteCategory(category);
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// Uses the same connection handling as DeleteProjectFromDatabase, around DeleteLabel.
    /// </summary>
    public void DeleteLabelFromDatabase(Category label, EntityCatalog catalog)
    {
        String connectionString = SqlCeDatabaseHelper.BuildConnectionString(
            catalog.GetSubtitle(), catalog.GetPrefix());

        using (SqlCeConnection connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            try
            {
                DataAccess.SetConnection(connection);
                DeleteLabel(label);
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// Uses the same connection handling as DeleteProjectFromDatabase, around DeleteReminder.
    /// </summary>
    public void DeleteReminderFromDatabase(Account reminder, EntityCatalog catalog)
    {
        String connectionString = SqlCeDatabaseHelper.BuildConnectionString(
            catalog.GetSubtitle(), catalog.GetPrefix());

        using (SqlCeConnection connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            try
            {
                DataAccess.SetConnection(connection);
                DeleteReminder(reminder);
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// Uses the same connection handling as DeleteProjectFromDatabase, around DeleteFolder.
    /// </summary>
    public void DeleteFolderFromDatabase(CatalogItem folder, EntityCatalog catalog)
    {
        String connectionString = SqlCeDatabaseHelper.BuildConnectionString(
            catalog.GetSubtitle(), catalog.GetPrefix());

        using (SqlCeConnection connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            try
            {
                DataAccess.SetConnection(connection);
                DeleteFolder(folder);
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// Runs six statements keyed by the entry's key, then sets the id to 0; if any statement
    /// throws, the id is left as it was.
    /// </summary>
    private void DeleteProject(ScheduleEntry entry)
    {
        DataAccess.SetRating(entry.GetKey());
        DataAccess.UpdateScore(Strings.Get(607485826), entry.GetKey());
        DataAccess.SetGroup(entry.GetKey());
        DataAccess.SetSeverity(entry.GetKey());
        DataAccess.SetCategory(entry.GetKey());
        DataAccess.SetPriority(entry.GetKey());
        entry.SetId(0);
    }

    /// <summary>
    /// Uses the key for SetOrder but the id for SetSortIndex; the id is cleared only after both
    /// calls succeed.
    /// </summary>
    private void DeleteCategory(Category2 category)
    {
        DataAccess.SetOrder(category.GetKey());
        DataAccess.SetSortIndex(category.GetId());
        category.SetId(0);
    }

    /// <summary>
    /// Passes null as the second value to UpdatePair and UpdateRange before SetRevision, all on the
    /// label's id, and clears the id only after all three.
    /// </summary>
    private void DeleteLabel(Category label)
    {
        DataAccess.UpdatePair(label.GetId(), null);
        DataAccess.UpdateRange(label.GetId(), null);
        DataAccess.SetRevision(label.GetId());
        label.SetId(0);
    }

    /// <summary>
    /// Uses the key for SetWeight and the id for SetHeight, then sets the id to 0 once both have
    /// run.
    /// </summary>
    private void DeleteReminder(Account reminder)
    {
        DataAccess.SetWeight(reminder.GetKey());
        DataAccess.SetHeight(reminder.GetId());
        reminder.SetId(0);
    }

    /// <summary>
    /// Uses the key for SetDepth and the id for SetWidth, then sets the id to 0 once both have run.
    /// </summary>
    private void DeleteFolder(CatalogItem folder)
    {
        DataAccess.SetDepth(folder.GetKey());
        DataAccess.SetWidth(folder.GetId());
        folder.SetId(0);
    }
}
