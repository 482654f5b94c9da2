/// <summary>
/// Common base for roster metrics. It keeps the roster item being evaluated and the filter, and
/// exposes the inherited IsActive and HasFilter through IsAssigned and IsPreference.
/// </summary>
internal abstract class MetricBase : ComponentState, ComponentBase, GroupItem
{
    protected EmployeeRosterItem owner;

    public MetricBase(EmployeeRosterItem owner, ElementState filter)
    {
        this.owner = owner;
        this.filter = filter;
    }

    public EmployeeRosterItem Owner
    {
        get { return owner; }
    }

    public EmployeeRosterItem GetAccount() { return owner; }
    public bool IsAssigned() { return IsActive; }
    public bool IsPreference() { return HasFilter; }
}
