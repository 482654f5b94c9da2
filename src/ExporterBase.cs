/// <summary>
/// The document's own row and settings (AccountExporter).
/// </summary>
internal interface ExporterBase
{
    /// <summary>Reads the document row; currentGroupId is -1 when no current group was stored.</summary>
    void __nb014a6c13cc3c03f94ab16ae(Document2 document, string version, out int currentGroupId);

    void __n8bb6618612f00a8b09daf906(Document2 document);

    void __nf36b59d571e88440fa513622(Document2 document, bool insertOnly);

    void __n7ee249a1600708e84442f7d9(Document2 document, bool insertOnly);
}
