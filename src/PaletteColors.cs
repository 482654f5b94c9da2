/*
 * Holds named colour constants as static read-only fields. WarmGrayTint is built from RGB 244,
 * 243, 238, the same values ApplyBannerBackground uses.
 */
using System.Drawing;

internal static class PaletteColors
{
    public static readonly Color AntiqueTint = Color.AntiqueWhite;
    public static readonly Color TurquoiseTint = Color.PaleTurquoise;
    public static readonly Color LightGreenTint = Color.LightGreen;
    public static readonly Color SteelBlueTint = Color.SteelBlue;
    public static readonly Color WhiteTint = Color.White;
    public static readonly Color WarmGrayTint = Color.FromArgb(244, 243, 238);
}
