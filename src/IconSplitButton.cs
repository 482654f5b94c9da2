/*
 * A tool strip split button whose image is a glyph bitmap built from a shape, size and colour. The
 * constructor renders it once with the defaults: star, 16 and black. Each setter re-renders only
 * when the new value differs.
 */
#region Using Directives
using System.Drawing;
using System.Windows.Forms;
#endregion

internal sealed class IconSplitButton : ToolStripSplitButton
{
    private FileCodes _shape = FileCodes.Star;
    private Color _color = Color.Black;
    private int _size = 16;

    public IconSplitButton() : base()
    {
        this.CreateBtnImg();
    }

    public FileCodes GetSymbol()
    {
        return this._shape;
    }

    public void SetSymbol(FileCodes value)
    {
        if (this._shape == value) return;
        this._shape = value;
        this.CreateBtnImg();
    }

    public int GetIconSize()
    {
        return this._size;
    }

    public void SetIconSize(int value)
    {
        if (this._size == value) return;
        this._size = value;
        this.CreateBtnImg();
    }

    public Color GetIconColor()
    {
        return this._color;
    }

    public void SetIconColor(Color value)
    {
        if (this._color == value) return;
        this._color = value;
        this.CreateBtnImg();
    }

    #region Image management

    /// <summary>
    /// Renders from all three current fields together, so changing one setting keeps the other two
    /// in the image.
    /// </summary>
    private void CreateBtnImg()
    {
        this.Image = FontHelper.RenderGlyphBitmap(
            this._shape, this._size, this._color);
    }

    #endregion
}
