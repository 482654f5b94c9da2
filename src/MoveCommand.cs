/// <summary>
/// Removes a note from a day record; ending the command adds it back.
/// </summary>
internal sealed class MoveCommand : ProcessorBase
{
    private ViewState note;
    private DayRecord day;

    public MoveCommand(ViewState arg1, DayRecord arg2)
    {
        note = arg1;
        day = arg2;


        // The command name combines the note's primary text with the day's date text.
        name = FormatText(
            ResourceStrings.grv(2000335629),
            new[] { arg1.GetParameters().GetPrimaryText(), day.GetDateText() });
    }

    /// <summary>
    /// Removes the note from the day.
    /// </summary>
    /// <returns></returns>
    protected override int OnBegin()
    {
        // Beginning removes the note and ending adds it back, so a begin followed by an end leaves
        // the day holding the note again.
        day.RemoveNote(note);

        isActive = true;

        return 0;
    }

    /// <summary>
    /// Adds the note back to the day.
    /// </summary>
    /// <returns></returns>
    protected override int OnEnd()
    {
        day.AddNote(note);
        isActive = false;
        return 0;
    }
}
