/*
 * Converts images to and from byte arrays, loads an image file scaled to fit a bounding box, and
 * draws a bar histogram with axes onto a bitmap. LoadImage, LoadScaledImage and DrawHistogram
 * catch exceptions and log them through ErrorLog, returning null or leaving the bitmap as far as
 * it was drawn, while ToPngBytes lets encoder exceptions pass to the caller. ScaleImage is called
 * only from LoadScaledImage and returns a new bitmap that the caller owns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Mime;

static class ImageUtils
{
    /// <summary>
    /// Null data returns null without logging; bytes that cannot be decoded are logged and also
    /// give null. The MemoryStream stays open, because GDI+ needs the stream for the lifetime of an
    /// image created from it.
    /// </summary>
    public static System.Drawing.Image LoadImage(byte[] data)
    {
        System.Drawing.Image result = null;
        try
        {
            if (data != null)
            {
                System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(data));
                result = image;
            }
        }
        catch (Exception exc)
        {
            ErrorLog.WriteLog(exc, ResourceStrings.grv(2000391115));
        }
        return result;
    }
    /// <summary>
    /// Null in gives null out; otherwise the image is re-encoded as PNG whatever its source format.
    /// </summary>
    public static byte[] ToPngBytes(System.Drawing.Image image)
    {
        if (image == null)
        {
            return null;
        }

        byte[] result = new byte[0];
        using (MemoryStream stream = new MemoryStream())
        {
            image.Save(stream, ImageFormat.Png);
            byte[] bytes = stream.ToArray();
            stream.Close();
            result = bytes;
        }
        return result;
    }
    /// <summary>
    /// The cast to Bitmap throws for images that are not bitmaps, such as metafiles, and that lands
    /// in the catch and returns null. Disposing the loaded bitmap also releases the file, which is
    /// why only the freshly scaled copy is returned.
    /// </summary>
    public static System.Drawing.Image LoadScaledImage(string path, int maxWidth, int maxHeight)
    {
        System.Drawing.Bitmap source;
        System.Drawing.Image result;
        try
        {
            using (System.Drawing.Bitmap loaded = (System.Drawing.Bitmap)(System.Drawing.Image.FromFile(path)))
            {
                source = loaded;
                System.Drawing.Image scaled = ScaleImage(source, maxWidth, maxHeight);
                result = scaled;
            }
        }
        catch (Exception exc)
        {
            ErrorLog.LogException(exc);
            result = null;
        }
        return result;
    }
    /// <summary>
    /// Fits the image into maxWidth x maxHeight, keeping the aspect ratio and not enlarging it.
    /// Example: 400x200 into 100x100 has aspect 2; the width exceeds 100 and 100 / 2 = 50 &lt; 100,
    /// so the result is 100x50.
    /// </summary>
    private static System.Drawing.Image ScaleImage(System.Drawing.Image image, int maxWidth, int maxHeight)
    {
        System.Drawing.Size targetSize;
        float aspect = 1f;
        System.Drawing.Size size = image.Size;
        int width = size.Width;
        int height = image.Size.Height;
        aspect = (float)width / (float)height;
        if (aspect >= 1f)
        {
            if (width > maxWidth)
            {
                if (maxWidth / aspect < maxHeight)
                {
                    targetSize = new System.Drawing.Size(maxWidth, (int)(maxWidth / aspect));
                }
                else
                {
                    targetSize = new System.Drawing.Size((int)(maxHeight * aspect), maxHeight);
                }
            }
            else if (width / aspect < maxHeight)
            {
                // The image already fits, so it keeps its width with a height recomputed from the
                // aspect; 80x40 in 100x100 stays 80x40.
                targetSize = new System.Drawing.Size(width, (int)(width / aspect));
            }
            else
            {
                targetSize = new System.Drawing.Size((int)(maxHeight * aspect), maxHeight);
            }
        }
        else if (height > maxHeight)
        {
            // Portrait and too tall: 200x400 in 100x100 has aspect 0.5, and 100 * 0.5 = 50 < 100,
            // so the result is 50x100.
            if (maxHeight * aspect < maxWidth)
            {
                targetSize = new System.Drawing.Size((int)(maxHeight * aspect), maxHeight);
            }
            else
            {
                targetSize = new System.Drawing.Size(maxWidth, (int)(maxWidth / aspect));
            }
        }
        else if (height * aspect < maxWidth)
        {
            targetSize = new System.Drawing.Size((int)(height * aspect), height);
        }
        else
        {
            targetSize = new System.Drawing.Size(maxWidth, (int)(maxWidth / aspect));
        }

        // Math.Max keeps both sides at least 1 px because Bitmap rejects zero sizes; 1000x1 into
        // 100x100 computes a height of 0.
        System.Drawing.Bitmap scaled = new System.Drawing.Bitmap(Math.Max(1, targetSize.Width), Math.Max(1, targetSize.Height));
        System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(scaled);
        try
        {
            graphics.DrawImage(image, 0, 0, targetSize.Width, targetSize.Height);
        }
        finally
        {
            if (graphics != null) ((IDisposable)graphics).Dispose();
        }
        return scaled;
    }

    /// <summary>
    /// Draws onto the caller's bitmap in place: one bar per GetTags value, scaled so that GetLevel
    /// fills the 100 px chart height, with bars growing up from y = 100.
    /// </summary>
    public static void DrawHistogram(ScheduleOptions options, System.Drawing.Bitmap bitmap, System.Drawing.Color barColor)
    {
        try
        {
            int hourSlots = 4;
            int chartHeight = 100;
            int maxSlotWidth = 75;
            int width = bitmap.Width;
            int leftMargin = 15;
            // Example: a 960 px bitmap with capacity 96 gives 10 px slots; 9600 px would give 100,
            // which is capped at 75.
            float slotWidth = (float)width / options.GetCapacity();
            if (slotWidth > maxSlotWidth)
            {
                slotWidth = maxSlotWidth;
            }
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
            try
            {
                graphics.Clear(System.Drawing.Color.White);
                int index = 0;
                List<int> values = options.GetTags();
                foreach (int value in values)
                {
                    // Values of zero or less, or a level of zero or less, draw nothing, but index
                    // still advances so later bars keep their slots. Value 3 at level 6 gives a 50
                    // px bar from y 50 to 100 at x = 15 + index * slotWidth.
                    if (value > 0 && options.GetLevel() > 0)
                    {
                        float barHeight = (float)value / (float)options.GetLevel() * chartHeight;
                        System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(barColor);
                        try
                        {
                            graphics.FillRectangle(brush, leftMargin + index * slotWidth, chartHeight - barHeight, slotWidth, barHeight);
                        }
                        finally
                        {
                            if (brush != null) ((IDisposable)brush).Dispose();
                        }
                    }
                    index++;
                }

                // グラフの枠線を描く
                graphics.DrawLine(System.Drawing.Pens.Black, (float)leftMargin, (float)chartHeight, slotWidth * options.GetCapacity() + leftMargin, (float)chartHeight);
                graphics.DrawLine(System.Drawing.Pens.Black, leftMargin, chartHeight, leftMargin, 0);

                // X 軸ラベルを描く
                index = 0;
                // One tick per hour from start to end inclusive, hourSlots slots apart; an 8-hour
                // period with 10 px slots gives 9 ticks, 40 px apart.
                DateTime time = options.GetAnchor().GetPeriod().GetStart();
                for (; time <= options.GetAnchor().GetPeriod().GetEnd(); time = time.AddHours(1))
                {
                    graphics.DrawLine(System.Drawing.Pens.Black, leftMargin + index * slotWidth * hourSlots, (float)(chartHeight - 1), leftMargin + index * slotWidth * hourSlots, (float)chartHeight);
                    index++;
                }

                // Y 軸ラベルを描く
                System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
                try
                {
                    // グラフの左上に件数を描く
                    if (options.GetLevel() > 0)
                    {
                        graphics.DrawString(options.GetLevel().ToString(), System.Drawing.SystemFonts.DefaultFont, textBrush, new PointF(0, 0));
                        // グラフの Y 軸にメモリを書く
                        for (int i = 0; i < options.GetLevel(); i++)
                        {
                            // With level 4 the ticks sit at y 0, 25, 50 and 75; the baseline at
                            // 100 is the axis itself.
                            float y = (float)i / (float)options.GetLevel() * chartHeight;
                            graphics.DrawLine(System.Drawing.Pens.Black, (float)(leftMargin + 1), y, (float)leftMargin, y);
                        }
                    }
                    // A fixed resource string near the bottom left, then the start and end times
                    // under the two ends of the axis, the end label shifted 20 px to the left.
                    graphics.DrawString(ResourceStrings.grv(2000337471), System.Drawing.SystemFonts.DefaultFont, textBrush, new PointF(0, chartHeight - 10));
                    graphics.DrawString(DateTimeExtensions.ToDisplayTime(options.GetAnchor().GetPeriod().GetStart()), System.Drawing.SystemFonts.DefaultFont, textBrush, new PointF(leftMargin - 10, chartHeight + 3));
                    graphics.DrawString(DateTimeExtensions.ToDisplayTime(options.GetAnchor().GetPeriod().GetEnd()), System.Drawing.SystemFonts.DefaultFont, textBrush, new PointF(slotWidth * options.GetCapacity() + leftMargin - 20, chartHeight + 3));
                }
                finally
                {
                    if (textBrush != null) ((IDisposable)textBrush).Dispose();
                }
            }
            finally
            {
                if (graphics != null) ((IDisposable)graphics).Dispose();
            }
        }
        catch (Exception exc)
        {
            // The failure is logged and swallowed, so the bitmap may be left partly drawn.
            ErrorLog.WriteLog(exc, ResourceStrings.grv(2000391142));
        }
    }
}
