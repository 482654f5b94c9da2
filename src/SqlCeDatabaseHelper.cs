/// <summary>
/// Implements DataContext for SQL Server Compact files by forwarding its three members to version
/// checking, in-place schema upgrade and file import. UpgradeDatabase reads the stored version and
/// refuses files below a minimum version. Otherwise it hands the open connection to
/// runDatabaseCommands, which applies up to four upgrade steps in a fixed order. The steps share
/// the connection through DataAccess, which each step binds and UpgradeDatabase releases in its
/// finally block. Upgrade failures are logged and become report warnings instead of being thrown.
/// </summary>
internal sealed class SqlCeDatabaseHelper : DataContext {
    bool DataContext.CheckAccess(string path, string password, string version) { return QueryScalarMatches(path, password, version); }

    ValidationReport DataContext.FindRecords(string path, string password, string version, CatalogContext catalog) { return UpgradeDatabase(path, password, version, catalog); }

    ValidationReport DataContext.LoadRecords(string path, string employerName, string version) { return ImportFile(path, employerName, version); }

    /// <summary>
    /// Returns true when the version stored in the file is numerically lower than the given one.
    /// The last message names the file until the query succeeds, so it still does after a failed
    /// open or query. Exceptions are not caught here.
    /// </summary>
    public bool QueryScalarMatches(string filePath, string password, string version) {
        string statement = default;
        ErrorLog.SetLastMessage(string.Format(ResourceStrings.GetString(2000338973), filePath));
        string connectionString = DatabaseHelper.BuildTempPathConnectionString(filePath, password);
        System.Data.SqlServerCe.SqlCeConnection conn = new System.Data.SqlServerCe.SqlCeConnection(connectionString);
        try {
            conn.Open();
            statement = ResourceStrings.GetString(2000326669);
            System.Data.SqlServerCe.SqlCeCommand command = new System.Data.SqlServerCe.SqlCeCommand(statement, conn);
            try {
                string currentVersion = (string)command.ExecuteScalar();
                ErrorLog.SetLastMessage(string.Empty);
                return VersionComparer.IsNumericLess(currentVersion, version);
            } finally {
                command.Dispose();
            }
        } finally {
            conn.Dispose();
        }
    }

    /// <summary>
    /// Uses the normal connection string, unlike the temp-path string used by QueryScalarMatches.
    /// </summary>
    public ValidationReport UpgradeDatabase(string filePath, string password, string targetVersion, CatalogContext catalog) {
        ValidationReport report = new ValidationReport();
        System.Data.SqlServerCe.SqlCeConnection conn = default;
        System.Data.SqlServerCe.SqlCeCommand command = default;
        try {
            try {
                conn = new System.Data.SqlServerCe.SqlCeConnection(DatabaseHelper.BuildConnectionString(filePath, password));
                try {
                    conn.Open();
                    command = new System.Data.SqlServerCe.SqlCeCommand(ResourceStrings.GetString(2000326669), conn);
                    try {
                        string currentVersion = (string)command.ExecuteScalar();
                        // Files older than the minimum version get an error and are left
                        // untouched; all others are upgraded toward targetVersion.
                        if (VersionComparer.IsNumericLess(currentVersion, ResourceStrings.GetString(2000338985)))
                        {
                            string message = ResourceStrings.GetString(2000339029);
                            string[] args = new string[2];
                            args[0] = ResourceStrings.GetString(2000336770);
                            args[1] = ResourceStrings.GetString(2000339015);
                            report.AddErrorWithArgs(message, args);
                        }
                        else
                        {
                            report = runDatabaseCommands(currentVersion, conn, targetVersion, catalog);
                        }
                    } finally {
                        command.Dispose();
                    }
                    conn.Close();
                } finally {
                    conn.Dispose();
                }
            } catch (System.Data.SqlServerCe.SqlCeException ex) {
                ErrorLog.LogException(ex);
                if (ex.NativeError == 25035)
                {
                    string message = ResourceStrings.GetString(2000334599);
                    string[] args = new string[1];
                    args[0] = filePath;
                    report.AddWarning(new MetaHolder(message, args));
                }
                else if (ex.NativeError == 25028)
                {
                    report.AddWarning(new MetaHolder(ResourceStrings.GetString(2000334641)));
                }
                else
                {
                    report.AddWarning(new MetaHolder(ResourceStrings.GetString(2000337208)));
                }
            } catch (System.Exception ex) {
                ErrorLog.LogException(ex);
                report.AddWarning(new MetaHolder(ResourceStrings.GetString(2000337208)));
            }
        } finally {
            // Runs on every path, errors included, so the connection bound in DataAccess by the
            // steps is always released.
            DataAccess.ReleaseConnection();
        }
        return report;
    }

