using System;

internal sealed class RosterGroupChange : ProcessorBase
{
    /// <summary>
    /// Builds the attach commands and binding tasks up front from the group's entries and shifts,
    /// because OnBegin releases the group.
    /// </summary>
    public RosterGroupChange(RosterGroup group)
    {
        this.group = group;
        host = group.GetHost();

        commands = new AttachCommand[group.GetEntries().Length];
        for (int i = 0; i < this.group.GetEntries().Length; i++)
            commands[i] = new AttachCommand(this.group.GetEntries()[i], this.group);

        tasks = new ItemBindingTask[group.GetShifts().Length];
        for (int i = 0; i < group.GetShifts().Length; i++)
            tasks[i] = new ItemBindingTask(group.GetShifts()[i]);

        name = FormatText(ResourceStrings.GetString(2000335263), new string[] { group.GetName() });

        RosterGroup previous = group.GetPreviousGroup();

        // The previous group is registered only when its first shift has entries, which OnBegin
        // clears.
        if (previous != null && previous.GetFirstShift().GetAllEntries().Count > 0)
            context.GetGroups().Add(previous);
    }

    /// <summary>
    /// Order: clear the previous group's first shift, attach entries, bind shifts, then hand the
    /// group to the host. The group reference is then dropped, so this change runs once.
    /// </summary>
    protected override int OnBegin()
    {
        RosterGroup previous = group.GetPreviousGroup();
        if (previous != null)
            (previous.GetFirstShift().GetAllEntries()).Clear();

        foreach (AttachCommand command in commands)
            command.Begin();

        foreach (ItemBindingTask task in tasks)
            task.Begin();

        host.RemoveSchedule(group);
        group = null;
        isActive = false;
        return 0;
    }

    protected override int OnEnd()
    {
        // This change has no end step; calling it always throws.
        throw new InvalidOperationException(ResourceStrings.GetString(2000335241));
    }

    private RosterGroup group;

    private Document2 host;

    private AttachCommand[] commands;

    private ItemBindingTask[] tasks;
}
