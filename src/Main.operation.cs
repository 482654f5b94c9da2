/*
 * Handles document commands, meaning adding a group tab, opening a file, creating a document and
 * switching groups, plus a status-bar progress indicator. OpenFile loads the document, adds one
 * tab per group while stepping the progress bar, selects the current group, refreshes everything
 * and records the path as recent. A group switch goes through CommitRecord, which logs it, sets
 * the current group and calls RefreshAll to close previews and rebuild the details, grid and
 * summary.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;


internal sealed partial class MainForm : Form
{
    #region ----------Commands.----------
    public void AddRecord(RosterGroup a)
    {
        pageTabs.AddTab(a, true, true);

        CommitRecord(a);
        toolbars.UpdateToolbarState();
    }

    // 打开文件
    public bool OpenFile(string a)
    {
        // A null result clears the current document and returns false before any tab is added.
        SetCurrentDocument(DocumentFiles.OpenDocument(a));
        if (GetCurrentDocument() == null)
            return false;

        UpdateTitle();

        // The form is checked once here and again for each group together with the tab control; a
        // disposed or disposing one throws, and the message ends with the Disposing flag.
        if (IsDisposed || Disposing)
        {
            throw new Exception(ResourceStrings.grv(2000403107) + Disposing);
        }

        StartProgress(GetCurrentDocument().GetGroups().Length, LocalizedText.LookupTextOther(ResourceStrings.grv(2000403161)));

        foreach (RosterGroup group in GetCurrentDocument().GetGroups())
        {
            if (IsDisposed || Disposing)
            {
                throw new Exception(ResourceStrings.grv(2000403107) + Disposing);
            }

            if (GetRosterView().IsDisposed || GetRosterView().Disposing)
            {
                throw new Exception(ResourceStrings.grv(2000403147) + GetRosterView().Disposing);
            }

            pageTabs.AddTab(group, false, false);
            // 进度条增加一格
            StepProgress();
        }

        EndProgress();

        pageTabs.SelectTab(GetCurrentDocument().GetCurrentGroup());

        RefreshAll();
        ApplyDocumentState(true);

        SettingsManager.AddRecentDocument(a);

        return true;
    }

    public void CreateDocument()
    {
        if (GetCurrentDocument() != null)
        {
            // An open document must close first, and cancelling its save prompt abandons creation.
            if (!TryCloseDocument())
                return;
        }

        using (ConfirmationForm i = new ConfirmationForm())
        {
            // Only an OK result with a non-null output replaces the document, which is then marked
            // untitled and modified.
            if (i.ShowWindowDialog() == DialogResult.OK && i.GetOutput() != null)
            {

                SetCurrentDocument(i.GetOutput());

                GetCurrentDocument().SetUntitled(true);
                GetCurrentDocument().SetModified(true);

                ApplyDocumentState(true);

                if (i.IsChecked())
                {
                    AppState.SetIsActive(true);
                    AppState.AdvanceState();
                }
            }
        }
    }

    private void CommitRecord(RosterGroup i)
    {
        // A null group is logged with a resource string in place of a name.
        DiagnosticLog.AddMessage(string.Format(ResourceStrings.grv(2000403181), i == null ? ResourceStrings.grv(2000308263) : i.GetName()));

        GetCurrentDocument().SetCurrentGroup(i);

        RefreshAll();
    }
    // 刷新界面
    private void RefreshAll()
    {
        PreviewManager.ClosePreview();
        WindowManager.CloseAll();

        RefreshDetails();
        RefreshGrid();
        RefreshSummary();

        toolbars.RefreshScheduleData();
        toolbars.UpdateToolbarState();
        ActiveSelection.ClearSelection();
    }
    #endregion


    #region ----------Status.----------
    public void StartProgress(int a, string prompt)
    {
        // 从0开始计数显示
        ProgressBar.Value = 0;
        // The maximum equals the count passed in, so one StepProgress per item fills the bar;
        // OpenFile passes the number of groups.
        ProgressBar.Maximum = a;
        ProgressBar.Step = 1;
        ProgressBar.Visible = true;

        StatusLabel.Text = prompt;
    }
    public void EndProgress()
    {
        if (!ProgressBar.IsDisposed)
        {
            // 进度条清零并隐藏
            ProgressBar.Value = 0;
            ProgressBar.Visible = false;
            // 清空进度条文字
            StatusLabel.Text = string.Empty;
        }
    }
    public void StepProgress()
    {
        // 进度条增加一格
        ProgressBar.PerformStep();
        // Refresh repaints the strip at once, so the bar advances visibly while a long loop holds
        // the thread.
        statusStrip.Refresh();
    }

    public void SetMessage(string a)
    {
        messageLabel.Text = a;
    }
    #endregion

}
