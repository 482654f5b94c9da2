using System.Drawing;

/// <summary>
/// List entry that adds a swatch colour and an active flag to its text pair.
/// </summary>
internal sealed class ListEntry : TextPair
{
    private Color swatchColor;

    private bool active;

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
}
