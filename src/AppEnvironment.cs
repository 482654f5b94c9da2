using System;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// A place to keep often used or needed more than once variables.
/// </summary>
static class AppEnvironment
{
    public static readonly string DataFolder;

    public static readonly string DataFilePath;

    /// <summary>
    /// The culture to use when converting values to strings or doing comparisons.
    /// </summary>
    private static System.Globalization.CultureInfo _currentCulture;

    private static int _spp;

    private static int _sppCount;

    static AppEnvironment()
    {
        // The static constructor runs once, before any member of this class is first used, so the
        // culture and both paths are set before callers read them.
        SetCulture(
            System.Globalization.CultureInfo.CreateSpecificCulture(
                Strings.atg(607480603)));

        // DataFolder sits under the common application data folder, which is shared by all users,
        // and DataFilePath is a file inside it.
        DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Strings.atg(607515234));
        DataFilePath = Path.Combine(DataFolder, Strings.atg(607480599));
    }

    public static System.Globalization.CultureInfo GetCulture()
    {
        return _currentCulture;
    }

    public static void SetCulture(System.Globalization.CultureInfo value)
    {
        _currentCulture = value;
    }

    public static int GetSppLevel()
    {
        return _spp;
    }

    public static void SetSppLevel(int value)
    {
        _spp = value;
    }

    public static int GetSppCount()
    {
        return _sppCount;
    }

    public static void SetSppCount(int value)
    {
        _sppCount = value;
    }

    /// <summary>
    /// Set _spp based on the value of App.Settings.SPP.
    /// </summary>
    public static void LoadSppLevel()
    {
        // When the settings mode matches this value, the stored SPP is overwritten before it is
        // read, so the replacement value is the one that gets decrypted below.
        if (SOLMERENRoster.AppSettings.Default.SPPMode == Strings.atg(607480580))
        {
            SOLMERENRoster.Properties.Settings.Default.SPP = Strings.atg(607480613);
        }

        try
        {
            // A failure to decrypt or to parse as an integer lands in the catch, which logs it and
            // falls back to level 10.
            SetSppLevel(Convert.ToInt32(CryptoHelper.DecryptDefault(SOLMERENRoster.Properties.Settings.Default.SPP)));
        }
        catch (Exception ex)
        {
            SetSppLevel(10);
            ErrorLogger.LogError(ex);
        }
    }
}
