/*
 * Converts between byte arrays and images, scales a picture file to fit a bounding box while
 * keeping its aspect ratio, and draws an occupancy bar chart onto a bitmap the caller supplies.
 * GradientPanel paints its background as a linear gradient. While locked, its two colours come
 * from application settings, and a handler attached in its constructor keeps them in step with
 * changes. Decoding, thumbnail and chart failures are caught and logged, so callers get null or a
 * partly drawn bitmap instead of an exception.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Security.Cryptography;

using System.Drawing;
using System.Windows.Forms;


using System.Data.SqlClient;
using System.IO.Compression;
using SOLMERENRoster.Properties;

static class ImageHelper
{
    /// <summary>
    /// Null input returns null, and a decode failure is logged and also returns null. The
    /// MemoryStream is left open because Image.FromStream needs its stream for as long as the image
    /// is used.
    /// </summary>
    public static Image BytesToImage(byte[] imgBytes)
    {
        Image img = null;
        try
        {
            if (imgBytes != null)
            {
                MemoryStream ms = new MemoryStream(imgBytes);
                img = Image.FromStream(ms);
            }
        }
        catch (Exception err)
        {
            ErrorLogger.WriteErrorLog(err, "Image Convert");
        }

        return img;
    }

    /// <summary>
    /// Returns the image encoded as PNG bytes, or null for a null image. Exceptions from Save are
    /// not caught here, so they reach the caller.
    /// </summary>
    public static byte[] ImageToPng(Image img)
    {
        if (img == null) return null;

        byte[] byteArray = new byte[0];
        using (MemoryStream ms = new MemoryStream())
        {
            img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            byteArray = ms.ToArray();
            ms.Close();
        }

        return byteArray;
    }

    #region Business Logo
    /// <summary>
    /// Returns a scaled copy of the file's image. A missing or unreadable file, or one that is not
    /// a bitmap, is logged and yields null.
    /// </summary>
    public static Image LoadThumbnail(string ImageFileName, int max_width, int max_height)
    {
        Image img = null;
        try
        {
            Bitmap bmp = (Bitmap)Image.FromFile(ImageFileName);
            img = ResizeImage(bmp, max_width, max_height);
        }
        catch (Exception err)
        {
            ErrorLogger.LogError(err);
            img = null;
        }
        return img;
    }

    /// <summary>
    /// Picks an output size that fits within Width x Height at the source ratio without enlarging
    /// smaller images. For example, 800x400 into 200x150 has ratio 2, and 200/2 = 100 &lt; 150
    /// gives 200x100. A 300x600 image has ratio 0.5, and 150*0.5 = 75 &lt; 200 gives 75x150. A
    /// 100x50 image keeps 100x50.
    /// </summary>
    static Image ResizeImage(Image imgPhoto, int Width, int Height)
    {
        Size sz;
        float whRatio = 1;

        //Consider vertical pics
        int sourceWidth = imgPhoto.Size.Width;
        int sourceHeight = imgPhoto.Size.Height;
        int sourceX = 0;
        int sourceY = 0;
        int destX = 0;
        int destY = 0;

        whRatio = (float)sourceWidth / (float)sourceHeight;
        if (whRatio >= 1)
        {
            if (sourceWidth > Width)
            {
                if (Width / whRatio < Height)
                    sz = new Size(Width, (int)(Width / whRatio));
                else
                    sz = new Size((int)(Height * whRatio), Height);
            }
            else
            {
                if (sourceWidth / whRatio < Height)
                    sz = new Size(sourceWidth, (int)(sourceWidth / whRatio));
                else
                    sz = new Size((int)(Height * whRatio), Height);
            }
        }
        else
        {
            if (sourceHeight > Height)
            {
                if (Height * whRatio < Width)
                    sz = new Size((int)(Height * whRatio), Height);
                else
                    sz = new Size(Width, (int)(Width / whRatio));
            }
            else
            {
                if (sourceHeight * whRatio < Width)
                    sz = new Size((int)(sourceHeight * whRatio), sourceHeight);
                else
                    sz = new Size(Width, (int)(Width / whRatio));
            }
        }

        // A very thin source can round a side to zero, for example 1000x1 into 50x50 gives height
        // (int)(50/1000) = 0. Bitmap rejects a zero size, so each side is kept at 1 or more.
        Bitmap outImage = new Bitmap(Math.Max(sz.Width, 1), Math.Max(sz.Height, 1));

        Graphics grPhoto = Graphics.FromImage(outImage);

        grPhoto.DrawImage(imgPhoto,
          new Rectangle(destX, destY, sz.Width, sz.Height),
          new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
          GraphicsUnit.Pixel);

        // Only the Graphics is released here; the caller owns the returned bitmap.
        grPhoto.Dispose();

        return outImage;
    }

    #endregion

    /// <summary>
    /// Draws one bar per value, scaled so the largest value reaches y = 0 and the baseline sits at
    /// y = 100. It then adds the axes, hourly ticks, value ticks and labels. Any exception is
    /// logged, leaving result partly drawn.
    /// </summary>
    public static void DrawUsageChart(OccupancyStatistics c, Bitmap result)
    {
        try
        {
            int minuteInterval = 4;
            int graphHorInterval = 100;
            int graphHeight = 75;
            int graphWidth = 200;
            int graphPadding = 15;

            // Float division, so 200 px over 48 slots gives 4.17 rather than 4.
            float sliceSize = (float)graphWidth / c.IndexCount();
            // With very few slots each bar would be too wide; for example, 2 slots would give 100
            // px, which is clamped to 75.
            if (sliceSize > graphHeight) sliceSize = (float)graphHeight;

            using (System.Drawing.Graphics g =
                      System.Drawing.Graphics.FromImage(result))
            {
                g.Clear(Color.White);

                int i = 0;
                foreach (int loopValue in c.NumberList())
                {
                    if (loopValue > 0 && c.CountMaxValue() > 0)
                    {
                        // With a value of 3 and a maximum of 6, the bar is 0.5 * 100 = 50 px tall
                        // and spans y 50 to 100.
                        float height = (float)loopValue / (float)c.CountMaxValue() * graphHorInterval;
                        using (Brush bru = new SolidBrush(Color.LightGreen))
                        {
                            g.FillRectangle(bru, graphPadding + (i * sliceSize), graphHorInterval - height, sliceSize, height);
                        }
                    }
                    i++;
                }
                g.DrawLine(Pens.Black, graphPadding, graphHorInterval, sliceSize * c.IndexCount() + graphPadding, graphHorInterval);
                g.DrawLine(Pens.Black, graphPadding, graphHorInterval, graphPadding, 0);

                i = 0;
                // Puts one tick per hour from GraphStart to GraphEnd inclusive, with each hour
                // advancing four slots. At 48 slots of 4.17 px, that spaces the ticks 16.7 px
                // apart.
                for (DateTime d = c.Columning().TimePeriod().GraphStart(); d <= c.Columning().TimePeriod().GraphEnd(); d = d.AddHours(1))
                {
                    g.DrawLine(Pens.Black,
                        graphPadding + (i * sliceSize * minuteInterval),
                        graphHorInterval - 1,
                        graphPadding + (i * sliceSize * minuteInterval),
                        graphHorInterval);
                    i++;
                }

                using (Brush blackBrush = new SolidBrush(Color.Black))
                {
                    if (c.CountMaxValue() > 0)
                    {
                        g.DrawString(c.CountMaxValue().ToString(), SystemFonts.DefaultFont, blackBrush, new PointF(0, 0));
                        // Places one 1 px tick per count unit, measured down from the top. The
                        // tick for i = 0 sits at y = 0 (the maximum), and the baseline value
                        // itself gets no tick.
                        for (i = 0; i < c.CountMaxValue(); i++)
                        {
                            float height = (float)i / (float)c.CountMaxValue() * graphHorInterval;
                            g.DrawLine(Pens.Black, graphPadding + 1, height, graphPadding, height);
                        }
                    }
                    // The maximum is labelled at the top left, a resource string sits beside the
                    // baseline, and the start and end times go under the axis. The end label is
                    // shifted 20 px left so it stays within the chart.
                    g.DrawString(Strings.C1080, SystemFonts.DefaultFont, blackBrush, new PointF(0, graphHorInterval - 10));
                    g.DrawString(DateTimeExtensions.ToTimeString(c.Columning().TimePeriod().GraphStart()), SystemFonts.DefaultFont, blackBrush, new PointF(graphPadding - 10, graphHorInterval + 3));
                    g.DrawString(DateTimeExtensions.ToTimeString(c.Columning().TimePeriod().GraphEnd()), SystemFonts.DefaultFont, blackBrush, new PointF(sliceSize * c.IndexCount() + graphPadding - 20, graphHorInterval + 3));
                }
            }
        }
        catch (Exception err)
        {
            ErrorLogger.WriteErrorLog(err, "Average Chart");
        }
    }

}

/// <summary>
/// A panel whose background is a linear gradient. While locked, its colours follow the
/// AppBackColour1 and AppBackColour2 settings.
/// </summary>
class GradientPanel : System.Windows.Forms.Panel
{
    private Color m_BackColor1;
    private Color m_BackColor2;
    private int m_Angle;
    /// <summary>
    /// Holds the gradient height. The constructor's -1, or zero, means the full panel height is
    /// used.
    /// </summary>
    private int m_BackReversePos;
    /// <summary>
    /// When true, the colours track settings and SetGradientStart/SetGradientEnd are ignored.
    /// </summary>
    private bool m_BackUsesSettings;

    public GradientPanel()
        : base()
    {
        this.SetFixedHeight(-1);
        this.SetLocked(true);

        m_BackColor1 = Settings.Default.AppBackColour1;
        m_BackColor2 = Settings.Default.AppBackColour2;
        this.SetGradientAngle(90);

        // SettingChanging fires before the new value is stored, so e.NewValue is read rather than
        // Settings.Default. When the changed setting's name matches one of two resource strings,
        // that colour is replaced and the panel and its children are repainted. The cast throws if
        // the new value is not a Color.
        Settings.Default.SettingChanging += delegate(object s, System.Configuration.SettingChangingEventArgs e)
        {
            if (!this.IsLocked()) return;

            if (e.SettingName == Strings.C1081)
            {
                m_BackColor1 = (Color)e.NewValue;
                this.Invalidate(true);
            }
            else if (e.SettingName == Strings.C1082)
            {
                m_BackColor2 = (Color)e.NewValue;
                this.Invalidate(true);
            }

        };
    }

    public Color GetGradientStart()
    {
        return m_BackColor1;
    }
    /// <summary>
    /// Has no effect while locked, so call SetLocked(false) first. It does not invalidate, so the
    /// colour shows on the next repaint.
    /// </summary>
    public void SetGradientStart(Color value)
    {
        if (!this.IsLocked())
        {
            m_BackColor1 = value;
        }
    }

    public Color GetGradientEnd()
    {
        return m_BackColor2;
    }
    public void SetGradientEnd(Color value)
    {
        if (!this.IsLocked())
        {
            m_BackColor2 = value;
        }
    }

    public int GetGradientAngle()
    {
        return m_Angle;
    }
    public void SetGradientAngle(int value)
    {
        m_Angle = value;
    }
    public int GetFixedHeight()
    {
        return m_BackReversePos;
    }
    public void SetFixedHeight(int value)
    {
        m_BackReversePos = value;
    }
    public bool IsLocked()
    {
        return m_BackUsesSettings;
    }
    public void SetLocked(bool value)
    {
        m_BackUsesSettings = value;
    }

    /// <summary>
    /// Rereads both colours from settings and repaints, but only while locked.
    /// </summary>
    public void ReloadColours()
    {
        if (this.IsLocked())
        {
            m_BackColor1 = Settings.Default.AppBackColour1;
            m_BackColor2 = Settings.Default.AppBackColour2;
            this.Invalidate(true);
        }
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        base.OnPaintBackground(e);
        // A positive fixed height limits the gradient to a top band, and the rest is painted by
        // the base class. The size check matters because LinearGradientBrush throws on an empty
        // rectangle.
        int bottom = this.GetFixedHeight() > 0 ? this.GetFixedHeight() : this.Height;
        if (this.Width > 0 && bottom > 0)
        {
            Graphics g = e.Graphics;
            using (Brush b = new System.Drawing.Drawing2D.LinearGradientBrush(
                new Rectangle(0, 0, this.Width, bottom), m_BackColor1, m_BackColor2, this.GetGradientAngle()))
            {
                g.FillRectangle(b, new Rectangle(0, 0, this.Width, bottom));
            }
        }
    }
}
