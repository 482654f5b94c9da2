/*
 * A label that paints a linear gradient over its whole client area, on top of the normal
 * background. The gradient uses the start colour, end colour and angle set through its accessors.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;

internal class GradientLabel : Label
{
    #region Declarations
    private System.Drawing.Color gradientStart;
    private System.Drawing.Color gradientEnd;
    private int gradientAngle;
    #endregion

    #region Methods
    public Color GetGradientStart() { return this.gradientStart; }
    public void SetGradientStart(Color value) { this.gradientStart = value; }
    public Color GetGradientEnd() { return this.gradientEnd; }
    public void SetGradientEnd(Color value) { this.gradientEnd = value; }
    public int GetGradientAngle() { return this.gradientAngle; }
    public void SetGradientAngle(int value) { this.gradientAngle = value; }
    #endregion

    #region Overrides
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        base.OnPaintBackground(e);

        // LinearGradientBrush throws on a rectangle with zero width or height, so a label
        // collapsed in either dimension shows only the base background.
        if ((this.Width > 0) && (this.Height > 0))
        {
            System.Drawing.Graphics g = e.Graphics;
            // The angle is in degrees clockwise from the x-axis, so 0 blends left to right and 90
            // blends top to bottom. The brush is disposed after each paint.
            using (System.Drawing.Brush brush = new LinearGradientBrush(
                      new Rectangle(0, 0, this.Width, this.Height),
                      GetGradientStart(),
                      GetGradientEnd(),
                      this.GetGradientAngle()))
            {
                g.FillRectangle(brush, new Rectangle(0, 0, this.Width, this.Height));
            }
        }
    }
    #endregion
}
