using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Transactions;

/// <summary>
/// Provides functionality for loading a catalog from a database and saving it to a database.
/// </summary>
internal sealed class DatabaseImporter : DocumentService
{
    #region private fields

    /// <summary>
    /// The source that reads and writes profile data.
    /// </summary>
    private ProfileSource profileSource;

    /// <summary>
    /// The source that reads and writes invoice data.
    /// </summary>
    private InvoiceSource invoiceSource;

    /// <summary>
    /// The source that reads and writes customer data.
    /// </summary>
    private CustomerSource customerSource;

    /// <summary>
    /// The source that reads and writes audit data.
    /// </summary>
    private AuditRecord auditRecord;

    /// <summary>
    /// The source that reads and writes shipment data.
    /// </summary>
    private ShipmentSource shipmentSource;

    /// <summary>
    /// The source that reads and writes payment data.
    /// </summary>
    private PaymentSource paymentSource;

    #endregion

    #region public methods

    /// <summary>
    /// Loads the catalog from the specified database file using the default suffix.
    /// </summary>
    /// <param name="catalog">The catalog to load the data into.</param>
    /// <param name="filePath">A full path to the database file.</param>
    /// <returns>An object that describes the status of the operation.</returns>
    public ResultLog ImportFromFile(EntityCatalog catalog, string filePath)
    {
        return ValidateAndImport(catalog, filePath, Strings.Get(607506726));
    }

    /// <summary>
    /// Checks the specified database file and loads the catalog from it.
    /// </summary>
    /// <param name="catalog">The catalog to load the data into.</param>
    /// <param name="filePath">A full path to the database file.</param>
    /// <param name="suffix">A suffix passed to the data sources.</param>
    /// <returns>An object that describes the status of the operation.</returns>
    public ResultLog ValidateAndImport(EntityCatalog catalog, string filePath, string suffix)
    {
        // Despite its name this value is used as the connection string when the catalog is loaded.
        string connectionString = SqlCeDatabaseHelper.BuildTempPathConnectionString(filePath, catalog.GetPrefix());
        if (!File.Exists(filePath))
        {
            return new ResultLog(new ErrorMessage(Strings.Get(607511437), new string[] { filePath }));
        }
        ResultLog result;
        // The connection is tested before anything is loaded, so an unreadable file returns the
        // helper's result and leaves the catalog untouched.
        if (!SqlCeDatabaseHelper.TryConnect(filePath, catalog.GetPrefix(), true, out result))
        {
            return result;
        }

        try
        {
            LoadCatalog(catalog, connectionString, suffix);
        }
        catch (Exception exception)
        {
            ErrorLogger.LogError(exception);
            return new ResultLog(Strings.Get(607516058), true, exception);
        }

        return new ResultLog();
    }

    /// <summary>
    /// Loads the data of the specified folder from the database file of its catalog using the default suffix.
    /// </summary>
    /// <param name="folder">The folder to load the data for.</param>
    /// <returns>An object that describes the status of the operation.</returns>
    public ResultLog ApplyToDatabase(Folder folder)
    {
        return ApplyToDatabaseFile(folder, Strings.Get(607506726));
    }

    /// <summary>
    /// Loads the data of the specified folder from the database file of its catalog.
    /// </summary>
    /// <param name="folder">The folder to load the data for.</param>
    /// <param name="suffix">A suffix passed to the data sources.</param>
    /// <returns>An object that describes the status of the operation.</returns>
    public ResultLog ApplyToDatabaseFile(Folder folder, string suffix)
    {
        SqlCeConnection connection = null;
        try
        {
            // The subtitle path is tried first and the description path is the fallback; if
            // neither file exists no connection is opened.
            if (File.Exists(folder.Navigator().GetSubtitle()))
            {
                connection = new SqlCeConnection(SqlCeDatabaseHelper.BuildTempPathConnectionString(folder.Navigator().GetSubtitle(), folder.Navigator().GetPrefix()));
            }
            else if (File.Exists(folder.Navigator().GetDescription()))
            {
                connection = new SqlCeConnection(SqlCeDatabaseHelper.BuildTempPathConnectionString(folder.Navigator().GetDescription(), folder.Navigator().GetPrefix()));
            }
            else
            {
                return new ResultLog(Strings.Get(607511437), true);
            }
            // The connection is disposed and DataAccess is cleared on every path, including when
            // loading the folder throws.
            using (connection)
            {
                connection.Open();
                DataAccess.SetConnection(connection);
                try
                {
                    LoadFolder(folder.Navigator(), folder, suffix);
                    return new ResultLog();
                }
                finally
                {
                    DataAccess.CloseConnection();
                }
            }
        }
        catch (Exception exception)
        {
            ErrorLogger.LogError(exception);
            return new ResultLog(Strings.Get(607516058), true, exception);
        }
    }

