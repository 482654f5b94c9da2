/*
 * Label that paints a linear gradient over its whole area, from the start colour to the end colour
 * at the stored angle in degrees. The setters only store their values and do not trigger a
 * repaint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

class GradientLabel : Label {
    /// <summary>
    /// Like the end colour and the angle, this stays at its default (Color.Empty, angle 0) until a
    /// setter is called.
    /// </summary>
    private Color gradientTopColor;

    public Color GetStartColor()
    {
        return gradientTopColor;
    }

    public void SetStartColor(Color value)
    {
        gradientTopColor = value;
    }

    private Color gradientBottomColor;

    public Color GetEndColor()
    {
        return gradientBottomColor;
    }

    public void SetEndColor(Color value)
    {
        gradientBottomColor = value;
    }

    private int gradientAngle;

    public int GetAngle()
    {
        return gradientAngle;
    }

    public void SetAngle(int value)
    {
        gradientAngle = value;
    }

    protected override void OnPaintBackground(PaintEventArgs e) {
        base.OnPaintBackground(e);
        // A zero-width or zero-height rectangle is not valid for LinearGradientBrush, so painting
        // is skipped for a collapsed label.
        if (Width > 0 && Height > 0)
            using (Brush br = new LinearGradientBrush(new Rectangle(0, 0, Width, Height), GetStartColor(), GetEndColor(), GetAngle()))
                e.Graphics.FillRectangle(br, new Rectangle(0, 0, Width, Height));
    }
}
