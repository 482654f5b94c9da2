using System.Collections.Generic;

/// <summary>
/// Undoable change that takes one employee off a shift. The employee's time window and flag for
/// the shift are read at construction, so undo puts them back as they were.
/// </summary>
internal sealed class AddPayCommand : ProcessorBase
{
    private Booking2 booking;
    private WorkspaceSession session;
    private TimeWindow window;
    private bool flagged;

    public AddPayCommand(Booking2 booking, WorkspaceSession session)
    {
        this.booking = booking;
        this.session = session;
        window = session.GetOwnerRoot().GetSlot(booking);
        flagged = session.GetOwnerRoot().IsBlocked(booking);
        context.SetHasTitle(true);
        context.SetItems(new List<Booking2> { booking });
    }

    protected override int OnBegin()
    {
        booking.RemoveEntry(session);
        if (flagged)
        {
            session.GetOwnerRoot().SetBlocked(booking, false);
        }
        session.GetOwnerRoot().SetDirty(true);
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        booking.AddEntry(session, window);
        if (flagged)
        {
            session.GetOwnerRoot().SetBlocked(booking, true);
        }
        session.GetOwnerRoot().SetDirty(true);
        isActive = false;
        return 0;
    }
}
