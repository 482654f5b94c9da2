/*
 * A TextPair that also carries a swatch colour and an active flag; the constructor sets both and
 * setters can change them.
 */
using System.Drawing;

internal sealed class ListEntry : TextPair
{
    private Color swatchColor;

    /// <summary>
    /// The flag that IsActive reads, written by both SetActive and SetEnabled.
    /// </summary>
    private bool active;

    public ListEntry(string primaryText, string secondaryText, bool active, Color swatchColor) : base(primaryText, secondaryText)
    {
        this.active = active;
        this.swatchColor = swatchColor;
    }

    public Color GetSwatchColor()
    {
        return this.swatchColor;
    }

    public void SetSwatchColor(Color value)
    {
        this.swatchColor = value;
    }

    public bool IsActive()
    {
        return this.active;
    }

    public void SetActive(bool value)
    {
        this.active = value;
    }

    // Other names callers use for the swatch colour and the active flag.
    public Color GetColor() { return swatchColor; }
    public void SetEnabled(bool value) { active = value; }
}
