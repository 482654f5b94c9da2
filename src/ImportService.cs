/// <summary>
/// The document reader and writer (DatabaseDeployer) as RosterFileService and SqlCeDatabaseHelper
/// call it. Main.vb.cs's class of the same name is version B (its PaymentSource).
/// </summary>
internal interface ImportService
{
    /// <summary>Reads one group of an open document from its file.</summary>
    ValidationReport __neef47711e6f28b0c83493df7(RosterGroup group);

    /// <summary>Reads the document from path with the current file version.</summary>
    ValidationReport __n71ed2d79ea6723fb17fcc52f(Document2 document, string path);

    ValidationReport __needbaa50fe2a0cd6d7bd8a6a(Document2 document, string path, SaveMode mode, string message, bool skipCompact);

    ValidationReport LoadDocument(Document2 document, string path, string version);

    ValidationReport UpgradeGroup(RosterGroup group, string version);
}
