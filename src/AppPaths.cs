/*
 * Holds the data file path, placed in the application's startup folder.
 */
using System.IO;
using System.Windows.Forms;

static class AppPaths {
    public static readonly string DataFilePath = Path.Combine(Application.StartupPath, "Support.log");
}
