/*
 * A ListView that keeps its own draw flags, header image list and auto-size switch, and paints
 * gradient column headers with an optional icon after the text. On each paint message in Details
 * view it stretches the last column to fill the remaining width, unless auto-sizing is suppressed.
 * Manual resizing of the last-displayed column is limited to the client width.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal sealed class OwnerDrawListView : ListView
{
    ImageList smallImages;
    bool autoSizeSuppressed;
    ListViewStyle drawFlags;
    public ImageList GetSmallImages()
    {
        return this.smallImages;
    }

    public void SetSmallImages(ImageList value)
    {
        this.smallImages = value;
    }

    public bool IsAutoSizeSuppressed()
    {
        return this.autoSizeSuppressed;
    }

    public void SetAutoSizeSuppressed(bool value)
    {
        this.autoSizeSuppressed = value;
    }

    public ListViewStyle GetDrawFlags()
    {
        return this.drawFlags;
    }

    public void SetDrawFlags(ListViewStyle value)
    {
        this.drawFlags = value;
    }

    /// <summary>
    /// Only the column displayed last is limited. With a 179-pixel client area and the other
    /// columns totalling 162, a requested width of 30 is cut to 17.
    /// </summary>
    void OnColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
    {
        ColumnHeader clh = this.Columns[e.ColumnIndex];
        if (clh.DisplayIndex == this.Columns.Count - 1)
        {
            int num = 0;
            foreach (ColumnHeader clh2 in this.Columns)
            {
                num += clh2.Width;
            }
            num -= clh.Width;
            if (num + e.NewWidth > this.ClientSize.Width)
            {
                e.NewWidth = this.ClientSize.Width - num;
            }
        }
    }

    void OnDrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
    {
        // SystemHeader takes precedence over GradientHeader.
        if ((this.GetDrawFlags() & ListViewStyle.SystemHeader) != 0)
        {
            e.DrawDefault = true;
            return;
        }
        if ((this.GetDrawFlags() & ListViewStyle.GradientHeader) != 0)
        {
            e.DrawBackground();
            // A gradient brush can't be built from an empty rectangle, so zero-size headers fall
            // back to default drawing.
            if (e.Bounds.Width == 0 || e.Bounds.Height == 0)
            {
                e.DrawDefault = true;
                return;
            }
            LinearGradientBrush gradient = new LinearGradientBrush(e.Bounds, Color.Gray, Color.LightGray, 90f);
            try
            {
                e.Graphics.FillRectangle(gradient, e.Bounds);
            }
            finally
            {
                gradient.Dispose();
            }

            e.Graphics.DrawLine(Pens.DarkGray, e.Bounds.Right - 1, 3, e.Bounds.Right - 1, e.Bounds.Height - 3);
            e.Graphics.DrawLine(Pens.DarkGray, 1, e.Bounds.Height - 2, e.Bounds.Right - 1, e.Bounds.Height - 2);
            if ((e.State & ListViewItemStates.Selected) != 0)
            {
                // Selected headers get a reversed, diagonal gradient painted over the first one.
                LinearGradientBrush glgb = new LinearGradientBrush(e.Bounds, Color.LightGray, Color.Gray, 45f);
                try
                {
                    e.Graphics.FillRectangle(glgb, e.Bounds);
                }
                finally
                {
                    glgb.Dispose();
                }
            }

            // x is where the icon goes: 3 pixels plus the text width, or for centred text half of
            // header width plus text width. A 60-pixel header with 20-pixel text gives 3 + 40 =
            // 43.
            int x = 3;
            TextFormatFlags flags = TextFormatFlags.WordEllipsis;
            if (e.Header.TextAlign == HorizontalAlignment.Center)
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            TextRenderer.DrawText(e.Graphics, e.Header.Text, e.Font, e.Bounds, e.ForeColor, flags);
            int textWidth = TextRenderer.MeasureText(e.Header.Text, e.Font, new Size(e.Header.Width, 20), flags).Width;
            if ((flags & TextFormatFlags.HorizontalCenter) != 0)
            {
                x += (int)((e.Header.Width + textWidth) / 2.0);
            }
            else
            {
                x += textWidth;
            }
            // The icon comes from the list set by SetSmallImages and is skipped when its index is
            // out of range.
            if (e.Header.ImageIndex != -1 && this.GetSmallImages() != null && e.Header.ImageIndex < this.GetSmallImages().Images.Count)
            {
                Image image = this.GetSmallImages().Images[e.Header.ImageIndex];
                e.Graphics.DrawImage(image, e.Bounds.Location.X + x, e.Bounds.Location.Y);
            }
        }
    }

    protected override void WndProc(ref Message m)
    {
        if (!DesignMode)
        {
            switch (m.Msg)
            {
                // 0x000F is WM_PAINT; a width of -2 makes the last column fill the rest of the
                // client area before each repaint.
                case 0x000F:
                    if (base.View == View.Details && base.Columns.Count > 0 && !this.IsAutoSizeSuppressed())
                    {
                        Columns[base.Columns.Count - 1].Width = -2;
                    }
                    break;
            }
        }
        base.WndProc(ref m);
    }

    void OnDrawItem(object sender, DrawListViewItemEventArgs e)
    {
        // CustomItems turns off default drawing of the whole row.
        if ((this.GetDrawFlags() & ListViewStyle.CustomItems) != 0)
        {
            e.DrawDefault = false;
            return;
        }
        e.DrawDefault = true;
    }

    void OnDrawSubItem(object sender, DrawListViewSubItemEventArgs e)
    {
        e.DrawDefault = true;
    }
}
