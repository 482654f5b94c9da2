/*
 * Sends mail through one SmtpClient configured from SmtpOptions, either blocking or in the
 * background. Both public send methods parse the sender and the optional to, cc and bcc strings
 * into address collections. They pass these to an internal builder that creates a MailMessage with
 * attachments, plain and HTML views, a subject, and credentials taken from the sender address and
 * password. Failures are logged and mapped to a SendResult rather than thrown. A background send
 * carries its message and callback in an AsyncSendState, and the completion handler reports the
 * result to the callback and disposes the message.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.ComponentModel;
using System.Net;

internal sealed class MailSender
{

    /// <summary>
    /// SMTP mail client
    /// </summary>
    private SmtpClient _client;

    public MailSender(SmtpOptions email)
    {
        // Defaults are port 25, no server and SSL on. A provider with no case below keeps them.
        int port = 25;
        string server = String.Empty;
        bool useSsl = true;
        // Gmail, Live and Yahoo use port 587 with a fixed host, and only Yahoo turns SSL off.
        // Custom takes the host, port and SSL setting from the options.
        switch (email.GetProvider())
        {
            case MailProvider.Gmail:
                port = 587;
                server = "smtp.gmail.com";
                break;
            case MailProvider.Live:
                port = 587;
                server = "smtp.live.com";
                break;
            case MailProvider.Yahoo:
                port = 587;
                server = "smtp.mail.yahoo.com";
                useSsl = false;
                break;
            case MailProvider.Custom:
                port = email.GetPort();
                server = email.GetHost();
                useSsl = email.GetEnableSsl();
                break;
        }
        _client = new SmtpClient(server);
        // Credentials are set on each send from the sender address, not from the logged-on Windows
        // account.
        _client.UseDefaultCredentials = false;
        _client.EnableSsl = useSsl;
        _client.Port = port;
    }


    /// <summary>
    /// Sends a mail
    /// </summary>
    /// <param name="password">SMTP password</param>
    /// <param name="subject">Email subject</param>
    public SendResult Send(string from, string password, string to, string cc, string bcc, string subject, string htmlMessage, string plainTextMessage, string[] attachments)
    {
        try
        {
            // A malformed sender raises FormatException and maps to InvalidEmailAddress. A null or
            // empty sender raises an ArgumentException instead, which falls to the general catch
            // as UnknownError.
            MailAddress mailAddress = new MailAddress(from);
            MailAddressCollection toCol = new MailAddressCollection();
            // Empty recipient strings are skipped. MailAddressCollection.Add accepts a
            // comma-separated list, so one string can carry several addresses.
            if (!String.IsNullOrEmpty(to))
                toCol.Add(to);
            MailAddressCollection ccCol = new MailAddressCollection();
            if (!String.IsNullOrEmpty(cc))
                ccCol.Add(cc);
            MailAddressCollection bccCol = new MailAddressCollection();
            if (!String.IsNullOrEmpty(bcc))
                bccCol.Add(bcc);
            return CreateMailInternal(mailAddress, password, toCol, ccCol, bccCol, subject, htmlMessage, plainTextMessage, attachments);
        }
        catch (FormatException fex)
        {
            ErrorLog.LogException(fex);
            return SendResult.InvalidEmailAddress;
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
            return SendResult.UnknownError;
        }
    }


    /// <summary>
    /// Sends a mail in the background
    /// </summary>
    /// <param name="password">SMTP password</param>
    /// <param name="subject">Email subject</param>
    public SendResult SendAsync(string from, string password, string to, string cc, string bcc, string subject, string htmlMessage, string plainTextMessage, string[] attachments, SendCallback statusCallback)
    {
        // Parses addresses the same way as Send. The returned result covers only parsing and
        // starting the send; the delivery outcome arrives later through statusCallback.
        try
        {
            MailAddress mailAddress = new MailAddress(from);
            MailAddressCollection toCol = new MailAddressCollection();
            if (!String.IsNullOrEmpty(to))
                toCol.Add(to);
            MailAddressCollection ccCol = new MailAddressCollection();
            if (!String.IsNullOrEmpty(cc))
                ccCol.Add(cc);
            MailAddressCollection bccCol = new MailAddressCollection();
            if (!String.IsNullOrEmpty(bcc))
                bccCol.Add(bcc);
            return CreateMailAsyncInternal(mailAddress, password, toCol, ccCol, bccCol, subject, htmlMessage, plainTextMessage, attachments, statusCallback);
        }
        catch (FormatException fex)
        {
            ErrorLog.LogException(fex);
            return SendResult.InvalidEmailAddress;
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
            return SendResult.UnknownError;
        }
    }

    private SendResult CreateMailInternal(MailAddress from, string password, MailAddressCollection toCol, MailAddressCollection ccCol,
        MailAddressCollection bccCol, string subject, string htmlMessage, string plainTextMessage, string[] attachments)
    {
        // Declared outside the try so the finally block can dispose it, which also releases the
        // attachments and views.
        MailMessage msg = null;
        try
        {
            msg = new MailMessage();
            msg.From = from;

            foreach (MailAddress item in toCol)
                msg.To.Add(item);

            foreach (MailAddress item in ccCol)
                msg.CC.Add(item);

            foreach (MailAddress item in bccCol)
                msg.Bcc.Add(item);

            if (attachments != null)
            {
                foreach (string att in attachments)
                {
                    // Each entry is a file path opened here. An IOException from opening it is not
                    // a FormatException, so it leaves this method after the finally, and Send maps
                    // it to UnknownError.
                    Attachment attachment = new Attachment(att);
                    msg.Attachments.Add(attachment);
                }
            }

            // The plain view is added before the HTML view. Multipart alternatives are ordered
            // from least to most preferred, so clients that can render HTML show it.
            String mimeType = "text/plain";
            if (!String.IsNullOrEmpty(plainTextMessage))
            {
                AlternateView altPlain = AlternateView.CreateAlternateViewFromString(plainTextMessage, null, mimeType);
                msg.AlternateViews.Add(altPlain);
            }

            if (!String.IsNullOrEmpty(htmlMessage))
            {
                mimeType = "text/html";
                AlternateView altHtml = AlternateView.CreateAlternateViewFromString(htmlMessage, null, mimeType);
                msg.AlternateViews.Add(altHtml);
            }                


            msg.Subject = subject;

            // The sender address also serves as the SMTP user name.
            NetworkCredential credentials = new NetworkCredential(from.Address, password);
            _client.Credentials = credentials;

            // Send mail
            try
            {
                // SMTP errors are mapped by HandleSmtpException and returned from inside the try,
                // so the finally still disposes the message.
                _client.Send(msg);
            }
            catch (Exception ex)
            {
                return HandleSmtpException(ex);
            }                
        }
        catch (FormatException fex)
        {
            ErrorLog.LogException(fex);
            return SendResult.InvalidEmailAddress;
        }
        finally
        {
            // Runs on every return path above, releasing the message and its attachments once the
            // blocking send is over.
            msg.Dispose();
        }
        return SendResult.Success;
    }



    private SendResult CreateMailAsyncInternal(MailAddress from, string password, MailAddressCollection toCol, MailAddressCollection ccCol,
        MailAddressCollection bccCol, string subject, string htmlMessage, string plainTextMessage, string[] attachments, SendCallback statusCallback)
    {            
        // There is no finally here: on success the message must stay alive until SendCompleted
        // fires, so only the catch blocks dispose it in this method.
        MailMessage msg = null;
        try
        {
            msg = new MailMessage();
            msg.From = from;

            foreach (MailAddress item in toCol)
                msg.To.Add(item);

            foreach (MailAddress item in ccCol)
                msg.CC.Add(item);

            foreach (MailAddress item in bccCol)
                msg.Bcc.Add(item);

            if (attachments != null)
            {
                foreach (string att in attachments)
                {
                    Attachment attachment = new Attachment(att);
                    msg.Attachments.Add(attachment);
                }
            }

            String mimeType = "text/plain";
            if (!String.IsNullOrEmpty(plainTextMessage))
            {
                AlternateView altPlain = AlternateView.CreateAlternateViewFromString(plainTextMessage, null, mimeType);
                msg.AlternateViews.Add(altPlain);
            }

            if (!String.IsNullOrEmpty(htmlMessage))
            {
                mimeType = "text/html";
                AlternateView altHtml = AlternateView.CreateAlternateViewFromString(htmlMessage, null, mimeType);
                msg.AlternateViews.Add(altHtml);
            }                
            
            msg.Subject = subject;

            NetworkCredential credentials = new NetworkCredential(from.Address, password);
            _client.Credentials = credentials;

            // Removing before adding keeps a single subscription, even though this method runs
            // once per send on the same client.
            _client.SendCompleted -= new SendCompletedEventHandler(_client_SendCompleted);
            _client.SendCompleted +=new SendCompletedEventHandler(_client_SendCompleted);
            // The state object travels with the send and comes back as UserState, so the handler
            // can find this message and this call's callback.
            AsyncSendState userState = new AsyncSendState();
            userState.SetMessage(msg);
            userState.SetCallback(statusCallback);
            // SmtpClient allows one pending send at a time. Starting another before the first
            // completes throws InvalidOperationException, which reaches the general catch and
            // comes back as UnknownError.
            _client.SendAsync(msg, userState);
        }
        catch (FormatException fex)
        {
            msg.Dispose();
            ErrorLog.LogException(fex);
            return SendResult.InvalidEmailAddress;
        }            
        catch (Exception ex)
        {
            msg.Dispose();
            return HandleSmtpException(ex);
        }
        return SendResult.Success;
    }

    void _client_SendCompleted(object sender, AsyncCompletedEventArgs e)
    {
        //Clean up
        SendResult status = SendResult.Success;
        // A null Error counts as success; any other error is mapped the same way as a blocking
        // failure.
        if (e.Error != null)
            status = HandleSmtpException(e.Error);

        AsyncSendState userstate = e.UserState as AsyncSendState;
        // The subject is read and passed to the callback before the message is disposed.
        userstate.GetCallback().Invoke(status, userstate.GetMessage().Subject);
        userstate.GetMessage().Dispose();
    }

    /// <summary>
    /// Logs the exception and maps it to a SendResult. For SMTP errors a failed recipient gives
    /// CouldNotDeliver; otherwise the status code decides:
    /// MustIssueStartTlsFirst and MailboxUnavailable give IncorrectCredentials, GeneralFailure
    /// gives NotConnected, any other code gives UnknownError. An IOException gives
    /// FileAlreadyInUse.
    /// </summary>
    private SendResult HandleSmtpException(Exception ex)
    {
        ErrorLog.LogException(ex);
        SendResult status = SendResult.UnknownError;

        SmtpException smtpEx = ex as SmtpException;
        if (smtpEx != null)
        {
            // The innermost exception is logged together with the SMTP status code, which adds the
            // underlying cause to the log.
            Exception baseEx = smtpEx.GetBaseException();
            if (baseEx != null)
                ErrorLog.WriteLog(baseEx, String.Format("StatusCode: {0}", smtpEx.StatusCode));

            // Checked first because SmtpFailedRecipientException is itself an SmtpException with a
            // status code.
            if (smtpEx is SmtpFailedRecipientException)
                status = SendResult.CouldNotDeliver;
            else if (smtpEx.StatusCode == SmtpStatusCode.MustIssueStartTlsFirst)
                status = SendResult.IncorrectCredentials;
            else if (smtpEx.StatusCode == SmtpStatusCode.GeneralFailure)
                status = SendResult.NotConnected;
            else if (smtpEx.StatusCode == SmtpStatusCode.MailboxUnavailable)
                status = SendResult.IncorrectCredentials;
            else
                status = SendResult.UnknownError;
        }
        else if (ex is System.IO.IOException)
        {
            return SendResult.FileAlreadyInUse;
        }
        return status;
    }

    /// <summary>
    /// Message and callback handed to an asynchronous send
    /// </summary>
    private sealed class AsyncSendState
    {
        /// <summary>
        /// Kept alive here until the completion handler disposes it.
        /// </summary>
        private MailMessage message;
        private SendCallback callback;

        public MailMessage GetMessage()
        {
            return message;
        }

        public void SetMessage(MailMessage value)
        {
            message = value;
        }

        public SendCallback GetCallback()
        {
            return callback;
        }

        public void SetCallback(SendCallback value)
        {
            callback = value;
        }
    }
     
}
