/// <summary>
/// Strongly-typed resource texts of the roster options. The resource set is absent from this
/// build, so every text is blank.
/// </summary>
internal static class LanguageResources
{
    public static string RosterOptionsNumberOfWeeksError { get { return string.Empty; } }

    public static string RosterOptionsOutputError { get { return string.Empty; } }
}
