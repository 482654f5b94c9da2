/*
 * Loads a roster document from a SQL Server Compact database file and saves it back. The loading
 * path (LoadDocument, OpenDatabase) opens a SqlCeConnection, registers it with the static
 * DataAccess, then calls the collaborator readers in a fixed order. The saving path
 * (SaveDocumentFile) first readies the target file according to SaveMode, then WriteAll runs the
 * collaborator writers inside a new transaction scope, and the file may then be compacted. The
 * collaborators share the connection registered in DataAccess, and each path closes it in a
 * finally block. A static progress message is set during loading and copied into ErrorLog when a
 * load or save fails.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Transactions;

/// <summary>
/// Implements ImportService by forwarding to public methods, and holds the reader and writer
/// collaborators given to the constructor.
/// </summary>
internal sealed class DatabaseDeployer : ImportService
{
    /// <summary>
    /// Limit compared against the path length plus the separator count in SaveDocumentFile.
    /// </summary>
    private const int MaxPathLength = 260;

    /// <summary>
    /// Static, so every instance shares one message. OpenDatabase sets it before loading and clears
    /// it in its finally block, and the save error paths read it into their log text.
    /// </summary>
    private static string lastMessage;

    private DataService Data { get; set; }

    private ViewWriter Views { get; set; }

    private RelationWriter Relations { get; set; }

    private ChangeNotifier Notifier { get; set; }

    private ExporterBase Exporter { get; set; }

    private ConstraintWriter Constraints { get; set; }

    /// <summary>
    /// Stores the collaborators as given, with no null checks; each is first used inside a load or
    /// save call.
    /// </summary>
    public DatabaseDeployer(DataService data, ViewWriter views, RelationWriter relations, ChangeNotifier notifier, ExporterBase exporter, ConstraintWriter constraints)
    {
        Data = data;
        Views = views;
        Relations = relations;
        Notifier = notifier;
        Exporter = exporter;
        Constraints = constraints;
    }

    ValidationReport ImportService.OpenDatabase(RosterGroup group) { return OpenDatabase(group); }

    ValidationReport ImportService.LoadDocument(Document2 document, string path) { return LoadDocument(document, path); }

    ValidationReport ImportService.SaveDocumentFile(Document2 document, string path, SaveMode mode, string message, bool skipCompact) { return SaveDocumentFile(document, path, mode, message, skipCompact); }

    ValidationReport ImportService.LoadDocument(Document2 document, string path, string version) { return LoadDocument(document, path, version); }

    /// <summary>
    /// UpgradeGroup forwards to OpenDatabase, and the version string arrives there as the userName
    /// argument.
    /// </summary>
    ValidationReport ImportService.UpgradeGroup(RosterGroup group, string version) { return OpenDatabase(group, version); }

    public static string GetLastMessage()
    {
        return lastMessage;
    }

    public static void SetLastMessage(string message)
    {
        lastMessage = message;
    }

    public ValidationReport LoadDocument(Document2 document, string path)
    {
        // When no user name is given, the resource string passed here is used as the default.
        return LoadDocument(document, path, ResourceStrings.grv(2000334785));
    }

    public ValidationReport LoadDocument(Document2 document, string path, string userName)
    {
        // Uses the temp-path connection string variant, which WriteDocument then opens for
        // reading.
        string connectionString = DatabaseHelper.BuildTempPathConnectionString(path, document.GetPassword());

        // A missing file is reported through a ValidationReport that carries the path, and no
        // exception is thrown.
        if (!File.Exists(path))
        {
            return new ValidationReport(new MetaHolder(ResourceStrings.grv(2000302531), new[] { path }));
        }

        ValidationReport result;
        // The true flag is passed to TryConnect here, while the SaveExisting check passes false;
        // on failure the report from TryConnect is returned unchanged.
        if (!DatabaseHelper.TryConnect(path, document.GetPassword(), true, out result))
            return result;

        // WriteDocument has no catch, so reader exceptions, including the no-shifts exception from
        // WriteGroup, reach the caller of LoadDocument; its return value is ignored.
        WriteDocument(document, connectionString, userName);
        return new ValidationReport();
    }

    public ValidationReport OpenDatabase(RosterGroup group)
    {
        return OpenDatabase(group, ResourceStrings.grv(2000334785));
    }

    /// <summary>
    /// Reloads a single group from its host document's file. Every failure, including a missing
    /// file, is caught, logged and turned into an error report, so this method returns a report
    /// rather than throwing.
    /// </summary>
    public ValidationReport OpenDatabase(RosterGroup group, string userName)
    {
        ValidationReport result;
        try
        {
            if (!File.Exists(group.GetHost().GetFilePath()))
                throw new Exception(ResourceStrings.grv(2000302365) + group.GetHost().GetFilePath());

            // The progress text is recorded before the connection opens, so a failure at any later
            // step can copy it into ErrorLog in the catch block.
            SetLastMessage(string.Format(ResourceStrings.grv(2000302566), group.GetHost().GetFilePath()));

            using (var con = new SqlCeConnection(DatabaseHelper.BuildTempPathConnectionString(group.GetHost().GetFilePath(), group.GetHost().GetPassword())))
            {
                con.Open();
                // The connection has to be registered before WriteGroup runs, because the
                // collaborators it calls read through DataAccess.
                DataAccess.SetConnection(con);
                try
                {
                    WriteGroup(group.GetHost(), group, userName);
                    result = new ValidationReport();
                }
                finally
                {
                    DataAccess.CloseConnection();
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
            ErrorLog.SetLastMessage(GetLastMessage());
            result = new ValidationReport(ResourceStrings.grv(2000337208), true, ex);
        }
        finally
        {
            // Cleared on success and on failure, so a stale message never carries over into a
            // later save's error text.
            SetLastMessage(null);
        }

        return result;
    }

    /// <summary>
    /// Readies the target file for the chosen SaveMode, writes the whole document in one
    /// transaction, then compacts the file unless skipCompact is set. Errors are returned as
    /// reports, and a file created by this call is removed again if the write fails.
    /// </summary>
    public ValidationReport SaveDocumentFile(Document2 document, string path, SaveMode saveMode, string userMsg, bool skipCompact)
    {
        SetLastMessage(string.Empty);
        ErrorLog.SetLastMessage(string.Empty);

        #region --- check existing paths ---

        // Each separator is counted twice. For example, a path of 250 characters containing 10
        // separators gives 260, which is not below 260, so the path is rejected before any file is
        // touched.
        if ((path.Length + path.Count(c => c == Path.DirectorySeparatorChar)) >= MaxPathLength)
        {
            return new ValidationReport(new MetaHolder(ResourceStrings.grv(2000334584),
                                                       new[] { path, MaxPathLength.ToString() }));
        }

        // The plain connection string is used for saving, unlike the temp-path variant used for
        // loading.
        string connectionString = DatabaseHelper.BuildConnectionString(path, document.GetPassword());
        bool created = false;

        // CloseConnection also runs in the finally block below, so it runs before the save starts and again on
        // every exit from the write phase.
        DataAccess.CloseConnection();

        switch (saveMode)
        {
            // SaveAs copies the document's current file over the target, overwriting it. The write
            // then runs with created false, so existing rows are updated rather than inserted.
            case SaveMode.SaveAs:
                {
                    try
                    {
                        if (File.Exists(document.GetFilePath()))
                        {
                            File.Copy(document.GetFilePath(), path, true);
                        }
                        else
                        {
                            // When the source file is missing, the report names the target path,
                            // while the IOException branch below names the source path.
                            return new ValidationReport(new MetaHolder(ResourceStrings.grv(2000302531), new[] { path }));
                        }
                    }
                    catch (IOException ex)
                    {
                        ErrorLog.LogException(ex);

                        // A missing directory or file is reported against the source path; any
                        // other IOException is reported against the target path.
                        if (ex is DirectoryNotFoundException ||
                            ex is FileNotFoundException)
                        {
                            return new ValidationReport(new MetaHolder(ResourceStrings.grv(2000302531), new[] { document.GetFilePath() }));
                        }
                        return new ValidationReport(new MetaHolder(ResourceStrings.grv(2000334599), new[] { path }), ex);
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogException(ex);
                        return new ValidationReport(ResourceStrings.grv(2000337208), true, ex);
                    }
                }
                break;

            case SaveMode.SaveNew: // must not overwrite
                {
                    // Delete the file if it exists.
                    try
                    {
                        // Any existing file at the target is deleted here, so the database that
                        // follows starts empty.
                        if (File.Exists(path))
                            File.Delete(path);
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogException(ex);
                        return new ValidationReport(new MetaHolder(ResourceStrings.grv(2000302545), new[] { path }), ex);
                    }

                    //
                    // Create a new file
                    //
                    ValidationReport r;
                    // If creation fails, the failure details are logged, any partly created file
                    // is removed, and the report from TryCreateDatabase is returned.
                    if (!DatabaseHelper.TryCreateDatabase(connectionString, path, out r))
                    {
                        string msg2 = String.Format(ResourceStrings.grv(2000302400),
                                                    path, document.IsUntitled(), document.NeedsRebuild(), saveMode, created, GetLastMessage());

                        ErrorLog.SetLastMessage(msg2);

                        // Delete file that may attempt to be created (partially)
                        if (File.Exists(path))
                        {
                            try
                            {
                                File.Delete(path);
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogException(ex);
                            }
                        }

                        return r;
                    }

                    // Setting created makes WriteAll run in insert-only mode, and it makes the
                    // finally block below delete the file if writing fails.
                    created = true;
                }
                break;

            case SaveMode.SaveExisting:
                {
                    // SaveExisting requires the target file to exist already and to accept a
                    // connection with the document's password.
                    if (!File.Exists(path))
                        return new ValidationReport(ResourceStrings.grv(2000302531), true);

                    ValidationReport r;
                    if (!DatabaseHelper.TryConnect(path, document.GetPassword(), false, out r))
                        return r;
                }
                break;
        }

        #endregion

        // Set only after WriteAll succeeds, so a failure during compaction leaves the written file
        // in place.
        bool written = false;

        try
        {
            // The created flag is passed to the writers as insertOnly.
            WriteAll(document, created, connectionString);
            written = true;

            ValidationReport r = new ValidationReport();
            // The compaction report replaces the empty success report; when skipCompact is set,
            // the empty report is returned.
            if (!skipCompact)
                DatabaseHelper.CompactDatabase(document, path, out r);
            return r;
        }
        catch (SqlCeException ex)
        {
            string resultFile = String.Format(ResourceStrings.grv(2000302400),
                                              path,
                                              document.IsUntitled(),
                                              document.NeedsRebuild(),
                                              saveMode,
                                              created,
                                              GetLastMessage());

            ErrorLog.WriteLog(ex, resultFile);

            ValidationReport r;
            if (ex.NativeError == 25035)
            {
                r = new ValidationReport(new MetaHolder(ResourceStrings.grv(2000334599), new[] { path }), ex);
            }
            else if (ex.NativeError == 25039)
            {
                r = new ValidationReport(new MetaHolder(ResourceStrings.grv(2000302545), new[] { path }), ex);
            }
            else if (ex.NativeError == 25118)
            {
                r = new ValidationReport(new MetaHolder(ResourceStrings.grv(2000334556),
                                                        new[] { ResourceStrings.grv(2000336770) }), ex);
            }
            else
            {
                r = new ValidationReport(ResourceStrings.grv(2000337208), true, ex);
            }

            ErrorLog.SetLastMessage(resultFile);
            SetLastMessage(string.Empty);
            return r;
        }
        catch (Exception ex)
        {
            // Non-SqlCe exceptions are logged with a different format string and always produce
            // the generic error report.
            string resultFile = String.Format(ResourceStrings.grv(2000302263),
                                              path,
                                              document.IsUntitled(),
                                              document.NeedsRebuild(),
                                              saveMode,
                                              created,
                                              GetLastMessage());

            ErrorLog.WriteLog(ex, resultFile);
            ValidationReport r = new ValidationReport(ResourceStrings.grv(2000337208), true, ex);
            ErrorLog.SetLastMessage(resultFile);
            return r;
        }
        finally
        {
            // Only a file created by this call is deleted; a copied SaveAs target or an existing
            // file is kept even when writing fails.
            if (!written)
            {
                if (created && File.Exists(path))
                {
                    try
                    {
                        File.Delete(path);
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.LogException(ex);
                    }
                }
            }

            DataAccess.CloseConnection();
        }
    }

    /// <summary>
    /// Fills the document from the database. It reads document-level data first and groups last,
    /// then loads the current group, its parent and, for a group that is not a template, its
    /// neighbours. It always returns true; any failure arrives as an exception.
    /// </summary>
    private bool WriteDocument(Document2 document, string connectionString, string userName)
    {
        using (var con = new SqlCeConnection(connectionString))
        {
            con.Open();
            DataAccess.SetConnection(con);
            try
            {
                int targetId;
                // The exporter reports which group id to select through targetId, and the
                // selection step below uses it once the groups are loaded.
                Exporter.LoadDocumentRow(document, userName, out targetId);
                Exporter.LoadDocumentSettings(document);
                // NotifyChanges runs right after the document row and settings are read, and
                // before views, units, constraints and groups are read.
                NotifyChanges(document, userName);
                Views.ReadOverrides(document);
                Views.LoadDefaults(document);
                Data.ReloadUnits(document, userName);
                Constraints.LoadEntries(document, userName);
                Data.LoadSchedules(document);
                Data.LoadNotes(document);
                Data.LoadGroups(document);

                // A targetId of -1 keeps the current group as it is. Any other id selects the
                // GetAllGroups() entry whose GetDatabaseId() matches.
                if (targetId != -1)
                {
                    document.SetCurrentGroup(document.GetAllGroups().Find(g => g.GetDatabaseId() == targetId));
                }

                // Without a current group, the last entry of GetGroups() becomes current. An empty GetGroups()
                // leaves it null, and all group writes below are skipped.
                if (document.GetCurrentGroup() == null && document.GetGroups().Length > 0)
                {
                    document.SetCurrentGroup(document.GetGroups()[document.GetGroups().Length - 1]);
                }

                // WriteGroup returns at once for a null group, but the parent is checked here as
                // well before the call.
                if (document.GetCurrentGroup() != null)
                {
                    WriteGroup(document, document.GetCurrentGroup(), userName);
                    if (document.GetCurrentGroup().GetParent() != null)
                    {
                        WriteGroup(document, document.GetCurrentGroup().GetParent(), userName);
                    }
                }

                // Neighbour handling runs only for a current group that is not read-only. With a
                // previous group, the bcn() bookings from its last shift are appended to the list from
                // the current group's first shift. With a next group, the current group's
                // last-shift bookings go to the next group's first-shift list. Both groups are
                // locked afterwards.
                if (document.GetCurrentGroup() != null && !document.GetCurrentGroup().IsTemplate())
                {
                    RosterGroup previous = document.GetCurrentGroup().GetPreviousGroup();
                    RosterGroup next = document.GetCurrentGroup().GetNextGroup();

                    if (previous != null)
                    {
                        // The previous group is loaded in full before its last shift is read, and
                        // the same is done for the next group below.
                        WriteGroup(document, previous, userName);
                        List<Booking2> bookings = document.GetCurrentGroup().GetFirstShift().GetAllEntries();
                        bookings.AddRange(previous.GetLastShift().GetActiveEntries().Where(b => b.GetPeriod().IsStartDaySet()));
                    }

                    if (next != null)
                    {
                        WriteGroup(document, next, userName);
                        List<Booking2> bookings = next.GetFirstShift().GetAllEntries();
                        bookings.AddRange(document.GetCurrentGroup().GetLastShift().GetActiveEntries().Where(b => b.GetPeriod().IsStartDaySet()));
                        next.SetLocked(true);
                    }

                    // The current group is locked even when it has no previous or next group.
                    document.GetCurrentGroup().SetLocked(true);
                }
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }

        return true;
    }

    /// <summary>
    /// Reads one group's children, sections, items, session links, assignments, details and
    /// subtrees, in that order. A null group is ignored.
    /// </summary>
    private void WriteGroup(Document2 document, RosterGroup group, string userName)
    {
        if (group == null)
            return;

        Relations.LoadChildren(document, group, userName);
        Relations.LoadSections(document, group, userName);
        Data.ReloadItems(document, group, userName);
        Data.LoadSessionLinks(document, group);
        Data.LoadAssignments(document, group);
        Relations.LoadDetails(document, group, userName);
        Views.LoadSubtrees(group);

        // The flag is set before the shift count is checked, so a group that fails the check below
        // has it set anyway.
        group.SetHasShifts(true);
        if (group.IsTemplate())
        {
            group.SetLocked(true);
        }

        // A group with no shifts after loading throws with the group's name. OpenDatabase catches
        // this, while LoadDocument lets it propagate.
        if (group.GetShifts().Length == 0)
        {
            throw new Exception(ResourceStrings.grv(2000302372) + group.GetName());
        }
    }

    /// <summary>
    /// Reads the notifier-owned data sets in a fixed order; only LoadRelations and LoadAccounts are
    /// called without the user name.
    /// </summary>
    private void NotifyChanges(Document2 document, string userName)
    {
        Notifier.LoadDevices(document, userName);
        Notifier.LoadPages(document, userName);
        Notifier.LoadZones(document, userName);
        Notifier.LoadRelations(document);
        Notifier.LoadAppointments(document, userName);
        Notifier.LoadGroups(document, userName);
        Notifier.LoadTags(document, userName);
        Notifier.LoadAccounts(document);
    }

    /// <summary>
    /// Runs every writer inside a new transaction scope. Complete is reached only if all the
    /// writers return normally, so an exception leaves the scope uncompleted and it is rolled back
    /// when disposed.
    /// </summary>
    private bool WriteAll(Document2 document, bool insertOnly, string cs)
    {
        var beginDt = DateTime.Now;
        var endDt = beginDt.AddMinutes(5); // max_time
        var txs = new TransactionScope(TransactionScopeOption.RequiresNew, new TimeSpan(endDt.Ticks));

        using (txs)
        using (var con = new SqlCeConnection(cs))
        {
            con.Open();
            DataAccess.SetConnection(con);
            // PrepareChanges runs before the try, so its exceptions skip this method's
            // CloseConnection; the finally block in SaveDocumentFile still closes the connection.
            PrepareChanges(document, insertOnly);
            try
            {
                Data.SubmitUnitChanges(document, insertOnly);
                Constraints.SaveEntries(document, insertOnly);
                Relations.WriteSummaries(document, insertOnly);
                Relations.WriteRecords(document, insertOnly);
                Data.SaveSessions(document, insertOnly);
                Data.SaveSessionLinks(document, insertOnly);
                Relations.WriteDetails(document, insertOnly);
                Data.SyncBindingRecords(document, insertOnly);
                Data.SyncScheduleRecords(document, insertOnly);
                Data.SaveContentHolders(document, insertOnly);
                Data.SaveContainers(document, insertOnly);
                Notifier.PurgeZones(document, insertOnly);
                Views.SaveProgress(document, insertOnly);
                Views.ApplyAll(document, insertOnly);
                Exporter.SaveDocumentRow(document, insertOnly);
                Exporter.SaveDocumentSettings(document, insertOnly);

                // Complete is called after the last writer, so a failure in any writer leaves the
                // scope uncompleted.
                txs.Complete();
                return true;
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// Runs the notifier's sync steps with the same insertOnly flag as the main writers, before any
    /// of the Data, Constraints, Relations, Views or Exporter writes.
    /// </summary>
    private void PrepareChanges(Document2 document, bool insertOnly)
    {
        Notifier.SyncDevices(document, insertOnly);
        Notifier.SyncPages(document, insertOnly);
        Notifier.SyncZones(document, insertOnly);
        Notifier.SyncSessions(document, insertOnly);
        Notifier.SyncGroups(document, insertOnly);
        Notifier.SyncTags(document, insertOnly);
        Notifier.LogRelationshipChanges(document, insertOnly);
        Notifier.SyncAccounts(document, insertOnly);
    }
}
