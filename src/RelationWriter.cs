using System.Data;

/// <summary>
/// Days, their shifts and their notes (ProjectDataSync).
/// </summary>
internal interface RelationWriter
{
    void WriteSummaries(Document2 document, bool writeAll);

    void WriteRecords(Document2 document, bool writeAll);

    void WriteDetails(Document2 document, bool writeAll);

    void LoadChildren(Document2 document, RosterGroup group, string version);

    void LoadSections(Document2 document, RosterGroup group, string version);

    void LoadDetails(Document2 document, RosterGroup group, string version);

    DataTable LoadScheduleTable(TimeBlock block, Document2 document);
}
