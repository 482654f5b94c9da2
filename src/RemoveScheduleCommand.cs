/// <summary>
/// Undoable change that removes a schedule period from its document (the schedule tab's "remove"
/// command). Undo puts the period back.
/// </summary>
internal sealed class RemoveScheduleCommand : ProcessorBase
{
    private RosterGroup group;
    private Document2 document;

    public RemoveScheduleCommand(RosterGroup group)
    {
        this.group = group;
        document = group.GetHost();
    }

    protected override int OnBegin()
    {
        document.RemoveSchedule(group);
        document.SetModified(true);
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        document.AddSchedule(group);
        document.SetModified(true);
        isActive = false;
        return 0;
    }
}
