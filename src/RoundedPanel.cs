/*
 * A panel with rounded corners. It first paints its parent's background and content inside its own
 * bounds, then fills and outlines a rounded path. cornerRadius and borderless set the shape. Each
 * setter, and every move and resize, invalidates the panel so the next paint redraws it. Painting
 * also sets the control's Region to the rounded path, which clips the corners.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// A rounded <see cref="Panel"/> that paints its parent behind itself.
/// </summary>
internal sealed class RoundedPanel : Panel
{
    private bool borderless;

    public RoundedPanel()
    {
        // UserPaint together with AllPaintingInWmPaint sends all drawing through the paint
        // handlers, and double buffering reduces flicker.
        SetStyle(
            ControlStyles.UserPaint |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.DoubleBuffer, true);
    }
    /// <summary>
    /// Used as the arc size in CreateRoundedPath, which clamps it to the rectangle and draws a
    /// plain rectangle when it is zero or less.
    /// </summary>
    private int cornerRadius = 32;
    public int GetCornerRadius()
    {
        return this.cornerRadius;
    }
    public void SetCornerRadius(int value)
    {
        this.cornerRadius = value;
        Invalidate();
    }
    public bool IsBorderless()
    {
        return this.borderless;
    }
    public void SetBorderless(bool value)
    {
        this.borderless = value;
        Invalidate();
    }
    protected override Size DefaultSize
    {
        get { return new Size(200, 100); }
    }
    protected override void OnMove(System.EventArgs e)
    {
        base.OnMove(e);
        // The panel shows part of its parent, so after a move it must repaint to show what now
        // lies behind it.
        Invalidate();
    }
    protected override void OnResize(System.EventArgs e)
    {
        base.OnResize(e);
        Invalidate();
    }
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        base.OnPaintBackground(e);
        GraphicsContainer container = e.Graphics.BeginContainer();
        Rectangle bounds = this.Bounds;
        // Shifting the origin by the panel's position makes the parent paint at its own
        // coordinates, so the part under the panel lines up. Bounds gives the matching clip
        // rectangle in parent coordinates.
        e.Graphics.TranslateTransform(-this.Left, -this.Top);
        PaintEventArgs parentArgs = new PaintEventArgs(e.Graphics, bounds);
        this.InvokePaintBackground(this.Parent, parentArgs);
        this.InvokePaint(this.Parent, parentArgs);
        e.Graphics.ResetTransform();
        e.Graphics.EndContainer(container);
        // A borderless panel shows only the parent's painting and keeps whatever Region it already
        // had.
        if (this.borderless)
        {
            return;
        }
        Brush brush = new SolidBrush(this.BackColor);
        Pen pen = new Pen(this.ForeColor);
        Rectangle rectangle = this.ClientRectangle;
        // The Region uses the full client rectangle, while the fill and outline use a path inset
        // by one pixel, so the outline falls inside the clipped area.
        this.Region = new Region(this.CreateRoundedPath(rectangle));
        rectangle.Inflate(-1, -1);
        GraphicsPath path = this.CreateRoundedPath(rectangle);
        e.Graphics.FillPath(brush, path);
        if (this.BackgroundImage != null)
        {
            Brush brush2 = new TextureBrush(this.BackgroundImage);
            e.Graphics.FillPath(brush2, path);
            brush2.Dispose();
        }
        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
        e.Graphics.DrawPath(pen, path);
        pen.Dispose();
        brush.Dispose();
        path.Dispose();
    }
    private GraphicsPath CreateRoundedPath(Rectangle bounds)
    {
        int num = this.cornerRadius;
        // The arc size is clamped to the width and height; for example, 32 on a rectangle 20
        // pixels tall becomes 20.
        if (num > bounds.Width)
        {
            num = bounds.Width;
        }
        if (num > bounds.Height)
        {
            num = bounds.Height;
        }
        GraphicsPath graphicsPath = new GraphicsPath();
        if (num <= 0)
        {
            graphicsPath.AddRectangle(bounds);
        }
        else
        {
            // Each arc is a quarter ellipse in a num-by-num box at one corner, taken clockwise
            // from the top left; CloseFigure joins them with straight edges.
            graphicsPath.AddArc(bounds.Left, bounds.Top, num, num, 180f, 90f);
            graphicsPath.AddArc(bounds.Right - num, bounds.Top, num, num, 270f, 90f);
            graphicsPath.AddArc(bounds.Right - num, bounds.Bottom - num, num, num, 0f, 90f);
            graphicsPath.AddArc(bounds.Left, bounds.Bottom - num, num, num, 90f, 90f);
            graphicsPath.CloseFigure();
        }
        return graphicsPath;
    }
}
