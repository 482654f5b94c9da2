/*
 * Renders characters of a private icon font into square bitmaps and adds them to ImageLists under
 * the code's name. The font collection is built once, during static initialization, from a file
 * beside the assembly, falling back to an embedded resource. RenderGlyphBitmap turns a FileCodes
 * value into a character, FitFont picks the largest size that fits, and DrawCenteredText paints it
 * centred. CreateFont draws on whatever the collection holds, so a failed load changes the
 * typeface but not the calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal static class FontHelper
{
    [DllImport("gdi32.dll")]
    private static extern IntPtr AddFontMemResourceEx(IntPtr p0, uint p1, IntPtr p2, [In] ref uint p3);

    /// <summary>
    /// If both the file and the embedded resource fail, both errors are logged and the collection
    /// stays empty.
    /// </summary>
    private static readonly PrivateFontCollection fontCollection = LoadFonts();

    public static Bitmap RenderGlyphBitmap(this FileCodes code, int iconSize, Color color)
    {
        var bitmap = new Bitmap(iconSize, iconSize);
        using (var graphics = Graphics.FromImage(bitmap))
        {
            // The enum value is read as a Unicode code point; ConvertFromUtf32 throws for values
            // outside the valid range or inside the surrogate range.
            var text = char.ConvertFromUtf32((int)code);
            // A maximum of 0 makes FitFont start at iconSize. The minimum is 4 and fitInRange is
            // true, so a glyph that never fits is drawn at size 4. A 16-pixel icon tries 16, 15.5,
            // 15 and so on.
            var font = graphics.FitFont(text, iconSize, iconSize, 0, 4, true);
            using (var solidBrush = new SolidBrush(color))
            {
                graphics.DrawCenteredText(font, text, iconSize, iconSize, solidBrush);
            }
        }

        return bitmap;
    }

    public static void DrawCenteredText(this Graphics graphics, Font font, string text, int width, int height, Brush brush)
    {
        graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
        graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        // The offsets centre the measured box and go negative when the text is larger than the
        // area. For example, width 16 and measured width 12 give an x offset of 2.
        var sizeF = graphics.MeasureString(text, font, width);
        var width2 = sizeF.Width;
        var height2 = sizeF.Height;
        var num = (float)(width - width2) / 2f;
        var num2 = (height - height2) / 2f;
        try
        {
            graphics.DrawString(text, font, brush, new PointF(num, num2));
        }
        catch (ExternalException)
        {
            // A GDI+ failure while drawing fills the whole area black instead of letting the
            // exception escape.
            graphics.FillRectangle(System.Drawing.Brushes.Black, 0, 0, width, height);
        }
    }

    public static void AddGlyphImage(this ImageList imageList, FileCodes code, int size, Color color)
    {
        // The image key is the enum member's name, so callers can look the image up by code name.
        imageList.Images.Add(code.ToString(), RenderGlyphBitmap(code, size, color));
    }

    public static void AddGlyphImages(this ImageList imageList, int size, Color color, FileCodes[] codes)
    {
        foreach (var iconCode in codes)
        {
            imageList.AddGlyphImage(iconCode, size, color);
        }
    }

    internal static Font FitFont(this Graphics graphics, string text, int width, int height, int maximumFontSize, int minimumFontSize, bool fitInRange)
    {
        // Any maximum of 0 or less falls back to the height as the starting size.
        var num = (maximumFontSize > 0) ? maximumFontSize : height;
        for (double num2 = num; num2 >= minimumFontSize; num2 -= 0.5)
        {
            var font = CreateFont((float)num2);
            var sizeF = graphics.MeasureString(text, font);
            // A size is accepted only when the measured width is below width and the measured
            // height is below height. With a 16 by 16 area, a size measuring 14 by 18 fails on
            // height, and the loop steps down another half point.
            if (width <= sizeF.Width)
            {
                continue;
            }
            if (height > sizeF.Height)
            {
                return font;
            }
        }
        // The fallback uses the arguments as passed: the minimum when fitInRange is set, otherwise
        // maximumFontSize itself, not the height used as the loop's start.
        return CreateFont(fitInRange ? minimumFontSize : maximumFontSize);
    }

    private static Font CreateFont(float size)
    {
        // Only the first loaded family is ever used. Without the icon font (absent from this
        // build, see README) the glyphs are drawn in the default sans-serif family.
        var family = fontCollection.Families.Length > 0 ? fontCollection.Families[0] : FontFamily.GenericSansSerif;

        return new Font(family, size, GraphicsUnit.Point);
    }

    private static PrivateFontCollection LoadFonts()
    {
        string filename;

        var privateFontCollection = new PrivateFontCollection();
        try
        {
            var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ResourceStrings.grv(2000312317));
            filename = path;
            // ReadAllBytes throws when the file is missing or unreadable, which sends control to
            // the embedded fallback before AddFontFile runs.
            var data = File.ReadAllBytes(filename);
            privateFontCollection.AddFontFile(filename);

            return privateFontCollection;
        }
        catch (Exception ex)
        {
            // Falls back to the embedded copy. If that also fails, both errors are logged.
            try
            {
                LoadEmbeddedFont(privateFontCollection);

                return privateFontCollection;
            }
            catch (Exception ex2)
            {
                // Logging happens only when both attempts fail, with the file error first.
                ErrorLog.WriteLog(ex, ResourceStrings.grv(2000312095));
                ErrorLog.WriteLog(ex2, ResourceStrings.grv(2000312101));
            }
            // Neither copy loaded (gdi32, which the embedded copy needs, is absent under Mono):
            // the collection stays empty and CreateFont falls back.
            return privateFontCollection;
        }
    }

    private static void LoadEmbeddedFont(PrivateFontCollection privateFontCollection)
    {
        IntPtr ptrFonts;
        // GetManifestResourceStream returns null for an unknown name, so the first use of the
        // stream then throws, and LoadFonts catches it.
        using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceStrings.grv(2000312177)))
        {
            // The unmanaged buffer matches the stream length. It is released only when
            // AddMemoryFont throws.
            var memoryFont = Marshal.AllocCoTaskMem((int)stream.Length);
            ptrFonts = memoryFont;
            var array = new byte[stream.Length];
            stream.Read(array, 0, (int)stream.Length);
            Marshal.Copy(array, 0, ptrFonts, (int)stream.Length);
            var cFonts = 0u;
            AddFontMemResourceEx(ptrFonts, (uint)array.Length, IntPtr.Zero, ref cFonts);
            // The collection reads from this memory for as long as it exists, so it is kept.
            try
            {
                privateFontCollection.AddMemoryFont(ptrFonts, (int)stream.Length);
            }
            catch
            {
                Marshal.FreeCoTaskMem(ptrFonts);
                throw;
            }
        }
    }
}
