/*
 * Undoable colour change for one booking. The constructor records the booking's current colour and
 * the requested one. OnBegin applies the new colour and OnEnd restores the recorded one, and both
 * mark the booking modified and toggle isActive.
 */
using System.Drawing;

sealed class ColourSwapCommand : ProcessorBase
{
    private Booking2 booking;
    private Color previousColor;
    private Color newColor;

    public ColourSwapCommand(Booking2 booking, Color color)
    {
        this.booking = booking;
        // Captured at construction, so OnEnd restores the colour the booking had when the command
        // was created, not when OnBegin ran.
        previousColor = booking.GetColor();
        newColor = color;
        name = FormatText(ResourceStrings.grv(2000335076), new string[] { this.booking.GetTitle() });
        context.SetTitle(this.booking);
    }

    protected override int OnBegin()
    {
        booking.SetColor(newColor);
        booking.SetModified(true);
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        booking.SetColor(previousColor);
        booking.SetModified(true);
        isActive = false;
        return 0;
    }
}
