/// <summary>
/// The document reader and writer (DatabaseDeployer) as RosterFileService and SqlCeDatabaseHelper
/// call it. ImportService.2.cs's class of the same name is version B (its PaymentSource).
/// </summary>
internal interface ImportService
{
    /// <summary>Reads one group of an open document from its file.</summary>
    ValidationReport OpenDatabase(RosterGroup group);

    /// <summary>Reads the document from path with the current file version.</summary>
    ValidationReport LoadDocument(Document2 document, string path);

    ValidationReport SaveDocumentFile(Document2 document, string path, SaveMode mode, string message, bool skipCompact);

    ValidationReport LoadDocument(Document2 document, string path, string version);

    ValidationReport UpgradeGroup(RosterGroup group, string version);
}
