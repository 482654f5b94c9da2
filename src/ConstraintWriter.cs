/// <summary>
/// The roster periods (RosterExporter).
/// </summary>
internal interface ConstraintWriter
{
    void __ncadcb537c323a743f91a587b(Document2 document, bool saveAll);

    void __nfca4b0a1b6e4e03d3f24b4a7(Document2 document, string version);
}
