/*
 * Loads, applies and stores per-user application settings through Properties.Settings.Default. At
 * launch, StartupSetup upgrades settings after a version change and fills in missing collections
 * and the user ID. It pushes window layout, sort mode and autosave options into the UI and
 * services, and offers a recovery dialog after an abnormal previous exit. It then marks the
 * session as not yet exited normally and saves. SaveAppState reads the same layout back from the
 * UI and saves it. The recent-documents helpers keep a most-recent-first list capped by
 * MaxNbRecentFiles, while ResetDefaultSettings changes values in memory only.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Configuration;
using System.Linq;
using SOLMERENRoster;
using Properties = SOLMERENRoster.Properties;

internal static class SettingsManager
{
    /// <summary>
    /// A subfolder of the user's Documents folder, computed once when the class is first used.
    /// </summary>
    private static readonly string _defaultAutoSaveFolder
        = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Messages.SOLMERENRoster_AutoSavesFolder);

    // Before using this method, make sure to read the documentation about ApplicationSettingsBase.upgrade()
    // http://msdn.microsoft.com/en-us/library/system.configuration.applicationsettingsbase.upgrade.aspx
    public static void StartupSetup()
    {
        #region Check if new ApplicationVersion, and set users settings accordingly

        // If the version of the application is different from the previous saved user settings' version
        Version appVersion = Assembly.GetExecutingAssembly().GetName().Version;
        string curVersion = appVersion.ToString();
        // Upgrade copies user settings from the previous version's store; recording the current
        // version afterwards makes this run once per version instead of on every start.
        if (Properties.Settings.Default.ApplicationVersion != appVersion.ToString())
        {
            Properties.Settings.Default.Upgrade();
            Properties.Settings.Default.ApplicationVersion = curVersion;
        }

        // Guarantees a non-null list, which GetCustomColours and SetCustomColours rely on.
        if (Properties.Settings.Default.CustomColours == null)
        {
            Properties.Settings.Default.CustomColours = new ArrayList();
        }

        #endregion Check if new ApplicationVersion, and set users settings accordingly

        #region Get a UserID if User doesn't have one

        // Guid to identify each user logging on all computers
        if (string.IsNullOrEmpty(Properties.Settings.Default.UserID)
            || Properties.Settings.Default.UserID == Guid.Empty.ToString())
        {
            // A missing value and an all-zero GUID string both get a fresh GUID, which is then
            // kept across runs.
            Properties.Settings.Default.UserID = Guid.NewGuid().ToString();
        }

        // Counts every startup that reaches this point.
        Properties.Settings.Default.RunCount += 1;

        if (Properties.Settings.Default.RecentDocuments == null)
        {
            Properties.Settings.Default.RecentDocuments = new ArrayList();
        }

        #endregion Get a UserID if User doesn't have one

        #region Set AppForm user settings (position, size, etc...)

        // The saved state is never Minimized, because SaveAppState stores Maximized in that case.
        MainForm.GetInstance().WindowState = Properties.Settings.Default.AppFormState;

        MainForm.GetInstance().Location = Properties.Settings.Default.AppFormLocation;
        MainForm.GetInstance().Size = Properties.Settings.Default.AppFormSize;
        MainForm.GetInstance().SetGridHeight(Properties.Settings.Default.BottomPanelHeight);
        MainForm.GetInstance().SetSidebarWidth(Properties.Settings.Default.EmployeeListWidth);
        PreviewManager.SetPreviewLocation(Properties.Settings.Default.EmpAvPopUpPos);

        // An empty folder setting falls back to the default under Documents.
        if (Properties.Settings.Default.AutoSaveFolder == string.Empty)
        {
            Properties.Settings.Default.AutoSaveFolder = _defaultAutoSaveFolder;
        }

        #endregion Set AppForm user settings (position, size, etc...)

        #region Set UserDS user settings (shift & employee sorting); // Before employee and shift settings

        try
        {
            // If applying the stored sort value throws, sorting falls back to ByIndex.
            ItemListPanel.SetSortMode((EmployeeSortOrder)Properties.Settings.Default.ShiftEmployeeSorting);
        }
        catch
        {
            ItemListPanel.SetSortMode(EmployeeSortOrder.ByIndex);
        }

        #endregion Set UserDS user settings (shift & employee sorting); // Before employee and shift settings

        // This method sets ExitedNormally to false further down on every start. Reading false here
        // therefore means nothing set it to true after the previous start. The dialog is modal, so
        // startup waits for it.
        if (!Properties.Settings.Default.ExitedNormally)
        {
            using (ListFileDialog listFileDialog = new ListFileDialog())
            {
                listFileDialog.ShowWindowDialog();
            }
        }

        // Cleared on every start, so these paths only describe the current session.
        Properties.Settings.Default.LastFileSavedByUser = string.Empty;
        Properties.Settings.Default.LastCopyOfFileSavedByUser = string.Empty;
        Properties.Settings.Default.LastFileSavedByAutoSave = string.Empty;

        #region AutoSave timer

        if (Properties.Settings.Default.AutoSaveEnabled)
        {
            AutoSaveService.SetEnabled(true);
            // AutoSaveFrequency is in minutes and the service takes milliseconds, so the default 3
            // becomes 180000.
            AutoSaveService.SetInterval(Properties.Settings.Default.AutoSaveFrequency * 60 * 1000);
        }
        else
        {
            AutoSaveService.SetEnabled(false);
        }

        #endregion AutoSave timer

        // Set and saved before the session does any work, so a crash leaves it false and brings up
        // the recovery dialog on the next start.
        Properties.Settings.Default.ExitedNormally = false;

        // Restore user's settings
        AppConfig.LoadSppSetting();

        // Persists everything changed above, including the version, user ID and run count.
        Properties.Settings.Default.Save();
    }

    public static void SaveAppState()
    {
        #region AppForm user's settings

        // A minimized window is stored as maximized, so the app never restarts minimized.
        if (MainForm.GetInstance().WindowState == FormWindowState.Minimized)
        { Properties.Settings.Default.AppFormState = FormWindowState.Maximized; }
        else
        {
            Properties.Settings.Default.AppFormState = MainForm.GetInstance().WindowState;
        }

        // While minimized, Size and Location don't describe the normal window, so RestoreBounds is
        // used instead.
        Properties.Settings.Default.AppFormSize = MainForm.GetInstance().WindowState == FormWindowState.Minimized
            ? MainForm.GetInstance().RestoreBounds.Size : MainForm.GetInstance().Size;
        Properties.Settings.Default.AppFormLocation = MainForm.GetInstance().WindowState == FormWindowState.Minimized
            ? MainForm.GetInstance().RestoreBounds.Location : MainForm.GetInstance().Location;
        Properties.Settings.Default.EmpAvPopUpPos = PreviewManager.GetPreviewLocation();
        Properties.Settings.Default.BottomPanelHeight = MainForm.GetInstance().GetGridHeight();
        Properties.Settings.Default.EmployeeListWidth = MainForm.GetInstance().GetSidebarWidth();

        #endregion AppForm user's settings

        #region UserDS user's settings

        // A failure here is logged and the other settings are still saved.
        try
        { Properties.Settings.Default.ShiftEmployeeSorting = (int)ItemListPanel.GetSortMode(); }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
        }

        #endregion UserDS user's settings

        Properties.Settings.Default.Save();
    }

    public static void AddRecentDocument(string filePath)
    {
        // Moves filePath to the front of the list, adding it if absent. Matching uses string
        // equality, so paths that differ only in case are separate entries.
        try
        {
            // Try to remove identical path
            if (!Properties.Settings.Default.RecentDocuments.Contains(filePath))
            {
                //Keep the max number of saved paths
                if (Properties.Settings.Default.RecentDocuments.Count >= Properties.Settings.Default.MaxNbRecentFiles)
                {
                    // When full, the entry at index MaxNbRecentFiles - 1 is dropped before
                    // inserting. With a limit of 4 and four entries, index 3 goes and the insert
                    // makes four again. A list already longer than the limit loses one and gains
                    // one, so it does not shrink.
                    Properties.Settings.Default.RecentDocuments.RemoveAt(Properties.Settings.Default.MaxNbRecentFiles - 1);
                }

                Properties.Settings.Default.RecentDocuments.Insert(0, filePath);
            }
            else
            {
                // An existing path is removed and reinserted at index 0, so the count is
                // unchanged.
                Properties.Settings.Default.RecentDocuments.Remove(filePath);
                Properties.Settings.Default.RecentDocuments.Insert(0, filePath);
            }
        }
        catch (Exception e)
        {
            // Any failure, for example a null list, is logged and not rethrown.
            ErrorLog.LogException(e);
        }
    }

    public static void TrimRecentDocuments()
    {
        //Keep the max number of saved paths
        int diff = Properties.Settings.Default.RecentDocuments.Count - Properties.Settings.Default.MaxNbRecentFiles;
        // Cuts the list to MaxNbRecentFiles entries from the front. With 6 entries and a limit of
        // 4, diff is 2 and RemoveRange(4, 2) drops the two oldest.
        if (diff > 0)
        {
            Properties.Settings.Default.RecentDocuments.RemoveRange(Properties.Settings.Default.MaxNbRecentFiles, diff);
        }
    }

    /// <summary>
    /// Restore default user's settings.
    /// </summary>
    public static void ResetDefaultSettings()
    {
        #region AppForm user's settings

        // Nothing here calls Save, and settings not listed keep their current values.
        Properties.Settings.Default.AppBackColour1 = PaletteColors.SteelBlueTint;
        Properties.Settings.Default.AppBackColour2 = PaletteColors.WhiteTint;
        Properties.Settings.Default.AppMiddleColour = PaletteColors.WarmGrayTint;
        Properties.Settings.Default.MaxNbCommands = 300;
        // Lowering this limit does not shorten the recent list by itself; TrimRecentDocuments does
        // that.
        Properties.Settings.Default.MaxNbRecentFiles = 4;
        Properties.Settings.Default.CheckForLatestVersion = true;
        // In minutes; StartupSetup converts it to milliseconds for the autosave service.
        Properties.Settings.Default.AutoSaveFrequency = 3;
        Properties.Settings.Default.AutoSaveEnabled = true;
        Properties.Settings.Default.AutoSaveFolder = _defaultAutoSaveFolder;

        #endregion AppForm user's settings

        Properties.Settings.Default.DisplayWarningWhenDeletingEmp = true;
        Properties.Settings.Default.DisplayWarningWhenDeletingShift = true;
        Properties.Settings.Default.DisplayWarningWhenDeletingDay = true;
        Properties.Settings.Default.UseBackToBackWarnings = true;
        Properties.Settings.Default.UseMaxShiftsPerDayWarning = false;
        Properties.Settings.Default.UseMinWorkMinWarning = false;
        Properties.Settings.Default.UseTimeAvailabilityWarning = false;
        Properties.Settings.Default.MaxShiftsPerDay = 1;
        Properties.Settings.Default.MinMinutesOnAShift = 30;

        Properties.Settings.Default.Use24HTime = true;
        Properties.Settings.Default.HourMinutesSeparator = ":";
        Properties.Settings.Default.CurrencySymbol = "$";
        Properties.Settings.Default.UseAmericanDate = false;
    }

    public static int[] GetCustomColours()
    {
        // Every stored element must be a boxed int, otherwise Cast throws InvalidCastException.
        return Properties.Settings.Default.CustomColours.Cast<int>().ToArray();
    }

    public static void SetCustomColours(int[] colors)
    {
        // Replaces the contents in place; the change persists only when settings are next saved.
        Properties.Settings.Default.CustomColours.Clear();
        Properties.Settings.Default.CustomColours.AddRange(colors);
    }
}
