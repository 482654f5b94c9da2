using System;

/// <summary>
/// Employees (filters), their sessions, links, bindings, bookings, notes and containers
/// (SyncEngine). DatabaseDeployer calls the writers inside its save transaction and the readers
/// while it opens a document or one of its groups.
/// </summary>
internal interface DataService
{
    void SubmitUnitChanges(Document2 document, bool saveAll);

    void SaveSessions(Document2 document, bool saveAll);

    void SaveSessionLinks(Document2 document, bool saveAll);

    void SyncBindingRecords(Document2 document, bool saveAll);

    void SyncScheduleRecords(Document2 document, bool saveAll);

    void SaveContentHolders(Document2 document, bool saveAll);

    void SaveContainers(Document2 document, bool saveAll);

    void ReloadUnits(Document2 document, string version);

    void LoadSchedules(Document2 document);

    void LoadNotes(Document2 document);

    void LoadGroups(Document2 document);

    void ReloadItems(Document2 document, RosterGroup group, string version);

    void LoadSessionLinks(Document2 document, RosterGroup group);

    void LoadAssignments(Document2 document, RosterGroup group);

    ValidationReport QueryStates(ReportFilter filter, DateTime? from, DateTime? to, Document2 document);

    void DeleteFilter(ReportFilter filter, Document2 document);
}
