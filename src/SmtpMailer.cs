/*
 * Sends mail through one SmtpClient whose host, port and SSL setting are fixed at construction
 * from the account's provider kind. The public methods turn the sender string and the to, cc and
 * bcc strings into address objects. They then hand these to private overloads that build a
 * MailMessage with attachments and plain and HTML views, set credentials on the shared client, and
 * send it either blocking or through SendAsync. GetExceptionResult logs failures and turns them
 * into SendResult values. For asynchronous sends, a SendState carries the message and the caller's
 * callback to Client_SendCompleted, which reports the result and disposes the message.
 */
using System;
using System.ComponentModel;
using System.Net.Mail;

internal sealed class SmtpMailer
{
    private SmtpClient _client;

    public SmtpMailer(AccountSettings a)
    {
        // These defaults stay in force for any provider kind the switch does not list: port 25, an
        // empty server name and SSL on.
        int port = 25;
        string smtpServer = string.Empty;
        bool enableSSL = true;

        switch (a.GetProviderKind())
        {
            case ProviderKind.Gmail:
                 port = 587;
                 smtpServer = "smtp.gmail.com";
                 break;
            case ProviderKind.Live:
                port = 587;
                smtpServer = "smtp.live.com";
                break;
            case ProviderKind.Yahoo:
                port = 587;
                smtpServer = "smtp.mail.yahoo.com";
                enableSSL = false;  //    yahoo's port 587 doesn't support ssl
                break;
            case ProviderKind.Custom:
                port = a.GetPort();
                smtpServer = a.GetSmtpServer();
                // Only custom accounts take the port, server and SSL setting from the account; the
                // listed providers ignore them.
                enableSSL = a.GetEnableSsl();
                break;
        }

        _client = new SmtpClient(smtpServer);
        // Default credentials are turned off because each send sets explicit credentials from the
        // sender address and password.
        _client.UseDefaultCredentials = false;
        _client.EnableSsl = enableSSL;
        _client.Port = port;
    }

    public SendResult SendEmail(string from, string password,
                                string to, string cc, string bcc,
                                string subject, string body, string htmlBody, string[] attachments)
    {
        var fromAddress = default(MailAddress);
        var tos = default(MailAddressCollection);
        var ccs = default(MailAddressCollection);
        var bccs = default(MailAddressCollection);

        try
        {
            fromAddress = new MailAddress(from);
            // MailAddressCollection.Add parses the string, so a comma-separated list yields
            // several recipients, and a malformed one throws FormatException, reported as
            // InvalidEmailAddress. Null or empty strings leave the collection empty. A null or
            // empty sender throws ArgumentNullException or ArgumentException instead, which falls
            // to the general catch and gives UnknownError.
            tos = new MailAddressCollection(); if (!string.IsNullOrEmpty(to)) tos.Add(to);
            ccs = new MailAddressCollection(); if (!string.IsNullOrEmpty(cc)) ccs.Add(cc);
            bccs = new MailAddressCollection(); if (!string.IsNullOrEmpty(bcc)) bccs.Add(bcc);

            return SendEmail(fromAddress, password, tos, ccs, bccs, subject, body, htmlBody, attachments);
        }
        catch (FormatException e)
        {
            ErrorLogger.LogError(e);
            return SendResult.InvalidEmailAddress;
        }
        catch (Exception e)
        {
            ErrorLogger.LogError(e);
            return SendResult.UnknownError;
        }
    }

    public SendResult SendEmailAsync(string from, string password, 
                                     string to, string cc, string bcc, 
                                     string subject, string body, string htmlBody, string[] attachments,
                                     SendCompletedCallback callback)
    {
        var fromAddress = default(MailAddress);
        var tos = default(MailAddressCollection);
        var ccs = default(MailAddressCollection);
        var bccs = default(MailAddressCollection);

        try
        {
            fromAddress = new MailAddress(from);
            tos = new MailAddressCollection(); if (!string.IsNullOrEmpty(to)) tos.Add(to);
            ccs = new MailAddressCollection(); if (!string.IsNullOrEmpty(cc)) ccs.Add(cc);
            bccs = new MailAddressCollection(); if (!string.IsNullOrEmpty(bcc)) bccs.Add(bcc);
            
            // Parsing mirrors SendEmail. Success here means the message was handed to SendAsync;
            // the delivery outcome arrives later through the callback.
            return SendEmailAsync(fromAddress, password, tos, ccs, bccs, subject, body, htmlBody, attachments, callback);
        }
        catch (FormatException e)
        {
            ErrorLogger.LogError(e);
            return SendResult.InvalidEmailAddress;
        }
        catch (Exception e)
        {
            ErrorLogger.LogError(e);
            return SendResult.UnknownError;
        }
    }