    /// <summary>
    /// Saves the catalog to the specified database file.
    /// </summary>
    /// <param name="catalog">The catalog to save.</param>
    /// <param name="filePath">A full path to the database file.</param>
    /// <param name="source">The source of the database content.</param>
    /// <param name="templatePath">A full path to the database file to copy when the catalog's own file is missing.</param>
    /// <param name="skipCompact">True to skip compacting the database after saving.</param>
    /// <returns>An object that describes the status of the operation.</returns>
    public ResultLog ImportWithMode(EntityCatalog catalog, string filePath, ContentSource source, string templatePath, bool skipCompact)
    {
        // The 260 limit is compared against the length plus one per directory separator, so a path
        // of 250 characters with 10 separators is already rejected.
        if (filePath.Length + filePath.Count(c => c == Path.DirectorySeparatorChar) >= 260)
        {
            return new ResultLog(new ErrorMessage(Strings.Get(607511523), new string[] { filePath, 260.ToString() }));
        }
        string connectionString = SqlCeDatabaseHelper.BuildConnectionString(filePath, catalog.GetPrefix());
        bool created = false;
        // Any connection held by DataAccess is closed first, because the file may be overwritten
        // or deleted below while it is open.
        DataAccess.CloseConnection();

        // Determine database content source.
        ResultLog result;
        if (source == ContentSource.file)
        {
            try
            {
                if (File.Exists(catalog.GetSubtitle()))
                {
                    // The catalog's own file is preferred over the template, and either copy
                    // overwrites an existing file at filePath.
                    File.Copy(catalog.GetSubtitle(), filePath, true);
                }
                else if (File.Exists(templatePath))
                {
                    File.Copy(templatePath, filePath, true);
                }
                else
                {
                    return new ResultLog(new ErrorMessage(Strings.Get(607511437), new string[] { filePath }));
                }
            }
            catch (IOException ioException)
            {
                ErrorLogger.LogError(ioException);
                // A missing directory or source file is reported against the catalog's file; other
                // I/O errors are reported against the target path.
                if (ioException is DirectoryNotFoundException || ioException is FileNotFoundException)
                {
                    return new ResultLog(new ErrorMessage(Strings.Get(607511437), new string[] { catalog.GetSubtitle() }));
                }
                return new ResultLog(new ErrorMessage(Strings.Get(607511465), new string[] { filePath }), ioException);
            }
            catch (Exception exception)
            {
                ErrorLogger.LogError(exception);
                return new ResultLog(Strings.Get(607516058), true, exception);
            }
        }
        else if (source == ContentSource.onlyStructure)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    // The target is removed first so the schema is always created in a fresh file.
                    File.Delete(filePath);
                }
            }
            catch (Exception exception)
            {
                ErrorLogger.LogError(exception);
                return new ResultLog(new ErrorMessage(Strings.Get(607511509), new string[] { filePath }), exception);
            }

            // If creating the schema fails, any partial file is deleted on a best-effort basis and
            // the helper's result is returned.
            if (!SqlCeDatabaseHelper.TryCreateDatabase(connectionString, filePath, out result))
            {
                // Database schema not created.
                if (File.Exists(filePath))
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception exception)
                    {
                        ErrorLogger.LogError(exception);
                    }
                }
                return result;
            }
            created = true;
        }
        else if (source == ContentSource.useCurrentFile)
        {
            // Check selected database for availability and name.
            if (!File.Exists(filePath))
            {
                if (File.Exists(templatePath))
                {
                    try
                    {
                        // Without the overwrite flag this copy fails if the file appears in the
                        // meantime, so an existing database is never replaced here.
                        File.Copy(templatePath, filePath);
                    }
                    catch (Exception exception)
                    {
                        ErrorLogger.LogError(exception);
                        return new ResultLog(new ErrorMessage(Strings.Get(607511495), new string[] { templatePath }), exception);
                    }
                }
                else
                {
                    return new ResultLog(Strings.Get(607511437), true);
                }
            }
            else if (!SqlCeDatabaseHelper.TryConnect(filePath, catalog.GetPrefix(), false, out result))
            {
                return result;
            }
        }

        bool saved = false;
        try
        {
            // saved becomes true only after the transaction commits, which is what keeps the
            // finally block from deleting the file.
            SaveCatalog(catalog, created, connectionString);
            saved = true;
            ResultLog compactResult = new ResultLog();
            if (!skipCompact)
            {
                // Compacting runs after the commit, so a compact failure is reported through
                // compactResult while the saved data stays in the file.
                SqlCeDatabaseHelper.CompactDatabase(catalog, filePath, out compactResult);
            }
            return compactResult;
        }
        catch (SqlCeException sqlException)
        {
            ErrorLogger.LogError(sqlException);
            // Native error codes 25035, 25039 and 25118 each map to a specific readable message;
            // any other SQL Server Compact error falls back to the generic message.
            if (sqlException.NativeError == 25035)
            {
                return new ResultLog(new ErrorMessage(Strings.Get(607511465), new string[] { filePath }), sqlException);
            }
            else if (sqlException.NativeError == 25039)
            {
                return new ResultLog(new ErrorMessage(Strings.Get(607511509), new string[] { filePath }), sqlException);
            }
            else if (sqlException.NativeError == 25118)
            {
                return new ResultLog(new ErrorMessage(Strings.Get(607506883), new string[] { Strings.Get(607515234) }), sqlException);
            }
            return new ResultLog(Strings.Get(607516058), true, sqlException);
        }
        catch (Exception exception)
        {
            ErrorLogger.LogError(exception);
            return new ResultLog(Strings.Get(607516058), true, exception);
        }
        finally
        {
            if (!saved)
            {
                // Only a file created from the empty schema in this call is deleted on failure; a
                // copied or existing file is left in place even when the save fails.
                if (created && File.Exists(filePath))
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception exception)
                    {
                        ErrorLogger.LogError(exception);
                    }
                }
            }
            DataAccess.CloseConnection();
        }
    }

    #endregion

    #region private methods

    /// <summary>
    /// Loads the catalog from the database.
    /// </summary>
    /// <param name="catalog">The catalog to load the data into.</param>
    /// <param name="connectionString">A connection string of the database.</param>
    /// <param name="suffix">A suffix passed to the data sources.</param>
    /// <returns>True on success.</returns>
    private bool LoadCatalog(EntityCatalog catalog, string connectionString, string suffix)
    {
        SqlCeConnection connection = new SqlCeConnection(connectionString);
        using (connection)
        {
            connection.Open();
            DataAccess.SetConnection(connection);
            try
            {
                int targetId;
                // targetId receives the stored entry id, and -1 means no entry was stored.
                Shipments.LoadShipments(catalog, suffix, out targetId);
                // Each Resolve step follows the loads whose data it links, so changing this order
                // can leave references unresolved.
                Shipments.ResolveShipments(catalog);
                LoadAudits(catalog, suffix);
                Invoices.LoadInvoices(catalog);
                Invoices.ResolveInvoices(catalog);
                Profiles.LoadProfiles(catalog, suffix);
                Payments.LoadPayments(catalog, suffix);
                Profiles.ResolveProfiles(catalog);
                Profiles.ResolveProfileLinks(catalog);
                // Select the stored entry.
                if (targetId != -1)
                {
                    catalog.SelectEntry(catalog.GetEntries().Find(x => x.GetPrimaryId() == targetId));
                }
                // If the stored entry is missing or was not found, the last active entry is
                // selected; with no active entries nothing is selected.
                if (catalog.GetSelectedEntry() == null && catalog.GetActiveEntries().Length > 0)
                {
                    catalog.SelectEntry(catalog.GetActiveEntries()[catalog.GetActiveEntries().Length - 1]);
                }
                if (catalog.GetSelectedEntry() != null)
                {
                    // Only the selected folder and its parent are fully loaded here; other folders
                    // load later through ApplyToDatabaseFile.
                    LoadFolder(catalog, catalog.GetSelectedEntry(), suffix);
                    if (catalog.GetSelectedEntry().Parent() != null)
                    {
                        LoadFolder(catalog, catalog.GetSelectedEntry().Parent(), suffix);
                    }
                }
                // When the selected folder is still not loaded after LoadFolder, its neighbours
                // are loaded as well and enabled items are carried across the boundary: the
                // previous folder's last record feeds the selected first record, and the selected
                // last record feeds the next folder's first record.
                if (catalog.GetSelectedEntry() != null && !catalog.GetSelectedEntry().IsLoaded())
                {
                    Folder previous = catalog.GetSelectedEntry().NavigateUp();
                    Folder next = catalog.GetSelectedEntry().NavigateDown();
                    if (previous != null)
                    {
                        LoadFolder(catalog, previous, suffix);
                        List<TrackedItem> items = catalog.GetSelectedEntry().FirstRecord().GetItemList();
                        items.AddRange(previous.LastRecord().GetItems().Where(x => x.Style().IsEnabled()));
                    }
                    if (next != null)
                    {
                        LoadFolder(catalog, next, suffix);
                        List<TrackedItem> nextItems = next.FirstRecord().GetItemList();
                        nextItems.AddRange(catalog.GetSelectedEntry().LastRecord().GetItems().Where(x => x.Style().IsEnabled()));
                        next.SetSorted(true);
                    }
                    // Sorted is set for the selected folder even though IsLoaded was false.
                    catalog.GetSelectedEntry().SetSorted(true);
                }
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
        // The method always returns true; failures surface as exceptions.
        return true;
    }

    /// <summary>
    /// Loads the data of a folder from the database.
    /// </summary>
    /// <param name="catalog">The catalog that holds the folder.</param>
    /// <param name="folder">The folder to load the data for.</param>
    /// <param name="suffix">A suffix passed to the data sources.</param>
    private void LoadFolder(EntityCatalog catalog, Folder folder, string suffix)
    {
        // A null folder, such as a missing parent or neighbour, is ignored.
        if (folder == null)
        {
            return;
        }
        Customers.LoadFolderCustomers(catalog, folder, suffix);
        Customers.LoadFolderContacts(catalog, folder, suffix);
        Profiles.LoadFolderProfiles(catalog, folder, suffix);
        // Profile links are resolved after the folder's profiles and customers are loaded, and
        // before addresses and invoices that may depend on them.
        Profiles.ResolveFolderProfiles(catalog, folder);
        Profiles.ResolveFolderProfileLinks(catalog, folder);
        Customers.LoadFolderAddresses(catalog, folder, suffix);
        Invoices.LoadFolderInvoices(folder);
        // The folder is marked before the IsLoaded check, and sorting is only flagged when the
        // folder reports itself as loaded.
        folder.SetDataLoaded(true);
        if (folder.IsLoaded())
        {
            folder.SetSorted(true);
        }
    }

    /// <summary>
    /// Loads the audit data of the catalog from the database.
    /// </summary>
    /// <param name="catalog">The catalog to load the data into.</param>
    /// <param name="suffix">A suffix passed to the data sources.</param>
    private void LoadAudits(EntityCatalog catalog, string suffix)
    {
        Audits.LoadAuditHeaders(catalog, suffix);
        Audits.LoadAuditEntries(catalog, suffix);
        Audits.LoadAuditDetails(catalog, suffix);
        // Entries are resolved only after headers, entries and details are all loaded; the
        // remaining links are resolved at the end.
        Audits.ResolveAuditEntries(catalog);
        Audits.LoadAuditNotes(catalog, suffix);
        Audits.LoadAuditChanges(catalog, suffix);
        Audits.LoadAuditUsers(catalog, suffix);
        Audits.ResolveAuditLinks(catalog);
    }

    /// <summary>
    /// The source that reads and writes profile data.
    /// </summary>
    private ProfileSource Profiles
    {
        get
        {
            return profileSource;
        }
        set
        {
            profileSource = value;
        }
    }

    /// <summary>
    /// The source that reads and writes invoice data.
    /// </summary>
    private InvoiceSource Invoices
    {
        get
        {
            return invoiceSource;
        }
        set
        {
            invoiceSource = value;
        }
    }

    /// <summary>
    /// The source that reads and writes customer data.
    /// </summary>
    private CustomerSource Customers
    {
        get
        {
            return customerSource;
        }
        set
        {
            customerSource = value;
        }
    }

    /// <summary>
    /// The source that reads and writes audit data.
    /// </summary>
    private AuditRecord Audits
    {
        get
        {
            return auditRecord;
        }
        set
        {
            auditRecord = value;
        }
    }

    /// <summary>
    /// The source that reads and writes shipment data.
    /// </summary>
    private ShipmentSource Shipments
    {
        get
        {
            return shipmentSource;
        }
        set
        {
            shipmentSource = value;
        }
    }

    /// <summary>
    /// The source that reads and writes payment data.
    /// </summary>
    private PaymentSource Payments
    {
        get
        {
            return paymentSource;
        }
        set
        {
            paymentSource = value;
        }
    }

    /// <summary>
    /// Saves the catalog to the database in a single transaction.
    /// </summary>
    /// <param name="catalog">The catalog to save.</param>
    /// <param name="isNewDatabase">True if the database was created from the schema.</param>
    /// <param name="connectionString">A connection string of the database.</param>
    /// <returns>True on success.</returns>
    private bool SaveCatalog(EntityCatalog catalog, bool isNewDatabase, string connectionString)
    {
        // RequiresNew keeps these writes out of any ambient transaction, and a scope left without
        // Complete rolls every write back when it is disposed; the five-minute timeout bounds the
        // whole save.
        TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.FromMinutes(5));
        using (scope)
        {
            SqlCeConnection connection = new SqlCeConnection(connectionString);
            using (connection)
            {
                connection.Open();
                DataAccess.SetConnection(connection);
                // Audits are written before the inner try, so a failure here leaves the connection
                // set in DataAccess until the caller's finally closes it.
                SaveAudits(catalog, isNewDatabase);
                try
                {
                    Profiles.SaveProfiles(catalog, isNewDatabase);
                    Payments.SavePayments(catalog, isNewDatabase);
                    Customers.SaveCustomers(catalog, isNewDatabase);
                    Customers.SaveContacts(catalog, isNewDatabase);
                    Profiles.SaveProfileDetails(catalog, isNewDatabase);
                    Profiles.SaveProfileSettings(catalog, isNewDatabase);
                    Customers.SaveAddresses(catalog, isNewDatabase);
                    Profiles.SaveProfileGroups(catalog, isNewDatabase);
                    Profiles.SaveProfileLinks(catalog, isNewDatabase);
                    Profiles.SaveProfileHistory(catalog, isNewDatabase);
                    Audits.SaveAuditSummary(catalog, isNewDatabase);
                    Invoices.SaveInvoices(catalog, isNewDatabase);
                    Invoices.SaveInvoiceLinks(catalog, isNewDatabase);
                    Shipments.SaveShipments(catalog, isNewDatabase);
                    Shipments.SaveShipmentLinks(catalog, isNewDatabase);
                    // Complete is reached only after every save step succeeded; any exception
                    // skips it and the disposal of the scope discards all changes.
                    scope.Complete();
                    return true;
                }
                finally
                {
                    DataAccess.CloseConnection();
                }
            }
        }
    }

    /// <summary>
    /// Saves the audit data of the catalog to the database.
    /// </summary>
    /// <param name="catalog">The catalog to save.</param>
    /// <param name="isNewDatabase">True if the database was created from the schema.</param>
    private void SaveAudits(EntityCatalog catalog, bool isNewDatabase)
    {
        Audits.SaveAuditHeaders(catalog, isNewDatabase);
        Audits.SaveAuditEntries(catalog, isNewDatabase);
        Audits.SaveAuditDetails(catalog, isNewDatabase);
        Audits.SaveAuditNotes(catalog, isNewDatabase);
        Audits.SaveAuditChanges(catalog, isNewDatabase);
        Audits.SaveAuditUsers(catalog, isNewDatabase);
        Audits.SaveAuditLinks(catalog, isNewDatabase);
        Audits.SaveAuditState(catalog, isNewDatabase);
    }

    #endregion
}
