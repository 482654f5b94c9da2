/// <summary>
/// Registers the service mappings.
/// </summary>
internal static class MappingConfig
{

    /// <summary>
    /// Registers the implementation of each service.
    /// </summary>
    public static void RegisterMappings()
    {

        // Each call maps a service type to its implementation type. The calls chain, and the last
        // one registers a ready MessageBus instance for gw instead of a type.
        ServiceLocator.GetService()
            .__na2f8287cd8b66ba7ca5d2f8d<DataService, SyncEngine>()
            .__na2f8287cd8b66ba7ca5d2f8d<ViewWriter, SchemaLoader>()
            .__na2f8287cd8b66ba7ca5d2f8d<RelationWriter, ProjectDataSync>()
            .__na2f8287cd8b66ba7ca5d2f8d<ChangeNotifier, DataSyncJob>()
            .__na2f8287cd8b66ba7ca5d2f8d<ExporterBase, AccountExporter>()
            .__na2f8287cd8b66ba7ca5d2f8d<ConstraintWriter, RosterExporter>()
            .__na2f8287cd8b66ba7ca5d2f8d<jj, SqlCeFileValidator>()
            .__na2f8287cd8b66ba7ca5d2f8d<ImportService, DatabaseDeployer>()
            .__na2f8287cd8b66ba7ca5d2f8d<DataContext, SqlCeDatabaseHelper>()
            .__na2f8287cd8b66ba7ca5d2f8d<DocumentStore, RecordLookupService>()
            .__na2f8287cd8b66ba7ca5d2f8d<IRosterValidator, RosterFileService>()
            .__na2f8287cd8b66ba7ca5d2f8d<ImporterBase, DataImporter>()
            .__na2f8287cd8b66ba7ca5d2f8d<ReportBase, ScheduleReport>()
            .__n2e66bf4dfd39fd9283d8c4d2<gw>(new MessageBus());
    }
}
