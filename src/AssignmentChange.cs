using System.Collections.Generic;

/// <summary>
/// Undoable change of an employee's group memberships (RosterGridControl): the added holders join
/// the employee's groups and the removed ones leave them; undo reverses both.
/// </summary>
internal sealed class AssignmentChange : ProcessorBase
{
    private List<ContentHolder> added;
    private List<ContentHolder> removed;
    private ReportFilter owner;

    public AssignmentChange(List<ContentHolder> added, List<ContentHolder> removed, ReportFilter owner)
    {
        this.added = added;
        this.removed = removed;
        this.owner = owner;
        context.SetHasTitle(true);
    }

    protected override int OnBegin()
    {
        added.ForEach(owner.AddGroup);
        removed.ForEach(owner.RemoveGroup);
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        added.ForEach(owner.RemoveGroup);
        removed.ForEach(owner.AddGroup);
        isActive = false;
        return 0;
    }
}
