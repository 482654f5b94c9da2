/*
 * Panel that paints a gradient, vertical by default at angle 90, with colours taken from the
 * application settings. While locked, which is the default, the colour setters are ignored. In
 * that state the colours follow the settings: the SettingChanging handler copies either colour's
 * new value and repaints, and ReloadColours re-reads both. When unlocked, the setters take effect
 * and setting changes are ignored.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SOLMERENRoster.Properties;

class GradientPanel : Panel
{
    public GradientPanel()
    {
        // A height of -1, or any value not above 0, makes the gradient use the panel's own height.
        SetHeight(-1);
        SetLocked(true);

        _gradientTopColor = Settings.Default.AppBackColour1;
        _gradientBottomColor = Settings.Default.AppBackColour2;
        SetAngle(90);
        Settings.Default.SettingChanging += this.OnBGColoursChange;
    }

    private Color _gradientTopColor;

    public Color GetStartColor()
    {
        return _gradientTopColor;
    }

    public void SetStartColor(Color value)
    {
        if (!IsLocked())
            _gradientTopColor = value;
    }

    private Color _gradientBottomColor;

    public Color GetEndColor()
    {
        return _gradientBottomColor;
    }

    public void SetEndColor(Color value)
    {
        if (!IsLocked())
            _gradientBottomColor = value;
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

    private int _height;

    public int GetHeight()
    {
        return _height;
    }

    public void SetHeight(int value)
    {
        _height = value;
    }

    private bool _isLocked;

    public bool IsLocked()
    {
        return _isLocked;
    }

    public void SetLocked(bool value)
    {
        _isLocked = value;
    }

    /// <summary>
    /// SettingChanging fires before the new value is stored, so the colour is taken from e.NewValue
    /// rather than from Settings.Default.
    /// </summary>
    private void OnBGColoursChange(Object sender, SettingChangingEventArgs e)
    {
        if (IsLocked())
        {
            if (e.SettingName == "AppBackColour1")
            {
                _gradientTopColor = (Color)e.NewValue;
                // Passing true also invalidates the child controls, so they repaint over the new
                // background.
                this.Invalidate(true);
            }
            else if (e.SettingName == "AppBackColour2")
            {
                _gradientBottomColor = (Color)e.NewValue;
                this.Invalidate(true);
            }
        }
    }

    public void ReloadColours()
    {
        if (IsLocked())
        {
            _gradientTopColor = Settings.Default.AppBackColour1;
            _gradientBottomColor = Settings.Default.AppBackColour2;
            this.Invalidate(true);
        }
    }

    /// <summary>
    /// Paints the gradient background behind the controls
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        base.OnPaintBackground(e);

        // For example, a height of 200 on a 400-pixel panel fills only the top 200 pixels with the
        // gradient. The rest keeps what the base call painted.
        int height = GetHeight() > 0 ? GetHeight() : this.Height;

        if (Width > 0 && height > 0)
            using (Brush br = new LinearGradientBrush(new Rectangle(0, 0, Width, height), _gradientTopColor, _gradientBottomColor, GetAngle()))
                e.Graphics.FillRectangle(br, new Rectangle(0, 0, Width, height));
    }
}
