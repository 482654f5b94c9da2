/// <summary>
/// Holds process-wide settings in static state. The static constructor fixes the current and UI
/// cultures once and derives the data folder, database path and log path. The cultures, SPP level,
/// SPP rate and debug flag stay settable through plain get/set pairs. LoadSppSetting fills the SPP
/// level from stored settings and falls back to a fixed level on failure.
/// </summary>
internal static class AppConfig {
    public static readonly string databasePath;
    public static readonly string dataFolder;
    public static readonly string logPath;
    private static System.Globalization.CultureInfo currentCulture;
    private static System.Globalization.CultureInfo uiCulture;
    private static int sppLevel;
    private static int sppRate;
    private static bool debugMode;

    /// <summary>
    /// Runs once before the class is first used. dataFolder must be assigned before databasePath
    /// and logPath, because both are combined from it, and readonly fields can only be set here.
    /// </summary>
    static AppConfig() {
        SetCurrentCulture(System.Globalization.CultureInfo.CreateSpecificCulture(ResourceStrings.GetString(2000336790)));
        SetUiCulture(System.Globalization.CultureInfo.CreateSpecificCulture(ResourceStrings.GetString(2000336790)));
        dataFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), ResourceStrings.GetString(2000336770));
        AppConfig.databasePath = System.IO.Path.Combine(dataFolder, ResourceStrings.GetString(2000336819));
        AppConfig.logPath = System.IO.Path.Combine(dataFolder, ResourceStrings.GetString(2000336806));
    }

    public static System.Globalization.CultureInfo GetCurrentCulture() {
        return currentCulture;
    }

    public static void SetCurrentCulture(System.Globalization.CultureInfo value) {
        currentCulture = value;
    }

    public static System.Globalization.CultureInfo GetUiCulture() {
        return uiCulture;
    }

    public static void SetUiCulture(System.Globalization.CultureInfo value) {
        uiCulture = value;
    }

    public static int GetSppLevel() {
        return sppLevel;
    }

    public static void SetSppLevel(int value) {
        sppLevel = value;
    }

    public static int GetSppRate() {
        return sppRate;
    }

    public static void SetSppRate(int value) {
        sppRate = value;
    }

    public static bool GetDebugMode() {
        return debugMode;
    }

    public static void SetDebugMode(bool value) {
        debugMode = value;
    }

    /// <summary>
    /// Decrypts the stored SPP setting and parses it as an integer into the SPP level. When the
    /// mode setting equals one resource string, the stored SPP value is first overwritten with
    /// another resource string.
    /// </summary>
    public static void LoadSppSetting() {
        if (SOLMERENRoster.AppSettings.Default.SPPMode == ResourceStrings.GetString(2000336852)) {
            SOLMERENRoster.Properties.Settings.Default.SPP = ResourceStrings.GetString(2000336887);
        }
        try {
            SetSppLevel(System.Convert.ToInt32(SecretStore.DecryptDefault(SOLMERENRoster.Properties.Settings.Default.SPP)));
        } catch (System.Exception e) {
            SetSppLevel(10);
            ErrorLog.LogException(e);
        }
    }
}
