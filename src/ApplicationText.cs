/// <summary>
/// Named application texts. Their values are not in this build, so they are blank, like the other
/// hidden strings.
/// </summary>
internal static class ApplicationText
{
    public static readonly string GenericError_Text = string.Empty;
}