    /// <summary>
    /// Loads the file into a new Document2 through the resolved ImportService, then upgrades each
    /// group that has no shifts. A report whose IsDirty is false ends the import at once and is
    /// returned as is. Otherwise the last report produced gets the document as its context after
    /// the document's upgrade info is reset.
    /// </summary>
    public ValidationReport ImportFile(string filePath, string employerName, string targetVersion) {
        ImportService importService = default;
        Document2 document = default;
        ValidationReport report = new ValidationReport();
        try {
            importService = ServiceLocator.GetService().Resolve<ImportService>();
            document = new Document2();
            document.SetEmployerName(employerName);
            document.SetFilePath(filePath);
            document.SetFileName(System.IO.Path.GetFileName(filePath));
            report = importService.LoadDocument(document, filePath, targetVersion);
            if (!report.IsDirty()) {
                return report;
            }
            // Each upgraded group replaces report, so only the latest group's report survives the
            // loop.
            foreach (RosterGroup group in document.GetGroups()) {
                if (!group.HasShifts()) {
                    report = importService.UpgradeGroup(group, targetVersion);
                    if (!report.IsDirty()) {
                        return report;
                    }
                }
            }
            document.ResetUpgradeInfo();
            report.SetContext(document);
        } catch (System.Exception ex) {
            ErrorLog.LogException(ex);
            // Any exception discards partial results and returns a new report built from the
            // generic message and true.
            return new ValidationReport(ResourceStrings.GetString(2000337208), true);
        }
        return report;
    }

    /// <summary>
    /// Each step runs when the stored version is below that step's threshold and the threshold does
    /// not exceed targetVersion. The stored version is read once, so every check compares against
    /// it. Example: a file below the first two thresholds with a target between the second and
    /// third runs steps 1 and 2 only. Each step replaces report, so the last step run decides
    /// whether the schema version is updated.
    /// </summary>
    private ValidationReport runDatabaseCommands(string currentVersion, System.Data.SqlServerCe.SqlCeConnection conn, string targetVersion, CatalogContext catalog) {
        ValidationReport report = new ValidationReport();
        Document2 versionInfo = new Document2();
        versionInfo.SetVersion(currentVersion);
        DataAccess.EstablishConnection(conn);
        if (VersionComparer.IsNumericLess(versionInfo.GetVersion(), ResourceStrings.GetString(2000339045)))
        {
            if (VersionComparer.IsNumericLessOrEqual(ResourceStrings.GetString(2000339045), targetVersion)) {
                report = runUpgradeStep1(conn);
            }
        }

        if (VersionComparer.IsNumericLess(versionInfo.GetVersion(), ResourceStrings.GetString(2000342929)) && VersionComparer.IsNumericLessOrEqual(ResourceStrings.GetString(2000342929), targetVersion))
        {
            report = runUpgradeStep2(conn);
        }

        if (VersionComparer.IsNumericLess(versionInfo.GetVersion(), ResourceStrings.GetString(2000342941)) && VersionComparer.IsNumericLessOrEqual(ResourceStrings.GetString(2000342941), targetVersion))
        {
            report = runUpgradeStep3(conn);
        }

        if (VersionComparer.IsNumericLess(versionInfo.GetVersion(), ResourceStrings.GetString(2000342921)) && VersionComparer.IsNumericLessOrEqual(ResourceStrings.GetString(2000342921), targetVersion))
        {
            report = runUpgradeStep4(conn);
        }

        if (report.IsDirty())
        {
            // Caps the recorded version at the fourth step's threshold: a lower target is written
            // as is, and a higher one is written as that threshold.
            string appliedVersion = VersionComparer.IsNumericLess(targetVersion, ResourceStrings.GetString(2000342921)) ? targetVersion : ResourceStrings.GetString(2000342921);
            DataAccess.EstablishConnection(conn);
            DataAccess.UpdateSchemaVersion(targetVersion, appliedVersion);
        }

        return report;
    }

