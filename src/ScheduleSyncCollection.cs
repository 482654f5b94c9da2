/*
 * Groups PendingChange requests into one processor whose enabled and active flags summarise its
 * children. Adding a request, OnBegin and OnEnd all record each child's SyncToHQStatus in context.
 * Enabled becomes true when any child is enabled, and OnEnd ends children in reverse order and
 * clears the active flag. GetIsActive reports true only when its own flag is set and no child is
 * inactive.
 */
using System.Collections.Generic;

abstract class ScheduleSyncCollection : ProcessorBase
{
    List<PendingChange> requestList;
    /// <summary>
    /// Cached once and shared by all instances; it is built on first use in GetIsActive.
    /// </summary>
    static System.Predicate<PendingChange> notActive;

    public ScheduleSyncCollection(string name)
    {
        base.name = name;

        SetItems(new List<PendingChange>());
        // Starts disabled; AddItem, AddAndRefresh or OnBegin turn it on when a child is enabled.
        base.enabled = false;
    }

    protected List<PendingChange> GetItems()
    {
        ScheduleSyncCollection self = this;

        return self.requestList;
    }

    void SetItems(List<PendingChange> requestList)
    {
        this.requestList = requestList;
    }

    /// <summary>
    /// Adds the request without starting it, whereas AddAndRefresh calls Begin. Both can only set
    /// enabled and isActive to true, never back to false.
    /// </summary>
    protected void AddItem(PendingChange request)
    {
        GetItems().Add(request);

        context.Add(request.SyncToHQStatus());

        if (request.GetIsEnabled())
        {
            enabled = true;
        }

        if (request.GetIsActive())
        {
            isActive = true;
        }
    }

    protected void AddAndRefresh(PendingChange request)
    {
        GetItems().Add(request);
        request.Begin();

        if (request.GetIsEnabled())
        {
            enabled = true;
        }

        if (request.GetIsActive())
        {
            isActive = true;
        }

        context.Add(request.SyncToHQStatus());
    }

    protected override int OnBegin()
    {
        // Enabled is recomputed from scratch after each child's Begin, but isActive is not reset
        // here.
        enabled = false;

        foreach (PendingChange req in GetItems())
        {
            req.Begin();

            context.Add(req.SyncToHQStatus());

            if (req.GetIsActive())
            {
                isActive = true;
            }

            if (req.GetIsEnabled())
            {
                enabled = true;
            }
        }

        return 0;
    }

    protected override int OnEnd()
    {
        enabled = false;

        // Children end in reverse order, last added first.
        for (int i = GetItems().Count - 1; i >= 0; i--)
        {
            GetItems()[i].End();

            context.Add(GetItems()[i].SyncToHQStatus());

            if (GetItems()[i].GetIsEnabled())
            {
                enabled = true;
            }
        }

        isActive = false;

        return 0;
    }

    public override bool GetIsActive()
    {
        if (isActive)
        {
            System.Predicate<PendingChange> match;
            if (notActive == null)
            {
                match = delegate(PendingChange a)
                {
                    return !a.GetIsActive();
                };
                notActive = match;
            }
            // Find returns null when no child is inactive, so with the flag set, true means every
            // child reports active. An empty list also gives true.
            return GetItems().Find(notActive) == null;
        }
        else
        {
            return false;
        }
    }
}
