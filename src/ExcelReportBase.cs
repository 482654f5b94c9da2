using OfficeOpenXml;
using OfficeOpenXml.Style;

/// <summary>
/// Base of the work-hours sheet (ExcelExporter), the Excel twin of PdfReport: one block per group,
/// each under a caption and a row of column titles, with a page break between blocks. In draft
/// mode a single block with the totals of all groups is written instead.
/// </summary>
internal abstract class ExcelReportBase : ReportBase3, ReportBase2
{
    /// <summary>Writes the group's rows from the given row on and returns the row after them.</summary>
    protected abstract int WriteEmployeeRow(RosterGroup group, int row);

    /// <summary>Writes the rows of the draft block from the given row on.</summary>
    protected abstract int WriteEmptyRow(int row);

    public ValidationReport Export(ReportRequest request)
    {
        return RunExport(request, WriteAllSections);
    }

    protected void WriteAllSections()
    {
        RosterGroup[] groups = GetRequest().GetGroups();
        int row = 1;
        for (int i = 0; i < groups.Length; i++)
        {
            // Groups without shifts get their rules prepared even in draft mode.
            if (!groups[i].HasShifts())
            {
                PayCalculator.PrepareRosterRules(groups[i]);
            }
            if (!GetRequest().GetIsDraft())
            {
                WriteSectionHeader(groups[i], row);
                // Two rows are left after each block; the next one starts on a new page.
                row = WriteEmployeeRow(groups[i], row + 2) + 2;
                if (i < groups.Length - 1)
                {
                    worksheet.Row(row).PageBreak = true;
                }
            }
        }
        if (GetRequest().GetIsDraft())
        {
            WriteSectionHeader(null, row);
            WriteEmptyRow(row + 2);
        }
    }

    /// <summary>
    /// The caption spans columns 2 to 7 of the row; two rows down go the titles of the name column
    /// and the three value columns, as in PdfReport's table header, with a header-coloured row
    /// under them.
    /// </summary>
    protected void WriteSectionHeader(RosterGroup group, int row)
    {
        ExcelRange caption = ExcelRangeExtensions.MergeRange(GetCellRange(row, 2, row, 7));
        caption.Value = MemberHelpers.FormatSpecifier(GetRequest(), group);
        caption.Style.Font.Bold = true;
        caption.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
        worksheet.Cells[row + 2, 1].Value = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000302076), new string[0]);
        worksheet.Cells[row + 2, 2].Value = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000302062), new string[0]);
        worksheet.Cells[row + 2, 3].Value = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000301848), new string[0]);
        worksheet.Cells[row + 2, 4].Value = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000301834), new string[] { SOLMERENRoster.Properties.Settings.Default.CurrencySymbol });
        ExcelRange titles = GetCellRange(row + 2, 1, row + 2, 4);
        titles.Style.Font.Bold = true;
        titles.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
        StyleHeaderRow(row + 3, 4);
    }
}
