/// <summary>
/// Shift types, their relations, zones, appointments, priority items, list entries, label styles
/// and accounts (DataSyncJob); the Notify, DeleteAccountFromFile and DeleteTagFromFile members delete
/// one removed item from the document's file at once.
/// </summary>
internal interface ChangeNotifier
{
    void SyncDevices(Document2 document, bool insertAll);

    void SyncPages(Document2 document, bool insertAll);

    void SyncZones(Document2 document, bool insertAll);

    void SyncSessions(Document2 document, bool insertAll);

    void SyncGroups(Document2 document, bool insertAll);

    void SyncTags(Document2 document, bool insertAll);

    void LogRelationshipChanges(Document2 document, bool insertAll);

    void SyncAccounts(Document2 document, bool insertAll);

    void PurgeZones(Document2 document, bool insertAll);

    void LoadDevices(Document2 document, string version);

    void LoadPages(Document2 document, string version);

    void LoadZones(Document2 document, string version);

    void LoadRelations(Document2 document);

    void LoadAppointments(Document2 document, string version);

    void LoadGroups(Document2 document, string version);

    void LoadTags(Document2 document, string version);

    void LoadAccounts(Document2 document);

    void DeleteAccountFromFile(Account account, Document2 document);

    void NotifyItemRemoved(PriorityItem item, Document2 document);

    void DeleteTagFromFile(ListEntry entry, Document2 document);

    void NotifySlotRemoved(ColoredSlot slot, Document2 document);

    void NotifyRemoved(LabelStyle style, Document2 document);

    void NotifyBlockRemoved(TimeBlock block, Document2 document);
}
