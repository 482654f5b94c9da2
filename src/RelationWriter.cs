using System.Data;

/// <summary>
/// Days, their shifts and their notes (ProjectDataSync).
/// </summary>
internal interface RelationWriter
{
    void __n69059f456d9036144fb12803(Document2 document, bool writeAll);

    void __n2bdffdde8e33a3ceb57f2f85(Document2 document, bool writeAll);

    void __nad78c81d2fb3e8ed3bd31d39(Document2 document, bool writeAll);

    void __na538de4581df70da013e2023(Document2 document, RosterGroup group, string version);

    void __n2db68fc5dd7ed6a2ff265b7a(Document2 document, RosterGroup group, string version);

    void __n766e68da352f23ea86cd9544(Document2 document, RosterGroup group, string version);

    DataTable LoadScheduleTable(TimeBlock block, Document2 document);
}
