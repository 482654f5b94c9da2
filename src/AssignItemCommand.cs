/// <summary>
/// Holds a record state and a day. Measure calls MarkLineItemRemoved on the day for that state and
/// sets isExpanded, GetSize calls AddLineItem and clears isExpanded, and both return 0.
/// </summary>
internal sealed class AssignItemCommand : FormComponentBase
{
    private RecordState state;
    private DayRecord day;
    public AssignItemCommand(RecordState state, DayRecord day)
    {
        this.state = state;
        this.day = day;
        base.displayName = string.Format(Strings.Get(607518164), state.GetOwner().GetName(), this.day.FormatDateText());
    }

    protected override int Measure()
    {
        this.day.MarkLineItemRemoved(this.state);
        base.isExpanded = true;
        return 0;
    }

    protected override int GetSize()
    {
        this.day.AddLineItem(this.state);
        base.isExpanded = false;
        return 0;
    }
}
