/*
 * A button whose Image is a glyph bitmap rendered from three settings: icon type, size and color.
 * Each setter ignores an unchanged value and otherwise re-renders, and the constructor renders
 * once so the defaults (star, 16, black) show at once.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class IconButton2 : Button {
  public IconButton2()
    : base() {
    UpdateImage();
  }
  public FileCodes GetIconType() {
    return iconType;
  }
  public void SetIconType(FileCodes a) {
    if (iconType==a) {
      return;
    }
    iconType=a;
    UpdateImage();
  }
  public int GetIconSize() {
    return iconSize;
  }
  public void SetIconSize(int a) {
    if (iconSize==a) {
      return;
    }
    iconSize=a;
    UpdateImage();
  }
  public Color GetIconColor() {
    return iconColor;
  }
  public void SetIconColor(Color a) {
    if (iconColor==a) {
      return;
    }
    iconColor=a;
    UpdateImage();
  }
  void UpdateImage() {
    this.Image=FontHelper.RenderGlyphBitmap(iconType,iconSize,iconColor);
  }
  FileCodes iconType=FileCodes.Star;
  Color iconColor=Color.Black;
  int iconSize=16;
}
