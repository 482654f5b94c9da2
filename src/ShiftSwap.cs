internal sealed partial class ShiftSwap
{
    /// <summary>
    /// One change between workers and bookings; the two arrays are read at index 0 and 1, and
    /// Invert leaves slot 1 null for Add and Remove.
    /// </summary>
    private SwapAction m_SwapAction;
    private WorkspaceSession[] m_Workers;
    private Booking2[] m_Assignments;

    /// <summary>
    /// Stores the arrays as passed, without copying, so later changes the caller makes to them show
    /// here.
    /// </summary>
    public ShiftSwap(SwapAction action, WorkspaceSession[] workers, Booking2[] assignments)
    {
        SetSwapAction(action);
        SetWorkers(workers);
        SetAssignments(assignments);
    }

    public SwapAction GetSwapAction()
    {
        return this.m_SwapAction;
    }

    private void SetSwapAction(SwapAction value)
    {
        this.m_SwapAction = value;
    }

    public WorkspaceSession[] GetWorkers()
    {
        return this.m_Workers;
    }

    private void SetWorkers(WorkspaceSession[] value)
    {
        this.m_Workers = value;
    }

    public Booking2[] GetAssignments()
    {
        return this.m_Assignments;
    }

    private void SetAssignments(Booking2[] value)
    {
        this.m_Assignments = value;
    }

    /// <summary>
    /// True only when the action matches and each slot holds the same worker and booking, compared
    /// with == slot by slot. A swap listed in reverse order therefore does not match. Both arrays
    /// need at least two elements.
    /// </summary>
    public bool IsSameAs(ShiftSwap aOther)
    {
        ShiftSwap other = aOther;
        if (other.GetSwapAction() == GetSwapAction() && (GetWorkers()[0] == other.GetWorkers()[0]) && (GetWorkers()[1] == other.GetWorkers()[1]) && ((GetAssignments()[0] == aOther.GetAssignments()[0]) && (GetAssignments()[1] == aOther.GetAssignments()[1])))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds the undo step. Add and Remove turn into each other with slot 0 kept, Swap exchanges
    /// the two slots, and NotSet is copied unchanged. Any other action gives Add with empty slots.
    /// The new arrays always have two elements.
    /// </summary>
    public ShiftSwap Invert()
    {
        WorkspaceSession[] lWorkers = new WorkspaceSession[2];
        Booking2[] lAssignments = new Booking2[2];
        SwapAction lAction = SwapAction.Add;
        switch (this.GetSwapAction())
        {
            default:
                break;

            case SwapAction.Add:
                lAction = SwapAction.Remove;
                lWorkers[0] = this.GetWorkers()[0];
                lAssignments[0] = this.GetAssignments()[0];
                break;

            case SwapAction.Remove:
                lAction = SwapAction.Add;
                lWorkers[0] = this.GetWorkers()[0];
                lAssignments[0] = this.GetAssignments()[0];
                break;

            case SwapAction.Swap:
                lAction = SwapAction.Swap;
                lWorkers[0] = this.GetWorkers()[1];
                lAssignments[0] = this.GetAssignments()[1];
                lWorkers[1] = this.GetWorkers()[0];
                lAssignments[1] = this.GetAssignments()[0];
                break;

            case SwapAction.NotSet:
                lAction = SwapAction.NotSet;
                lWorkers[0] = this.GetWorkers()[0];
                lWorkers[1] = this.GetWorkers()[1];
                lAssignments[0] = this.GetAssignments()[0];
                lAssignments[1] = this.GetAssignments()[1];
                break;
        }
        return new ShiftSwap(lAction, lWorkers, lAssignments);
    }

    /// <summary>
    /// Appends the owner name of each non-null worker, then the title of each non-null booking, in
    /// slot order, each preceded by the same separator text.
    /// </summary>
    public override string ToString()
    {
        string str = this.GetSwapAction().ToString();
        if (this.GetWorkers()[0] != null)
        {
            str = str + ResourceStrings.GetString(2000336555) + this.GetWorkers()[0].GetOwnerName();
        }
        if (this.GetWorkers()[1] != null)
        {
            str = str + ResourceStrings.GetString(2000336555) + this.GetWorkers()[1].GetOwnerName();
        }
        if (this.GetAssignments()[0] != null)
        {
            str = str + ResourceStrings.GetString(2000336555) + this.GetAssignments()[0].GetTitle();
        }
        if (this.GetAssignments()[1] != null)
        {
            str = str + ResourceStrings.GetString(2000336555) + this.GetAssignments()[1].GetTitle();
        }
        return str;
    }

    /// <summary>
    /// Checks aPerson by reference against both workers and both bookings, skipping the slot 1
    /// entries when they are null.
    /// </summary>
    public bool InvolvesPerson(DataRepository aPerson)
    {
        if (((object) this.GetWorkers()[0] == aPerson) || ((this.GetWorkers()[1] != null) && ((object) this.GetWorkers()[1] == aPerson)) || ((object) this.GetAssignments()[0] == aPerson) || ((this.GetAssignments()[1] != null) && ((object) this.GetAssignments()[1] == aPerson)))
        {
            return true;
        }
        return false;
    }
}
