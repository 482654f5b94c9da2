/// <summary>
/// Pairs one WorkspaceSession with one TimeWindow through plain get/set accessors, with no checks,
/// so the session may be null and the window may be left at its default.
/// </summary>
sealed class BookingSlot
{
    private WorkspaceSession booking;
    private TimeWindow window;

    public WorkspaceSession GetBooking()
    {
        return booking;
    }

    public void SetBooking(WorkspaceSession value)
    {
        booking = value;
    }

    public TimeWindow GetWindow()
    {
        return window;
    }

    public void SetWindow(TimeWindow value)
    {
        window = value;
    }
}
