/// <summary>
/// Mail server settings
/// </summary>
internal sealed class SmtpOptions
{
    /// <summary>
    /// Picks the server preset in MailSender. The host, port and SSL setting below are read there
    /// only for the Custom provider.
    /// </summary>
    private MailProvider provider;
    private string userName;
    /// <summary>
    /// Held as a plain string. MailSender's send methods take the password as an argument rather
    /// than reading it from here.
    /// </summary>
    private string password;
    private bool enableSsl;
    private string host;
    private int port;
    private bool isEnabled;

    public MailProvider GetProvider()
    {
        return provider;
    }

    public void SetProvider(MailProvider value)
    {
        provider = value;
    }

    public string GetUserName()
    {
        return userName;
    }

    public void SetUserName(string value)
    {
        userName = value;
    }

    public string GetPassword()
    {
        return password;
    }

    public void SetPassword(string value)
    {
        password = value;
    }

    public bool GetEnableSsl()
    {
        return enableSsl;
    }

    public void SetEnableSsl(bool value)
    {
        enableSsl = value;
    }

    public string GetHost()
    {
        return host;
    }

    public void SetHost(string value)
    {
        host = value;
    }

    public int GetPort()
    {
        return port;
    }

    public void SetPort(int value)
    {
        port = value;
    }

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }
}
