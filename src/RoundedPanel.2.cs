/*
 * A panel with rounded corners that can also look transparent. Background painting first draws the
 * parent's background and content into this control's area, then, unless transparent is set, clips
 * the control to a rounded region and draws a filled, bordered rounded shape inside it. Changing
 * the radius or transparency, moving or resizing repaints it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
sealed class RoundedPanel : Panel
{
bool transparent = false;
int cornerRadius = 32;
public RoundedPanel()
{
// User painting with double buffering so the parent copy and the shape are drawn without flicker.
this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
}
public int GetCornerRadius() { return cornerRadius; }
public void SetCornerRadius(int value)
{ cornerRadius = value; this.Invalidate(); }
public bool GetTransparent() { return transparent; }
public void SetTransparent(bool value)
{ transparent = value; this.Invalidate(); }
protected override System.Drawing.Size DefaultSize
{
get { return new Size(200, 100); }
}
/// <summary>
/// Moving changes which part of the parent shows through, so the panel repaints.
/// </summary>
protected override void OnMove(System.EventArgs e)
{ base.OnMove(e); this.Invalidate(); }
protected override void OnResize(System.EventArgs e)
{ base.OnResize(e); this.Invalidate(); }
protected override void OnPaintBackground(PaintEventArgs e)
{
base.OnPaintBackground(e);
var container = e.Graphics.BeginContainer();
var rectangle = this.Bounds;
// Shifting by the panel's offset lets the parent paint its own coordinates into this control's
// area.
e.Graphics.TranslateTransform(-this.Left, -this.Top);
var args = new PaintEventArgs(e.Graphics, rectangle);
this.InvokePaintBackground(this.Parent, args);
this.InvokePaint(this.Parent, args);
e.Graphics.ResetTransform();
e.Graphics.EndContainer(container);
if (transparent) return;
var path = default(GraphicsPath);
Brush brush = new SolidBrush(this.BackColor);
Pen pen = new Pen(this.ForeColor);
var bounds = this.ClientRectangle;
// The region uses the full client rectangle, while the fill and border use a rectangle one pixel
// smaller so the border stays inside the clipped area.
this.Region = new Region(CreateRoundedPath(bounds));
bounds.Inflate(-1, -1);
path = CreateRoundedPath(bounds);
e.Graphics.FillPath(brush, path);
if (this.BackgroundImage != null)
{
Brush textureBrush = new TextureBrush(this.BackgroundImage);
e.Graphics.FillPath(textureBrush, path);
textureBrush.Dispose();
}
e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
e.Graphics.DrawPath(pen, path);
pen.Dispose();
brush.Dispose();
path.Dispose();
}
/// <summary>
/// The radius is the size of each corner arc's bounding box, clamped to the rectangle's width and
/// height; e.g. 32 on a 20-pixel-high panel becomes 20, and zero or less gives a plain rectangle.
/// </summary>
GraphicsPath CreateRoundedPath(Rectangle bounds)
{
int radius = cornerRadius;
if (radius > bounds.Width) radius = bounds.Width;
if (radius > bounds.Height) radius = bounds.Height;
var path = new GraphicsPath();
if (radius <= 0)
{
path.AddRectangle(bounds);
}
else
{
path.AddArc(bounds.Left, bounds.Top, radius, radius, 180, 90);
path.AddArc(bounds.Right - radius, bounds.Top, radius, radius, 270, 90);
path.AddArc(
bounds.Right - radius, bounds.Bottom - radius, radius, radius, 0, 90);
path.AddArc(bounds.Left, bounds.Bottom - radius, radius, radius, 90, 90);
path.CloseFigure();
}
return path;
}
}
