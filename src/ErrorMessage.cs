/// <summary>
/// A message of a ResultLog: the key of its text and the values placed in it. MessageFormatter
/// turns it into text.
/// </summary>
internal sealed class ErrorMessage
{
    private string key;
    private string[] arguments;

    public ErrorMessage()
    {
    }

    public ErrorMessage(string key)
    {
        this.key = key;
    }

    public ErrorMessage(string key, string[] arguments)
    {
        this.key = key;
        this.arguments = arguments;
    }

    public string GetKey()
    {
        return key;
    }

    public void SetKey(string value)
    {
        key = value;
    }

    public string[] GetArguments()
    {
        return arguments;
    }
}

/// <summary>A record of a ResultLog, shown as a warning; the same parts as ErrorMessage.</summary>
internal sealed class ErrorInfo
{
    private string key;
    private string[] arguments;

    public ErrorInfo()
    {
    }

    public ErrorInfo(string key)
    {
        this.key = key;
    }

    public ErrorInfo(string key, string[] arguments)
    {
        this.key = key;
        this.arguments = arguments;
    }

    public string GetKey()
    {
        return key;
    }

    public void SetKey(string value)
    {
        key = value;
    }

    public string[] GetArguments()
    {
        return arguments;
    }
}
