/*
 * Builds user-facing messages from resource strings. Each lookup method reads the entry for key a
 * from one of three resource managers, decrypts it with CryptoHelper.DecryptDes, doubles every
 * backslash and fills in any arguments with string.Format. If an entry is missing or empty, the
 * result is ResourceText86 formatted with the key. The remaining methods only choose the resource
 * set, the flag and the arguments; ErrorMessage and ErrorInfo supply their own key and arguments.
 */
using System;

static class MessageFormatter
{
    public static string FormatValidationInfoMessage(ErrorMessage a)
    {
        return FormatWithArgs(a.GetKey(), a.GetArguments());
    }
    public static string FormatErrorInfoMessage(ErrorInfo a)
    {
        return FormatWithArgs(a.GetKey(), a.GetArguments());
    }
    
    public static string FormatStringMessage(string a)
    {
        return FormatWithArgs(a, null);
    }

    public static string FormatResourceMessage(string a, bool b, string[] c)
    {
        string desKey = "<!--[[!{0}]]-->";

        string outText = ResourceProvider.GetResourceManager().GetString(a);

        if (!string.IsNullOrEmpty(outText))
        {
            outText = CryptoHelper.DecryptDes(outText, desKey, desKey);
            outText = outText.Replace("\\", "\\\\");

            if (b)
            {
                outText = string.Format("<!--[[!{0}]]-->", a, outText);
            }

            // Arguments are applied only when c has at least one element, so a null or empty c
            // leaves any placeholders as they are. A placeholder index beyond c's length makes
            // string.Format throw FormatException.
            if (c != null && c.Length > 0)
            {
                outText = string.Format(outText, c);
            }
        }
        else
        {
            // The arguments are not used on this path; only the key fills the fallback text.
            return string.Format(ResourceStrings.ResourceText86(), a);
        }

        return outText;
    }

    public static string FormatAlternateResourceMessage(string a, string[] b)
    {
        string desKey = "<!--[[!{0}]]-->";

        string outText = AlternateResources.GetResourceManager().GetString(a);

        if (!string.IsNullOrEmpty(outText))
        {
            outText = CryptoHelper.DecryptDes(outText, desKey, desKey);
            outText = outText.Replace("\\", "\\\\");

            if (b != null && b.Length > 0)
            {
                outText = string.Format(outText, b);
            }
        }
        else
        {
            return string.Format(ResourceStrings.ResourceText86(), a);
        }

        return outText;
    }

    /// <summary>
    /// Uses the first resource set with the flag set to true, which is the path
    /// FormatValidationInfoMessage and FormatErrorInfoMessage take.
    /// </summary>
    public static string FormatWithArgs(string a, string[] b)
    {
        return FormatResourceMessage(a, true, b);
    }
    
    public static string FormatFallbackMessage(string a)
    {
        return FormatWithDefaultArgs(a, null);
    }
    
    public static string FormatAlternateFallbackMessage(string a)
    {
        return FormatAlternateResourceMessage(a, null);
    }
    
    public static string FormatPrimaryResourceMessage(string a, bool b, string[] c)
    {
        string desKey = "[<!--!{0}-->]";

        string outText = ResourceStrings.GetResourceManager().GetString(a);

        if (!string.IsNullOrEmpty(outText))
        {
            outText = CryptoHelper.DecryptDes(outText, desKey, desKey);
            outText = outText.Replace("\\", "\\\\");

            if (b)
            {
                outText = string.Format("<!--[[!{0}]]-->", a, outText);
            }

            if (c != null && c.Length > 0)
            {
                outText = string.Format(outText, c);
            }
        }
        else
        {
            return string.Format(ResourceStrings.ResourceText86(), a);
        }

        return outText;
    }
    
    /// <summary>
    /// Uses the primary resource set with the flag off; FormatFallbackMessage calls this with no
    /// arguments.
    /// </summary>
    public static string FormatWithDefaultArgs(string a, string[] b)
    {
        return FormatPrimaryResourceMessage(a, false, b);
    }
}
