/// <summary>
/// Holds an item with the page index and filter text used for it in a DataTable.
/// </summary>
internal sealed class ViewState : TextPair
{
    private PriorityItem parameters; // the mapped item
    private int pageIndex; // the ID to use in the DataTable
    private string filterText; // the display text within the DataTable

    /// <summary>
    /// Gets the item that this object will map to.
    /// </summary>
    public PriorityItem GetParameters()
    {
        return this.parameters;
    }

    /// <summary>
    /// Sets the item that this object will map to.
    /// </summary>
    /// <param name="value">The item that this object will map to.</param>
    public void SetParameters(PriorityItem value)
    {
        this.parameters = value;
    }

    /// <summary>
    /// The ID to use in the DataTable.
    /// </summary>
    public int GetPageIndex()
    {
        return pageIndex;
    }

    /// <summary>
    /// The ID to use in the DataTable.
    /// </summary>
    public void SetPageIndex(int value)
    {
        pageIndex = value;
    }

    /// <summary>
    /// The display text within the DataTable.
    /// </summary>
    public string GetFilterText()
    {
        return filterText;
    }

    /// <summary>
    /// The display text within the DataTable.
    /// </summary>
    public void SetFilterText(string value)
    {
        filterText = value;
    }

    /// <summary>
    /// Copies this instance.
    /// </summary>
    public ViewState Clone()
    {
        // Shallow copy: the clone shares the same PriorityItem instance as the original, while the
        // index and text are copied by value.
        ViewState result = new ViewState();
        result.SetPageIndex(GetPageIndex());
        result.SetParameters(GetParameters());
        result.SetFilterText(GetFilterText());
        return result;
    }
}
