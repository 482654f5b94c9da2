/*
 * Builds SQL Server Compact connection strings and runs database tasks with them: opening a file
 * as a test, with an optional version check, running a script embedded in the assembly, creating a
 * database and compacting one. Passwords arrive encrypted and are decrypted with
 * CryptoHelper.DecryptTripleDes. When none is given, a value decrypted once from application
 * settings is used instead. The Try methods and CompactDatabase report failure through a
 * ResultLog, while the string builders and RunScriptResource log and rethrow.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;

internal sealed class SqlCeDatabaseHelper
{
    /// <summary>
    /// Used when a caller passes a null or empty password. It is set in the static constructor,
    /// before any static member runs.
    /// </summary>
    private static string defaultPassword;

    static SqlCeDatabaseHelper()
    {
        string savedMdp = SOLMERENRoster.AppSettings.Default.DefaultMdp;
        defaultPassword = CryptoHelper.DecryptTripleDes(savedMdp, Strings.atg(607513489), Strings.atg(607513522));
    }

    public static string BuildTempPathConnectionString(string file, string mdp)
    {
        try
        {
            string fileMdp = defaultPassword;

            if (!string.IsNullOrEmpty(mdp))
            {
                string decryptedMdp = CryptoHelper.DecryptTripleDes(mdp, Strings.atg(607513489), Strings.atg(607513522));
                fileMdp = decryptedMdp;
            }
            
            // Works like BuildConnectionString, except that the template also receives
            // Path.GetTempPath() as a third argument.
            string result = string.Format(Strings.atg(607510491), file, fileMdp, Path.GetTempPath());
            return result;
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex);
            throw;
        }
    }

    public static string BuildConnectionString(string file, string mdp)
    {
        try
        {
            string fileMdp = defaultPassword;

            if (!string.IsNullOrEmpty(mdp))
            {
                string decryptedMdp = CryptoHelper.DecryptTripleDes(mdp, Strings.atg(607513489), Strings.atg(607513522));
                fileMdp = decryptedMdp;
            }

            string result = string.Format(Strings.atg(607510084), file, fileMdp);
            return result;
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex);
            throw;
        }
    }

    public static bool TryConnect(string file, string mdp, bool checkVersion, out ResultLog log)
    {
        log = new ResultLog();
        // This is built outside the try, so a failure here is logged and rethrown rather than
        // recorded in log.
        string ccs = BuildConnectionString(file, mdp);

        try
        {
            using (var sqlCeConnection = new SqlCeConnection(ccs))
            {
                sqlCeConnection.Open();
                using (var cmd = new SqlCeCommand(Strings.atg(607510265), sqlCeConnection))
                {
                    cmd.ExecuteReader();
                }

                if (checkVersion)
                {
                    using (var cmd2 = new SqlCeCommand(Strings.atg(607506698), sqlCeConnection))
                    {
                        // A result that is not a string, such as DBNull, throws
                        // InvalidCastException, which the generic catch below handles.
                        string fileVersion = (string)cmd2.ExecuteScalar();
                        // Fails when VersionComparer reports the fixed version string as less than
                        // the file's version, and puts the file's version in the message.
                        if (VersionComparer.IsLessThan(Strings.atg(607506726), fileVersion))
                        {
                            log.AddMessage(new ErrorMessage(Strings.atg(607511055), new string[] { Strings.atg(607515234), fileVersion }));
                            return false;
                        }
                    }
                }
            }
        }
        catch (SqlCeException ex)
        {
            ErrorLogger.LogError(ex);
            if (ex.NativeError == 25035)
            {
                log.AddMessage(new ErrorMessage(Strings.atg(607511465), new string[] { file }));
            }
            else if(ex.NativeError == 25028)
            {
                log.AddMessage(new ErrorMessage(Strings.atg(607511069)));
            }
            else if (ex.NativeError == 25017 || ex.NativeError == 25011)
            {
                // These two codes return early, so the exception is recorded at most once, and
                // only when the lowercased file name ends in one of two suffixes.
                log.AddMessageWithArgs(Strings.atg(607511515), new string[0]);

                if (file.ToLower().EndsWith(Strings.atg(607516014)) || file.ToLower().EndsWith(Strings.atg(607506770)))
                {
                    log.GetErrors().Add(ex);
                }

                return false;
            }
            else
            {
                log.AddMessage(new ErrorMessage(Strings.atg(607516058)));
            }

            // Every other SqlCeException path records its message and then the exception itself.
            log.GetErrors().Add(ex);
            return false;
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex);
            log.AddMessage(new ErrorMessage(Strings.atg(607516058)));
            log.GetErrors().Add(ex);
            return false; 
        }

        return true;
    }

    public static void RunScriptResource(string resourceName, SqlCeConnection connection)
    {
        string sqlScript;

        using (Stream stm = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
        using (var streamReader = new StreamReader(stm))
        {
            sqlScript = streamReader.ReadToEnd();
        }
        // Empty pieces are dropped here. Pieces containing a second marker string, or holding only
        // whitespace, are skipped below and not counted.
        string[] sqlCommands = sqlScript.Split(new[] { Strings.atg(607506766) }, StringSplitOptions.RemoveEmptyEntries);

        // The connection is opened only if needed and is not closed afterwards, so the caller
        // keeps ownership of it.
        if (connection.State != ConnectionState.Open)
        {
            connection.Open();
        }

        using (SqlCeCommand command = connection.CreateCommand())
        {
            int currentCount = 0;
            string currentCommand = string.Empty;

            try
            {
                foreach (string sqlCommand in sqlCommands)
                {
                    if (!sqlCommand.Contains(Strings.atg(607506815)) && sqlCommand.Trim() != string.Empty)
                    {
                        // currentCount is the 1-based number of statements sent. With pieces
                        // [stmt1, skipped piece, stmt2], a failure in stmt2 logs 2 together with
                        // stmt2's text.
                        currentCount++;
                        currentCommand = sqlCommand;
                        command.CommandText = sqlCommand;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex, Strings.atg(607506806) + currentCount + Strings.atg(607506834) + currentCommand + Strings.atg(607506875));
                throw;
            }
        }
    }

    public static bool TryCreateDatabase(string connectionString, string file, out ResultLog log)
    {
        log = new ResultLog();

        try
        {
            // The file is created first; then a separate connection opens it and runs the embedded
            // script named by the resource string.
            using (var trucE = new SqlCeEngine(connectionString))
            {
                trucE.CreateDatabase();
                using (var sqlCeConnection = new SqlCeConnection(connectionString))
                {
                    sqlCeConnection.Open();
                    RunScriptResource(Strings.atg(607506866),sqlCeConnection);
                    sqlCeConnection.Close();
                }
            }
        }
        catch (SqlCeException ex)
        {
            ErrorLogger.LogError(ex);
            if (ex.NativeError == 25118)
            {
                log.AddMessage(new ErrorMessage(Strings.atg(607506883), new string[] { Strings.atg(607515234) }));
            }
            else if (ex.NativeError == 25035)
            {
                log.AddMessage(new ErrorMessage(Strings.atg(607511465), new string[] { file }));
            }
            else
            {
                log.AddMessage(new ErrorMessage(Strings.atg(607516058)));
            }

            log.GetErrors().Add(ex);
            return false;
        }
        catch (DllNotFoundException ex)
        {
            ErrorLogger.LogError(ex);
            log.AddMessage(new ErrorMessage(Strings.atg(607516086)));
            log.GetErrors().Add(ex);
            return false;
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex);
            log.AddMessage(new ErrorMessage(Strings.atg(607516058)));
            log.GetErrors().Add(ex);
            return false;
        }

        return true;
    }

    public static void CompactDatabase(EntityCatalog catalog, string file, out ResultLog log)
    {
        log = new ResultLog();

        // Compaction runs only when the catalog's prefix and suffix differ; otherwise log stays
        // empty.
        if (catalog.GetPrefix() != catalog.GetSuffix())
        {
            // Both strings name the same file with temp-path settings. The engine opens it with
            // the password from GetPrefix, and Compact receives the GetSuffix string as its
            // destination.
            string tempFileConnectionString = BuildTempPathConnectionString(file, catalog.GetSuffix());
            string mainFileConnectionString = BuildTempPathConnectionString(file, catalog.GetPrefix());

            try
            {
                using (var trucE = new SqlCeEngine(mainFileConnectionString))
                {
                    trucE.Compact(tempFileConnectionString);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and recorded in log but not rethrown, and the method returns
                // nothing, so callers must check log.
                ErrorLogger.LogError(ex);
                log.AddMessageWithArgs(Strings.atg(607516058), new string[0]);
                log.GetErrors().Add(ex);
            }
        }
    }
}
