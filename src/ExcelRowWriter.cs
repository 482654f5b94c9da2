using System.Collections.Generic;
using OfficeOpenXml;
using OfficeOpenXml.Style;

/// <summary>
/// Writes one row per sorted member: the name in column 1, then one cell per day from column 2 on.
/// </summary>
sealed class ExcelRowWriter : ExcelSectionWriter
{
    protected override int WriteBody(RosterGroup spreadsheetData, List<DayRecord> columnsList, int spreadsheetIndex)
    {
        int columnIndex = 2;
        // The body begins three rows below the section start. With spreadsheetIndex 5, the first
        // member lands on row 8.
        int rowIndex = spreadsheetIndex + 3;

        foreach (WorkspaceSession employeeInfo in MemberHelpers.GetSortedMembers(spreadsheetData))
        {
            this.worksheet.Cells[rowIndex, 1].Value = employeeInfo.GetOwnerName();

            ExcelRange mergedRange = GetCellRange(rowIndex, 1, rowIndex, 1);
            mergedRange.Style.Font.Bold = true;

            columnIndex = 2;
            foreach (DayRecord column in columnsList)
            {
                this.worksheet.Cells[rowIndex, columnIndex].Style.Numberformat.Format = "Generics";
                this.worksheet.Cells[rowIndex, columnIndex].Value = MemberHelpers.BuildSummary(column, employeeInfo, GetPageLayout());
                this.worksheet.Cells[rowIndex, columnIndex].Style.Font.Size = 9f;

                columnIndex++;
            }

            // After the day loop, columnIndex is one past the last day, so with 7 days the row
            // spans columns 1 to 8.
            mergedRange = GetCellRange(rowIndex, 1, rowIndex, columnIndex - 1);
            SetOutsideBorder(mergedRange, ExcelBorderStyle.Thin);
            mergedRange.Style.WrapText = true;
            mergedRange.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            mergedRange.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

            ExcelRangeExtensions.SetFillColor(GetCellRange(rowIndex, 1, rowIndex, 1), GetColorScheme().GetTextColor());

            // When this layout flag is set, each member gets a filled spacer row under it, so
            // rowIndex moves on by two per member.
            if (GetPageLayout().GetEnabled())
            {
                mergedRange = GetCellRange(rowIndex + 1, 1, rowIndex + 1, columnIndex - 1);
                ExcelRangeExtensions.SetFillColor(mergedRange, GetColorScheme().GetFooterColor());
                SetOutsideBorder(mergedRange, ExcelBorderStyle.Thin);

                rowIndex++;
            }

            rowIndex++;
        }

        columnIndex = 2;
        // Day-column borders run from the section start down to this row. With no members,
        // rowIndex stays at spreadsheetIndex + 3.
        int lastRowIndex = GetPageLayout().GetEnabled() ? rowIndex - 1 : rowIndex;

        foreach (DayRecord column in columnsList)
        {
            ExcelRange rangeFirst = GetCellRange(spreadsheetIndex, columnIndex, lastRowIndex, columnIndex);
            SetOutsideBorder(rangeFirst, ExcelBorderStyle.Thin);

            columnIndex++;
        }

        this.worksheet.Column(1).Width = ReportBase3.RoundTime(GetRequest().GetLayout().GetPosition());
        // Returns the row after the last one written, where the next section starts.
        return rowIndex;
    }
}
