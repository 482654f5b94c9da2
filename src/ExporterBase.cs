/// <summary>
/// The document's own row and settings (AccountExporter).
/// </summary>
internal interface ExporterBase
{
    /// <summary>Reads the document row; currentGroupId is -1 when no current group was stored.</summary>
    void LoadDocumentRow(Document2 document, string version, out int currentGroupId);

    void LoadDocumentSettings(Document2 document);

    void SaveDocumentRow(Document2 document, bool insertOnly);

    void SaveDocumentSettings(Document2 document, bool insertOnly);
}
