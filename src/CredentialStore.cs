/// <summary>
/// Keeps a user name and key in a three-line file at AppConfig.logPath: user name, then key, then
/// an encrypted copy of the two joined. SaveCredentials first submits the pair through
/// UpdateClient. Only on Success does it write the file, and then it turns on debug mode.
/// TryLoadCredentials reads the file back and accepts it only when the decrypted third line equals
/// the user name plus the key. A missing file returns false without logging. A short file or a
/// checksum mismatch throws, and the catch logs it with the line count and returns false. Every
/// other submit result shows a warning or an error and returns false.
/// </summary>
internal sealed class CredentialStore
{
    public static bool TryLoadCredentials(out string key)
    {
        string[] lines = null;
        key = string.Empty;
        string checksum;
        string details;
        try
        {
            if (System.IO.File.Exists(AppConfig.logPath))
            {
                lines = System.IO.File.ReadAllLines(AppConfig.logPath);
                string userName = lines[0];
                checksum = lines[2];
                key = lines[1];
                if (userName + key == SecretStore.DecryptDefault(checksum))
                {
                    return true;
                }
                throw new System.Exception(ResourceStrings.Get(2000418155));
            }
        }
        catch (System.Exception exception)
        {
            details = (lines != null) ? lines.Length.ToString() : string.Empty;
            ErrorLog.WriteLog(exception, ResourceStrings.Get(2000417930) + details);
        }

        return false;
    }

    public static bool SaveCredentials(string userName, string key)
    {
        CredentialResult result = UpdateClient.SubmitFeedback(userName, key);
        if (result == CredentialResult.Success)
        {
            if (CredentialStore.WriteCredentials(userName, key))
            {
                AppConfig.SetDebugMode(true);
                MessageDialogs.ShowInformationFormatted(ResourceStrings.Get(2000417963), new string[0]);
                return true;
            }
            return false;
        }
        if (result == CredentialResult.Rejected)
        {
            MessageDialogs.ShowWarningFormatted(ResourceStrings.Get(2000418005), new string[0]);
        }
        else if (result == CredentialResult.Expired)
        {
            MessageDialogs.ShowWarningFormatted(ResourceStrings.Get(2000417991), new string[]
            {
                ResourceStrings.Get(2000336770)
            });
        }
        else
        {
            MessageDialogs.ShowErrorFormatted(ResourceStrings.Get(2000418033), new string[]
            {
                ResourceStrings.Get(2000336770)
            });
        }

        return false;
    }

    private static bool WriteCredentials(string userName, string key)
    {
        try
        {
            string[] value = new string[]
            {
                userName,
                key,
                SecretStore.EncryptDefault(userName + key)
            };
            System.IO.File.WriteAllLines(AppConfig.logPath, value);
            return true;
        }
        catch (System.Exception exception)
        {
            ErrorLog.WriteLog(exception, ResourceStrings.Get(2000418019));
            ErrorReporter.ShowErrorMessage(exception);
        }
        return false;
    }
}
