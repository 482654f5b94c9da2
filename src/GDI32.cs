using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Stand-in for the gdi32 call the splash screen makes (gdi32 is absent under Mono): the rounded
/// rectangle region is built with System.Drawing and handed out as a region handle, which
/// Region.FromHrgn copies.
/// </summary>
internal static class GDI32
{
    public static IntPtr CreateRoundRectRgn(int left, int top, int right, int bottom, int width, int height)
    {
        using (GraphicsPath path = new GraphicsPath())
        using (Bitmap bitmap = new Bitmap(1, 1))
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            path.AddArc(left, top, width, height, 180, 90);
            path.AddArc(right - width, top, width, height, 270, 90);
            path.AddArc(right - width, bottom - height, width, height, 0, 90);
            path.AddArc(left, bottom - height, width, height, 90, 90);
            path.CloseFigure();
            using (Region region = new Region(path))
            {
                return region.GetHrgn(graphics);
            }
        }
    }
}
