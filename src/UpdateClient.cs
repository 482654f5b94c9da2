using System;
using System.Collections.Specialized;
using System.Net;
using System.Xml;
using SOLMERENRoster.Properties;

/// <summary>The licence server's answer to a user name and key.</summary>
internal enum CredentialResult
{
    Success,
    Rejected,
    Expired,
    Failed
}

/// <summary>
/// Client of the maker's licence and update server, at the address of the ServerAddress setting
/// (this machine unless changed). The server is not part of this build: its stand-in,
/// stubs/MakerServer, refuses every request. Requests go through the proxy of the ProxyHost and
/// ProxyPort settings when one is set, and straight to the server otherwise.
/// </summary>
internal static class UpdateClient
{
    /// <summary>
    /// Asks for the current notice when CheckForLatestVersion is on. Returns at once; the job gets
    /// the notice once the server has answered, back on the calling (window) thread. A failed or
    /// refused check is only logged, so the start goes on.
    /// </summary>
    public static void CheckForUpdates(BackgroundJob job)
    {
        try
        {
            if (!Settings.Default.CheckForLatestVersion)
            {
                return;
            }

            WebClient client = CreateClient(Settings.Default.ProxyHost, Settings.Default.ProxyPort);
            client.QueryString.Add("Version", typeof(UpdateClient).Assembly.GetName().Version.ToString());
            client.QueryString.Add("UserID", Settings.Default.UserID);
            client.QueryString.Add("RunCount", Settings.Default.RunCount.ToString());
            client.DownloadStringCompleted += (sender, e) =>
            {
                try
                {
                    if (e.Error != null)
                    {
                        ErrorLog.LogException(e.Error);
                        return;
                    }
                    job(ReadNotice(e.Result));
                }
                catch (Exception ex)
                {
                    ErrorLog.LogException(ex);
                }
            };
            client.DownloadStringAsync(GetAddress("update"));
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
        }
    }

    /// <summary>
    /// Sends the user name and key to the licence server. Only its refusal (HTTP 403) is read:
    /// what the maker's server answers to a valid key, and how that answer is proved, is not in the
    /// source, so no answer gives Success here and no key can pass. Anything else is Failed.
    /// </summary>
    public static CredentialResult SubmitFeedback(string userName, string key)
    {
        try
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("UserName", userName);
            fields.Add("Key", key);
            fields.Add("UserID", Settings.Default.UserID);
            CreateClient(Settings.Default.ProxyHost, Settings.Default.ProxyPort).UploadValues(GetAddress("register"), fields);
        }
        catch (WebException ex)
        {
            HttpWebResponse response = ex.Response as HttpWebResponse;
            if (response != null && response.StatusCode == HttpStatusCode.Forbidden)
            {
                return CredentialResult.Rejected;
            }
            ErrorLog.LogException(ex);
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
        }
        return CredentialResult.Failed;
    }

    /// <summary>
    /// Sends the crash report and the log lines before the program ends, so it waits for the
    /// server. A failure is only logged.
    /// </summary>
    public static void ReportError(Exception error, string log)
    {
        try
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("Error", error.ToString());
            fields.Add("Log", log ?? string.Empty);
            fields.Add("UserID", Settings.Default.UserID);
            CreateClient(Settings.Default.ProxyHost, Settings.Default.ProxyPort).UploadValues(GetAddress("error"), fields);
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
        }
    }

    /// <summary>
    /// True when the server answers through this proxy (none when the host is empty), whatever
    /// the answer; false when it can't be reached.
    /// </summary>
    public static bool TestConnection(string proxyHost, int proxyPort)
    {
        try
        {
            CreateClient(proxyHost, proxyPort).DownloadString(GetAddress(string.Empty));
            return true;
        }
        catch (WebException ex)
        {
            if (ex.Status == WebExceptionStatus.ProtocolError)
            {
                return true;
            }
            ErrorLog.LogException(ex);
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
        }
        return false;
    }

    private static WebClient CreateClient(string proxyHost, int proxyPort)
    {
        WebClient client = new WebClient();
        client.Proxy = string.IsNullOrEmpty(proxyHost) ? null : new WebProxy(proxyHost, proxyPort);
        return client;
    }

    private static Uri GetAddress(string path)
    {
        return new Uri(new Uri(Settings.Default.ServerAddress), path);
    }

    /// <summary>
    /// The notice is an Update element whose children carry the ExportOptions values; flags are
    /// "1" when set.
    /// </summary>
    private static ExportOptions ReadNotice(string reply)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(reply);
        ExportOptions options = new ExportOptions();
        options.SetIsEnabled(doc.SelectSingleNode("Update/IsEnabled").InnerText == "1");
        options.SetTitle(doc.SelectSingleNode("Update/Title").InnerText);
        options.SetSubject(doc.SelectSingleNode("Update/Subject").InnerText);
        options.SetRetryCount(int.Parse(doc.SelectSingleNode("Update/RetryCount").InnerText));
        options.SetIsLocked(doc.SelectSingleNode("Update/IsLocked").InnerText == "1");
        options.SetOwner(doc.SelectSingleNode("Update/Owner").InnerText);
        options.SetIsShared(doc.SelectSingleNode("Update/IsShared").InnerText == "1");
        options.SetNotes(doc.SelectSingleNode("Update/Notes").InnerText);
        return options;
    }
}
