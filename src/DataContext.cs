/// <summary>
/// The database-file operations behind DocumentStore (SqlCeDatabaseHelper).
/// </summary>
internal interface DataContext
{
    /// <summary>True when the file's stored version is below version.</summary>
    bool CheckAccess(string path, string password, string version);

    ValidationReport FindRecords(string path, string password, string version, CatalogContext catalog);

    ValidationReport LoadRecords(string path, string employerName, string version);
}

/// <summary>
/// Passed through an upgrade to its steps; the open path passes none.
/// </summary>
internal sealed class CatalogContext
{
}
