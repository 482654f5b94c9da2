/// <summary>
/// Record that stores one Account, read and replaced through a plain getter and setter.
/// </summary>
sealed class ContentHolder : Record
{
    Account _panel;
    public Account GetContent()
    {
        return this._panel;
    }
    public void SetContent(Account value)
    {
        _panel = value;
    }
}
