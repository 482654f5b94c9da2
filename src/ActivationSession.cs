/// <summary>
/// Adds a workspace session built from a report filter to a roster group in OnBegin and deletes it
/// in OnEnd, setting the group expanded both times. When cascade is set and the group has a parent,
/// a non-cascading activation for the parent is built and begun or ended alongside, so the effect
/// reaches exactly one level up. The row export and the owner-schema modified flag run only on the
/// first OnBegin, guarded by prepared.
/// </summary>
internal sealed class ActivationSession : ProcessorBase
{
    private WorkspaceSession session;

    private bool prepared;

    private RosterGroup group;

    private bool cascade;

    private ActivationSession parentActivation;

    public ActivationSession(ReportFilter filter, RosterGroup targetGroup, bool create)
    {
        session = new WorkspaceSession(filter);
        group = targetGroup;
        cascade = create;
        name = FormatText(ResourceStrings.GetString(2000335752), new string[] { filter.GetOwnerName() });
        if (group.GetParent() != null && cascade)
        {
            parentActivation = new ActivationSession(filter, group.GetParent(), false);
        }
        context.SetRefreshNeeded(true);
        context.SetChanged(true);
    }

    protected override int OnBegin()
    {
        if (!prepared)
        {
            SheetExporter.WriteSheetRows(session, group.GetHost());
            SheetExporter.WriteAllRows(session, group);
            session.GetOwnerSchema().SetModified(true);
            prepared = true;
        }
        group.AddEntry(session);
        if (parentActivation != null)
        {
            parentActivation.Begin();
        }
        group.SetIsExpanded(true);
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        group.DeleteEntry(session);
        if (parentActivation != null)
        {
            parentActivation.End();
        }
        group.SetIsExpanded(true);
        isActive = false;
        return 0;
    }
}
