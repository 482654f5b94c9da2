internal enum ExportFormat
{
    Excel,
    PDF,
    Html,
    Xml
}