    #region Internal Implementation

    private SendResult SendEmail(MailAddress from, string password,
                                 MailAddressCollection to, MailAddressCollection cc, MailAddressCollection bcc, 
                                 string subject, string body, string htmlBody, string[] attachments)
    {
        // Disposing the message at the end of the using block also releases its attachments' file
        // handles.
        using (var mailMessage = new MailMessage())
        {
            try
            {
                mailMessage.From = from;
                foreach (MailAddress recipient in to) mailMessage.To.Add(recipient);
                foreach (MailAddress recipient in cc) mailMessage.CC.Add(recipient);
                foreach (MailAddress recipient in bcc) mailMessage.Bcc.Add(recipient);
                if (attachments != null)
                {
                    foreach (string file in attachments)
                    {
                        // An attachment path that cannot be opened throws outside the
                        // FormatException catch below, so it reaches the public SendEmail and
                        // comes back as UnknownError.
                        var attachment = new Attachment(file);
                        mailMessage.Attachments.Add(attachment);
                    }
                }

                const string MIME_TYPE = "text/html";

                // The plain view is placed before the HTML view, so mail clients that choose the
                // last view they support show the HTML.
                if (!string.IsNullOrEmpty(htmlBody))
                {
                    AlternateView hmtlView = AlternateView.CreateAlternateViewFromString(
                        htmlBody, null, MIME_TYPE);
                    mailMessage.AlternateViews.Add(hmtlView);
                }

                if (!string.IsNullOrEmpty(body))
                {
                    const string plain_type = "text/plain";

                    AlternateView plainView = AlternateView.CreateAlternateViewFromString(body, null, plain_type);
                    mailMessage.AlternateViews.Insert(0, plainView);
                }

                mailMessage.Subject = subject;

                // Credentials are set on the shared client on every call, so each send
                // authenticates as its own sender, with the sender's bare address as the user
                // name.
                var nc = new System.Net.NetworkCredential(from.Address, password);
                _client.Credentials = nc;

                try
                {
                    _client.Send(mailMessage);
                }
                catch (Exception e)
                {
                    // Any failure from the server or the connection is logged and mapped by
                    // GetExceptionResult rather than rethrown; Success below is reached only when
                    // Send returned normally.
                    return GetExceptionResult(e);
                }
            }
            catch (FormatException e)
            {
                ErrorLogger.LogError(e);
                return SendResult.InvalidEmailAddress;
            }
        }
        
        return SendResult.Success;
    }

