/// <summary>
/// Base for pending changes that count and log every Begin and End call before delegating to the
/// subclass hooks. Begin returns 0 whatever OnBegin returns, while End passes on OnEnd's result.
/// Each instance owns its own ReportSection context, which both GetContext and SyncToHQStatus
/// return.
/// </summary>
internal abstract class ProcessorBase : PendingChange
{
    protected string name = ResourceStrings.grv(2000336387);
    protected bool isActive;
    protected bool enabled = true;
    protected ReportSection context;
    private int beginCount;
    private int endCount;

    protected ProcessorBase()
    {
        this.context = new ReportSection();
    }

    public int Begin()
    {
        int num;
        // Both counters start at 0 and are only incremented, so the first call logs 1.
        this.beginCount = (num = this.beginCount + 1);
        DiagnosticLog.RecordEntry(this, true, num);
        this.OnBegin();
        return 0;
    }

    public int End()
    {
        int num;
        this.endCount = (num = this.endCount + 1);
        DiagnosticLog.RecordEntry(this, false, num);
        return this.OnEnd();
    }

    protected abstract int OnBegin();

    protected abstract int OnEnd();

    public virtual string GetName()
    {
        return this.name;
    }

    public virtual bool GetIsActive()
    {
        return this.isActive;
    }

    public virtual bool GetIsEnabled()
    {
        return this.enabled;
    }

    public ReportSection GetContext()
    {
        return this.context;
    }

    public ReportSection SyncToHQStatus()
    {
        return this.GetContext();
    }

    protected string FormatText(string text, params string[] args)
    {
        return LocalizedText.GetTextUnflagged(text, args);
    }
}
