[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class Resources2 {
    private static System.Resources.ResourceManager resourceMan;

    private static System.Globalization.CultureInfo resourceCulture;

    internal static System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            System.Resources.ResourceManager temp = new System.Resources.ResourceManager(Strings.atg(607480650), typeof(Resources2).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }

    internal static System.Globalization.CultureInfo GetResourceCulture() {
        return resourceCulture;
    }

    internal static void SetResourceCulture(System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }

    internal static System.Drawing.Bitmap LoadBitmap01() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480685), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Icon LoadIcon() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480730), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap03() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480714), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap04() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480765), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap05() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480744), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap06() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480742), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap07() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480788), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap08() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480830), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap09() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480805), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap10() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480334), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap11() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480381), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap12() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480366), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap13() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480412), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap14() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480387), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap15() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480435), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap16() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480418), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap17() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480464), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap18() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480455), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap19() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480496), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap20() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480538), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap21() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480535), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap22() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480512), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap23() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480566), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap24() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481115), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap25() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481110), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap26() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481145), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap27() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481134), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap28() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481170), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap29() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481152), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap30() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481202), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap31() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481198), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap32() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481243), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap33() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481236), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap34() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481217), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap35() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481270), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap36() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481255), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap37() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481299), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap38() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481295), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap39() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481341), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap40() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481325), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap41() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480860), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap42() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480841), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap43() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480888), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap44() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480886), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap45() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480868), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap46() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480914), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap47() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480911), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap48() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480958), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap49() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480942), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap50() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480990), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap51() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480965), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap52() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481009), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap53() {
        object obj = GetResourceManager().GetObject(Strings.atg(607480998), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap54() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481045), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap55() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481028), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap56() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481059), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap57() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481630), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap58() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481603), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap59() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481648), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap60() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481689), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap61() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481684), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap62() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481665), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap63() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481726), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap64() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481704), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap65() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481701), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap66() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481750), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap67() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481732), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap68() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481770), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap69() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481764), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    internal static System.Drawing.Bitmap LoadBitmap70() {
        object obj = GetResourceManager().GetObject(Strings.atg(607481813), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
}
