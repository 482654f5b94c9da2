/*
 * Shared System.Drawing colours for a theme: four named colours and one built from explicit RGB
 * components.
 */
using System.Drawing;

static class ThemeColors
{
    public static readonly Color Surface = Color.AntiqueWhite;
    public static readonly Color Highlight = Color.PaleTurquoise;
    public static readonly Color Accent = Color.SteelBlue;
    public static readonly Color Base = Color.White;
    public static readonly Color Tint = Color.FromArgb(244, 243, 238);
}
