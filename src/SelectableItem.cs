/// <summary>
/// Pairs a value with display text and a selection flag. ToString returns the description, so list
/// controls that display items through ToString show that text; the parameterless constructor
/// leaves value at its default and description null.
/// </summary>
sealed class SelectableItem<T0>
{
    // Private fields
    private T0 value;
    private string description;
    private bool selected;

    public SelectableItem()
    {
    }

    public SelectableItem(T0 value, string description)
    {
        this.value = value;
        this.description = description;
    }

    // Methods
    public T0 GetValue()
    {
        return this.value;
    }

    public void SetValue(T0 newValue)
    {
        this.value = newValue;
    }

    public string Description { get { return this.description; } set { this.description = value; } }

    public bool IsSelected()
    {
        return this.selected;
    }

    public void SetSelected(bool isSelected)
    {
        this.selected = isSelected;
    }

    public override string ToString()
    {
        return this.Description;
    }
}
