/// <summary>
/// Base for report columns; MaximumValue is computed once by ComputeMaximumValue and then served
/// from cachedValue.
/// </summary>
abstract class ColumnBase : Binding
{
    protected int currentCount;
    protected float scaleFactor;
    protected int maxCount;
    protected string labelText;
    protected bool isEmpty;
    protected GridModel model;
    protected uint? cachedValue;
    protected string title = string.Empty;

    protected ColumnBase()
    {
    }

    public abstract uint ComputeMaximumValue();

    public abstract string Caption { get; }

    public bool IsEmpty => isEmpty;

    public string TitleText => title;

    public bool CanEdit => !model.IsReadOnlyState();

    public bool IsLocked => model.IsLockedState();

    public int DisplayIndex => model.Priority();

    public uint MaximumValue
    {
        get
        {
            // An override must assign cachedValue, or the Value read below throws.
            if (!cachedValue.HasValue)
                ComputeMaximumValue();
            return cachedValue.Value;
        }
    }
}
