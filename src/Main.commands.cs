/*
 * Closes the open document and resets the window to its empty state, and on first show starts an
 * update check whose callback may open a browser dialog. ApplyDocumentState branches on whether a
 * document is set, then refreshes the title, selection, toolbars and log in both cases.
 */
using System;
using SOLMERENRoster.Properties;
using System.Windows.Forms;


internal sealed partial class MainForm : Form
{
    public bool TryCloseDocument()
    {
        // Cancelling the save prompt returns false and leaves the document and windows as they
        // were; with no document open the prompt is skipped.
        if (GetCurrentDocument() != null && DocumentFiles.ConfirmSave(GetCurrentDocument()) == DialogResult.Cancel)
            return false;

        PreviewManager.ClosePreview();
        WindowManager.CloseAll();
        // The document is cleared before ApplyDocumentState so that method takes its emptying
        // branch.
        SetCurrentDocument(null);

        ApplyDocumentState(true);

        return true;
    }
    private void ApplyDocumentState(bool a)
    {
        // 设置界面空件的可见性
        if (GetCurrentDocument() != null)
        {
            mainPanel.Show();
            pageTabs.Invalidate(true);
        }
        else
        {
            mainPanel.Hide();
            // 清一些控件
            pageTabs.RemoveAllTabs();
            entryList.ClearList();
            payLabel.Text = string.Empty;
            passRateLabel.Text = string.Empty;
            scoreLabel.Text = string.Empty;

            payPictureBox.Visible = false;
            checkPictureBox.Visible = false;

            countLabel.Text = string.Empty;
            countPictureBox.Visible = false;
            rosterPanel.ClearPersonAndGroupItems();
            rosterPanel.ClearEventItems();

            rosterPanel.GetInfoPanel().ClearAppointments();

            GetRosterView().SetItems(null);
            IMessageChannel service = ServiceLocator.GetService().Resolve<IMessageChannel>();
            ItemHolder holder = new ItemHolder();
            holder.SetItems(null);
            service.Dispatch<ItemHolder>(holder);
            // Only the emptying branch can collect: TryCloseDocument passes true, while the Load
            // handler passes false so startup runs no collection.
            if (a)
                GC.Collect();
        }

        UpdateTitle();

        ActiveSelection.ClearSelection();
        toolbars.RefreshScheduleData();
        toolbars.UpdateToolbarState();
        DiagnosticLog.ClearMessages();
    }

    // 第一次载入窗口完毕后
    private void OnShown(object a, EventArgs e)
    {
        SplashForm.RequestClose();

        Activate();

        InputFilters.Initialize();

        UpdateClient.CheckForUpdates(new BackgroundJob(delegate(ExportOptions options)
        {
            // The notes are stored and reloaded before any early return, so they are saved even
            // when no dialog appears.
            Settings.Default.SPP = options.GetNotes();
            AppConfig.LoadSppSetting();

            // Shared options always reach the dialog; other options are dropped when disabled with
            // an empty subject, or when their retry count, as text, is already in the MessageIDs
            // setting.
            if (!options.GetIsShared())
            {
                if (!options.GetIsEnabled() && string.IsNullOrEmpty(options.GetSubject()))
                    return;
                if (Settings.Default.MessageIDs.Contains(options.GetRetryCount().ToString()))
                    return;
            }

            using (BrowserForm form = new BrowserForm(options))
            {
                form.ShowWindowDialog();
            }
        }));
    }
}
