/*
 * Draws one character from a FileCodes value, centred in the control in a font fitted to its size.
 * The font is cached and cleared whenever the width or height changes, so it is recomputed on the
 * next paint. Two brushes hold the active and idle colours. Mouse enter and leave swap the current
 * brush, and a focus rectangle is drawn when the control has focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using C = FileCodes;

/// <summary>
/// A PictureBox that uses a font character to render a symbol
/// </summary>
internal sealed class SymbolBox : PictureBox
{
    // FIELDS
    private Color m_color;
    private Color m_falseColor;

    /// <summary>
    /// String form of the symbol's code point, rebuilt every time the symbol changes.
    /// </summary>
    private string m_icon;
    /// <summary>
    /// Null means the font must be fitted again at the next paint.
    /// </summary>
    private Font m_font;
    private Brush m_brush;
    private Brush m_trueBrush;
    private Brush m_falseBrush;
    
    // The unicode character to render
    // Can be set at any time
    private C m_colorBox = C.Star;

    // INIT
    public SymbolBox()
    {
      this.BackColor = Color.Transparent;
      // ConvertFromUtf32 returns a surrogate pair for code points above U+FFFF and throws for
      // values that are not valid code points.
      m_icon = char.ConvertFromUtf32( (int)m_colorBox );

      var w = 16;
      var h = 16;

      SetHeight( w );
      SetWidth( h );

      this.MouseEnter += OnMouseEnter;
      this.MouseLeave += OnMouseLeave;

      // SetIdleColor also makes the idle brush the current one, so a brush exists before the first
      // paint.
      SetActiveColor( Color.Black );
      SetIdleColor( Color.Gray );
    }

    public C GetSymbol()
    {
        return m_colorBox;
    }

    public void SetSymbol( C value )
    {
        m_colorBox = value;
        m_icon = char.ConvertFromUtf32( (int)m_colorBox );

        this.Invalidate();
    }

    public Color GetActiveColor()
    {
        return m_color;
    }

    public void SetActiveColor( Color value )
    {
        m_color = value;
        // The current brush is not switched here. If the pointer is over the control, the new
        // colour appears only after the next MouseEnter.
        m_trueBrush = new SolidBrush( value );

        this.Invalidate();
    }

    public Color GetIdleColor()
    {
        return m_falseColor;
    }

    public void SetIdleColor( Color value )
    {
        m_falseColor = value;
        m_falseBrush = new SolidBrush( value );
        // The control is reset to the idle look even if the pointer is over it.
        m_brush = m_falseBrush;

        this.Invalidate(); 
    }

    public int GetWidth()
    {
        return Width;
    }

    public void SetWidth( int value )
    {
        // Returning early when the size is unchanged keeps the cached font.
        if( Width == value ) 
            return;

        m_font = null;

        Width = value;
        this.Invalidate();
    }
    
    public int GetHeight()
    {
        return Height;
    }

    public void SetHeight( int value )
    {
        if( Height == value ) 
            return;

        m_font = null;

        Height = value;
        this.Invalidate();
    }

    protected override void OnPaint( PaintEventArgs e )
    {
        var g = e.Graphics;

        if( m_font == null )
            m_font = FontHelper.FitFont( g, m_icon, GetWidth(), GetHeight(), 0, 4, true );

        FontHelper.DrawCenteredText( g, m_font, m_icon, GetWidth(), GetHeight(), m_brush );

        base.OnPaint( e );

        if( !this.Focused ) return;

        var r = this.ClientRectangle;
        // Shrinks the rectangle by 2 pixels on each side. For example, a 16x16 client area gives a
        // 12x12 rectangle at (2,2).
        r.Inflate( -2, -2 );

        ControlPaint.DrawFocusRectangle( e.Graphics, r );
    }

    private void OnMouseLeave( object sender, EventArgs e )
    {
        m_brush = m_falseBrush;
        Invalidate();
    }

    private void OnMouseEnter( object sender, EventArgs e )
    {
        m_brush = m_trueBrush;
        Invalidate();
    }
}
