/*
 * Appends exception details to a log file and keeps one process-wide context string. WriteLog
 * creates AppConfig.dataFolder when it is missing, then appends a timestamped, formatted entry to
 * AppConfig.databasePath. If that append fails, it tries to write the write error instead. It
 * never throws to its caller. FormatException renders the whole InnerException chain and expands
 * the collected exceptions of the two aggregate types recursively.
 */
using System;
using System.IO;

internal static class ErrorLog
{
    /// <summary>
    /// A single static value with no synchronization, so the last caller to set it wins.
    /// </summary>
    private static string lastMessage;

    public static string GetLastMessage()
    {
        return lastMessage;
    }

    public static void SetLastMessage(string message)
    {
        lastMessage = message;
    }

    public static void LogException(Exception ex)
    {
        WriteLog(ex, null);
    }

    public static void WriteLog(Exception ex, string message)
    {
        // A null exception writes nothing, even when a message is given.
        if (ex == null)
        {
            return;
        }

        if (message == null)
        {
            message = string.Empty;
        }

        // Also decides whether the fallback write in the catch block is attempted, since there is
        // no point writing when the folder could not be made.
        bool folderExists = false;
        try
        {
            folderExists = Directory.Exists(AppConfig.dataFolder);
            if (!folderExists)
            {
                try
                {
                    Directory.CreateDirectory(AppConfig.dataFolder);
                    folderExists = true;
                }
                catch (Exception)
                {
                    folderExists = false;
                }
            }

            if (folderExists)
            {
                string details = FormatException(ex);
                string entry = string.Format(ResourceStrings.GetString(2000331657), DateTime.Now.ToString(), details, Environment.NewLine, message);
                File.AppendAllText(AppConfig.databasePath, entry);
            }
        }
        catch (Exception writeError)
        {
            if (folderExists)
            {
                try
                {
                    string entry = string.Format(ResourceStrings.GetString(2000331657), DateTime.Now.ToString(), writeError.ToString(), Environment.NewLine, message);
                    File.AppendAllText(AppConfig.databasePath, entry);
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// Walks ex and then each InnerException, joining each level's ToString with a separator line.
    /// For an exception A with inner B, the result is A's text, a newline, the separator, a
    /// newline, then B's text. Levels whose type name contains a resource substring also get their
    /// stack trace and the current call stack.
    /// </summary>
    public static string FormatException(Exception ex)
    {
        Exception original = ex;
        string text = string.Empty;

        for (; ex != null; ex = ex.InnerException)
        {
            if (text != string.Empty)
            {
                text = text + Environment.NewLine + ResourceStrings.GetString(2000331721) + Environment.NewLine;
            }

            text += ex.ToString();

            if (ex.GetType().Name.Contains(ResourceStrings.GetString(2000331745)))
            {
                text = text + Environment.NewLine + ex.StackTrace;
                text = text + Environment.NewLine + ResourceStrings.GetString(2000331546) + Environment.StackTrace;
            }
        }

        // Only the outermost exception's type is checked, so a ResultException or
        // AggregateFailureException nested as an inner exception is not expanded. Each collected
        // exception is formatted recursively and prefixed with a resource marker.
        if (original is ResultException)
        {
            text = text + Environment.NewLine + ResourceStrings.GetString(2000331533) + Environment.NewLine;
            foreach (Exception inner in ((ResultException)original).GetResult().GetExceptions())
            {
                text = text + ResourceStrings.GetString(2000331608) + FormatException(inner);
            }
        }
        else if (original is AggregateFailureException)
        {
            text += ResourceStrings.GetString(2000331636);
            foreach (Exception inner in ((AggregateFailureException)original).GetInnerExceptions())
            {
                text = text + ResourceStrings.GetString(2000331404) + FormatException(inner);
            }
        }

        return text;
    }
}
