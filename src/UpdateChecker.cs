/*
 * Talks to a remote web service in two ways. CheckForUpdates, when the update setting is on, sends
 * the app version, user id, run count and OS version as query parameters and reads the reply
 * asynchronously; the caller's UpdateCallback travels as the request's user state, and
 * client_OpenReadCompleted parses the XML reply into a ServerInfo and hands it to that callback.
 * ReportError sends an encrypted text of an exception with the user id and ignores any reply.
 * Exceptions inside each try are logged or dropped.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;

/// <summary>
/// Contains static members that check for the latest
/// version of SOLMEREN Roster.
/// </summary>
internal static class UpdateChecker
{
    public static void CheckForUpdates(UpdateCallback callback)
    {
        WebClient client = null;
        try
        {
            if (SOLMERENRoster.Properties.Settings.Default.CheckForLatestVersion)
            {
                client = new WebClient();

                client.OpenReadCompleted += new OpenReadCompletedEventHandler(client_OpenReadCompleted);
                client.QueryString.Add("UserAgent", "SOLMERENRosterFree-");
                client.QueryString.Add("Version", NumberReader.GetApplicationVersion());
                client.QueryString.Add("UserID", SOLMERENRoster.Properties.Settings.Default.UserID);
                int runCount = SOLMERENRoster.Properties.Settings.Default.RunCount;
                client.QueryString.Add("RunCount", runCount.ToString());
                // Only the major and minor parts go into OsCode; major 6 and minor 1 are sent as
                // "6.1".
                int osmajor = System.Environment.OSVersion.Version.Major;
                client.QueryString.Add("OsCode", osmajor.ToString() + "." + System.Environment.OSVersion.Version.Minor.ToString());
                // Passing callback as user state is how the completion handler later finds whom to
                // call; this call returns at once.
                client.OpenReadAsync(new Uri("http://www.product-updates.example/register/GetInformation.ashx"), callback);
            }
        }
        catch (Exception e)
        {
            ErrorLogger.LogError(e);
        }
    }

    private static void client_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
    {
        try
        {
            // On a network error nothing is reported and the callback is never called.
            if (e.Error == null)
            {
                using (StreamReader stream = new StreamReader(e.Result))
                {
                    ServerInfo versionInfo = new ServerInfo();
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external references in the reply such as DTDs are not
                    // fetched.
                    doc.XmlResolver = null;
                    doc.Load(stream);
                    // Each of these nodes is required: a missing one yields null, the InnerText
                    // access throws, and the catch below logs it without calling the callback.
                    // Flags count as true only for the exact text "1".
                    XmlNode boolstr = doc.SelectSingleNode("Update/IsLatest");
                    versionInfo.SetIsLatest(boolstr.InnerText == "1");
                    boolstr = doc.SelectSingleNode("Update/VersionString");
                    versionInfo.SetVersionString(boolstr.InnerText);
                    int ivalue = 0;
                    boolstr = doc.SelectSingleNode("Update/IterationCount");
                    // A non-numeric IterationCount leaves the ServerInfo value untouched instead
                    // of failing.
                    if (int.TryParse(boolstr.InnerText, out ivalue))
                    {
                        versionInfo.SetIterationCount(ivalue);
                    }
                    versionInfo.SetAbout(doc.SelectSingleNode("Update/About").InnerText);
                    string val = doc.SelectSingleNode("Update/HasUpdateLink").InnerText;
                    versionInfo.SetHasUpdate((val == "1"));
                    versionInfo.SetDownloadPath(doc.SelectSingleNode("Update/DownloadPath").InnerText);
                    versionInfo.SetIsImportant(doc.SelectSingleNode("Update/IsImportant").InnerText == "1");

                    boolstr = doc.SelectSingleNode("Users/User/UpdateMessage");
                    versionInfo.SetUpdateMessage("test");
                    // UpdateMessage is optional; when it is absent the value set just above stays.
                    if(boolstr != null)
                    {
                        versionInfo.SetUpdateMessage(boolstr.InnerText);
                    }
                    if (versionInfo.GetVersionString() != null)
                    {
                        versionInfo.SetVersionString(versionInfo.GetVersionString().Replace("http://www.downloads-site.example/Public/", "http://files.downloads-site.example/"));
                    }
                    // Both streams are closed before the callback runs, so the callback gets only
                    // the parsed values.
                    e.Result.Close();
                    stream.Close();
                    ((UpdateCallback)e.UserState)(versionInfo);
                }
            }
        }
        catch (Exception ee)
        {
            ErrorLogger.LogError(ee);
        }
    }

    /// <summary>
    /// Fire-and-forget: no completion handler is attached, and any exception, including one from
    /// building or encrypting the text, is swallowed by the empty catch.
    /// </summary>
    public static void ReportError(Exception ex)
    {
        WebClient client = null;
        try
        {
            client = new WebClient();
            string error = ErrorLogger.BuildExceptionText(ex);
            // Defaults to an empty string so the report is still sent when reading settings fails.
            string userId = "";
            try
            {
                userId = SOLMERENRoster.Properties.Settings.Default.UserID;
            }
            catch (Exception settingsError)
            {
                ErrorLogger.WriteErrorLog(settingsError, "Could not read the user id.");
            }

            // The exception text goes through CryptoHelper.EncryptDefault before it enters the
            // query string.
            client.QueryString.Add("Serialize", CryptoHelper.EncryptDefault(error));
            client.QueryString.Add("UserID", userId);
            client.QueryString.Add("BuildLabel", "SOLMERENRosterFree-");
            client.OpenReadAsync(new Uri("http://www.product-updates.example/SaveException.ashx"));
        }
        catch
        {

        }
    }
}
