/// <summary>
/// An account of the document, known by its name (primary text) and code (secondary text).
/// </summary>
internal sealed class Account : TextPair
{
    public Account(string primaryText, string secondaryText)
        : base(primaryText, secondaryText)
    {
    }
}
