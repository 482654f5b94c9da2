/*
 * Sends mail from the account settings in three ways: a blocking send behind a modal dialog, a
 * single asynchronous send, and a batch that mails each recipient an HTML schedule report from a
 * BackgroundWorker. Each path first resolves a value through GetOutputFileName and gives up when
 * it comes back empty. A static counter of pending sends drives the main form's status text. It is
 * changed only inside UpdateProgressText under a lock: the async and batch paths raise it when
 * sends start and lower it as each one reports back. InterpretEmailError turns a send result into
 * the localized text used by the dialogs, popups and notification queue.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows.Forms;

internal static class EmailDispatcher
{
    /// <summary>
    /// Serializes changes to _progressCount together with the status-text update that reads the new
    /// value.
    /// </summary>
    static object _progressCountLock = new object();
    /// <summary>
    /// Number of sends started but not yet reported back; UpdateProgressText adds positive deltas
    /// when sends start and -1 as each one reports.
    /// </summary>
    static int _progressCount = 0;

    /// <summary>
    /// Returns the pending-send count as last set by UpdateProgressText.
    /// </summary>
    public static int GetPendingCount()
    {
        return _progressCount;
    }

    /// <summary>
    /// Sends one message synchronously while a modal progress dialog is on screen, then shows the
    /// outcome in a modal box rather than the notification queue; it does not touch the pending
    /// counter.
    /// </summary>
    public static void ShowSendDialog(SmtpOptions senderAccount, string subject,
                                      string title, string signature,
                                      string tag, string category,
                                      string note, string[] files)
    {
        // An empty value, including a cancelled prompt, ends the call before any dialog is shown.
        string resolvedSender = GetOutputFileName(senderAccount);

        if (String.IsNullOrEmpty(resolvedSender))
        {
            return;
        }

        using (LabelPanelForm progressDialog = new LabelPanelForm())
        {
            RosterDialog window = progressDialog.GetWindow();
            // The send runs in the Shown handler, so it starts only once the dialog is visible and
            // runs on the UI thread inside the dialog's modal loop.
            window.Shown += (sender, e) =>
            {
                try
                {
                    // Lets the dialog paint before the blocking Send call holds the UI thread.
                    Application.DoEvents();
                    MailSender mailSender = new MailSender(senderAccount);
                    // global:: is needed because the nested SendResult class below hides the outer
                    // type of the same name inside this class.
                    global::SendResult result = mailSender.Send(senderAccount.GetUserName(), resolvedSender, tag, category, note,
                                                                subject, title, signature, files);
                    Application.DoEvents();
                    // queued is false, so a successful send is reported with a modal information
                    // box.
                    DisplayEmailMessage(result, string.Empty, false);
                }
                finally
                {
                    // Closing in finally ends the modal loop even when Send throws, so
                    // ShowWindowDialog returns and the using block disposes the dialog.
                    progressDialog.CloseWindow();
                }
            };
            progressDialog.ShowWindowDialog();
        }
    }

    /// <summary>
    /// Starts one asynchronous send and returns false only when no value is obtained from
    /// GetOutputFileName; once sending has started it returns true whatever the result.
    /// </summary>
    public static bool SendNow(SmtpOptions senderAccount, string subject,
                               string title, string signature,
                               string tag, string category,
                               string note, string[] files)
    {
        var outputFile = GetOutputFileName(senderAccount);

        if (String.IsNullOrEmpty(outputFile))
        {
            return false;
        }

        Application.DoEvents();
        MailSender emailHandler = new MailSender(senderAccount);
        // DisplayEmailErrorMessage is the completion callback; each call to it lowers the pending
        // count by one and reports through the popup path.
        global::SendResult result = emailHandler.SendAsync(senderAccount.GetUserName(), outputFile, tag, category, note,
                                                           subject, title, signature, files,
                                                           new SendCallback(DisplayEmailErrorMessage));
        // The count goes up by one per message and is brought back down by
        // DisplayEmailErrorMessage.
        UpdateProgressText(1);
        Application.DoEvents();
        if (result != global::SendResult.Success)
        {
            // A result that is already a failure is reported at once, with the subject passed as
            // the name; this call also lowers the count raised just above.
            DisplayEmailErrorMessage(result, subject);
        }
        return true;
    }

    /// <summary>
    /// Mails each owner of the given groups a report on a background thread; groups must hold at
    /// least one item, because the account, filters and report settings all come from the host of
    /// groups[0].
    /// </summary>
    public static bool SendBatch(List<RosterGroup> groups,
                                 String toAddress, String header,
                                 List<String> attachments)
    {
        SmtpOptions account = groups[0].GetHost().GetSettings().GetSmtpOptions();

        List<ReportFilter> targets = new List<ReportFilter>();

        string emailMessage = String.Empty;

        foreach (ReportFilter filter in groups[0].GetHost().GetFilters())
        {
            ReportFilter candidateTarget = filter;
            // A filter becomes a recipient when any of the groups owns it; one filter yields at
            // most one target however many groups own it.
            if (groups.Exists(group => PlacementExtensions.HasOwnedItem(group, candidateTarget)))
            {
                if (StringExtensions.IsBlank(candidateTarget.GetEmail()))
                {
                    // Owners without an address are collected one per line for the confirmation
                    // prompt below.
                    emailMessage = emailMessage + candidateTarget.GetOwnerName() + Environment.NewLine;
                }
                else
                {
                    targets.Add(candidateTarget);
                }
            }
        }
        // no recipients with an address were found
        if (targets.Count == 0)
        {
            // Returns false before any prompt for the send value is shown.
            MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000418408), new string[0]);
            return false;
        }

        // recipients without an address
        if (emailMessage != String.Empty)
        {
            string message = ResourceStrings.GetString(2000418202);
            DialogResult result = MessageDialogs.ShowWithButtons(message, MessageBoxButtons.OKCancel, new string[] { emailMessage });
            // Cancel aborts the whole batch; OK sends only to the targets that have an address.
            if (result == System.Windows.Forms.DialogResult.Cancel)
            {
                return false;
            }
        }

        // The value is asked for only after the recipients have been confirmed.
        String resultOutputFileName = GetOutputFileName(account);
        if (string.IsNullOrEmpty(resultOutputFileName))
        {
            return false;
        }

        // start delivering email on another thread, reporting through the ProgressChanged and RunWorkerCompleted events
        SendJob emailWorker = new SendJob();
        // The worker receives a single argument, so every input DoWork needs is packed into one
        // SendJob.
        emailWorker.SetAttachments(attachments);
        emailWorker.SetToAddress(toAddress);
        emailWorker.SetHeader(header);
        emailWorker.SetAccount(account);
        emailWorker.SetFromAddress(resultOutputFileName);
        emailWorker.SetTargets(targets);
        emailWorker.SetItems(groups.ToArray());

        var backgroundWorker = new System.ComponentModel.BackgroundWorker();
        // Must be true, or ReportProgress in DoWork throws InvalidOperationException.
        backgroundWorker.WorkerReportsProgress = true;
        backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
        backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
        backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker_DoWork);

        // update progress
        UpdateProgressText(targets.Count);
        // The count is raised before the worker starts so no decrement from ProgressChanged can
        // come first; with 3 targets it goes 0 to 3, then down to 0 as each report arrives.
        backgroundWorker.RunWorkerAsync(emailWorker);
        return true;
    }

    /// <summary>
    /// Receives one nested SendResult per target from DoWork and lowers the pending count by one
    /// for each.
    /// </summary>
    static void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
        var progress = (SendResult)e.UserState;
        UpdateProgressText(-1);
        // only show status when in error
        if (progress.Succeeded() == false)
        {
            // Successful deliveries only lower the count; failures are queued with their message
            // as errors.
            NotificationQueue.Enqueue(progress.GetMessage(), MessageKind.Error);
        }
    }

    /// <summary>
    /// Nothing is done on completion; the count is settled target by target in ProgressChanged.
    /// </summary>
    static void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
    }

    static void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
        // The worker runs on a thread-pool thread, so both cultures are set to the UI culture for
        // resource lookups and formatting during the export.
        System.Threading.Thread.CurrentThread.CurrentUICulture = AppConfig.GetUiCulture();
        System.Threading.Thread.CurrentThread.CurrentCulture = AppConfig.GetUiCulture();

        var emailWorker = (SendJob)e.Argument;
        // Each target is handled on its own and always produces exactly one progress report,
        // success or not.
        foreach (var target in emailWorker.GetTargets())
        {
            global::SendResult result;
            try
            {
                // Both texts start from the header; the body then gets the exported report
                // appended, the second text gets localized resource text.
                string emailMessage = emailWorker.GetHeader();
                string keyMessage = emailWorker.GetHeader();

                // A fresh HTML report is created for every target.
                ReportBase2 report = ReportFactory.Create(ReportKind.Schedule, ExportFormat.Html, ViewKind.EmployeesView);

                // Palette and layout come from the settings of the first group's host, the same
                // host SendBatch read its account from.
                Document2 document = emailWorker.GetItems()[0].GetHost();
                ReportRequest request = new ReportRequest();
                request.SetPalette(document.GetSettings().GetReportDefaults().GetPalette());
                request.SetLayout(document.GetSettings().GetReportDefaults().GetLayout());
                request.SetGroups(emailWorker.GetItems());
                request.SetIsCompact(true);
                // The current target is set as the report source, so each recipient's export is
                // built for that recipient.
                request.SetSource(target);
                request.SetIsSorted(false);

                emailMessage = string.Concat(emailMessage, ResourceStrings.GetString(2000291453), report.Export(request).GetContext());

                keyMessage = keyMessage + ResourceStrings.GetString(2000337149) + LocalizedText.LookupTextOther(ResourceStrings.GetString(2000389283), new string[0]);

                var mailSender = new MailSender(emailWorker.GetAccount());
                result = mailSender.Send(emailWorker.GetAccount().GetUserName(), emailWorker.GetFromAddress(), target.GetEmail(),
                   null, null, emailWorker.GetToAddress(), emailMessage, keyMessage, emailWorker.GetAttachments().ToArray());
            }
            catch (System.Exception ex)
            { 
                ErrorLog.WriteLog(ex, ResourceStrings.GetString(2000418180));
                result = global::SendResult.UnknownError;
            }
            
            string emailErrorMessage;
            // Message text names the target's owner when it has one, else the job's to-address.
            bool emailDelivery = InterpretEmailError(result, emailWorker.GetToAddress(), target.GetOwnerName(), out emailErrorMessage);

            // prepare the object - we receive in the event completed
            var progress = new SendResult();
            progress.SetSucceeded(emailDelivery);
            progress.SetMessage(emailErrorMessage);

            // send the progress message
            var worker = (System.ComponentModel.BackgroundWorker)sender;
            // ReportProgress hands the result to ProgressChanged, which does the counting and user
            // feedback.
            worker.ReportProgress(0, progress);
        }
    }

    /// <summary>
    /// Adds a delta to the pending count, which may be negative, and rewrites the main form's
    /// status under the lock so the text always matches the count.
    /// </summary>
    static void UpdateProgressText(int progressCount)
    {
        lock (_progressCountLock)
        {
            _progressCount += progressCount;
            string status = string.Empty;
            // set label progress status
            if (_progressCount > 0)
            {
                status = LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000418221), new string[] { _progressCount.ToString() });
            }
            // update progress in the form
            MainForm.GetInstance().SetMessage(status);
        }
        // we force an update for the update to take place
        Application.DoEvents();
    }

    /// <summary>
    /// Interpret the error from email delivery
    /// </summary>
    static bool InterpretEmailError(global::SendResult errorResult, String address, String name, out String message)
    {
        // default
        message = string.Empty;
        // Only a Success result sets this to true.
        bool success = false;

        string extra = string.Empty;
        // The owner name wins over the address; when both are empty the extra text stays empty.
        if (string.IsNullOrEmpty(name) == false)
        {
            extra = LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000418271), new string[] { name });
        }
        else if (string.IsNullOrEmpty(address) == false)
        {
            extra = LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000418249), new string[] { address });
        }

        String format;
        // Each known result selects its own resource format.
        if (errorResult == global::SendResult.Success)
        {
            format = ResourceStrings.GetString(2000418299);
            success = true;
        }
        else if (errorResult == global::SendResult.CouldNotDeliver)
        {
            format = ResourceStrings.GetString(2000418277);
        }
        else if (errorResult == global::SendResult.IncorrectCredentials)
        {
            format = ResourceStrings.GetString(2000418071);
        }
        else if (errorResult == global::SendResult.InvalidEmailAddress)
        {
            format = ResourceStrings.GetString(2000418049);
        }
        else if (errorResult == global::SendResult.NotConnected)
        {
            format = ResourceStrings.GetString(2000418099);
        }
        else if (errorResult == global::SendResult.FileAlreadyInUse)
        {
            format = ResourceStrings.GetString(2000418109);
        }
        else if (errorResult == global::SendResult.UnknownError)
        {
            format = ResourceStrings.GetString(2000418095);
        }
        else
        {
            // Any result outside the handled values throws ArgumentException instead of producing
            // a message.
            throw new ArgumentException(ResourceStrings.GetString(2000418137) + errorResult.ToString());
        }

        // Success text is formatted with GetTextUnflagged, failure text with GetText.
        if (success)
        {
            message = LocalizedText.GetTextUnflagged(format, new string[] { extra });
        }
        else
        {
            message = LocalizedText.GetText(format, new string[] { extra });
        }

        return success;
    }

    /// <summary>
    /// Display the message to the  user
    /// </summary>
    static void DisplayEmailErrorMessage(global::SendResult error, string name)
    {
        // Lowers the pending count by one for every call, matching the increment SendNow made.
        UpdateProgressText(-1);
        global::SendResult result = error;
        DisplayEmailMessage(result, name, true);
    }

    /// <summary>
    /// Display a email
    /// </summary>
    static void DisplayEmailMessage(global::SendResult error, string name, bool queued)
    {
        global::SendResult result = error;
        String resultMessage;
        // The given name goes into the address position and the name position is empty, so the
        // address-based extra text is used.
        bool success = InterpretEmailError(result, name, string.Empty, out resultMessage);
        if (success)
        {
            // Success on a queued send shows a popup, while a synchronous send shows a modal box.
            if (queued)
            {
                NotificationQueue.ShowPopup(resultMessage, MessageKind.Information);
            }
            else
            {
                MessageDialogs.ShowInformation(resultMessage);
            }
        }
        else
        {
            // Failures always get a modal warning, queued or not.
            MessageDialogs.ShowWarning(resultMessage);
        }
    }

    /// <summary>
    /// Returns the value passed to MailSender as the second argument; an empty result means the
    /// caller should abort.
    /// </summary>
    private static string GetOutputFileName(SmtpOptions account)
    {
        // An enabled account supplies GetPassword directly; otherwise the value is loaded from
        // SecretStore by the account's user name.
        string result = account.GetIsEnabled() ? account.GetPassword() : SecretStore.LoadValue(account.GetUserName());
        
        if (String.IsNullOrEmpty(result))
        {
            using (var openFileOut = new TextEntryDialog())
            {
                // The user is prompted only when nothing was found; Cancel yields an empty string,
                // and so does OK with empty text.
                if (openFileOut.ShowWindowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    result = String.Empty;
                }
                else
                {
                    result = openFileOut.GetText();
                }
            }
        }
        return result;
    }


    /// <summary>
    /// Carries the batch inputs from SendBatch to DoWork; it is filled before RunWorkerAsync and
    /// only read afterwards.
    /// </summary>
    private sealed class SendJob
    {
        List<ReportFilter> _targets;
        SmtpOptions _account;
        string _fromAddress;
        string _toAddress;
        string _header;
        List<String> _attachments;
        RosterGroup[] _items;

        public List<ReportFilter> GetTargets()
        {
            return _targets;
        }

        public void SetTargets(List<ReportFilter> targets)
        {
            _targets = targets;
        }

        public SmtpOptions GetAccount()
        {
            return _account;
        }

        public void SetAccount(SmtpOptions account)
        {
            _account = account;
        }

        public string GetFromAddress()
        {
            return _fromAddress;
        }

        public void SetFromAddress(string fromAddress)
        {
            _fromAddress = fromAddress;
        }

        public string GetToAddress()
        {
            return _toAddress;
        }

        public void SetToAddress(string toAddress)
        {
            _toAddress = toAddress;
        }

        public string GetHeader()
        {
            return _header;
        }

        public void SetHeader(string header)
        {
            _header = header;
        }

        public List<string> GetAttachments()
        {
            return _attachments;
        }

        public void SetAttachments(List<string> attachments)
        {
            _attachments = attachments;
        }

        public RosterGroup[] GetItems()
        {
            return _items;
        }

        public void SetItems(RosterGroup[] items)
        {
            _items = items;
        }
    }

    /// <summary>
    /// Simple class to hold result and error message
    /// </summary>
    private sealed class SendResult
    {
        /// <summary>
        /// Result of one target in a batch, passed from DoWork to ProgressChanged as the progress
        /// UserState.
        /// </summary>
        private bool _success;
        private string _message;

        /// <summary>
        /// Success?
        /// </summary>
        public bool Succeeded()
        {
            return _success;
        }

        /// <summary>
        /// Set the result to true|false
        /// </summary>
        public void SetSucceeded(bool success)
        {
            this._success = success;
        }

        /// <summary>
        /// Message
        /// </summary>
        public string GetMessage()
        {
            return this._message;
        }

        /// <summary>
        /// Message to set
        /// </summary>
        public void SetMessage(string message)
        {
            this._message = message;
        }
    }
}
