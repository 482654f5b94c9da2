/// <summary>
/// The roster periods (RosterExporter).
/// </summary>
internal interface ConstraintWriter
{
    void SaveEntries(Document2 document, bool saveAll);

    void LoadEntries(Document2 document, string version);
}
