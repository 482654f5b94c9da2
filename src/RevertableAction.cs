/// <summary>
/// Undoable change that locks or unlocks a shift. Undo puts back the lock state the shift had
/// when the change ran.
/// </summary>
internal sealed class RevertableAction : ProcessorBase
{
    private Booking2 booking;
    private bool locked;
    private bool wasLocked;

    public RevertableAction(Booking2 booking, bool locked)
    {
        this.booking = booking;
        this.locked = locked;
        context.SetTitle(booking);
    }

    protected override int OnBegin()
    {
        wasLocked = booking.IsLocked();
        booking.SetLocked(locked);
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        booking.SetLocked(wasLocked);
        isActive = false;
        return 0;
    }
}
