using System.IO;
using System.Windows.Forms;
/// <summary>
/// Contains values pointing to file resources based on the application
/// start-up paths
/// </summary>
internal static class AppPaths {

    /// <summary>
    /// Data file path under the application start-up directory
    /// </summary>
	public static readonly string DataFilePath = Path.Combine(Application.StartupPath, "%databasePathParent%");
}
