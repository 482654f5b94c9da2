//class to store the state of a report
internal sealed class ReportState
{
    /// <summary>
    /// Null until SetContent is called.
    /// </summary>
    private ReportBody content;
    /// <summary>
    /// Defaults to false until set.
    /// </summary>
    private bool isEnabled;
    /// <summary>
    /// Unsigned, so it can never be negative; it defaults to 0 until set.
    /// </summary>
    private uint timeoutMs;
    /// <summary>
    /// Null until SetFormatRule is called.
    /// </summary>
    private PendingChange formatRule;
    /// <summary>
    /// Defaults to 0; the getter and setter apply no range check.
    /// </summary>
    private int priority;

    public ReportBody GetContent()
    {
        var d = this;
        return d.content;
    }
    public void SetContent(ReportBody value)
    {
        content = value;
    }
    public bool GetIsEnabled()
    {
        var d = this;
        return d.isEnabled;
    }
    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }
    public uint GetTimeoutMs()
    {
        var d = this;
        return d.timeoutMs;
    }
    public void SetTimeoutMs(uint value)
    {
        timeoutMs = value;
    }
    public PendingChange GetFormatRule()
    {
        var d = this;
        return d.formatRule;
    }
    public void SetFormatRule(PendingChange value)
    {
        formatRule = value;
    }
    public int GetPriority()
    {
        var d = this;
        return d.priority;
    }
    public void SetPriority(int value)
    {
        priority = value;
    }
}
