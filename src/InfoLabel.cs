using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Label with an optional image, used by the about and splash windows. The setters are the ones
/// their designer code calls; two names stand for the same property in places.
/// </summary>
internal sealed class InfoLabel : Label
{
    public void SetImage(Image image)
    {
        Image = image;
    }

    public void SetImageList(ImageList images)
    {
        ImageList = images;
    }

    public void SetImageAlign(ContentAlignment alignment)
    {
        ImageAlign = alignment;
    }

    public void SetUseMnemonic(bool value)
    {
        UseMnemonic = value;
    }

    /// <summary>
    /// Called where the splash calls SetUseMnemonic, with the same value.
    /// </summary>
    public void SetWordWrap(bool value)
    {
        UseMnemonic = value;
    }

    public void SetTextAlign(ContentAlignment alignment)
    {
        TextAlign = alignment;
    }

    public void SetTextAlignment(ContentAlignment alignment)
    {
        TextAlign = alignment;
    }
}
