/// <summary>
/// Adds a priority item to the document or changes an existing one, with undo.
/// </summary>
internal sealed class EntryStateCommand : ProcessorBase
{
    #region Fields

    /// <summary>
    /// The document entry this command acts on: a new item built from the constructor arguments, or
    /// the existing item it edits in place.
    /// </summary>
    private PriorityItem item;
    /// <summary>
    /// Snapshot of the existing item's text and priority, taken before any change; OnEnd copies it
    /// back. It stays null for a new item.
    /// </summary>
    private PriorityItem originalValues;
    /// <summary>
    /// Values that OnBegin applies to the existing item. It stays null for a new item, where item
    /// already holds the values.
    /// </summary>
    private PriorityItem newValues;
    private Document2 document;
    /// <summary>
    /// True when no existing item was given. OnBegin then adds the item to the document and OnEnd
    /// removes it, instead of copying values.
    /// </summary>
    private bool isNew;

    #endregion Fields

    #region Constructors (1)

    /// <summary>
    /// A null existing item means add. Otherwise the arguments are the replacement text, secondary
    /// text and priority.
    /// </summary>
    public EntryStateCommand(string text, string secondaryText, int priority, PriorityItem existing, Document2 document)
    {
        if (existing == null)
        {
            this.name = this.FormatText(ResourceStrings.GetString(2000336453), new string[] { text });
            this.isNew = true;
            this.item = new PriorityItem(text, secondaryText, priority);
        }
        else
        {
            this.name = this.FormatText(ResourceStrings.GetString(2000336503), new string[] { existing.GetPrimaryText() });
            this.isNew = false;
            this.item = existing;
            // The snapshot is a separate PriorityItem, so later changes to the live item do not
            // alter the values that undo restores.
            this.originalValues = new PriorityItem(existing.GetPrimaryText(), existing.GetSecondaryText(), existing.GetPriority());
            this.newValues = new PriorityItem(text, secondaryText, priority);
        }

        this.document = document;
        this.enabled = false;
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Applies the command: it adds the new item or writes newValues into the existing one.
    /// </summary>
    protected override int OnBegin()
    {
        if (this.isNew)
        {
            this.document.AddPriorityItem(this.item);
        }
        else
        {
            this.item.SetPrimaryText(this.newValues.GetPrimaryText());
            this.item.SetSecondaryText(this.newValues.GetSecondaryText());
            this.item.SetPriority(this.newValues.GetPriority());
        }

        // Refresh runs after either branch, so the document sees both added items and changed
        // priorities.
        this.document.RefreshPriorities();
        this.item.SetModified(true);
        this.isActive = true;
        return 0;
    }

    /// <summary>
    /// Reverses OnBegin: it removes the added item or restores originalValues. It then refreshes
    /// and flags the item in the same way.
    /// </summary>
    protected override int OnEnd()
    {
        if (this.isNew)
        {
            this.document.RemovePriorityItem(this.item);
        }
        else
        {
            this.item.SetPrimaryText(this.originalValues.GetPrimaryText());
            this.item.SetSecondaryText(this.originalValues.GetSecondaryText());
            this.item.SetPriority(this.originalValues.GetPriority());
        }

        this.document.RefreshPriorities();
        this.item.SetModified(true);
        this.isActive = false;
        return 0;
    }

    #endregion Methods
}
