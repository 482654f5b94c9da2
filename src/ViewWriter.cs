/// <summary>
/// Element settings and progress rows (SchemaLoader).
/// </summary>
internal interface ViewWriter
{
    void SaveProgress(Document2 document, bool insert);

    void ApplyAll(Document2 document, bool insert);

    void ReadOverrides(Document2 document);

    void LoadDefaults(Document2 document);

    void LoadSubtrees(RosterGroup group);
}
