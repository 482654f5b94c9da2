/*
 * Static entry points for deleting, editing and reporting on employees, shifts and days, guarded
 * by checks against the current document's folder. Deletions ask for confirmation only when the
 * matching user setting is on, then run a command through CommandHistory. Editor and detail
 * dialogs are shown modally and disposed in finally blocks. A single report window is created on
 * demand and cleared when closed, and a counter shows a nag message at fixed intervals.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal static class DeleteConfirmation
{
    /// <summary>
    /// The report browser and its host form live together: the form is non-null only while the
    /// window is open, and its closed handler disposes the browser.
    /// </summary>
    private static WebBrowser clockingAssistantWebScreen;
    private static Form clockingAssistantForm;

    public static bool ConfirmDeleteEmployee(StaffRoster staffRoster)
    {
        // An employee outside the current folder gets a warning and no deletion.
        if (!IsRosterValid(staffRoster)) return false;

        // With the warning setting off, the command runs without asking. With it on, only OK
        // proceeds.
        if (SOLMERENRoster.Properties.Settings.Default.DisplayWarningWhenDeletingEmp == false
            || MessageDialogs.ShowQuestion(Strings.Program_ClockOnConfirmationMessage,
                                           MessageBoxButtons.OKCancel,
                                           new string[] { staffRoster.GetEmployeeName() }) == DialogResult.OK)
        {
            EmployeeAssignTask assignTask = new EmployeeAssignTask(staffRoster, MainForm.GetCurrentDocument().GetCurrentFolder());

            CommandHistory.GetInstance().ExecuteCommand(assignTask);
            return true;
        }
        return false;
    }

    public static void ConfirmDeleteShift(TrackedItem shift)
    {
        if (!CheckShiftSelected(shift)) return;

        if (SOLMERENRoster.Properties.Settings.Default.DisplayWarningWhenDeletingShift == false
            || MessageDialogs.ShowQuestion(Strings.Program_ClockOffConfirmationMessage,
                                           MessageBoxButtons.OKCancel,
                                           new string[] { shift.Label() }) == DialogResult.OK)
        {
            LinkAppointmentCommand linkCommand = new LinkAppointmentCommand(shift);
            CommandHistory.GetInstance().ExecuteCommand(linkCommand);
        }
    }

    public static void ConfirmDeleteDay(DayRecord day)
    {
        // The group's last remaining day cannot be deleted.
        if (day.GetGroup().Records().Length == 1)
        {
            MessageDialogs.ShowFormattedWarning(Strings.Program_CannotDeleteLastDayMessage, new string[0]);
            return;
        }

        // A day with pending entries is refused. The warning names the previous day, formatted by
        // the day itself when its group is loaded and by DateTimeExtensions otherwise.
        if (day.GetPendingEntries().Count > 0)
        {
            DayRecord previousDay = day.GetPreviousDay();
            string dateText;
            if (previousDay.GetGroup().IsLoaded())
            {
                dateText = previousDay.FormatDateText();
            }
            else
            {
                dateText = DateTimeExtensions.ToFormattedDate(previousDay.GetDate(), DateFormat.Default);
            }
            MessageDialogs.ShowFormattedWarning(Strings.Program_DayHasPendingEntriesMessage, new string[] { dateText });
            return;
        }

        if (SOLMERENRoster.Properties.Settings.Default.DisplayWarningWhenDeletingDay == false
            || MessageDialogs.ShowQuestion(Strings.Program_ConfirmDeleteDayMessage,
                                           MessageBoxButtons.OKCancel,
                                           new string[] { day.GetDisplayDate() }) == DialogResult.OK)
        {
            GroupAttachCommand attachCommand = new GroupAttachCommand(day);
            CommandHistory.GetInstance().ExecuteCommand(attachCommand);
        }
    }

    public static void ShowDayDetails(DayRecord day)
    {
        BackupsForm backupsForm = new BackupsForm(day);
        try
        {
            // Nothing is done with the dialog result; the form is always disposed afterwards.
            backupsForm.ShowHostDialog();
        }
        finally
        {
            backupsForm.Dispose();
        }
    }

    public static void ShowDayReport(DayRecord day)
    {
        EntryForm entryForm = new EntryForm(day);
        try
        {
            entryForm.ShowHostDialog();
            // The toolbar notify text is refreshed after the entry form closes, whatever the user
            // did in it.
            MainForm.GetInstance().GetToolbars().UpdateClockOnPeriodsNotifyText();
        }
        finally
        {
            entryForm.Dispose();
        }
    }

    public static void EditShiftWith(TrackedItem shift, NavigationTarget target)
    {
        // The nag counter advances before the folder check, so even a refused edit counts as a
        // call.
        ShowNagMessageEvery();
        if (!CheckShiftSelected(shift)) return;

        // Any preview is closed before the modal editor opens; the employee path below calls
        // HidePreview instead.
        PreviewManager.ClosePreview();
        EntityEditorForm editorForm = new EntityEditorForm(shift, target);
        try
        {
            editorForm.ShowHostDialog();
        }
        finally
        {
            editorForm.Dispose();
        }
    }

    public static void EditEmployeeWith(StaffRoster staffRoster, ItemAction2 action)
    {
        ShowNagMessageEvery();
        if (!IsRosterValid(staffRoster)) return;

        PreviewManager.HidePreview();
        EmployeePropertiesForm propertiesForm = new EmployeePropertiesForm(staffRoster, action, MainForm.GetCurrentDocument().GetCurrentFolder());
        try
        {
            propertiesForm.ShowHostDialog();
        }
        finally
        {
            propertiesForm.Dispose();
        }
    }

    public static void ShowMainDialog()
    {
        EntryEditorForm entryEditorForm = new EntryEditorForm();
        try
        {
            entryEditorForm.ShowHostDialog();
        }
        finally
        {
            entryEditorForm.Dispose();
        }
    }

    /// <summary>
    /// Wraps IsEmployeeListed with a warning that names the parent folder.
    /// </summary>
    private static bool IsRosterValid(StaffRoster staffRoster)
    {
        if (!IsEmployeeListed(staffRoster))
        {
            MessageDialogs.ShowFormattedWarning(Strings.Program_EmployeeNotInFolderMessage,
                                                new string[] { GetParentFolderName() });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Wraps IsShiftInCurrentSchedule with a warning that names the parent folder; other classes
    /// call it before acting on a shift.
    /// </summary>
    public static bool CheckShiftSelected(TrackedItem shift)
    {
        if (!IsShiftInCurrentSchedule(shift))
        {
            MessageDialogs.ShowFormattedWarning(Strings.Program_ShiftNotInFolderMessage,
                                                new string[] { GetParentFolderName() });
            return false;
        }
        return true;
    }

    internal static string GetParentFolderName()
    {
        // Returns an empty name when no document or folder is open, so the warnings never see
        // null.
        if (MainForm.GetCurrentDocument() == null || MainForm.GetCurrentDocument().GetCurrentFolder() == null)
        {
            return string.Empty;
        }
        return MainForm.GetCurrentDocument().GetCurrentFolder().NavigateUp().Name();
    }

    public static bool IsEmployeeListed(StaffRoster staffRoster)
    {
        if (MainForm.GetCurrentDocument() != null && MainForm.GetCurrentDocument().GetCurrentFolder() != null)
        {
            StaffRoster[] bookmarks = MainForm.GetCurrentDocument().GetCurrentFolder().Bookmarks();
            // Membership uses CollectionExtensions.IndexOf over the folder's bookmarks; a result
            // of -1 means not listed.
            return CollectionExtensions.IndexOf<StaffRoster>(bookmarks, staffRoster) >= 0;
        }
        return false;
    }

    public static bool IsShiftInCurrentSchedule(TrackedItem shift)
    {
        if (MainForm.GetCurrentDocument() != null && MainForm.GetCurrentDocument().GetCurrentFolder() != null)
        {
            Folder currentFolder = MainForm.GetCurrentDocument().GetCurrentFolder();
            // The casts to object force a reference comparison, so the shift must belong to this
            // exact folder instance, not merely an equal one.
            return (object)currentFolder == (object)shift.Source().GetGroup();
        }
        return false;
    }

    public static void ShowReport(Folder folder, ExportSettings exportSettings, ChangeNotifier notifier)
    {
        try
        {
            // A second call while the window is open does nothing; its content changes only
            // through LoadReportHtml.
            if (clockingAssistantForm == null)
            {
                clockingAssistantWebScreen = new WebBrowser();
                clockingAssistantForm = new Form();
                clockingAssistantForm.Size = new System.Drawing.Size(800, 600);
                clockingAssistantForm.Icon = Resources2.LoadIcon();
                clockingAssistantForm.Text = Strings.Program_ClockOnAssistantTitle;
                clockingAssistantForm.Controls.Add(clockingAssistantWebScreen);
                clockingAssistantWebScreen.Dock = DockStyle.Fill;
                clockingAssistantForm.FormClosed += new FormClosedEventHandler(ClockingAssistantForm_FormClosed);
                LoadReportHtml(folder, exportSettings, notifier);
                clockingAssistantForm.Show();
            }
        }
        catch (Exception ex)
        {
            ErrorLogger.LogError(ex);
            // Clearing the form lets the next call build a new window. Missing-file errors are
            // logged but not shown to the user.
            clockingAssistantForm = null;
            if (!ErrorHandler.IsMissingFileError(ex))
            {
                MessageDialogs.ShowFormattedWarning(Strings.Program_ReportErrorMessage,
                                                    new string[] { Strings.Program_ReportErrorDetail });
            }
        }
    }

    public static void LoadReportHtml(Folder folder, ExportSettings exportSettings, ChangeNotifier notifier)
    {
        // Does nothing unless the report window exists and a folder is given.
        if (clockingAssistantForm != null && folder != null)
        {
            IReportBuilder reportBuilder = ReportFactory.CreateReport(ExportScope.Schedule, FileFormat.Html, notifier);
            // The caller's settings object is changed in place: its items become just this folder,
            // with verbose output off.
            exportSettings.SetItems(new Folder[] { folder });
            exportSettings.SetIsVerbose(false);
            ResultLog report = reportBuilder.GetReport(exportSettings);
            clockingAssistantWebScreen.DocumentText = (string)report.GetPayload();
        }
    }

    public static void ShowNagMessageEvery()
    {
        // A level of 0 or less turns the nag off. With level 3, the count rises on every call and
        // the message shows on the 3rd, 6th, 9th call and so on.
        if (AppEnvironment.GetSppLevel() > 0)
        {
            int count = AppEnvironment.GetSppCount() + 1;
            AppEnvironment.SetSppCount(count);
            if (count % AppEnvironment.GetSppLevel() == 0)
            {
                MessageBox.Show(Strings.Program_NagMessage);
            }
        }
    }

    private static void ClockingAssistantForm_FormClosed(object sender, FormClosedEventArgs e)
    {
        clockingAssistantWebScreen.Dispose();
        // Clearing the field lets ShowReport build a fresh window the next time.
        clockingAssistantForm = null;
    }
}
