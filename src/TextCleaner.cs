using System.Linq;

internal static class TextCleaner
{
    /// <summary>The text without any of the given characters.</summary>
    public static string Clean(string text, string characters)
    {
        return new string(text.Where(c => characters.IndexOf(c) < 0).ToArray());
    }
}
