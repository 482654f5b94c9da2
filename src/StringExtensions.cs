static class StringExtensions
{
    public static bool IsEmpty(this string value)
    {
        return string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// The text with its first letter upper-cased in the current culture.
    /// </summary>
    public static string Capitalize(this string value)
    {
        return string.IsNullOrEmpty(value) ? value : char.ToUpper(value[0]) + value.Substring(1);
    }

    /// <summary>
    /// Null, empty or only white space.
    /// </summary>
    public static bool IsBlank(this string value)
    {
        return string.IsNullOrWhiteSpace(value);
    }

    /// <summary>
    /// Maps null to the empty string and returns any other value unchanged.
    /// </summary>
    public static string OrEmpty(this string value)
    {
        if ((value) == null)
        {
            return string.Empty;
        }

        return value;
    }

    /// <summary>
    /// A null value returns null. Values at or under length come back as the same instance.
    /// </summary>
    public static string Truncate(this string value, int length)
    {
        if (value.OrEmpty().Length > length) {
            return value.Substring(0, length);
        }

        return value;
    }
}
