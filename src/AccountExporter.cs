using System.Data.SqlServerCe;

/// <summary>
/// Writes the document's own row (the current period) and its settings, and reads them back. Both
/// are single rows that a save inserts or replaces.
/// </summary>
internal sealed class AccountExporter : ExporterBase
{
    public void LoadDocumentRow(Document2 document, string version, out int currentGroupId)
    {
        currentGroupId = -1;
        using (SqlCeDataReader reader = DataAccess.ReadDocumentRow())
        {
            if (reader.Read() && !reader.IsDBNull(0))
                currentGroupId = reader.GetInt32(0);
        }
    }

    /// <summary>
    /// Columns: 0 to 2 the three colours, 3 row height, 4 header height, 5 gap, 6 margin, 7 maximum
    /// items, 8 timeout, 9 page count, 10 and 11 working hours, 12 and 13 report hours. A file with
    /// no settings row keeps the defaults.
    /// </summary>
    public void LoadDocumentSettings(Document2 document)
    {
        ReportOptions options = document.GetOptions();
        using (SqlCeDataReader reader = DataAccess.ReadDocumentSettings())
        {
            if (!reader.Read())
                return;
            options.SetPrimaryColor(SqlCeReaderExtensions.GetColor(reader, 0));
            options.SetSecondaryColor(SqlCeReaderExtensions.GetColor(reader, 1));
            options.SetAccentColor(SqlCeReaderExtensions.GetColor(reader, 2));
            options.SetRowHeight(reader.GetInt32(3));
            options.SetHeaderHeight(reader.GetInt32(4));
            options.SetGapSize(reader.GetInt32(5));
            options.SetPixelsPerHour(reader.GetInt32(6));
            options.SetMaxItems(reader.GetInt32(7));
            options.SetTimeout(reader.GetInt32(8));
            options.SetMinuteInterval(reader.GetInt32(9));
            options.SetWorkingHours(new TimeWindow(reader.GetDateTime(10), reader.GetDateTime(11)));
            options.SetReportHours(new TimeWindow(reader.GetDateTime(12), reader.GetDateTime(13)));
        }
    }

    public void SaveDocumentRow(Document2 document, bool insertOnly)
    {
        DataAccess.SaveDocumentRow(document.GetCurrentGroup() == null ? (int?)null : document.GetCurrentGroup().GetDatabaseId());
    }

    public void SaveDocumentSettings(Document2 document, bool insertOnly)
    {
        ReportOptions options = document.GetOptions();
        DataAccess.SaveDocumentSettings(options.GetPrimaryColor().ToArgb(), options.GetSecondaryColor().ToArgb(), options.GetAccentColor().ToArgb(),
            options.GetRowHeight(), options.GetHeaderHeight(), options.GetGapSize(), options.GetPixelsPerHour(), options.GetMaxItems(),
            options.GetTimeout(), options.GetMinuteInterval(), options.GetWorkingHours().GetStart(), options.GetWorkingHours().GetEnd(),
            options.GetReportHours().GetStart(), options.GetReportHours().GetEnd());
    }
}
