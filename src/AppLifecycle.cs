using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Properties = SOLMERENRoster.Properties;

/// <summary>
/// Startup and shutdown handling for persisted user settings, window layout, the recent-files list
/// and auto-save.
/// </summary>
internal static class AppLifecycle
{
    /// <summary>
    /// Runs once at launch. Every step reads or writes Properties.Settings.Default, so a corrupt
    /// settings file surfaces here as ConfigurationErrorsException and is handled by the catch
    /// below.
    /// </summary>
    public static void Startup()
    {
        Version applicationVersion, lastVersion;
        string lastVersionStr;
        try
        {
            Assembly execAsm = Assembly.GetExecutingAssembly();
            applicationVersion = execAsm.GetName().Version;
            lastVersion = applicationVersion;
            lastVersionStr = lastVersion.ToString();

            // A stored version that differs from the running assembly means a new build. Upgrade()
            // pulls settings forward from the previous version, and storing the new version keeps
            // this from running again.
            if (Properties.Settings.Default.ApplicationVersion != applicationVersion.ToString())
            {
                Properties.Settings.Default.Upgrade();

                Properties.Settings.Default.ApplicationVersion = lastVersionStr;
            }

            // Both null/empty and the all-zero Guid count as "no ID", so a fresh or reset install
            // always gets a new one.
            if (String.IsNullOrEmpty(Properties.Settings.Default.UserID) ||
               (Properties.Settings.Default.UserID == Guid.Empty.ToString()))
            {
                Properties.Settings.Default.UserID = Guid.NewGuid().ToString();
            }

            Properties.Settings.Default.RunCount += 1;

            if (Properties.Settings.Default.RecentDocuments == null)
            {
                Properties.Settings.Default.RecentDocuments = new System.Collections.ArrayList();
            }

            // Layout is applied before the form is shown. Any saved size or location is used as
            // stored, with no bounds check here.
            MainForm.GetInstance().WindowState = Properties.Settings.Default.AppFormState;
            MainForm.GetInstance().Location = Properties.Settings.Default.AppFormLocation;
            MainForm.GetInstance().Size = Properties.Settings.Default.AppFormSize;
            MainForm.GetInstance().SetRosterHeight(Properties.Settings.Default.BottomPanelHeight);
            MainForm.GetInstance().SetSidePanelWidth(Properties.Settings.Default.EmployeeListWidth);

            PreviewManager.SetLastPreviewLocation(Properties.Settings.Default.EmpAvPopUpPos);

            // This compares with String.Empty only, so a null folder is left untouched and is not
            // replaced by the default.
            if (Properties.Settings.Default.AutoSaveFolder == String.Empty)
                Properties.Settings.Default.AutoSaveFolder = m_defaultAutoSaveFolder;

            // The stored int is cast to DataValue. If applying it throws, sorting falls back to
            // Time.
            try
            {
                ItemListControl.SetSortMode((DataValue)Properties.Settings.Default.ShiftEmployeeSorting);
            }
            catch
            {
                ItemListControl.SetSortMode(DataValue.Time);
            }

            // Check if the app crashed last time.   
            if (!Properties.Settings.Default.ExitedNormally)
            {
                using (RecentFilesForm frp = new RecentFilesForm())
                    frp.ShowHostDialog();
            }

            // The last-saved paths describe only the current session, so they are cleared before
            // auto-save can start filling them again.
            Properties.Settings.Default.LastFileSavedByUser = String.Empty;
            Properties.Settings.Default.LastCopyOfFileSavedByUser = String.Empty;
            Properties.Settings.Default.LastFileSavedByAutoSave = string.Empty;

            if (Properties.Settings.Default.AutoSaveEnabled == true)
            {
                AutoSave.ToggleOnOff(true);
                // AutoSaveFrequency is stored in minutes. For example, the default of 3 gives 3 *
                // 60 * 1000 = 180000 ms.
                AutoSave.SetFrequencyMilliseconds(Properties.Settings.Default.AutoSaveFrequency * 60 * 1000);
            }
            else
                AutoSave.ToggleOnOff(false);

            // This must come after the crash check above and be saved below. Otherwise the next
            // launch cannot tell whether this session ended cleanly.
            Properties.Settings.Default.ExitedNormally = false;

            AppEnvironment.LoadSppLevel();

            // The save makes the upgrade, the new UserID, the run count and the ExitedNormally
            // flag durable straight away.
            Properties.Settings.Default.Save();
        }
        catch (System.Configuration.ConfigurationErrorsException ex)
        {
            ErrorLogger.LogError(ex);

            ErrorReport exc = new ErrorReport("Exception caught while handling settings errors");
            exc.InnerExceptions.Add(ex);

            string userMessage = "SOLMEREN Roster could not read the saved settings. This is usually caused by a";
            userMessage += "\n" + "conflict when the program is upgraded with a later version.";
            userMessage += "\n\n" + "Would you like to wipe out the erroneous settings and start afresh?";
            userMessage += "\n\n" + "Any unsaved files will be recoverable from the temporary files that have been created.";

            DialogResult res = MessageDialogs.ConfirmYesNo
                (
                userMessage,
                new string[] { Strings.Get(607515234) }
                );

            // Yes deletes the per-user config file and exits the process. If deleting fails,
            // execution falls through to the shutdown message and rethrow.
            if (res == DialogResult.Yes)
            {
                // Erase the erroneous settings.
                try
                {
                    System.Configuration.Configuration conf = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                    string p = conf.FilePath;

                    System.IO.File.Delete(p);

                    MessageDialogs.ShowQuestion(
                        "OK. You need to restart the program for this change to take effect. SOLMEREN Roster will shut down now.",
                        MessageBoxButtons.OK,
                        new string[0]
                        );

                    // Kill the app.
                    Environment.Exit(0);
                }
                catch (Exception e)
                {
                    ErrorLogger.LogError(e);
                    exc.InnerExceptions.Add(e);
                }
            }

            MessageDialogs.ShowFormattedError(
            "SOLMEREN Roster will shut down now.",
            new string[0]
            );

            // The exception is always thrown on this path, so startup never continues with
            // settings that cannot be read.
            throw exc;
        }
    }

