using System;

/// <summary>
/// Employees (filters), their sessions, links, bindings, bookings, notes and containers
/// (SyncEngine). DatabaseDeployer calls the writers inside its save transaction and the readers
/// while it opens a document or one of its groups.
/// </summary>
internal interface DataService
{
    void __n23b34f2f9e812dc56d55324b(Document2 document, bool saveAll);

    void __n3d9344c70cbcf22a9721aafe(Document2 document, bool saveAll);

    void __n72247a7d169d0890ab1dc5a4(Document2 document, bool saveAll);

    void __n56ffdd2b5c8d40d7e84fce30(Document2 document, bool saveAll);

    void __n4d6867d173a4b77ccea57921(Document2 document, bool saveAll);

    void __n4eaffff4f3d5265ce63ab78a(Document2 document, bool saveAll);

    void __n23b890bef7b6b96edbab4d2f(Document2 document, bool saveAll);

    void __n4cd765b004730773f054132d(Document2 document, string version);

    void __n68972536d94a176fa2bb6bd7(Document2 document);

    void __nd998ff20c267d3447fd0e4f8(Document2 document);

    void __nd081a935132f8446170d54d5(Document2 document);

    void __na0307508b0f9f885f28b0c85(Document2 document, RosterGroup group, string version);

    void __n46bdd28b6fd35d978a0994f2(Document2 document, RosterGroup group);

    void __n84cefb5a02a43d028b93accb(Document2 document, RosterGroup group);

    ValidationReport QueryStates(ReportFilter filter, DateTime? from, DateTime? to, Document2 document);

    void DeleteFilter(ReportFilter filter, Document2 document);
}
