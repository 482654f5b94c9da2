/// <summary>
/// Undoable command that includes a booking in, or leaves it out of, the owner's workspace.
/// </summary>
internal sealed class ToggleCommand : ProcessorBase
{
    private Booking2 booking;
    private WorkspaceSession session;
    private bool previousState;
    private bool newState;

    /// <summary>
    /// The included state is read once here, so OnEnd restores the state as it was at construction,
    /// not at the time OnBegin ran.
    /// </summary>
    public ToggleCommand(WorkspaceSession session, Booking2 booking, bool included)
    {
        this.booking = booking;
        this.session = session;
        this.newState = included;
        this.previousState = this.session.GetOwnerRoot().IsIncluded(this.booking);
        this.context.Track(this.booking);
        // The format depends on the direction. It is filled with the owner name, the booking title
        // and the schedule's date label.
        string format = included ? ResourceStrings.GetString(2000338821) : ResourceStrings.GetString(2000338843);
        this.name = FormatText(format, new string[] { session.GetOwnerName(), booking.GetTitle(), booking.GetSchedule().GetDateLabel() });
    }

    protected override int OnBegin()
    {
        this.session.GetOwnerRoot().SetIncluded(this.booking, this.newState);
        this.session.GetOwnerRoot().SetModified(true);
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        // Both directions mark the owner root modified, so an undo also leaves it flagged.
        this.session.GetOwnerRoot().SetIncluded(this.booking, this.previousState);
        this.session.GetOwnerRoot().SetModified(true);
        isActive = false;
        return 0;
    }
}
