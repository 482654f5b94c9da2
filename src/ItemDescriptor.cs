/// <summary>
/// What TypeRegistry knows of one roster check type, from its MetadataAttribute: its code (the
/// attribute's priority, which is also the key of its column state and picks its editor), the
/// resource keys of its name, description and hint, the texts looked up from them, its visibility
/// and whether it is a metric (checked per member) rather than a rule (checked per booking).
/// </summary>
internal sealed class ItemDescriptor
{
    private int priority;
    private string nameKey;
    private string descriptionKey;
    private string hintKey;
    private string name;
    private string description;
    private string hint;
    private bool visible;
    private bool isMetric;

    public void SetPriority(int value) { priority = value; }
    public int GetKey() { return priority; }
    public int GetKind() { return priority; }
    public int GetFilterType() { return priority; }

    public void SetGroup(string value) { nameKey = value; }
    public string GetNameKey() { return nameKey; }
    public void SetLabel(string value) { descriptionKey = value; }
    public string GetDescriptionKey() { return descriptionKey; }

    /// <summary>
    /// The first hint given (the resource key from the attribute) is kept as the hint key, so the
    /// texts can be looked up again after a change of language.
    /// </summary>
    public void SetHint(string value)
    {
        if (hintKey == null)
        {
            hintKey = value;
        }
        hint = value;
    }

    public string GetHintKey() { return hintKey; }

    public void SetName(string value) { name = value; }
    public string GetName() { return name; }
    public string GetCaption() { return name; }
    public void SetDescription(string value) { description = value; }
    public string GetDescription() { return description; }
    public string GetToolTip() { return hint; }
    public string GetToolTipText() { return hint; }

    public void SetVisible(bool value) { visible = value; }
    public void SetIsMetric(bool value) { isMetric = value; }
    public bool IsMetric() { return isMetric; }
}
