/// <summary>
/// Mutable pair of strings; both are null until their setters are called.
/// </summary>
internal sealed class TextPair2
{
    private string first;
    private string second;

    public string GetFirst()
    {
        return this.first;
    }

    public void SetFirst(string value)
    {
        this.first = value;
    }

    public string GetSecond()
    {
        return this.second;
    }

    public void SetSecond(string value)
    {
        this.second = value;
    }
}
