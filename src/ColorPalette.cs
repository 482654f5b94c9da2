using System.Drawing;

/// <summary>
/// ColorPickerPanel's names for the eight colours of a ColorScheme, taken in the order
/// ColorPaletteControl shows them; the panel hands the palette on as that ColorScheme.
/// </summary>
internal sealed class ColorPalette
{
    private readonly ColorScheme scheme = new ColorScheme();

    public Color GetDarkBackground() { return scheme.GetHighlightColor(); }
    public void SetDarkBackground(Color value) { scheme.SetHighlightColor(value); }
    public Color GetBarBackground() { return scheme.GetAccentColor(); }
    public void SetBarBackground(Color value) { scheme.SetAccentColor(value); }
    public Color GetBarHighlight2() { return scheme.GetSecondaryColor(); }
    public void SetBarHighlight2(Color value) { scheme.SetSecondaryColor(value); }
    public Color GetBarHighlight1() { return scheme.GetPrimaryColor(); }
    public void SetBarHighlight1(Color value) { scheme.SetPrimaryColor(value); }
    public Color GetTabTitle() { return scheme.GetTextColor(); }
    public void SetTabTitle(Color value) { scheme.SetTextColor(value); }
    public Color GetMainBackground() { return scheme.GetHeaderColor(); }
    public void SetMainBackground(Color value) { scheme.SetHeaderColor(value); }
    public Color GetBackgroundMain() { return scheme.GetFooterColor(); }
    public void SetBackgroundMain(Color value) { scheme.SetFooterColor(value); }
    public Color GetTabHighlight() { return scheme.GetBorderColor(); }
    public void SetTabHighlight(Color value) { scheme.SetBorderColor(value); }

    public static implicit operator ColorScheme(ColorPalette palette)
    {
        return palette.scheme;
    }
}
