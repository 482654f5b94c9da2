/// <summary>
/// A plain mutable holder for unsigned start and end tick counts and an enabled flag; the setters
/// store values exactly as given.
/// </summary>
internal sealed class TickSpan
{
    private uint startTicks;
    private uint endTicks;
    private bool enabled;

    public uint GetStartTicks()
    {
        return startTicks;
    }

    public void SetStartTicks(uint value)
    {
        startTicks = value;
    }

    public uint GetEndTicks()
    {
        return endTicks;
    }

    public void SetEndTicks(uint value)
    {
        endTicks = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
