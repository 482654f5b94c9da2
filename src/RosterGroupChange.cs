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

        RosterGroup next = group.GetNextGroup();

        // The next group is registered only when its first shift has entries, which OnBegin
        // clears.
        if (next != null && next.GetFirstShift().GetAllEntries().Count > 0)
            context.GetGroups().Add(next);
    }

    /// <summary>
    /// Order: clear the next group's first shift, attach entries, bind shifts, then hand the
    /// group to the host. The group reference is then dropped, so this change runs once.
    /// </summary>
    protected override int OnBegin()
    {
        RosterGroup next = group.GetNextGroup();
        if (next != null)
            (next.GetFirstShift().GetAllEntries()).Clear();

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
