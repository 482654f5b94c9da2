/// <summary>
/// Settings group holding an array of time blocks, stored and returned as given.
/// </summary>
internal sealed class ItemHolder : SettingsGroup
{
    private TimeBlock[] items;

    public TimeBlock[] GetItems()
    {
        return items;
    }

    public void SetItems(TimeBlock[] value)
    {
        items = value;
    }
}