    /// <summary>
    /// Persists the window and panel layout on exit.
    /// </summary>
    public static void SaveAppState()
    {
        // A minimized state is stored as Maximized, so the next launch does not open minimized.
        if (MainForm.GetInstance().WindowState == FormWindowState.Minimized)
            Properties.Settings.Default.AppFormState = FormWindowState.Maximized;
        else
            Properties.Settings.Default.AppFormState = MainForm.GetInstance().WindowState;

        Properties.Settings.Default.AppFormSize = MainForm.GetInstance().WindowState == FormWindowState.Minimized
            ? MainForm.GetInstance().RestoreBounds.Size : MainForm.GetInstance().Size;
        Properties.Settings.Default.AppFormLocation = MainForm.GetInstance().WindowState == FormWindowState.Minimized
            ? MainForm.GetInstance().RestoreBounds.Location : MainForm.GetInstance().Location;
        Properties.Settings.Default.EmpAvPopUpPos = PreviewManager.GetLastPreviewLocation();
        Properties.Settings.Default.BottomPanelHeight = MainForm.GetInstance().GetRosterHeight();
        Properties.Settings.Default.EmployeeListWidth = MainForm.GetInstance().GetSidePanelWidth();

        try
        {
            Properties.Settings.Default.ShiftEmployeeSorting = (int)ItemListControl.GetSortMode();
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex);
        }

        Properties.Settings.Default.Save();
    }

    /// <summary>
    /// Moves path to the front of the most-recent-first list. A path already present is moved
    /// instead of added twice.
    /// </summary>
    public static void AddRecentDocument(string path)
    {
        try
        {
            if (!Properties.Settings.Default.RecentDocuments.Contains(path))
            {
                // When the list is full, the entry at index MaxNbRecentFiles-1 is dropped before
                // inserting. With Max=4 and 4 entries, index 3 goes and the new path takes index
                // 0, so the count stays 4.
                if (Properties.Settings.Default.RecentDocuments.Count >= Properties.Settings.Default.MaxNbRecentFiles)
                    Properties.Settings.Default.RecentDocuments.RemoveAt(Properties.Settings.Default.MaxNbRecentFiles - 1);

                Properties.Settings.Default.RecentDocuments.Insert(0, path);
            }
            else
            {
                Properties.Settings.Default.RecentDocuments.Remove(path);
                Properties.Settings.Default.RecentDocuments.Insert(0, path);
            }
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex);
        }
    }

    /// <summary>
    /// Drops entries beyond MaxNbRecentFiles, for example after that limit was lowered. With 6
    /// entries and Max=4, RemoveRange(4, 2) leaves the first 4.
    /// </summary>
    public static void TrimRecentDocuments()
    {
        int nExcess = Properties.Settings.Default.RecentDocuments.Count - Properties.Settings.Default.MaxNbRecentFiles;
        if (nExcess > 0)
        {
            Properties.Settings.Default.RecentDocuments.RemoveRange(Properties.Settings.Default.MaxNbRecentFiles, nExcess);
        }
    }

    /// <summary>
    /// Resets user preferences to their defaults. This method does not call Save().
    /// </summary>
    public static void ApplyDefaultSettings()
    {
        Properties.Settings.Default.AppBackColour1 = ThemeColors.Accent;
        Properties.Settings.Default.AppBackColour2 = ThemeColors.Base;
        Properties.Settings.Default.AppMiddleColour = ThemeColors.Tint;
        Properties.Settings.Default.MaxNbCommands = 300;
        Properties.Settings.Default.MaxNbRecentFiles = 4;
        Properties.Settings.Default.CheckForLatestVersion = true;
        Properties.Settings.Default.AutoSaveFrequency = 3;
        Properties.Settings.Default.AutoSaveEnabled = true;

        Properties.Settings.Default.AutoSaveFolder = m_defaultAutoSaveFolder;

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

    private static readonly string m_defaultAutoSaveFolder = 
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Auto backup");
}
