/*
 * Fills a report table from a metrics dictionary: FillTable computes it for one group,
 * FillEmptyTable with a null group, and WriteRows lays out one row per entry before appending the
 * header row.
 */
#region

using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

#endregion

internal sealed class ColorTableWriter : PdfReport {
    protected override void FillTable(RosterGroup group, Table table) {
        WriteRows(MemberHelpers.ComputeMetrics(GetRequest(), group), table);
    }

    protected override void FillEmptyTable(Table table) {
        Dictionary<ReportFilter, float[]> values = MemberHelpers.ComputeMetrics(GetRequest(), null);
        WriteRows(values, table);
    }

    /// <summary>
    /// Each value array must hold at least three numbers, since cells 1 to 3 read indices 0 to 2;
    /// when the page layout is enabled, a footer row follows every data row.
    /// </summary>
    private void WriteRows(Dictionary<ReportFilter, float[]> values, Table table) {
        foreach (KeyValuePair<ReportFilter, float[]> pair in values) {
            Row row = table.AddRow();
            row.VerticalAlignment = VerticalAlignment.Center;
            DocumentExtensions.AddTextWrapped(DocumentExtensions.SetBold(row.Cells[0].AddParagraph(), true),
                pair.Key.GetOwnerName(), font, 2.5f);
            row.Cells[0].Shading.Color = DocumentExtensions.ToMigraColor(GetColorScheme().GetTextColor());
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Cells[1].AddParagraph(pair.Value[0].ToString());
            row.Cells[2].AddParagraph(pair.Value[1].ToString());
            row.Cells[3].AddParagraph(pair.Value[2].ToString());
            if (GetPageLayout().GetEnabled()) {
                AddFooterRow(table);
            }
        }
        AddHeaderRow(table);
    }
}
