/// <summary>
/// The file-version checks before open (RecordLookupService, which hands them on to DataContext).
/// </summary>
internal interface DocumentStore
{
    /// <summary>True when the file's stored version is below version.</summary>
    bool NeedsRepair(string path, string password, string version);

    bool RequiresUpgrade(string path, string password, string version);

    /// <summary>Upgrades the file in place up to version.</summary>
    ValidationReport Upgrade(string path, string password, string version, CatalogContext catalog);
}
