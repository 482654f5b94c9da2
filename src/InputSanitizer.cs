/// <summary>
/// Removes every match of a stored regular expression from text, and treats text as sanitized when
/// removal changes nothing. Separately, it reads a version number once through
/// RegistryVersionReader, caches whether that read worked, and returns the number, or 0 when the
/// read failed.
/// </summary>
internal sealed class InputSanitizer
{
    private static System.Nullable<int> version;
    private static System.Nullable<bool> versionAvailable = null;

    public static string Sanitize(string text)
    {
        return System.Text.RegularExpressions.Regex.Replace(text, ResourceStrings.grv(2000391124), string.Empty);
    }

    public static bool IsSanitized(string text)
    {
        return text == InputSanitizer.Sanitize(text);
    }

    public static bool TryLoadFlag()
    {
        if (versionAvailable == null)
        {
            versionAvailable = RegistryVersionReader.TryReadVersion(out version);
        }

        return versionAvailable.Value;
    }

    public static int GetFlagValue()
    {
        if (InputSanitizer.TryLoadFlag() == true)
        {
            return version.Value;
        }

        return 0;
    }
}
