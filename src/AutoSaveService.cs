/*
 * Saves the document given to SetDocument on a timer: it writes the document to a temporary file,
 * then copies that file into the auto-save folder named in the settings. The static constructor
 * creates a WinForms timer, sets it to 60000 ms (one minute) and starts it. Each tick calls
 * AutoSave while the service is enabled, and AutoSave does nothing until a document has been set.
 * All state is static and shared by the whole process.
 */
using System;
using System.IO;
using System.Windows.Forms;

internal static class AutoSaveService
{
    private static Timer timer;
    private static int interval;
    private static bool enabled;
    private static Document2 document;

    static AutoSaveService()
    {
        interval = 60000;
        timer = new Timer();
        timer.Interval = interval;
        // The enabled field starts false, so this call passes the change check and starts the
        // timer.
        SetEnabled(true);
        timer.Tick += new EventHandler(OnTimerTick);
    }

    public static bool IsEnabled()
    {
        return enabled;
    }

    public static void SetEnabled(bool enable)
    {
        // A call with the current value does nothing, so the timer is not started or stopped
        // twice.
        if (enabled != enable)
        {
            enabled = enable;
            if (!enable)
            {
                timer.Stop();
                return;
            }
            timer.Start();
        }
    }

    public static int GetInterval()
    {
        return interval;
    }

    public static void SetInterval(int ms)
    {
        if (interval != ms)
        {
            // The timer is restarted whatever the enabled state is, so a tick can fire while the
            // service is disabled.
            timer.Stop();
            interval = ms;
            timer.Interval = ms;
            timer.Start();
        }
    }

    public static Document2 GetDocument()
    {
        return document;
    }

    public static void SetDocument(Document2 roster)
    {
        document = roster;
    }

    private static void OnTimerTick(object sender, EventArgs e)
    {
        // This check stops a tick from saving while the service is disabled, including ticks
        // caused by SetInterval restarting the timer.
        if (IsEnabled())
        {
            AutoSave();
        }
    }

    private static void AutoSave()
    {
        if (GetDocument() == null)
        {
            return;
        }
        // If the folder cannot be created, the error is logged and a warning is shown, but the
        // save still goes ahead. The copy into the folder then fails and is logged on its own.
        var path = SOLMERENRoster.Properties.Settings.Default.AutoSaveFolder;
        if (!Directory.Exists(path))
        {
            try
            {
                Directory.CreateDirectory(path);
            }
            catch (Exception exception3)
            {
                ErrorLog.LogException(exception3);
                var args = new string[1];
                args[0] = path;
                MessageDialogs.ShowWarningFormatted(ResourceStrings.GetText(2000418781), args);
            }
        }
        try
        {
            // The document is written to a temporary path built from its file name. The returned
            // report has IsDirty true only if no warning or error was added, which this code
            // treats as success.
            var maxFilename = FileNameHelper.GetTempFilePath(GetDocument().GetFileName());
            var fileName = ServiceLocator.GetService().Resolve<IRosterValidator>().ImportRosterSchedule(GetDocument(), maxFilename, true);
            if (fileName.IsDirty())
            {
                // The temporary file from the previous auto-save is deleted before the new path is
                // recorded, so the setting names one file at a time.
                if (File.Exists(SOLMERENRoster.Properties.Settings.Default.LastFileSavedByAutoSave))
                {
                    try
                    {
                        File.Delete(SOLMERENRoster.Properties.Settings.Default.LastFileSavedByAutoSave);
                        SOLMERENRoster.Properties.Settings.Default.LastFileSavedByAutoSave = string.Empty;
                    }
                    catch (Exception exception)
                    {
                        ErrorLog.WriteLog(exception, ResourceStrings.GetText(2000418767));
                    }
                }
                try
                {
                    var destFileName = Path.Combine(path, GetDocument().GetFileName() + ResourceStrings.GetText(2000334637));
                    File.Copy(maxFilename, destFileName, true);
                }
                catch (Exception exception5)
                {
                    ErrorLog.LogException(exception5);
                }
                // The setting stores the temporary path, not the copy. It is saved even when the
                // copy failed.
                SOLMERENRoster.Properties.Settings.Default.LastFileSavedByAutoSave = maxFilename;
                SOLMERENRoster.Properties.Settings.Default.Save();
            }
        }
        catch (Exception exception6)
        {
            // Failures in the delete and copy steps are caught inside, so this handler sees errors
            // from writing the temporary file or resolving the validator.
            ErrorLog.LogException(exception6);
            MessageDialogs.ShowErrorFormatted(ResourceStrings.GetText(2000418578), new string[0]);
        }
    }
}
