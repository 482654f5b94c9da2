/// <summary>
/// Imports a CSV or XML file into the open document (DataImporter).
/// </summary>
internal interface ImporterBase
{
    ValidationReport Import(string path, DataKind kind, Document2 document);
}
