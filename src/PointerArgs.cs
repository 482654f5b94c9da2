/// <summary>
/// A ValueSlider's new position, for its value-changed and user-dragged listeners.
/// </summary>
internal sealed class PointerArgs : System.EventArgs
{
    private readonly int position;

    public PointerArgs(int position, ValueSlider slider)
    {
        this.position = position;
    }

    public int GetPosition()
    {
        return position;
    }
}

/// <summary>
/// Listener of a ValueSlider's value changes and drags.
/// </summary>
internal delegate void BarEventHandler(ValueSlider sender, PointerArgs args);
