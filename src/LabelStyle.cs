/*
 * Extends a text pair with a display text and a color. Both are set in the constructor and can be
 * replaced later through the setters.
 */
using System.Drawing;

internal sealed class LabelStyle : TextPair
{
    private Color color;
    private string text;

    public LabelStyle(string primaryText, string secondaryText, string text, Color color) : base(primaryText, secondaryText)
    {
        this.text = text;
        this.color = color;
    }

    public Color GetColor()
    {
        return color;
    }

    public void SetColor(Color value)
    {
        color = value;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }
}
