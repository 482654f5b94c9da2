using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;

/// <summary>
/// The image set's resource manager. The images are not part of the first commit, so a lookup in
/// the absent set gives null and the accessors hand out a blank placeholder made here (see README).
/// </summary>
internal sealed class BlankImageResourceManager : ResourceManager
{
    internal BlankImageResourceManager(string baseName, Assembly assembly)
        : base(baseName, assembly)
    {
    }

    public override object GetObject(string name, CultureInfo culture)
    {
        try
        {
            return base.GetObject(name, culture);
        }
        catch (MissingManifestResourceException)
        {
            return null;
        }
    }

    /// <summary>A new transparent 16 x 16 bitmap, one for each caller.</summary>
    internal static Bitmap NewBitmap()
    {
        return new Bitmap(16, 16);
    }

    /// <summary>A new blank 16 x 16 icon, one for each caller.</summary>
    internal static Icon NewIcon()
    {
        return Icon.FromHandle(NewBitmap().GetHicon());
    }
}
