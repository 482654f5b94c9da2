/// <summary>
/// Counts the shifts of an employee whose slot overlaps one of the time ranges held in the parts
/// (payload TimeWindow, edited by RangeEditorControl), the times the employee is not available.
/// Each such shift costs the weight.
/// </summary>
[Metadata("CSTD0018", "CSTW0018", "CST0011", Priority = 19)]
internal sealed class ConflictCounter : MetricBase
{
    public ConflictCounter(EmployeeRosterItem owner, ElementState filter) : base(owner, filter) { }

    public override uint GetVersion()
    {
        size = 0;
        foreach (ShiftEditor shift in owner.GetEntries())
        {
            TimeWindow slot = owner.GetTemplate().GetSlot(shift.GetAssignment());
            if (filter.GetParts().Exists(part => part.GetPayload() is TimeWindow && ((TimeWindow)part.GetPayload()).Overlaps(slot)))
            {
                size++;
            }
        }
        isEnabled = size == 0;
        version = (uint)(size * filter.GetDuration());
        return version.Value;
    }

    protected override string BuildKey()
    {
        return isEnabled ? string.Empty : FormatKey(TypeRegistry.GetRegistry()[GetType()].GetHintKey(), size.ToString());
    }
}
