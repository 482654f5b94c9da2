#region

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;

#endregion

[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ImageResources {
    private static ResourceManager resourceManager;
    private static System.Globalization.CultureInfo resourceCulture;

    internal static ResourceManager GetResourceManager() {
        if (ReferenceEquals(resourceManager, null)) {
            var manager = new BlankImageResourceManager(ResourceStrings.grv(2000304709), typeof(ImageResources).Assembly);
            resourceManager = manager;
        }
        return resourceManager;
    }

    internal static System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }

    internal static void SetCulture(System.Globalization.CultureInfo culture) {
        resourceCulture = culture;
    }

    internal static System.Drawing.Bitmap ResourceBitmap01() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304750), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Icon ResourceIcon01() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304533), resourceCulture);
        return (System.Drawing.Icon)resource ?? BlankImageResourceManager.NewIcon();
    }

    internal static System.Drawing.Bitmap ResourceBitmap02() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304517), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap03() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304574), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap04() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304555), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap05() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304593), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap06() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304583), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap07() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304633), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap08() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304406), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap09() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304393), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap10() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304446), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap11() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304425), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap12() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304479), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap13() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304460), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap14() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304508), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap15() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304493), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap16() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304259), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap17() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304304), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap18() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304291), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap19() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304341), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap20() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304320), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap21() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304371), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap22() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304353), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap23() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304148), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap24() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304129), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap25() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304177), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap26() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304168), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap27() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304221), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap28() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304240), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap29() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000304228), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap30() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299930), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap31() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299908), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap32() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299952), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap33() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299967), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap34() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299950), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap35() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299989), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap36() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299976), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap37() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000300029), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap38() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000300012), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap39() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299800), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap40() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299780), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap41() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299834), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap42() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299818), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap43() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299867), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap44() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299847), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap45() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299895), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap46() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299882), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap47() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299665), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap48() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299679), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap49() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299661), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap50() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299707), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap51() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299686), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap52() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299735), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap53() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299719), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap54() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299767), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap55() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299756), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap56() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299544), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap57() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299535), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap58() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299580), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap59() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299565), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap60() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299594), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap61() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299639), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap62() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299626), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap63() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299408), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap64() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299399), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap65() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299454), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap66() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299435), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap67() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299478), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap68() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299485), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap69() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299507), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap70() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299491), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap71() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299501), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap72() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299289), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap73() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299268), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap74() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299319), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap75() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299301), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap76() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299355), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap77() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299333), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }

    internal static System.Drawing.Bitmap ResourceBitmap78() {
        object resource = GetResourceManager().GetObject(ResourceStrings.grv(2000299380), resourceCulture);
        return (System.Drawing.Bitmap)resource ?? BlankImageResourceManager.NewBitmap();
    }
}
