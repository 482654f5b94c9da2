/// <summary>
/// Abstract base for form components built on Change. It holds shared display state (name,
/// expanded, enabled, active) and a fresh MergeState context, and it routes Execute and Calculate
/// to the subclass hooks Measure and GetSize.
/// </summary>
abstract class FormComponentBase : Change
{
    protected FormComponentBase()
    {
         this.context = new MergeState();
         this.isActive = true;
    }
    
    public int Execute()
    {
        // Measure runs only for its effects; the caller always gets 0, whatever Measure returns.
        int ret = this.Measure();
        return 0;
    }
    
    public int Calculate()
    {
        return this.GetSize();
    }

    protected bool isExpanded;
    protected string displayName = "";
    protected bool isEnabled = true;
    protected MergeState context;
    protected bool isActive;
    
    protected abstract int Measure();
    protected abstract int GetSize();
    
    public virtual string DisplayName
    {
        get { return this.displayName; }
    }
    
    public virtual bool IsExpanded
    {
        get { return this.isExpanded; }
    }
    
    public virtual bool IsEnabled
    {
        get { return this.isEnabled; }
    }

    public MergeState Context
    {
        get { return this.context; }
    }

    public bool IsActive
    {
        get { return this.isActive; }
    }
}
