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
        // one registers a ready MessageBus instance for IMessageChannel instead of a type.
        ServiceLocator.GetService()
            .RegisterType<DataService, SyncEngine>()
            .RegisterType<ViewWriter, SchemaLoader>()
            .RegisterType<RelationWriter, ProjectDataSync>()
            .RegisterType<ChangeNotifier, DataSyncJob>()
            .RegisterType<ExporterBase, AccountExporter>()
            .RegisterType<ConstraintWriter, RosterExporter>()
            .RegisterType<IRosterFileValidator, SqlCeFileValidator>()
            .RegisterType<ImportService, DatabaseDeployer>()
            .RegisterType<DataContext, SqlCeDatabaseHelper>()
            .RegisterType<DocumentStore, RecordLookupService>()
            .RegisterType<IRosterValidator, RosterFileService>()
            .RegisterType<ImporterBase, DataImporter>()
            .RegisterType<ReportBase, ScheduleReport>()
            .RegisterInstance<IMessageChannel>(new MessageBus());
    }
}
