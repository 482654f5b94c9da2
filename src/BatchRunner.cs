/// <summary>
/// Holds a tracked item together with one ChangeRequest per child of it, built once in the
/// constructor, so the whole batch runs as a unit. Measure calls Apply on every request and sets
/// isExpanded, GetSize calls Calculate on every request and clears it, and both return 0.
/// </summary>
internal sealed class BatchRunner : FormComponentBase
{
    private TrackedItem trackedItem;
    private ChangeRequest[] changeRequests;

    public BatchRunner(TrackedItem item)
    {
        this.trackedItem = item;
        this.changeRequests = new ChangeRequest[item.Children().Count];
        for (int index = 0; index < item.Children().Count; index++)
        {
            this.changeRequests[index] = new ChangeRequest(item, item.Children()[index]);
        }
        this.displayName = string.Format(Strings.Get(607514817), item.Label());
        this.context.SetItem(this.trackedItem);
        this.context.SetDirty(true);
    }

    protected override int Measure()
    {
        foreach (ChangeRequest request in this.changeRequests)
        {
            request.Apply();
        }
        this.isExpanded = true;
        return 0;
    }

    protected override int GetSize()
    {
        foreach (ChangeRequest request in this.changeRequests)
        {
            request.Calculate();
        }
        this.isExpanded = false;
        return 0;
    }
}
