/*
 * Repairs a data file by running up to four store upgrade stages against a timestamped copy and,
 * when all pass, replacing the original with that copy. RepairFile closes the splash screen, makes
 * the copy, asks the user to continue through a startup dialog, then calls the stages in order;
 * the first stage that fails stops the chain. The original is touched only after every stage
 * passes, so a failure leaves it as it was.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;

internal sealed class FileRepairer
{
    /// <summary>
    /// Resolved once in the static constructor through the service locator and shared by all stage
    /// methods.
    /// </summary>
    private static DocumentStore store;

    static FileRepairer()
    {
        SetStore(ServiceLocator.GetService().Resolve<DocumentStore>());
    }

    private static DocumentStore GetStore()
    {
        return store;
    }

    private static void SetStore(DocumentStore value)
    {
        store = value;
    }

    public static bool RepairFile(string filePath, string password)
    {
        SplashForm.RequestClose();
        DateTime dt = DateTime.Now;
        string fname = Path.GetFileNameWithoutExtension(filePath);

        // The copy's name is the original base name, then resource text, then the current time
        // formatted by a resource pattern, then more resource text; Path.Combine below places it
        // in the original's directory.
        fname = fname + ResourceStrings.GetString(2000397258) +
            dt.ToString(ResourceStrings.GetString(2000397308)) + ResourceStrings.GetString(2000337164);

        fname = Path.Combine(Path.GetDirectoryName(filePath), fname);
        // This call sits outside the try, so if the copy fails, for example because a file with
        // that name already exists, the exception propagates and the finally block does not run.
        File.Copy(filePath, fname);

        try
        {
            using (StartupForm form = new StartupForm())
            {
                // Cancelling here returns false before any stage runs; the finally block then
                // removes the untouched copy.
                if (form.ShowWindowDialog() == DialogResult.Cancel)
                {
                    return false;
                }
            }
            if (!UpgradeFirstStage(fname, password))
            {
                return false;
            }
            if (!UpgradeSecondStage(fname, password))
            {
                return false;
            }
            if (!UpgradeThirdStage(fname, password))
            {
                return false;
            }
            if (!UpgradeFourthStage(fname, password))
            {
                return false;
            }
            try
            {
                // File.Move does not overwrite, so the original is deleted first; any failure in
                // this block is logged and reported as false.
                File.Delete(filePath);
                File.Move(fname, filePath);
                String msg = ResourceStrings.GetString(2000397082);
                MessageDialogs.ShowInformation(LocalizedText.GetTextUnflagged(msg, new string[] { ResourceStrings.GetString(2000336770), ResourceStrings.GetString(2000334785) }));
            }
            catch (Exception exc)
            {
                ErrorLog.LogException(exc);
                return false;
            }
        }
        finally
        {
            // This runs on every exit, including cancel and failed stages. After a successful move
            // nothing exists at the copy path, so nothing is deleted. The copy is kept when the
            // original is gone. A delete failure is logged and not rethrown.
            if (File.Exists(fname) && File.Exists(filePath))
            {
                try
                {
                    File.Delete(fname);
                }
                catch (Exception exc)
                {
                    ErrorLog.WriteLog(exc, ResourceStrings.GetString(2000397061));
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Each stage first asks the store whether the file needs the upgrade identified by its
    /// resource string; if not, it passes. Otherwise it upgrades the copy in place and treats a
    /// report that is not dirty as failure, showing that report to the user. The other three stages
    /// follow the same pattern with their own strings.
    /// </summary>
    private static bool UpgradeFirstStage(string filePath, string password)
    {
        if (!GetStore().RequiresUpgrade(filePath, password, ResourceStrings.GetString(2000339045)))
        {
            return true;
        }
        ValidationReport report = GetStore().Upgrade(filePath, password, ResourceStrings.GetString(2000339045), null);
        if (!report.IsDirty())
        {
            MessageDialogs.ShowReport(report);
            return false;
        }
        return true;
    }

    private static bool UpgradeSecondStage(string filePath, string password)
    {
        if (!GetStore().RequiresUpgrade(filePath, password, ResourceStrings.GetString(2000342929)))
        {
            return true;
        }
        ValidationReport report = GetStore().Upgrade(filePath, password, ResourceStrings.GetString(2000342929), null);
        if (!report.IsDirty())
        {
            MessageDialogs.ShowReport(report);
            return false;
        }
        return true;
    }

    private static bool UpgradeThirdStage(string filePath, string password)
    {
        if (!GetStore().RequiresUpgrade(filePath, password, ResourceStrings.GetString(2000342941)))
        {
            return true;
        }
        ValidationReport report = GetStore().Upgrade(filePath, password, ResourceStrings.GetString(2000342941), null);
        if (!report.IsDirty())
        {
            MessageDialogs.ShowReport(report);
            return false;
        }
        return true;
    }

    private static bool UpgradeFourthStage(string filePath, string password)
    {
        if (!GetStore().RequiresUpgrade(filePath, password, ResourceStrings.GetString(2000342921)))
        {
            return true;
        }
        ValidationReport report = GetStore().Upgrade(filePath, password, ResourceStrings.GetString(2000342921), null);
        if (!report.IsDirty())
        {
            MessageDialogs.ShowReport(report);
            return false;
        }
        return true;
    }
}
