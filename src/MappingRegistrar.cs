/// <summary>
/// Registers thirteen type pairs on the object returned by ServiceLocator.GetService(), each
/// Register call pairing one type with another.
/// </summary>
internal static class MappingRegistrar
{
    public static void RegisterMappings()
    {
        // Each Register returns an object that the next call chains on, so the whole set is
        // applied in one statement in the listed order.
        ServiceLocator.GetService()
            .Register<ProfileSource, LocalSyncWriter>()
            .Register<InvoiceSource, PageLoader>()
            .Register<CustomerSource, SqlCeDataWriter>()
            .Register<AuditRecord, ProjectStore>()
            .Register<ShipmentSource, AccountSettingsStore>()
            .Register<PaymentSource, ImportService>()
            .Register<Opener, SqlCeDatabaseOpener>()
            .Register<DocumentService, DatabaseImporter>()
            .Register<ActionBase, SqlCeMigrationRunner>()
            .Register<NoteSource, NoteMapper>()
            .Register<PlanValidator, TagMapper>()
            .Register<ReviewSource, ReviewMapper>()
            .Register<AlertSource, ScheduleReportBuilder>();
    }
}
