/// <summary>
/// A stored item known by two texts: the primary text (its name) and the secondary text (its
/// short code or description). Both start as null when the item is built without them.
/// </summary>
internal abstract class TextPair : Record
{
    private string primaryText;
    private string secondaryText;

    protected TextPair()
    {
    }

    protected TextPair(string primaryText, string secondaryText)
    {
        this.primaryText = primaryText;
        this.secondaryText = secondaryText;
    }

    public string GetPrimaryText()
    {
        return primaryText;
    }

    public void SetPrimaryText(string value)
    {
        primaryText = value;
    }

    public string GetSecondaryText()
    {
        return secondaryText;
    }

    public void SetSecondaryText(string value)
    {
        secondaryText = value;
    }

    /// <summary>
    /// The name shown in menus and lists is the primary text.
    /// </summary>
    public string GetName()
    {
        return primaryText;
    }
}
