/*
 * Path helpers for temporary and output files. A timestamped name joins the file name of a path, a
 * separator resource and the current local time, formatted by a resource pattern. GetTempFilePath
 * places that name in the system temp folder. CleanTempFiles deletes temp-folder files that match
 * a resource regex and logs any failure instead of throwing.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

internal static class FileNameHelper
{
    public static string BuildTimestampedName(string path)
    {
        return Path.GetFileName(path) + ResourceStrings.GetString(2000332187) + DateTime.Now.ToString(ResourceStrings.GetString(2000332161));
    }

    public static string GetTempFilePath(string path)
    {
        return Path.Combine(Path.GetTempPath(), BuildTimestampedName(path));
    }

    public static void CleanTempFiles()
    {
        try
        {
            string tempPath = Path.GetTempPath();
            string pattern = ResourceStrings.GetString(2000332217);
            if (Directory.Exists(tempPath))
            {
                // Each deletion has its own try, so a file that cannot be deleted is logged and
                // the sweep goes on with the remaining files.
                foreach (string file in Directory.GetFiles(tempPath))
                {
                    // The pattern is a hidden string; blank in this build, it would match every file.
                    if (pattern.Length > 0 && Regex.IsMatch(file, pattern))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch (Exception ex)
                        {
                            ErrorLog.LogException(ex);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
        }
    }

    public static string EnsureExtension(string path)
    {
        string extension = Path.GetExtension(path);
        // The comparison is ordinal and case-sensitive. The resource extension is appended unless
        // the current extension equals it exactly.
        if (extension == ResourceStrings.GetString(2000337164))
        {
            return path;
        }
        return path + ResourceStrings.GetString(2000337164);
    }
}
