/*
 * Reports failures to the user and then ends the process. ShowErrorDialog logs the exception and
 * shows a dialog matched to its kind. For resource-exhaustion cases it appends handle counts and
 * roster sizes to ErrorLog's last message. It offers to send a report with the tail of a file on
 * disk, and its finally block exits whatever happened. HandleConfigurationError may delete a
 * broken config file and exit, and otherwise hands off to ShowErrorDialog; ReportErrors and
 * ShowErrorMessage offer a report without exiting. ErrorLog's last message is shared state that
 * these methods extend and then clear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SOLMERENRoster;

internal static class ErrorReporter
{
    /// <summary>
    /// Win32 call that returns a count of GUI objects held by the given process for the given flag
    /// value.
    /// </summary>
    [DllImport("User32", EntryPoint = "GetGuiResources")]
    private static extern int GetGuiResources(IntPtr hProcess, int uiFlags);

    public static void ShowErrorDialog(Exception curException, string title, string appState)
    {
        try
        {
            // Captured before this exception is written to the log below.
            string errorLog = GetErrorLogMessages(100);

            ErrorLog.WriteLog(curException, title);

            // ShouldIgnoreError returns false, so this never returns early; even a return here
            // would still run the finally block and exit the process.
            if (ShouldIgnoreError(curException))
            { return; }

            SplashForm.RequestClose();

            #region Specific Exceptions

            //Display detailed explanation about specific exception
            if (curException is ResultException)
            {
                try
                {
                    // A failure while showing the result report is only logged, so the general
                    // prompt further down still appears.
                    MessageDialogs.ShowReport((curException as ResultException).GetResult());
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteLog(ex, Messages.GeneralMessager_SendSQLErrorFailed);
                }
            }
            else
            {
                Win32Exception win32Exception = curException as Win32Exception;
                // The four native codes listed here are treated the same as out-of-memory and GDI+
                // argument errors; the list is rebuilt on every call.
                List<int> knownErrorNatives = new List<int>();
                knownErrorNatives.Add(0x8);
                knownErrorNatives.Add(0x46A);
                knownErrorNatives.Add(0x486);
                knownErrorNatives.Add(0xE);

                // An ArgumentException counts only when its message starts with "GDI+ ", including
                // the trailing space.
                if ((win32Exception != null && knownErrorNatives.Contains(win32Exception.NativeErrorCode))
                   || ((curException is OutOfMemoryException) || (curException is ArgumentException && curException.Message.StartsWith("GDI+ "))))
                {
                    try
                    {
                        MessageDialogs.ShowErrorFormatted(Messages.UserInterface_GubbiWillCrash, new string[0]);
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.WriteLog(ex, Messages.MessageBoxWrapper_ShowInfoMessageWithOKFailed);
                    }

                    try
                    {
                        using (Process curProcess = Process.GetCurrentProcess())
                        {
                            // Flags 0 and 1 give two separate counts for this process; both are
                            // appended to ErrorLog's last message so they travel with the report.
                            int guiRes = GetGuiResources(curProcess.Handle, 0);
                            int userRes = GetGuiResources(curProcess.Handle, 1);

                            ErrorLog.SetLastMessage(ErrorLog.GetLastMessage() + string.Format(Messages.UserInterface_GDIHandles, guiRes, userRes));
                        }

                        // Roster sizes are appended only when a document is open; rows and cells
                        // stay 0 when it has no current group. For example, two shift rows with 3
                        // and 5 active entries give 2 rows and 8 cells.
                        if (MainForm.GetCurrentDocument() != null)
                        {
                            int requestCount = MainForm.GetCurrentDocument().GetUserDataRoster().Length;
                            int soldShiftRowsCount = 0;
                            int cellCount = 0;

                            if (MainForm.GetCurrentDocument().GetCurrentGroup() != null)
                            {
                                soldShiftRowsCount = MainForm.GetCurrentDocument().GetCurrentGroup().ListAllShiftRows().Length;
                                foreach (DayRecord s in MainForm.GetCurrentDocument().GetCurrentGroup().ListAllShiftRows())
                                { cellCount += s.GetActiveEntries().Length; }
                            }

                            ErrorLog.SetLastMessage(ErrorLog.GetLastMessage() + string.Format(Messages.UserInterface_CurrentDataModelState, requestCount, soldShiftRowsCount, cellCount));
                        }
                    }
                    catch (Exception ex)
                    {
                        // If gathering these numbers throws, the last message gets a fixed note
                        // plus the exception text instead, and the prompt still follows.
                        ErrorLog.WriteLog(ex, Messages.UserInterface_ErrorGettingGDIAndUserObject);
                        ErrorLog.SetLastMessage(ErrorLog.GetLastMessage() + Messages.UserInterface_GDIAndUserUnknown + ex.ToString());
                    }
                }
            }
            #endregion Specific Exceptions
            // appState adds a line to the prompt only when it is non-empty.
            string bugMessage = !string.IsNullOrEmpty(appState) ?
                Environment.NewLine + appState : string.Empty;

            if (MessageDialogs.ConfirmWarning(
                Messages.UserInterface_OccuredWarning,
                new string[] { bugMessage, Messages.MessageBoxWrapper_PromptCorrectionNote }) == DialogResult.Yes)
            { UpdateClient.ReportError(curException, errorLog); }

            // Cleared after the prompt so the same message is not reported again.
            ErrorLog.SetLastMessage(null);
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
        }
        finally
        {
            // Runs on every path, including the early return and a caught exception, so this
            // method never returns to its caller.
            Environment.Exit(0);
        }
    }

    public static void HandleConfigurationError(ConfigurationErrorsException ex)
    {
        ErrorLog.LogException(ex);

        // The original exception is wrapped so that a later deletion failure can be reported
        // alongside it.
        AggregateFailureException savedException = new AggregateFailureException(Messages.UserInterface_DatabaseError);
        savedException.GetInnerExceptions().Add(ex);

        if (MessageDialogs.ConfirmChoice(
            Messages.UserInterface_ConfigurationError,
            new string[] { Messages.MessageBoxWrapper_PromptCorrectionNote }
            ) == DialogResult.Yes)
        {
            // Delete config file

            try
            {
                ConfigurationErrorsException caughtConfigEx = ex;
                // Walks the chain of nested ConfigurationErrorsException instances. The first one
                // whose Filename names an existing file has that file deleted, the user is told,
                // and the process exits. An inner exception of any other type ends the walk.
                while (caughtConfigEx != null)
                {
                    if (!string.IsNullOrEmpty(caughtConfigEx.Filename) && File.Exists(caughtConfigEx.Filename))
                    {
                        File.Delete(caughtConfigEx.Filename);
                        MessageDialogs.ShowWithButtons(Messages.UserInterface_ConfigurationErrorDeleted, MessageBoxButtons.OK, new string[0]);
                        Environment.Exit(0);
                    }
                    caughtConfigEx = caughtConfigEx.InnerException as ConfigurationErrorsException;
                }
            }
            catch (Exception ex2)
            {
                MessageDialogs.ShowErrorFormatted(Messages.UserInterface_ErrorDeletingConfig, new string[0]);
                ErrorLog.LogException(ex2);
                // A failed delete joins the wrapper, so the final dialog carries both errors.
                savedException.GetInnerExceptions().Add(ex2);
            }
        }

        // Reached when the user declines, no file was found, or deletion failed; ShowErrorDialog
        // then exits the process.
        ShowErrorDialog(savedException, Messages.UserInterface_ConfigurationError, string.Empty);
    }

    public static bool ShouldIgnoreError(Exception curException)
    {
        return false;
    }

    /// <summary>
    /// Only the first exception in the report is shown, even when it holds several; an empty report
    /// does nothing.
    /// </summary>
    public static void ReportErrors(ValidationReport report)
    {
        // Display the first exception
        if (report.GetExceptions().Count > 0)
        {
            ShowErrorMessage(report.GetExceptions()[0]);

            // Prevents this same exception to be reported again at the next exit
            ErrorLog.SetLastMessage(null);
        }
    }

    /// <summary>
    /// Unlike ShowErrorDialog, this leaves the process running and sends the report with no log
    /// text; a null exception does nothing.
    /// </summary>
    public static void ShowErrorMessage(Exception ex)
    {
        if (ex != null)
        {
            string promptForEmail = Messages.UserInterface_ErrorInfo
                + Environment.NewLine + Messages.UserInterface_ProposeErrorReportImprovement;

            if (MessageDialogs.ConfirmWarning(promptForEmail,
                new string[] { Messages.MessageBoxWrapper_PromptCorrectionNote }) == DialogResult.Yes)
            {
                UpdateClient.ReportError(ex, null);
            }

            ErrorLog.SetLastMessage(null);
        }
    }

    private static string GetErrorLogMessages(int maxLines)
    {
        string result;
        try
        {
            if (!File.Exists(AppConfig.databasePath))
            {
                result = string.Empty;
            }
            else
            {
                string[] lines = File.ReadAllLines(AppConfig.databasePath);
                if (lines.Length > maxLines)
                {
                    string[] lastLines = new string[maxLines];
                    Array.Copy(lines, lines.Length - maxLines, lastLines, 0, maxLines);
                    result = string.Join(Environment.NewLine, lastLines);
                }
                else
                {
                    result = string.Join(Environment.NewLine, lines);
                }
            }
        }
        catch
        {
            result = string.Empty;
        }
        return result;
    }
}
