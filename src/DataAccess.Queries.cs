using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Text;

/// <summary>
/// The commands of the roster writers and loaders (SyncEngine, DataSyncJob, ProjectDataSync,
/// SchemaLoader, RosterExporter, AccountExporter, SqlCeDatabaseHelper). They keep the cached-command pattern of
/// DataAccess.cs: each command is built with its parameters on first use, cached under the
/// method's name, and later calls only assign the values. Every value is sent as a parameter, and
/// a null is sent as DBNull. The tables are those of Schema.sql.
/// </summary>
internal static partial class DataAccess
{
    /// <summary>
    /// Returns the command cached under key, building it on first use with the parameters given as
    /// name and SqlDbType pairs.
    /// </summary>
    private static SqlCeCommand Cached(string key, string text, params object[] parameters)
    {
        SqlCeCommand cmd;
        if (!dctCommands.TryGetValue(key, out cmd))
        {
            cmd = new SqlCeCommand(text, dbConnection);
            for (int i = 0; i < parameters.Length; i += 2)
            {
                cmd.Parameters.Add((string)parameters[i], (SqlDbType)parameters[i + 1]);
            }
            dctCommands.Add(key, cmd);
        }
        return cmd;
    }

    /// <summary>
    /// Assigns the values to the command's parameters in the order they were added.
    /// </summary>
    private static SqlCeCommand Bind(SqlCeCommand cmd, params object[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            cmd.Parameters[i].Value = values[i] ?? DBNull.Value;
        }
        return cmd;
    }

    private static int InsertAndSelectIdentity(SqlCeCommand cmd)
    {
        cmd.ExecuteNonQuery();
        return SelectIdentity();
    }

