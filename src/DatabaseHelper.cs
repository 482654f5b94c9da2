/*
 * Builds SQL Server Compact connection strings and uses them to test, create and compact database
 * files. Passwords arrive encrypted and are decrypted through SecretStore with the same pair of
 * resource arguments. When no password is supplied, a default decrypted once from app settings is
 * used. TryConnect, TryCreateDatabase and CompactDatabase turn failures into a ValidationReport
 * holding a warning and the exception, while the connection-string builders and
 * ExecuteScriptResource log and rethrow. TryCreateDatabase creates the file, builds the schema
 * through DataAccess, then runs an embedded script on the same connection.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;

internal static class DatabaseHelper
{
    /// <summary>
    /// Holds the decrypted default password, set once by the static constructor. If that decryption
    /// throws, the type initializer fails and every later use of the class throws
    /// TypeInitializationException.
    /// </summary>
    static string sqlCeReader;

    static DatabaseHelper()
    {
        string committedUserDb = SOLMERENRoster.AppSettings.Default.DefaultMdp;
        sqlCeReader = SecretStore.Decrypt(committedUserDb, ResourceStrings.GetString(2000331189), ResourceStrings.GetString(2000331220));
    }

    /// <summary>
    /// Differs from BuildConnectionString only in the format resource and in passing the system
    /// temp folder as the third argument instead of a mode. CompactDatabase uses it for both source
    /// and target.
    /// </summary>
    public static string BuildTempPathConnectionString(string path, string password)
    {
        try
        {
            string connectionPassword = sqlCeReader;
            // A null or empty password falls back to the default password.
            if (!string.IsNullOrEmpty(password))
            {
                connectionPassword = SecretStore.Decrypt(password, ResourceStrings.GetString(2000331189), ResourceStrings.GetString(2000331220));
            }

            return string.Format(ResourceStrings.GetString(2000331067), path, connectionPassword, Path.GetTempPath());
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
            // Rethrowing keeps the failure visible to the caller after it has been logged.
            throw;
        }
    }

    public static string BuildConnectionString(string path, string password)
    {
        try
        {
            // The mode argument is chosen by whether the path starts with a given resource prefix.
            string mode = path.StartsWith(ResourceStrings.GetString(2000330974)) ? ResourceStrings.GetString(2000330997) : ResourceStrings.GetString(2000330951);

            string connectionPassword = sqlCeReader;
            if (!string.IsNullOrEmpty(password))
            {
                connectionPassword = SecretStore.Decrypt(password, ResourceStrings.GetString(2000331189), ResourceStrings.GetString(2000331220));
            }

            return string.Format(ResourceStrings.GetString(2000330981), path, connectionPassword, mode);
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
            throw;
        }
    }

    /// <summary>
    /// Returns true only if the connection opens, the probe query runs and, when checkVersion is
    /// set, the version check passes. BuildConnectionString is called outside the try, so its
    /// exceptions reach the caller rather than the report.
    /// </summary>
    public static bool TryConnect(string path, string password, bool checkVersion, out ValidationReport errors)
    {
        errors = new ValidationReport();
        string connection = BuildConnectionString(path, password);

        try
        {
            using (SqlCeConnection conn = new SqlCeConnection(connection))
            {
                conn.Open();

                using (SqlCeCommand cmd = new SqlCeCommand(ResourceStrings.GetString(2000330858), conn))
                {
                    cmd.ExecuteReader();
                }

                if (checkVersion)
                {
                    using (SqlCeCommand cmd = new SqlCeCommand(ResourceStrings.GetString(2000334773), conn))
                    {
                        string version = (string)cmd.ExecuteScalar();
                        // When IsNumericLess holds for the resource value and the stored version,
                        // a warning naming that version is added and the method returns false.
                        if (VersionComparer.IsNumericLess(ResourceStrings.GetString(2000334785), version))
                        {
                            errors.AddWarning(new MetaHolder(ResourceStrings.GetString(2000334797), new string[] { ResourceStrings.GetString(2000336770), version }));
                            return false;
                        }
                    }
                }
            }
        }
        catch (SqlCeException ex)
        {
            // The path is stored as the log context before logging, so the log entry can be tied
            // to the file.
            ErrorLog.SetLastMessage(ResourceStrings.GetString(2000334847) + path);
            ErrorLog.LogException(ex);

            if (ex.NativeError == 25035)
            {
                errors.AddWarning(new MetaHolder(ResourceStrings.GetString(2000334599), new string[] { path }));
            }
            else if (ex.NativeError == 25028)
            {
                errors.AddWarning(new MetaHolder(ResourceStrings.GetString(2000334641)));
            }
            else
            {
                // For these two codes the method returns before the shared Add below. The
                // exception is therefore recorded only when the lowercased path ends with one of
                // the two resource suffixes, and it is never added twice.
                if (ex.NativeError == 25017 || ex.NativeError == 25011)
                {
                    errors.AddWarningMessage(ResourceStrings.GetString(2000334627), new string[0]);
                    if (path.ToLower().EndsWith(ResourceStrings.GetString(2000337164)) || path.ToLower().EndsWith(ResourceStrings.GetString(2000334637)))
                    {
                        errors.GetExceptions().Add(ex);
                    }
                    return false;
                }

                errors.AddWarning(new MetaHolder(ResourceStrings.GetString(2000337208)));
            }

            errors.GetExceptions().Add(ex);
            return false;
        }
        catch (Exception ex)
        {
            ErrorLog.SetLastMessage(ResourceStrings.GetString(2000334847) + path);
            ErrorLog.LogException(ex);
            errors.AddWarning(new MetaHolder(ResourceStrings.GetString(2000337208)));
            errors.GetExceptions().Add(ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Splits an embedded script on a separator and runs each fragment in order on one command.
    /// Fragments that are blank or contain a marker string are skipped. For fragments [A, blank,
    /// B-with-marker, C], it runs A with count 1 and C with count 2, and a failure in C logs 2 and
    /// C's text before rethrowing. The connection is opened if needed but not closed here.
    /// </summary>
    public static void ExecuteScriptResource(string resourceName, SqlCeConnection connection)
    {
        // An unknown resource name yields a null stream, which makes the StreamReader constructor
        // throw.
        using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName)))
        {
            string script = reader.ReadToEnd();
            string[] commands = script.Split(new string[] { ResourceStrings.GetString(2000334681) }, StringSplitOptions.RemoveEmptyEntries);

            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            using (SqlCeCommand cmd = connection.CreateCommand())
            {
                int count = 0;
                string current = string.Empty;
                try
                {
                    foreach (string command in commands)
                    {
                        if (!command.Contains(ResourceStrings.GetString(2000334664)) && command.Trim() != string.Empty)
                        {
                            count++;
                            current = command;
                            cmd.CommandText = command;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteLog(ex, string.Concat(new string[]
                    {
                        ResourceStrings.GetString(2000334705),
                        count.ToString(),
                        ResourceStrings.GetString(2000334701),
                        current,
                        ResourceStrings.GetString(2000334468)
                    }));
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// The database file must be created before a connection can open it. The script then runs
    /// after CreateSchema on the same open connection.
    /// </summary>
    public static bool TryCreateDatabase(string connection, string path, out ValidationReport errors)
    {
        errors = new ValidationReport();

        try
        {
            using (SqlCeEngine engine = new SqlCeEngine(connection))
            {
                engine.CreateDatabase();

                using (SqlCeConnection conn = new SqlCeConnection(connection))
                {
                    conn.Open();
                    DataAccess.CreateSchema(conn);
                    ExecuteScriptResource(ResourceStrings.GetString(2000334477), conn);
                    conn.Close();
                }
            }
        }
        catch (SqlCeException ex)
        {
            ErrorLog.LogException(ex);

            // Each known native error code gets its own message, and any other code gets the
            // generic message.
            if (ex.NativeError == 25118)
            {
                errors.AddWarning(new MetaHolder(ResourceStrings.GetString(2000334556), new string[] { ResourceStrings.GetString(2000336770) }));
            }
            else if (ex.NativeError == 25035)
            {
                errors.AddWarning(new MetaHolder(ResourceStrings.GetString(2000334599), new string[] { path }));
            }
            else if (ex.NativeError == 25039)
            {
                errors.AddWarning(new MetaHolder(ResourceStrings.GetString(2000334542), new string[] { path }));
            }
            else
            {
                errors.AddWarning(new MetaHolder(ResourceStrings.GetString(2000337208)));
            }

            errors.GetExceptions().Add(ex);
            return false;
        }
        catch (DllNotFoundException ex)
        {
            ErrorLog.LogException(ex);
            errors.AddWarning(new MetaHolder(ResourceStrings.GetString(2000337047), new string[] { ResourceStrings.GetString(2000336770) }));
            errors.GetExceptions().Add(ex);
            return false;
        }
        catch (PathTooLongException ex)
        {
            ErrorLog.LogException(ex);
            errors.AddWarning(new MetaHolder(ResourceStrings.GetString(2000334584), new string[] { path, 260.ToString() }));
            errors.GetExceptions().Add(ex);
            return false;
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
            errors.AddWarning(new MetaHolder(ResourceStrings.GetString(2000337208)));
            errors.GetExceptions().Add(ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Does nothing, leaving an empty report, when the old and new passwords are equal. Otherwise
    /// it compacts with the old-password string as the source and the new-password string as the
    /// destination, both built for the same path. Exceptions from building the strings are thrown
    /// rather than reported.
    /// </summary>
    public static void CompactDatabase(Document2 document, string path, out ValidationReport errors)
    {
        errors = new ValidationReport();

        if (document.GetPassword() != document.GetNewPassword())
        {
            string target = BuildTempPathConnectionString(path, document.GetNewPassword());
            string source = BuildTempPathConnectionString(path, document.GetPassword());

            try
            {
                using (SqlCeEngine engine = new SqlCeEngine(source))
                {
                    engine.Compact(target);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.LogException(ex);
                errors.AddWarningMessage(ResourceStrings.GetString(2000337208), new string[0]);
                errors.GetExceptions().Add(ex);
            }
        }
    }
}
