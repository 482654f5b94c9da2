/// <summary>
/// Wraps one AddPayCommand per entry of a booking, created once in the constructor, and begins or
/// ends them all in array order. Entries added to the booking after construction get no command,
/// because the array's size and contents are fixed at that point.
/// </summary>
internal sealed class AppointmentActivation : ProcessorBase
{
    private Booking2 booking;

    private AddPayCommand[] commands;

    public AppointmentActivation(Booking2 target)
    {
        booking = target;
        commands = new AddPayCommand[target.GetEntries().Count];
        for (int i = 0; i < target.GetEntries().Count; i++)
        {
            commands[i] = new AddPayCommand(target, target.GetEntries()[i]);
        }
        name = FormatText(ResourceStrings.GetString(2000338895), new string[] { target.GetTitle(), target.GetSchedule().GetDateLabel() });
        context.Track(booking);
        context.SetChanged(true);
        context.SetRefreshNeeded(true);
    }

    protected override int OnBegin()
    {
        foreach (AddPayCommand command in commands)
        {
            command.Begin();
        }
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        foreach (AddPayCommand command in commands)
        {
            command.End();
        }
        isActive = false;
        return 0;
    }
}