    private SendResult SendEmailAsync(MailAddress from, string password,
                                      MailAddressCollection to, MailAddressCollection cc, MailAddressCollection bcc, 
                                      string subject, string body, string htmlBody, string[] attachments,
                                      SendCompletedCallback callback)
    {
        // On the success path the message is not disposed here, because it must outlive SendAsync;
        // it is disposed in Client_SendCompleted.
        MailMessage mailMessage = null;
        try
        {
            mailMessage = new MailMessage();
            mailMessage.From = from;
            foreach (MailAddress recipient in to) mailMessage.To.Add(recipient);
            foreach (MailAddress recipient in cc) mailMessage.CC.Add(recipient);
            foreach (MailAddress recipient in bcc) mailMessage.Bcc.Add(recipient);
            if (attachments != null)
            {
                foreach (string file in attachments)
                {
                    var attachment = new Attachment(file);
                    mailMessage.Attachments.Add(attachment);
                }
            }

            const string MIME_TYPE = "text/html";

            if (!string.IsNullOrEmpty(htmlBody))
            {
                AlternateView hmtlView = AlternateView.CreateAlternateViewFromString(
                    htmlBody, null, MIME_TYPE);
                mailMessage.AlternateViews.Add(hmtlView);
            }

            if (!string.IsNullOrEmpty(body))
            {
                const string plain_type = "text/plain";

                AlternateView plainView = AlternateView.CreateAlternateViewFromString(body, null, plain_type);
                // As in SendEmail, the plain view goes before the HTML view.
                mailMessage.AlternateViews.Insert(0, plainView);
            }

            mailMessage.Subject = subject;

            var nc = new System.Net.NetworkCredential(from.Address, password);
            _client.Credentials = nc;

            // Any earlier attachment of the handler is removed first, so each completion runs the
            // callback once.
            _client.SendCompleted -= Client_SendCompleted;
            _client.SendCompleted += Client_SendCompleted;

            var state = new SendState();
            state.SetMessage(mailMessage);
            state.SetCallback(callback);
            // SendAsync returns at once, and the state object comes back as UserState in the
            // completion event. If an earlier asynchronous send on this client is still running,
            // SmtpClient throws InvalidOperationException, which the general catch maps to
            // UnknownError.
            _client.SendAsync(mailMessage, state);
        }
        catch (FormatException e)
        {
            mailMessage.Dispose();
            ErrorLogger.LogError(e);
            return SendResult.InvalidEmailAddress;
        }
        catch (Exception e)
        {
            // After a failure here the completion event will not run, so the message is disposed
            // in this catch instead.
            mailMessage.Dispose();
            return GetExceptionResult(e);
        }

        return SendResult.Success;
    }

    private void Client_SendCompleted(object sender, AsyncCompletedEventArgs e)
    {
        // The result is Success unless the event carries an error. An error is mapped as for
        // synchronous sends; for example, a GeneralFailure status becomes NotConnected.
        var result = SendResult.Success;
        if (e.Error != null)
            result = GetExceptionResult(e.Error);
        
        SendState state = e.UserState as SendState;
        // The callback gets the result and the subject, and the message is disposed only after the
        // callback returns.
        state.GetCallback()(result, state.GetMessage().Subject);
        state.GetMessage().Dispose();
    }

    private SendResult GetExceptionResult(Exception e)
    {
        // Every exception passed here is logged before it is classified.
        ErrorLogger.LogError(e);
        var result = SendResult.UnknownError;

        
        var smtpException = e as SmtpException;
        if (smtpException != null)
        {
            Exception inner = smtpException.GetBaseException();
            if (inner != null)
            {
                // The base exception is logged a second time, together with the SMTP status code.
                ErrorLogger.WriteErrorLog(inner, string.Format("SmtpException Message [Status Code: {0}]", smtpException.StatusCode));
            }

            // A recipient failure is marked CouldNotDeliver here, and the status-code chain below
            // is skipped for it.
            if (smtpException is SmtpFailedRecipientException)
            {
                result = SendResult.CouldNotDeliver;
            }
            else if (smtpException.StatusCode == SmtpStatusCode.MustIssueStartTlsFirst)
            {
                // Both MustIssueStartTlsFirst and MailboxUnavailable are reported as
                // IncorrectCredentials, while a status such as ServiceNotAvailable falls to
                // UnknownError.
                result = SendResult.IncorrectCredentials;
            }
            else if (smtpException.StatusCode == SmtpStatusCode.GeneralFailure)
            {
                result = SendResult.NotConnected;
            }
            else if (smtpException.StatusCode == SmtpStatusCode.MailboxUnavailable)
            {
                result = SendResult.IncorrectCredentials;
            }
            else
            {
                result = SendResult.UnknownError;
            }
        }
        else
        {
            // An IOException that is not an SmtpException returns FileAlreadyInUse at once; any
            // other exception type stays UnknownError.
            var ioEx = e as System.IO.IOException;
            if (ioEx != null)
                return SendResult.FileAlreadyInUse;
        }

        return result;
    }

    private sealed class SendState  // used to pass additional info to callback
    {
        private MailMessage _message;                 // required to dispose after send
        private SendCompletedCallback _callback;      // call to notify user that email was sent

        public MailMessage GetMessage()
        {
            return _message;
        }

        public void SetMessage(MailMessage message)
        {
            _message = message;
        }

        public SendCompletedCallback GetCallback()
        {
            return _callback;
        }

        public void SetCallback(SendCompletedCallback callback)
        {
            _callback = callback;
        }
    }

    #endregion // Internal Implementation
}
