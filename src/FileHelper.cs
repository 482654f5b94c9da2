/*
 * Builds timestamped file names in the user's temp folder, deletes temp files matching a regular
 * expression taken from Strings.Get, and makes sure a file name ends in .sdf.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

internal static class FileHelper
{
    /// <summary>
    /// Only the file-name part of path survives, because TimestampFileName drops any directory
    /// before the name is joined to the temp folder.
    /// </summary>
    public static String GetTempFilePath(String path)
    {
        String filePath = Path.GetTempPath();
        String fileName = path;

        return System.IO.Path.Combine(filePath, TimestampFileName(fileName));
    }

    /// <summary>
    /// Appends a dot and the local time as 18 digits, from the year down to ten-thousandths of a
    /// second. For example, plan.sdf becomes plan.sdf. followed by those digits.
    /// </summary>
    public static String TimestampFileName(String path)
    {
        String fileName = Path.GetFileName(path);
        String dateFormatString = "yyyyMMddHHmmssffff";
        String newLine = ".";
        DateTime now = DateTime.Now;

        return fileName + newLine + now.ToString(dateFormatString);
    }

    /// <summary>
    /// The pattern is tested against each full path from GetFiles, not just the file name. A failed
    /// delete is logged and the loop goes on, while any other failure ends the sweep and is logged.
    /// </summary>
    public static void ClearTempFiles()
    {
        String path = "";
        String match = "";

        try
        {
            path = Path.GetTempPath();
            match = Strings.Get(607516368);

            if (Directory.Exists(path))
            {
                String[] fileNames = Directory.GetFiles(path);

                foreach (String fileName in fileNames)
                {
                    if (Regex.IsMatch(fileName, match))
                    {
                        try
                        {
                            File.Delete(fileName);
                        }
                        catch (Exception ee)
                        {
                            ErrorLogger.LogError(ee);
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger.LogError(e);
        }
    }

    /// <summary>
    /// The check is case-sensitive: report becomes report.sdf, data.sdf is returned unchanged, and
    /// data.SDF becomes data.SDF.sdf.
    /// </summary>
    public static string AppendDefaultExtension(string file)
    {
        String extension = Path.GetExtension(file);

        if (extension != ".sdf")
        {
            return file + ".sdf";
        }
        else
        {
            return file;
        }
    }
}