    /// <summary>
    /// Creates the tables of a new roster file on the open connection by running Schema.sql, which
    /// is embedded in the main assembly. Comment lines are dropped and each statement, ended by a
    /// semicolon, runs on its own.
    /// </summary>
    public static void CreateSchema(SqlCeConnection connection)
    {
        StringBuilder script = new StringBuilder();
        using (StreamReader reader = new StreamReader(typeof(DataAccess).Assembly.GetManifestResourceStream("Schema.sql")))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (!line.TrimStart().StartsWith("--"))
                    script.AppendLine(line);
            }
        }
        foreach (string statement in script.ToString().Split(';'))
        {
            if (statement.Trim().Length == 0)
                continue;
            using (SqlCeCommand cmd = new SqlCeCommand(statement, connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
    }

    #region Connection and timestamps (other names of SetConnection, CloseConnection, GetTimestamp)

    public static void EstablishConnection(SqlCeConnection conn) { SetConnection(conn); }
    public static void OpenConnection(SqlCeConnection conn) { SetConnection(conn); }
    public static void UseConnection(SqlCeConnection conn) { SetConnection(conn); }
    public static void ReleaseConnection() { CloseConnection(); }

    public static DateTime GetStamp(string strKey, string strTable, int intID) { return GetTimestamp(strKey, strTable, intID); }
    public static DateTime GetLastModified(string strKey, string strTable, int intID) { return GetTimestamp(strKey, strTable, intID); }

    #endregion

    #region Groups (RosterExporter)

    public static int InsertGroup(string name, bool? readOnly, int? sortOrder, DateTime? createdDate, DateTime? endDate, DateTime? startDate, int? parentId, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertGroup",
            "insert into Groups (Name, IsReadOnly, SortOrder, CreatedDate, EndDate, StartDate, ParentId, CTimeStamp, SaveTimeStampUTC) values (@Name, @IsReadOnly, @SortOrder, @CreatedDate, @EndDate, @StartDate, @ParentId, @CTimeStamp, @SaveTimeStampUTC)",
            "@Name", SqlDbType.NVarChar, "@IsReadOnly", SqlDbType.Bit, "@SortOrder", SqlDbType.Int, "@CreatedDate", SqlDbType.DateTime, "@EndDate", SqlDbType.DateTime,
            "@StartDate", SqlDbType.DateTime, "@ParentId", SqlDbType.Int, "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            name, readOnly, sortOrder, createdDate, endDate, startDate, parentId, timeStamp, DateTime.UtcNow));
    }

    public static void UpdateGroup(int? id, string name, bool? readOnly, DateTime? createdDate, DateTime? endDate, DateTime? startDate, int? parentId)
    {
        Bind(Cached("UpdateGroup",
            "update Groups set Name = @Name, IsReadOnly = @IsReadOnly, CreatedDate = @CreatedDate, EndDate = @EndDate, StartDate = @StartDate, ParentId = @ParentId, SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@Name", SqlDbType.NVarChar, "@IsReadOnly", SqlDbType.Bit, "@CreatedDate", SqlDbType.DateTime, "@EndDate", SqlDbType.DateTime,
            "@StartDate", SqlDbType.DateTime, "@ParentId", SqlDbType.Int, "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int),
            name, readOnly, createdDate, endDate, startDate, parentId, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    /// <summary>
    /// Points the groups whose parent row no longer exists at parentId; null clears those links.
    /// </summary>
    public static void ReparentOrphanGroups(int? parentId)
    {
        Bind(Cached("ReparentOrphanGroups", "update Groups set ParentId = @ParentId where ParentId is not null and ParentId not in (select Id from Groups)",
            "@ParentId", SqlDbType.Int), parentId).ExecuteNonQuery();
    }

    /// <summary>Detaches the child groups of a group that is being deleted.</summary>
    public static void DetachChildGroups(int? id)
    {
        Bind(Cached("DetachChildGroups", "update Groups set ParentId = null where ParentId = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Deletes the days of a group that is being deleted.</summary>
    public static void DeleteGroupDays(int? id)
    {
        Bind(Cached("DeleteGroupDays", "delete from Days where GroupId = @GroupId", "@GroupId", SqlDbType.Int), id).ExecuteNonQuery();
    }

    public static void DeleteGroup(int? id)
    {
        Bind(Cached("DeleteGroup", "delete from Groups where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 name, 2 sort order, 3 read-only, 4 parent id, 5 created, 6 start, 7 end, 8 guid, 9 timestamp.</summary>
    public static SqlCeDataReader ReadGroups()
    {
        return Cached("ReadGroups", "select Id, Name, SortOrder, IsReadOnly, ParentId, CreatedDate, StartDate, EndDate, CTimeStamp, SaveTimeStampUTC from Groups order by Id").ExecuteReader();
    }

    /// <summary>The dates of the group's days.</summary>
    public static SqlCeDataReader ReadDayDates(int? groupId)
    {
        return Bind(Cached("ReadDayDates", "select DayDate from Days where GroupId = @GroupId", "@GroupId", SqlDbType.Int), groupId).ExecuteReader();
    }

    #endregion

    #region Days and day notes (ProjectDataSync)

    public static int InsertDay(DateTime? date, int? groupId, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertDay",
            "insert into Days (DayDate, GroupId, CTimeStamp, SaveTimeStampUTC) values (@DayDate, @GroupId, @CTimeStamp, @SaveTimeStampUTC)",
            "@DayDate", SqlDbType.DateTime, "@GroupId", SqlDbType.Int, "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            date, groupId, timeStamp, DateTime.UtcNow));
    }

    public static void DeleteDay(int? id)
    {
        Bind(Cached("DeleteDay", "delete from Days where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Deletes the notes of a day.</summary>
    public static void DeleteDayDetails(int? dayId)
    {
        Bind(Cached("DeleteDayDetails", "delete from DayNotes where DayId = @DayId", "@DayId", SqlDbType.Int), dayId).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 date, 2 guid, 3 timestamp; in date order.</summary>
    public static SqlCeDataReader ReadDays(int? groupId)
    {
        return Bind(Cached("ReadDays", "select Id, DayDate, CTimeStamp, SaveTimeStampUTC from Days where GroupId = @GroupId order by DayDate, Id",
            "@GroupId", SqlDbType.Int), groupId).ExecuteReader();
    }

    public static void InsertDayNote(int? dayId, int? priorityItemId, int? pageIndex, string filterText, string timeStamp)
    {
        Bind(Cached("InsertDayNote",
            "insert into DayNotes (DayId, PriorityItemId, PageIndex, FilterText, CTimeStamp, SaveTimeStampUTC) values (@DayId, @PriorityItemId, @PageIndex, @FilterText, @CTimeStamp, @SaveTimeStampUTC)",
            "@DayId", SqlDbType.Int, "@PriorityItemId", SqlDbType.Int, "@PageIndex", SqlDbType.SmallInt, "@FilterText", SqlDbType.NVarChar,
            "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            dayId, priorityItemId, pageIndex, filterText, timeStamp, DateTime.UtcNow).ExecuteNonQuery();
    }

    public static void UpdateDayNote(int? dayId, int? priorityItemId, int? pageIndex, string filterText)
    {
        Bind(Cached("UpdateDayNote",
            "update DayNotes set PageIndex = @PageIndex, FilterText = @FilterText, SaveTimeStampUTC = @SaveTimeStampUTC where DayId = @DayId and PriorityItemId = @PriorityItemId",
            "@PageIndex", SqlDbType.SmallInt, "@FilterText", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime, "@DayId", SqlDbType.Int, "@PriorityItemId", SqlDbType.Int),
            pageIndex, filterText, DateTime.UtcNow, dayId, priorityItemId).ExecuteNonQuery();
    }

    public static void DeleteDayNote(int? dayId, int? priorityItemId)
    {
        Bind(Cached("DeleteDayNote", "delete from DayNotes where DayId = @DayId and PriorityItemId = @PriorityItemId",
            "@DayId", SqlDbType.Int, "@PriorityItemId", SqlDbType.Int), dayId, priorityItemId).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 day id, 1 priority item id, 2 page index, 3 filter text, 4 id, 5 guid, 6 timestamp.</summary>
    public static SqlCeDataReader ReadDayNotes(int? groupId)
    {
        return Bind(Cached("ReadDayNotes",
            "select n.DayId, n.PriorityItemId, n.PageIndex, n.FilterText, n.Id, n.CTimeStamp, n.SaveTimeStampUTC from DayNotes n inner join Days d on d.Id = n.DayId where d.GroupId = @GroupId order by n.Id",
            "@GroupId", SqlDbType.Int), groupId).ExecuteReader();
    }

    #endregion

    #region Bookings (shifts of ProjectDataSync and filter bookings of SyncEngine share the table and its ids)

    public static int InsertBooking(string title, DateTime? start, DateTime? end, bool? locked, int? color, string notes, int? blockId, int? dayId, int? ownerId, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertBooking",
            "insert into Bookings (Title, StartTime, EndTime, Locked, Color, Notes, BlockId, DayId, OwnerId, CTimeStamp, SaveTimeStampUTC) values (@Title, @StartTime, @EndTime, @Locked, @Color, @Notes, @BlockId, @DayId, @OwnerId, @CTimeStamp, @SaveTimeStampUTC)",
            "@Title", SqlDbType.NVarChar, "@StartTime", SqlDbType.DateTime, "@EndTime", SqlDbType.DateTime, "@Locked", SqlDbType.Bit, "@Color", SqlDbType.Int, "@Notes", SqlDbType.NVarChar,
            "@BlockId", SqlDbType.Int, "@DayId", SqlDbType.Int, "@OwnerId", SqlDbType.Int, "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            title, start, end, locked, color, notes, blockId, dayId, ownerId, timeStamp, DateTime.UtcNow));
    }

    public static void UpdateBooking(int? id, string title, DateTime? start, DateTime? end, bool? locked, int? color, string notes, int? blockId, int? dayId, int? ownerId)
    {
        Bind(Cached("UpdateBooking",
            "update Bookings set Title = @Title, StartTime = @StartTime, EndTime = @EndTime, Locked = @Locked, Color = @Color, Notes = @Notes, BlockId = @BlockId, DayId = @DayId, OwnerId = @OwnerId, SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@Title", SqlDbType.NVarChar, "@StartTime", SqlDbType.DateTime, "@EndTime", SqlDbType.DateTime, "@Locked", SqlDbType.Bit, "@Color", SqlDbType.Int, "@Notes", SqlDbType.NVarChar,
            "@BlockId", SqlDbType.Int, "@DayId", SqlDbType.Int, "@OwnerId", SqlDbType.Int, "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int),
            title, start, end, locked, color, notes, blockId, dayId, ownerId, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    public static int InsertBooking(int? filterId, DateTime? start, DateTime? end, int? entryId, bool? active, string label, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertFilterBooking",
            "insert into Bookings (FilterId, StartTime, EndTime, EntryId, Active, Label, CTimeStamp, SaveTimeStampUTC) values (@FilterId, @StartTime, @EndTime, @EntryId, @Active, @Label, @CTimeStamp, @SaveTimeStampUTC)",
            "@FilterId", SqlDbType.Int, "@StartTime", SqlDbType.DateTime, "@EndTime", SqlDbType.DateTime, "@EntryId", SqlDbType.Int, "@Active", SqlDbType.Bit, "@Label", SqlDbType.NVarChar,
            "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            filterId, start, end, entryId, active, label, timeStamp, DateTime.UtcNow));
    }

    public static void UpdateBooking(int? id, DateTime? start, DateTime? end, int? entryId, bool? active, string label)
    {
        Bind(Cached("UpdateFilterBooking",
            "update Bookings set StartTime = @StartTime, EndTime = @EndTime, EntryId = @EntryId, Active = @Active, Label = @Label, SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@StartTime", SqlDbType.DateTime, "@EndTime", SqlDbType.DateTime, "@EntryId", SqlDbType.Int, "@Active", SqlDbType.Bit, "@Label", SqlDbType.NVarChar,
            "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int),
            start, end, entryId, active, label, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    public static void DeleteBooking(int? id)
    {
        Bind(Cached("DeleteBooking", "delete from Bookings where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Deletes the session bindings of a booking.</summary>
    public static void DeleteBookingEntries(int? bookingId)
    {
        Bind(Cached("DeleteBookingEntries", "delete from SessionBindings where BookingId = @BookingId", "@BookingId", SqlDbType.Int), bookingId).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 title, 2 start, 3 end, 4 locked, 5 colour, 6 notes, 7 block id, 8 day id, 9 owner id, 10 guid, 11 timestamp.</summary>
    public static SqlCeDataReader ReadBookings(int? groupId)
    {
        return Bind(Cached("ReadBookings",
            "select b.Id, b.Title, b.StartTime, b.EndTime, b.Locked, b.Color, b.Notes, b.BlockId, b.DayId, b.OwnerId, b.CTimeStamp, b.SaveTimeStampUTC from Bookings b inner join Days d on d.Id = b.DayId where d.GroupId = @GroupId order by b.Id",
            "@GroupId", SqlDbType.Int), groupId).ExecuteReader();
    }

    /// <summary>Filter bookings. Columns: 0 id, 1 filter id, 2 entry id, 3 start, 4 end, 5 active, 6 label, 7 guid, 8 timestamp.</summary>
    public static SqlCeDataReader LoadBookings()
    {
        return Cached("LoadBookings",
            "select Id, FilterId, EntryId, StartTime, EndTime, Active, Label, CTimeStamp, SaveTimeStampUTC from Bookings where FilterId is not null order by Id").ExecuteReader();
    }

    /// <summary>Gives the shifts of a device (their owner) the device newDeviceId instead.</summary>
    public static void ReplaceDeviceInSchedule(int? deviceId, int? newDeviceId)
    {
        Bind(Cached("ReplaceDeviceInSchedule", "update Bookings set OwnerId = @NewOwnerId where OwnerId = @OwnerId",
            "@NewOwnerId", SqlDbType.Int, "@OwnerId", SqlDbType.Int), newDeviceId, deviceId).ExecuteNonQuery();
    }

    #endregion

    #region Sessions and their links (SyncEngine)

    public static int InsertSession(int? filterId, int? groupId, bool? enabled, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertSession",
            "insert into Sessions (FilterId, GroupId, Enabled, CTimeStamp, SaveTimeStampUTC) values (@FilterId, @GroupId, @Enabled, @CTimeStamp, @SaveTimeStampUTC)",
            "@FilterId", SqlDbType.Int, "@GroupId", SqlDbType.Int, "@Enabled", SqlDbType.Bit, "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            filterId, groupId, enabled, timeStamp, DateTime.UtcNow));
    }

    public static void UpdateSession(int? id, bool? enabled)
    {
        Bind(Cached("UpdateSession", "update Sessions set Enabled = @Enabled, SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@Enabled", SqlDbType.Bit, "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int), enabled, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    public static void DeleteSession(int? id)
    {
        Bind(Cached("DeleteSession", "delete from Sessions where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 filter id, 2 guid, 3 timestamp, 4 enabled.</summary>
    public static SqlCeDataReader LoadSessions(int? groupId)
    {
        return Bind(Cached("LoadSessions", "select Id, FilterId, CTimeStamp, SaveTimeStampUTC, Enabled from Sessions where GroupId = @GroupId order by Id",
            "@GroupId", SqlDbType.Int), groupId).ExecuteReader();
    }

    public static void InsertSessionDayLink(int? dayId, int? sessionId, DateTime? start, DateTime? end, int? groupId)
    {
        Bind(Cached("InsertSessionDayLink",
            "insert into SessionDayLinks (DayId, SessionId, StartTime, EndTime, GroupId) values (@DayId, @SessionId, @StartTime, @EndTime, @GroupId)",
            "@DayId", SqlDbType.Int, "@SessionId", SqlDbType.Int, "@StartTime", SqlDbType.DateTime, "@EndTime", SqlDbType.DateTime, "@GroupId", SqlDbType.Int),
            dayId, sessionId, start, end, groupId).ExecuteNonQuery();
    }

    public static void DeleteSessionDayLinks(int? sessionId)
    {
        Bind(Cached("DeleteSessionDayLinks", "delete from SessionDayLinks where SessionId = @SessionId", "@SessionId", SqlDbType.Int), sessionId).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 session id, 1 day id, 2 start, 3 end.</summary>
    public static SqlCeDataReader LoadSessionDayLinks(int? groupId)
    {
        return Bind(Cached("LoadSessionDayLinks", "select SessionId, DayId, StartTime, EndTime from SessionDayLinks where GroupId = @GroupId",
            "@GroupId", SqlDbType.Int), groupId).ExecuteReader();
    }

    public static void InsertSessionEntryLink(int? sessionId, int? bookingId, int? linkType, int? groupId)
    {
        Bind(Cached("InsertSessionEntryLink",
            "insert into SessionEntryLinks (SessionId, BookingId, LinkType, GroupId) values (@SessionId, @BookingId, @LinkType, @GroupId)",
            "@SessionId", SqlDbType.Int, "@BookingId", SqlDbType.Int, "@LinkType", SqlDbType.Int, "@GroupId", SqlDbType.Int),
            sessionId, bookingId, linkType, groupId).ExecuteNonQuery();
    }

    public static void DeleteSessionEntryLinks(int? sessionId)
    {
        Bind(Cached("DeleteSessionEntryLinks", "delete from SessionEntryLinks where SessionId = @SessionId", "@SessionId", SqlDbType.Int), sessionId).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 session id, 1 booking id, 2 link type.</summary>
    public static SqlCeDataReader LoadSessionEntryLinks(int? groupId)
    {
        return Bind(Cached("LoadSessionEntryLinks", "select SessionId, BookingId, LinkType from SessionEntryLinks where GroupId = @GroupId",
            "@GroupId", SqlDbType.Int), groupId).ExecuteReader();
    }

    public static void InsertSessionBinding(int? bookingId, int? sessionId, DateTime? start, DateTime? end, int? groupId, bool? flagged)
    {
        Bind(Cached("InsertSessionBinding",
            "insert into SessionBindings (BookingId, SessionId, StartTime, EndTime, GroupId, Flagged) values (@BookingId, @SessionId, @StartTime, @EndTime, @GroupId, @Flagged)",
            "@BookingId", SqlDbType.Int, "@SessionId", SqlDbType.Int, "@StartTime", SqlDbType.DateTime, "@EndTime", SqlDbType.DateTime, "@GroupId", SqlDbType.Int, "@Flagged", SqlDbType.Bit),
            bookingId, sessionId, start, end, groupId, flagged).ExecuteNonQuery();
    }

    public static void DeleteSessionBindings(int? sessionId)
    {
        Bind(Cached("DeleteSessionBindings", "delete from SessionBindings where SessionId = @SessionId", "@SessionId", SqlDbType.Int), sessionId).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 booking id, 1 session id, 2 start, 3 end, 4 flagged.</summary>
    public static SqlCeDataReader LoadSessionBindings(int? groupId)
    {
        return Bind(Cached("LoadSessionBindings", "select BookingId, SessionId, StartTime, EndTime, Flagged from SessionBindings where GroupId = @GroupId",
            "@GroupId", SqlDbType.Int), groupId).ExecuteReader();
    }

    #endregion

    #region Filters, content holders and containers (SyncEngine)

    public static int InsertFilter(string title, string subtitle, string ownerName, bool? enabled, string keyword, string category, int? pageSize, decimal? minAmount, decimal? maxAmount,
        int? kindId, int? includeArchived, string code, byte[] payload, string note, DateTime? since, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertFilter",
            "insert into Filters (Title, Subtitle, OwnerName, Enabled, Keyword, Category, PageSize, MinAmount, MaxAmount, KindId, IncludeArchived, Code, Payload, Note, Since, CTimeStamp, SaveTimeStampUTC) " +
            "values (@Title, @Subtitle, @OwnerName, @Enabled, @Keyword, @Category, @PageSize, @MinAmount, @MaxAmount, @KindId, @IncludeArchived, @Code, @Payload, @Note, @Since, @CTimeStamp, @SaveTimeStampUTC)",
            "@Title", SqlDbType.NVarChar, "@Subtitle", SqlDbType.NVarChar, "@OwnerName", SqlDbType.NVarChar, "@Enabled", SqlDbType.Bit, "@Keyword", SqlDbType.NVarChar,
            "@Category", SqlDbType.NVarChar, "@PageSize", SqlDbType.TinyInt, "@MinAmount", SqlDbType.Money, "@MaxAmount", SqlDbType.Money, "@KindId", SqlDbType.Int,
            "@IncludeArchived", SqlDbType.Int, "@Code", SqlDbType.NVarChar, "@Payload", SqlDbType.Image, "@Note", SqlDbType.NVarChar, "@Since", SqlDbType.DateTime,
            "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            title, subtitle, ownerName, enabled, keyword, category, pageSize, minAmount, maxAmount, kindId, includeArchived, code, payload, note, since, timeStamp, DateTime.UtcNow));
    }

    public static void UpdateFilter(int? id, string title, string subtitle, string ownerName, bool? enabled, string keyword, string category, int? pageSize, decimal? minAmount, decimal? maxAmount,
        int? kindId, int? includeArchived, string code, byte[] payload, string note, DateTime? since)
    {
        Bind(Cached("UpdateFilter",
            "update Filters set Title = @Title, Subtitle = @Subtitle, OwnerName = @OwnerName, Enabled = @Enabled, Keyword = @Keyword, Category = @Category, PageSize = @PageSize, " +
            "MinAmount = @MinAmount, MaxAmount = @MaxAmount, KindId = @KindId, IncludeArchived = @IncludeArchived, Code = @Code, Payload = @Payload, Note = @Note, Since = @Since, " +
            "SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@Title", SqlDbType.NVarChar, "@Subtitle", SqlDbType.NVarChar, "@OwnerName", SqlDbType.NVarChar, "@Enabled", SqlDbType.Bit, "@Keyword", SqlDbType.NVarChar,
            "@Category", SqlDbType.NVarChar, "@PageSize", SqlDbType.TinyInt, "@MinAmount", SqlDbType.Money, "@MaxAmount", SqlDbType.Money, "@KindId", SqlDbType.Int,
            "@IncludeArchived", SqlDbType.Int, "@Code", SqlDbType.NVarChar, "@Payload", SqlDbType.Image, "@Note", SqlDbType.NVarChar, "@Since", SqlDbType.DateTime,
            "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int),
            title, subtitle, ownerName, enabled, keyword, category, pageSize, minAmount, maxAmount, kindId, includeArchived, code, payload, note, since, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    public static void DeleteFilter(int? id)
    {
        Bind(Cached("DeleteFilter", "delete from Filters where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    public static void DeleteFilterBookings(int? filterId)
    {
        Bind(Cached("DeleteFilterBookings", "delete from Bookings where FilterId = @FilterId", "@FilterId", SqlDbType.Int), filterId).ExecuteNonQuery();
    }

    public static void DeleteFilterContentHolders(int? filterId)
    {
        Bind(Cached("DeleteFilterContentHolders", "delete from ContentHolders where FilterId = @FilterId", "@FilterId", SqlDbType.Int), filterId).ExecuteNonQuery();
    }

    public static void DeleteFilterMemberships(int? filterId)
    {
        Bind(Cached("DeleteFilterMemberships", "delete from ContainerMembers where FilterId = @FilterId", "@FilterId", SqlDbType.Int), filterId).ExecuteNonQuery();
    }

    /// <summary>
    /// Columns: 0 id, 1 title, 2 subtitle, 3 owner name, 4 enabled, 5 keyword, 6 category, 7 page size, 8 min amount, 9 max amount,
    /// 10 include archived, 11 kind id, 12 code, 13 payload, 14 note, 15 since, 16 guid, 17 timestamp.
    /// </summary>
    public static SqlCeDataReader LoadFilters()
    {
        return Cached("LoadFilters",
            "select Id, Title, Subtitle, OwnerName, Enabled, Keyword, Category, PageSize, MinAmount, MaxAmount, IncludeArchived, KindId, Code, Payload, Note, Since, CTimeStamp, SaveTimeStampUTC from Filters order by Id").ExecuteReader();
    }

    public static int InsertContentHolder(int? filterId, int? accountId, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertContentHolder",
            "insert into ContentHolders (FilterId, AccountId, CTimeStamp, SaveTimeStampUTC) values (@FilterId, @AccountId, @CTimeStamp, @SaveTimeStampUTC)",
            "@FilterId", SqlDbType.Int, "@AccountId", SqlDbType.Int, "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            filterId, accountId, timeStamp, DateTime.UtcNow));
    }

    public static void DeleteContentHolder(int? id)
    {
        Bind(Cached("DeleteContentHolder", "delete from ContentHolders where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 filter id, 2 account id, 3 guid, 4 timestamp.</summary>
    public static SqlCeDataReader LoadContentHolders()
    {
        return Cached("LoadContentHolders", "select Id, FilterId, AccountId, CTimeStamp, SaveTimeStampUTC from ContentHolders order by Id").ExecuteReader();
    }

    public static int InsertContainer(string title, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertContainer",
            "insert into Containers (Title, CTimeStamp, SaveTimeStampUTC) values (@Title, @CTimeStamp, @SaveTimeStampUTC)",
            "@Title", SqlDbType.NVarChar, "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime), title, timeStamp, DateTime.UtcNow));
    }

    public static void UpdateContainer(int? id, string title)
    {
        Bind(Cached("UpdateContainer", "update Containers set Title = @Title, SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@Title", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int), title, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    public static void DeleteContainer(int? id)
    {
        Bind(Cached("DeleteContainer", "delete from Containers where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 title, 2 guid, 3 timestamp.</summary>
    public static SqlCeDataReader LoadContainers()
    {
        return Cached("LoadContainers", "select Id, Title, CTimeStamp, SaveTimeStampUTC from Containers order by Id").ExecuteReader();
    }

    public static void InsertContainerMember(int? containerId, int? filterId)
    {
        Bind(Cached("InsertContainerMember", "insert into ContainerMembers (ContainerId, FilterId) values (@ContainerId, @FilterId)",
            "@ContainerId", SqlDbType.Int, "@FilterId", SqlDbType.Int), containerId, filterId).ExecuteNonQuery();
    }

    public static void DeleteContainerMembers(int? containerId)
    {
        Bind(Cached("DeleteContainerMembers", "delete from ContainerMembers where ContainerId = @ContainerId", "@ContainerId", SqlDbType.Int), containerId).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 container id, 1 filter id.</summary>
    public static SqlCeDataReader LoadContainerMembers()
    {
        return Cached("LoadContainerMembers", "select ContainerId, FilterId from ContainerMembers").ExecuteReader();
    }

    #endregion

    #region Pages and their zone relations (DataSyncJob)

    public static int InsertPage(string primaryText, string secondaryText, DateTime? start, DateTime? end, int? color, int? deviceId, int? minutes, bool? locked, int? row, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertPage",
            "insert into Pages (PrimaryText, SecondaryText, StartTime, EndTime, Color, DeviceId, Minutes, Locked, RowIndex, CTimeStamp, SaveTimeStampUTC) values (@PrimaryText, @SecondaryText, @StartTime, @EndTime, @Color, @DeviceId, @Minutes, @Locked, @RowIndex, @CTimeStamp, @SaveTimeStampUTC)",
            "@PrimaryText", SqlDbType.NVarChar, "@SecondaryText", SqlDbType.NVarChar, "@StartTime", SqlDbType.DateTime, "@EndTime", SqlDbType.DateTime, "@Color", SqlDbType.Int, "@DeviceId", SqlDbType.Int,
            "@Minutes", SqlDbType.Int, "@Locked", SqlDbType.Bit, "@RowIndex", SqlDbType.Int, "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            primaryText, secondaryText, start, end, color, deviceId, minutes, locked, row, timeStamp, DateTime.UtcNow));
    }

    public static void UpdatePage(int? id, string primaryText, string secondaryText, DateTime? start, DateTime? end, int? color, int? deviceId, int? minutes, bool? locked, int? row)
    {
        Bind(Cached("UpdatePage",
            "update Pages set PrimaryText = @PrimaryText, SecondaryText = @SecondaryText, StartTime = @StartTime, EndTime = @EndTime, Color = @Color, DeviceId = @DeviceId, Minutes = @Minutes, Locked = @Locked, RowIndex = @RowIndex, SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@PrimaryText", SqlDbType.NVarChar, "@SecondaryText", SqlDbType.NVarChar, "@StartTime", SqlDbType.DateTime, "@EndTime", SqlDbType.DateTime, "@Color", SqlDbType.Int, "@DeviceId", SqlDbType.Int,
            "@Minutes", SqlDbType.Int, "@Locked", SqlDbType.Bit, "@RowIndex", SqlDbType.Int, "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int),
            primaryText, secondaryText, start, end, color, deviceId, minutes, locked, row, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    public static void DeletePage(int? id)
    {
        Bind(Cached("DeletePage", "delete from Pages where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Deletes the shifts placed on the page.</summary>
    public static void DeletePageAttachments(int? pageId)
    {
        Bind(Cached("DeletePageAttachments", "delete from Bookings where BlockId = @BlockId", "@BlockId", SqlDbType.Int), pageId).ExecuteNonQuery();
    }

    /// <summary>Deletes the zone-side links (allowed and blocked) to the page.</summary>
    public static void DeletePageRelations(int? pageId)
    {
        Bind(Cached("DeletePageRelations", "delete from PageZones where PageId = @PageId and FromZone = 1", "@PageId", SqlDbType.Int), pageId).ExecuteNonQuery();
    }

    /// <summary>Deletes the page's items: its links stored as (fromZone false, included true).</summary>
    public static void DeletePageItems(int? pageId)
    {
        Bind(Cached("DeletePageItems", "delete from PageZones where PageId = @PageId and FromZone = 0 and Included = 1", "@PageId", SqlDbType.Int), pageId).ExecuteNonQuery();
    }

    /// <summary>Deletes the page's conflicts: its links stored as (fromZone false, included false).</summary>
    public static void DeletePageConflicts(int? pageId)
    {
        Bind(Cached("DeletePageConflicts", "delete from PageZones where PageId = @PageId and FromZone = 0 and Included = 0", "@PageId", SqlDbType.Int), pageId).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 primary, 2 secondary, 3 start, 4 end, 5 colour, 6 device id, 7 minutes, 8 locked, 9 row, 10 guid, 11 timestamp.</summary>
    public static SqlCeDataReader SelectPages()
    {
        return Cached("SelectPages",
            "select Id, PrimaryText, SecondaryText, StartTime, EndTime, Color, DeviceId, Minutes, Locked, RowIndex, CTimeStamp, SaveTimeStampUTC from Pages order by Id").ExecuteReader();
    }

    public static void ReplaceDeviceInPages(int? deviceId, int? newDeviceId)
    {
        Bind(Cached("ReplaceDeviceInPages", "update Pages set DeviceId = @NewDeviceId where DeviceId = @DeviceId",
            "@NewDeviceId", SqlDbType.Int, "@DeviceId", SqlDbType.Int), newDeviceId, deviceId).ExecuteNonQuery();
    }

    public static void InsertRelation(int? pageId, int? zoneId, bool? fromZone, bool? included)
    {
        Bind(Cached("InsertRelation", "insert into PageZones (PageId, ZoneId, FromZone, Included) values (@PageId, @ZoneId, @FromZone, @Included)",
            "@PageId", SqlDbType.Int, "@ZoneId", SqlDbType.Int, "@FromZone", SqlDbType.Bit, "@Included", SqlDbType.Bit), pageId, zoneId, fromZone, included).ExecuteNonQuery();
    }

    public static void ClearRelations()
    {
        Cached("ClearRelations", "delete from PageZones").ExecuteNonQuery();
    }

    /// <summary>Columns: 0 page id, 1 zone id, 2 from zone, 3 included.</summary>
    public static SqlCeDataReader SelectRelations()
    {
        return Cached("SelectRelations", "select PageId, ZoneId, FromZone, Included from PageZones").ExecuteReader();
    }

    #endregion

    #region Zones, priority items, accounts, list entries, devices and appointments (DataSyncJob)

    public static int InsertZone(string primaryText, string secondaryText, int? weight, int? color, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertZone",
            "insert into Zones (PrimaryText, SecondaryText, Weight, Color, CTimeStamp, SaveTimeStampUTC) values (@PrimaryText, @SecondaryText, @Weight, @Color, @CTimeStamp, @SaveTimeStampUTC)",
            "@PrimaryText", SqlDbType.NVarChar, "@SecondaryText", SqlDbType.NVarChar, "@Weight", SqlDbType.SmallInt, "@Color", SqlDbType.Int,
            "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            primaryText, secondaryText, weight, color, timeStamp, DateTime.UtcNow));
    }

    public static void UpdateZone(int? id, string primaryText, string secondaryText, int? weight, int? color)
    {
        Bind(Cached("UpdateZone",
            "update Zones set PrimaryText = @PrimaryText, SecondaryText = @SecondaryText, Weight = @Weight, Color = @Color, SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@PrimaryText", SqlDbType.NVarChar, "@SecondaryText", SqlDbType.NVarChar, "@Weight", SqlDbType.SmallInt, "@Color", SqlDbType.Int,
            "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int),
            primaryText, secondaryText, weight, color, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    public static void DeleteZone(int? id)
    {
        Bind(Cached("DeleteZone", "delete from Zones where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    public static void DeleteZoneLinks(int? zoneId)
    {
        Bind(Cached("DeleteZoneLinks", "delete from PageZones where ZoneId = @ZoneId", "@ZoneId", SqlDbType.Int), zoneId).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 primary, 2 secondary, 3 weight, 4 colour, 5 guid, 6 timestamp.</summary>
    public static SqlCeDataReader SelectZones()
    {
        return Cached("SelectZones", "select Id, PrimaryText, SecondaryText, Weight, Color, CTimeStamp, SaveTimeStampUTC from Zones order by Id").ExecuteReader();
    }

    public static int InsertPriorityItem(string primaryText, string secondaryText, int? priority, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertPriorityItem",
            "insert into PriorityItems (PrimaryText, SecondaryText, Priority, CTimeStamp, SaveTimeStampUTC) values (@PrimaryText, @SecondaryText, @Priority, @CTimeStamp, @SaveTimeStampUTC)",
            "@PrimaryText", SqlDbType.NVarChar, "@SecondaryText", SqlDbType.NVarChar, "@Priority", SqlDbType.SmallInt, "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            primaryText, secondaryText, priority, timeStamp, DateTime.UtcNow));
    }

    public static void UpdatePriorityItem(int? id, string primaryText, string secondaryText, int? priority)
    {
        Bind(Cached("UpdatePriorityItem",
            "update PriorityItems set PrimaryText = @PrimaryText, SecondaryText = @SecondaryText, Priority = @Priority, SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@PrimaryText", SqlDbType.NVarChar, "@SecondaryText", SqlDbType.NVarChar, "@Priority", SqlDbType.SmallInt, "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int),
            primaryText, secondaryText, priority, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    public static void DeletePriorityItem(int? id)
    {
        Bind(Cached("DeletePriorityItem", "delete from PriorityItems where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Deletes the day notes that use the priority item.</summary>
    public static void DeletePriorityItemLinks(int? priorityItemId)
    {
        Bind(Cached("DeletePriorityItemLinks", "delete from DayNotes where PriorityItemId = @PriorityItemId", "@PriorityItemId", SqlDbType.Int), priorityItemId).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 primary, 2 secondary, 3 priority, 4 guid, 5 timestamp.</summary>
    public static SqlCeDataReader SelectPriorityItems()
    {
        return Cached("SelectPriorityItems", "select Id, PrimaryText, SecondaryText, Priority, CTimeStamp, SaveTimeStampUTC from PriorityItems order by Id").ExecuteReader();
    }

    public static int InsertAccount(string primaryText, string secondaryText, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertAccount",
            "insert into Accounts (PrimaryText, SecondaryText, CTimeStamp, SaveTimeStampUTC) values (@PrimaryText, @SecondaryText, @CTimeStamp, @SaveTimeStampUTC)",
            "@PrimaryText", SqlDbType.NVarChar, "@SecondaryText", SqlDbType.NVarChar, "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            primaryText, secondaryText, timeStamp, DateTime.UtcNow));
    }

    public static void UpdateAccount(int? id, string primaryText, string secondaryText)
    {
        Bind(Cached("UpdateAccount", "update Accounts set PrimaryText = @PrimaryText, SecondaryText = @SecondaryText, SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@PrimaryText", SqlDbType.NVarChar, "@SecondaryText", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int),
            primaryText, secondaryText, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    public static void DeleteAccount(int? id)
    {
        Bind(Cached("DeleteAccount", "delete from Accounts where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Deletes the content holders that hold the account.</summary>
    public static void DeleteAccountLinks(int? accountId)
    {
        Bind(Cached("DeleteAccountLinks", "delete from ContentHolders where AccountId = @AccountId", "@AccountId", SqlDbType.Int), accountId).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 primary, 2 secondary, 3 guid, 4 timestamp.</summary>
    public static SqlCeDataReader SelectAccounts()
    {
        return Cached("SelectAccounts", "select Id, PrimaryText, SecondaryText, CTimeStamp, SaveTimeStampUTC from Accounts order by Id").ExecuteReader();
    }

    public static int InsertListEntry(string primaryText, string secondaryText, bool? active, int? color, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertListEntry",
            "insert into ListEntries (PrimaryText, SecondaryText, Active, Color, CTimeStamp, SaveTimeStampUTC) values (@PrimaryText, @SecondaryText, @Active, @Color, @CTimeStamp, @SaveTimeStampUTC)",
            "@PrimaryText", SqlDbType.NVarChar, "@SecondaryText", SqlDbType.NVarChar, "@Active", SqlDbType.Bit, "@Color", SqlDbType.Int,
            "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            primaryText, secondaryText, active, color, timeStamp, DateTime.UtcNow));
    }

    public static void UpdateListEntry(int? id, string primaryText, string secondaryText, bool? active, int? color)
    {
        Bind(Cached("UpdateListEntry",
            "update ListEntries set PrimaryText = @PrimaryText, SecondaryText = @SecondaryText, Active = @Active, Color = @Color, SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@PrimaryText", SqlDbType.NVarChar, "@SecondaryText", SqlDbType.NVarChar, "@Active", SqlDbType.Bit, "@Color", SqlDbType.Int,
            "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int),
            primaryText, secondaryText, active, color, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    public static void DeleteListEntry(int? id)
    {
        Bind(Cached("DeleteListEntry", "delete from ListEntries where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Deletes the filter bookings that use the list entry.</summary>
    public static void DeleteListEntryLinks(int? entryId)
    {
        Bind(Cached("DeleteListEntryLinks", "delete from Bookings where EntryId = @EntryId", "@EntryId", SqlDbType.Int), entryId).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 primary, 2 secondary, 3 active, 4 colour, 5 guid, 6 timestamp.</summary>
    public static SqlCeDataReader SelectListEntries()
    {
        return Cached("SelectListEntries", "select Id, PrimaryText, SecondaryText, Active, Color, CTimeStamp, SaveTimeStampUTC from ListEntries order by Id").ExecuteReader();
    }

    public static int InsertDevice(string primaryText, string secondaryText, string text, int? color, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertDevice",
            "insert into Devices (PrimaryText, SecondaryText, LabelText, Color, CTimeStamp, SaveTimeStampUTC) values (@PrimaryText, @SecondaryText, @LabelText, @Color, @CTimeStamp, @SaveTimeStampUTC)",
            "@PrimaryText", SqlDbType.NVarChar, "@SecondaryText", SqlDbType.NVarChar, "@LabelText", SqlDbType.NVarChar, "@Color", SqlDbType.Int,
            "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            primaryText, secondaryText, text, color, timeStamp, DateTime.UtcNow));
    }

    public static void UpdateDevice(int? id, string primaryText, string secondaryText, string text, int? color)
    {
        Bind(Cached("UpdateDevice",
            "update Devices set PrimaryText = @PrimaryText, SecondaryText = @SecondaryText, LabelText = @LabelText, Color = @Color, SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@PrimaryText", SqlDbType.NVarChar, "@SecondaryText", SqlDbType.NVarChar, "@LabelText", SqlDbType.NVarChar, "@Color", SqlDbType.Int,
            "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int),
            primaryText, secondaryText, text, color, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    public static void DeleteDevice(int? id)
    {
        Bind(Cached("DeleteDevice", "delete from Devices where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 primary, 2 secondary, 3 text, 4 colour, 5 guid, 6 timestamp.</summary>
    public static SqlCeDataReader SelectDevices()
    {
        return Cached("SelectDevices", "select Id, PrimaryText, SecondaryText, LabelText, Color, CTimeStamp, SaveTimeStampUTC from Devices order by Id").ExecuteReader();
    }

    public static int InsertAppointment(string title, DateTime? startDate, DateTime? endDate, string description, int? frequency, int? interval, int? occurrences, int? dayMask, string timeStamp)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertAppointment",
            "insert into Appointments (Title, StartDate, EndDate, Description, Frequency, RepeatInterval, Occurrences, DayMask, CTimeStamp, SaveTimeStampUTC) " +
            "values (@Title, @StartDate, @EndDate, @Description, @Frequency, @RepeatInterval, @Occurrences, @DayMask, @CTimeStamp, @SaveTimeStampUTC)",
            "@Title", SqlDbType.NVarChar, "@StartDate", SqlDbType.DateTime, "@EndDate", SqlDbType.DateTime, "@Description", SqlDbType.NVarChar, "@Frequency", SqlDbType.Int,
            "@RepeatInterval", SqlDbType.Int, "@Occurrences", SqlDbType.Int, "@DayMask", SqlDbType.Int, "@CTimeStamp", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime),
            title, startDate, endDate, description, frequency, interval, occurrences, dayMask, timeStamp, DateTime.UtcNow));
    }

    public static void UpdateAppointment(int? id, string title, DateTime? startDate, DateTime? endDate, int? frequency, int? interval, int? occurrences, int? dayMask, string description)
    {
        Bind(Cached("UpdateAppointment",
            "update Appointments set Title = @Title, StartDate = @StartDate, EndDate = @EndDate, Frequency = @Frequency, RepeatInterval = @RepeatInterval, Occurrences = @Occurrences, " +
            "DayMask = @DayMask, Description = @Description, SaveTimeStampUTC = @SaveTimeStampUTC where Id = @Id",
            "@Title", SqlDbType.NVarChar, "@StartDate", SqlDbType.DateTime, "@EndDate", SqlDbType.DateTime, "@Frequency", SqlDbType.Int, "@RepeatInterval", SqlDbType.Int,
            "@Occurrences", SqlDbType.Int, "@DayMask", SqlDbType.Int, "@Description", SqlDbType.NVarChar, "@SaveTimeStampUTC", SqlDbType.DateTime, "@Id", SqlDbType.Int),
            title, startDate, endDate, frequency, interval, occurrences, dayMask, description, DateTime.UtcNow, id).ExecuteNonQuery();
    }

    public static void DeleteAppointment(int? id)
    {
        Bind(Cached("DeleteAppointment", "delete from Appointments where Id = @Id", "@Id", SqlDbType.Int), id).ExecuteNonQuery();
    }

    /// <summary>Columns: 0 id, 1 title, 2 description, 3 start, 4 end, 5 frequency, 6 interval, 7 occurrences, 8 day mask, 9 guid, 10 timestamp.</summary>
    public static SqlCeDataReader SelectAppointments()
    {
        return Cached("SelectAppointments",
            "select Id, Title, Description, StartDate, EndDate, Frequency, RepeatInterval, Occurrences, DayMask, CTimeStamp, SaveTimeStampUTC from Appointments order by Id").ExecuteReader();
    }

    #endregion

    #region Document row and settings (AccountExporter): single rows that a save replaces

    /// <summary>Column 0: the id of the current group, or null.</summary>
    public static SqlCeDataReader ReadDocumentRow()
    {
        return Cached("ReadDocumentRow", "select CurrentGroupId from DocumentRow").ExecuteReader();
    }

    public static void SaveDocumentRow(int? currentGroupId)
    {
        Cached("ClearDocumentRow", "delete from DocumentRow").ExecuteNonQuery();
        Bind(Cached("SaveDocumentRow", "insert into DocumentRow (CurrentGroupId) values (@CurrentGroupId)", "@CurrentGroupId", SqlDbType.Int),
            currentGroupId).ExecuteNonQuery();
    }

    /// <summary>
    /// Columns: 0 to 2 colours, 3 row height, 4 header height, 5 gap, 6 margin, 7 maximum items, 8 timeout, 9 page count,
    /// 10 and 11 working hours, 12 and 13 report hours.
    /// </summary>
    public static SqlCeDataReader ReadDocumentSettings()
    {
        return Cached("ReadDocumentSettings",
            "select PrimaryColor, SecondaryColor, AccentColor, RowHeight, HeaderHeight, GapSize, MarginSize, MaxItems, Timeout, PageCount, " +
            "WorkStart, WorkEnd, ReportStart, ReportEnd from DocumentSettings").ExecuteReader();
    }

    public static void SaveDocumentSettings(int? primaryColor, int? secondaryColor, int? accentColor, int? rowHeight, int? headerHeight, int? gapSize, int? marginSize,
        int? maxItems, int? timeout, int? pageCount, DateTime? workStart, DateTime? workEnd, DateTime? reportStart, DateTime? reportEnd)
    {
        Cached("ClearDocumentSettings", "delete from DocumentSettings").ExecuteNonQuery();
        Bind(Cached("SaveDocumentSettings",
            "insert into DocumentSettings (PrimaryColor, SecondaryColor, AccentColor, RowHeight, HeaderHeight, GapSize, MarginSize, MaxItems, Timeout, PageCount, " +
            "WorkStart, WorkEnd, ReportStart, ReportEnd) values (@PrimaryColor, @SecondaryColor, @AccentColor, @RowHeight, @HeaderHeight, @GapSize, @MarginSize, " +
            "@MaxItems, @Timeout, @PageCount, @WorkStart, @WorkEnd, @ReportStart, @ReportEnd)",
            "@PrimaryColor", SqlDbType.Int, "@SecondaryColor", SqlDbType.Int, "@AccentColor", SqlDbType.Int, "@RowHeight", SqlDbType.Int, "@HeaderHeight", SqlDbType.Int,
            "@GapSize", SqlDbType.Int, "@MarginSize", SqlDbType.Int, "@MaxItems", SqlDbType.Int, "@Timeout", SqlDbType.Int, "@PageCount", SqlDbType.Int,
            "@WorkStart", SqlDbType.DateTime, "@WorkEnd", SqlDbType.DateTime, "@ReportStart", SqlDbType.DateTime, "@ReportEnd", SqlDbType.DateTime),
            primaryColor, secondaryColor, accentColor, rowHeight, headerHeight, gapSize, marginSize, maxItems, timeout, pageCount,
            workStart, workEnd, reportStart, reportEnd).ExecuteNonQuery();
    }

    #endregion

    #region Elements, element parts and progress (SchemaLoader, SqlCeDatabaseHelper)

    /// <summary>An element belongs to a session (entryId), a booking (bookingId) or, with neither, to the document options.</summary>
    public static int InsertElement(int? code, int? entryId, int? bookingId, bool? visible, bool? locked)
    {
        return InsertAndSelectIdentity(Bind(Cached("InsertElement",
            "insert into Elements (Code, SessionId, BookingId, Visible, Locked) values (@Code, @SessionId, @BookingId, @Visible, @Locked)",
            "@Code", SqlDbType.Int, "@SessionId", SqlDbType.Int, "@BookingId", SqlDbType.Int, "@Visible", SqlDbType.Bit, "@Locked", SqlDbType.Bit),
            code, entryId, bookingId, visible, locked));
    }

    /// <summary>Adds an element row as an upgrade step does; the same row as InsertElement writes.</summary>
    public static void UpdateField(int? code, int? entryId, int? bookingId, bool? visible, bool? locked)
    {
        InsertElement(code, entryId, bookingId, visible, locked);
    }

    public static void UpdateElement(int? id, bool? visible, bool? locked)
    {
        Bind(Cached("UpdateElement", "update Elements set Visible = @Visible, Locked = @Locked where Id = @Id",
            "@Visible", SqlDbType.Bit, "@Locked", SqlDbType.Bit, "@Id", SqlDbType.Int), visible, locked, id).ExecuteNonQuery();
    }

    public static void InsertElementPart(int? elementId, int? priority, string code, float? value, string label)
    {
        Bind(Cached("InsertElementPart", "insert into ElementParts (ElementId, Priority, Code, Value, Label) values (@ElementId, @Priority, @Code, @Value, @Label)",
            "@ElementId", SqlDbType.Int, "@Priority", SqlDbType.Int, "@Code", SqlDbType.NVarChar, "@Value", SqlDbType.Float, "@Label", SqlDbType.NVarChar),
            elementId, priority, code, value, label).ExecuteNonQuery();
    }

    public static void DeleteElementParts(int? elementId)
    {
        Bind(Cached("DeleteElementParts", "delete from ElementParts where ElementId = @ElementId", "@ElementId", SqlDbType.Int), elementId).ExecuteNonQuery();
    }

    /// <summary>Deletes the element parts of the given part code whose value is the id of a deleted record.</summary>
    public static void ClearReferences(string code, float? value)
    {
        Bind(Cached("ClearReferences", "delete from ElementParts where Code = @Code and Value = @Value",
            "@Code", SqlDbType.NVarChar, "@Value", SqlDbType.Float), code, value).ExecuteNonQuery();
    }

    public static void ClearNumericReference(string code, int value)
    {
        ClearReferences(code, value);
    }

    /// <summary>Deletes the element parts of the given part code whose label starts with prefix ("id#" of a deleted record).</summary>
    public static void ClearTextReference(string code, string prefix)
    {
        Bind(Cached("ClearTextReference", "delete from ElementParts where Code = @Code and Label like @Label",
            "@Code", SqlDbType.NVarChar, "@Label", SqlDbType.NVarChar), code, prefix + "%").ExecuteNonQuery();
    }

    /// <summary>Deletes the parts (values) of every element with the given code.</summary>
    public static void ResetFieldValues(int? code)
    {
        Bind(Cached("ResetFieldValues", "delete from ElementParts where ElementId in (select Id from Elements where Code = @Code)",
            "@Code", SqlDbType.Int), code).ExecuteNonQuery();
    }

    /// <summary>Sets the priority of every part of the elements with the given code back to 0.</summary>
    public static void RebuildFieldIndex(int? code)
    {
        Bind(Cached("RebuildFieldIndex", "update ElementParts set Priority = 0 where ElementId in (select Id from Elements where Code = @Code)",
            "@Code", SqlDbType.Int), code).ExecuteNonQuery();
    }

    /// <summary>Sets the value of the parts with part code partCode in the elements with the given code.</summary>
    public static void SetFieldDefault(int? code, int? value, string partCode)
    {
        Bind(Cached("SetFieldDefault", "update ElementParts set Value = @Value where Code = @PartCode and ElementId in (select Id from Elements where Code = @Code)",
            "@Value", SqlDbType.Float, "@PartCode", SqlDbType.NVarChar, "@Code", SqlDbType.Int), value, partCode, code).ExecuteNonQuery();
    }

    private const string ElementColumns =
        "select e.Id, {0}, e.Code, e.Visible, e.Locked, p.Priority, p.Code, p.Value, p.Label from Elements e left join ElementParts p on p.ElementId = e.Id ";

    /// <summary>Elements of the group's bookings. Columns: 0 element id, 1 booking id, 2 code, 3 visible, 4 locked, 5 part priority, 6 part code, 7 value, 8 label.</summary>
    public static SqlCeDataReader ReadPlacementElements(int? groupId)
    {
        return Bind(Cached("ReadPlacementElements", string.Format(ElementColumns, "e.BookingId") +
            "inner join Bookings b on b.Id = e.BookingId inner join Days d on d.Id = b.DayId where d.GroupId = @GroupId order by e.Id, p.Id",
            "@GroupId", SqlDbType.Int), groupId).ExecuteReader();
    }

    /// <summary>Elements of the group's sessions; column 1 is the session id.</summary>
    public static SqlCeDataReader ReadSessionElements(int? groupId)
    {
        return Bind(Cached("ReadSessionElements", string.Format(ElementColumns, "e.SessionId") +
            "inner join Sessions s on s.Id = e.SessionId where s.GroupId = @GroupId order by e.Id, p.Id",
            "@GroupId", SqlDbType.Int), groupId).ExecuteReader();
    }

    /// <summary>Elements of the document options (no session and no booking); column 1 is null.</summary>
    public static SqlCeDataReader ReadDefaultElements()
    {
        return Cached("ReadDefaultElements", string.Format(ElementColumns, "e.SessionId") +
            "where e.SessionId is null and e.BookingId is null order by e.Id, p.Id").ExecuteReader();
    }

    public static void InsertProgress(int? code, int? value, bool? completed)
    {
        Bind(Cached("InsertProgress", "insert into Progress (Code, Value, Completed) values (@Code, @Value, @Completed)",
            "@Code", SqlDbType.Int, "@Value", SqlDbType.Int, "@Completed", SqlDbType.Bit), code, value, completed).ExecuteNonQuery();
    }

    public static void SetFieldSize(int? code, int? value, bool? completed)
    {
        Bind(Cached("SetFieldSize", "update Progress set Value = @Value, Completed = @Completed where Code = @Code",
            "@Value", SqlDbType.Int, "@Completed", SqlDbType.Bit, "@Code", SqlDbType.Int), value, completed, code).ExecuteNonQuery();
    }

    public static void ClearProgress()
    {
        Cached("ClearProgress", "delete from Progress").ExecuteNonQuery();
    }

    /// <summary>Columns: 0 code, 1 value, 2 completed.</summary>
    public static SqlCeDataReader ReadProgress()
    {
        return Cached("ReadProgress", "select Code, Value, Completed from Progress").ExecuteReader();
    }

    /// <summary>Records the schema version the upgrade reached (appliedVersion) in the Version row of Infos.</summary>
    public static void UpdateSchemaVersion(string targetVersion, string appliedVersion)
    {
        Bind(Cached("UpdateSchemaVersion", "update Infos set Value = @Value where Name = 'Version'", "@Value", SqlDbType.NVarChar), appliedVersion).ExecuteNonQuery();
    }

    #endregion
}