    /// <summary>
    /// Runs one embedded script and returns a new report, so a failure reaches the caller only as
    /// an exception.
    /// </summary>
    private ValidationReport runUpgradeStep1(System.Data.SqlServerCe.SqlCeConnection dbConn) {
        DataAccess.EstablishConnection(dbConn);
        DatabaseHelper.ExecuteScriptResource(ResourceStrings.GetString(2000342965), dbConn);
        return new ValidationReport();
    }

    private ValidationReport runUpgradeStep2(System.Data.SqlServerCe.SqlCeConnection dbConn) {
        DataAccess.EstablishConnection(dbConn);
        DatabaseHelper.ExecuteScriptResource(ResourceStrings.GetString(2000343004), dbConn);
        return new ValidationReport();
    }

    /// <summary>
    /// After its script, updates fields 14 and 15, sets both to size 10, then resets the values of
    /// 14 and rebuilds the index of 15.
    /// </summary>
    private ValidationReport runUpgradeStep3(System.Data.SqlServerCe.SqlCeConnection dbConn) {
        DataAccess.EstablishConnection(dbConn);
        DatabaseHelper.ExecuteScriptResource(ResourceStrings.GetString(2000343015), dbConn);
        DataAccess.UpdateField(14, null, null, false, true);
        DataAccess.UpdateField(15, null, null, false, true);
        DataAccess.SetFieldSize(14, 10, true);
        DataAccess.SetFieldSize(15, 10, true);
        DataAccess.ResetFieldValues(14);
        DataAccess.RebuildFieldIndex(15);
        return new ValidationReport();
    }

    /// <summary>
    /// After its script, applies three calls to each of fields 16 to 19 in turn: UpdateField,
    /// SetFieldSize with 10, 5, 5 and 10, then SetFieldDefault with 5, 0, 0 and null, all using one
    /// shared resource string.
    /// </summary>
    private ValidationReport runUpgradeStep4(System.Data.SqlServerCe.SqlCeConnection dbConn) {
        DataAccess.EstablishConnection(dbConn);
        DatabaseHelper.ExecuteScriptResource(ResourceStrings.GetString(2000342798), dbConn);
        DataAccess.UpdateField(16, null, null, false, true);
        DataAccess.SetFieldSize(16, 10, true);
        DataAccess.SetFieldDefault(16, 5, ResourceStrings.GetString(2000338441));
        DataAccess.UpdateField(17, null, null, false, true);
        DataAccess.SetFieldSize(17, 5, true);
        DataAccess.SetFieldDefault(17, 0, ResourceStrings.GetString(2000338441));
        DataAccess.UpdateField(18, null, null, false, true);
        DataAccess.SetFieldSize(18, 5, true);
        DataAccess.SetFieldDefault(18, 0, ResourceStrings.GetString(2000338441));
        DataAccess.UpdateField(19, null, null, false, true);
        DataAccess.SetFieldSize(19, 10, true);
        DataAccess.SetFieldDefault(19, null, ResourceStrings.GetString(2000338441));
        return new ValidationReport();
    }
}
