/*
 * Holds two plain settings classes whose get/set pairs do no validation, plus ExcelExporter, which
 * writes per-filter metrics into an EPPlus worksheet for ExcelReportBase. Both row hooks compute
 * metrics from the current request and pass them to GenerateOutput, one for a real group and one
 * with a null group. GenerateOutput writes a name and three values per entry, then applies
 * borders, fills, column widths and header styling. It returns the next row the caller should use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OfficeOpenXml;
using OfficeOpenXml.Style;

/// <summary>
/// A mutable bag of report settings. The list stays null until SetItems is called.
/// </summary>
internal sealed class ReportOptions3
{
    private string title;
    private string subtitle;
    private string footer;
    private DateTime date;
    private bool active;
    private List<ReportFilter> items;
    private bool flag;

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public string GetSubtitle()
    {
        return subtitle;
    }

    public void SetSubtitle(string value)
    {
        subtitle = value;
    }

    public string GetFooter()
    {
        return footer;
    }

    public void SetFooter(string value)
    {
        footer = value;
    }

    public DateTime GetDate()
    {
        return date;
    }

    public void SetDate(DateTime value)
    {
        date = value;
    }

    public bool GetActive()
    {
        return active;
    }

    public void SetActive(bool value)
    {
        active = value;
    }

    public List<ReportFilter> GetItems()
    {
        return items;
    }

    public void SetItems(List<ReportFilter> value)
    {
        items = value;
    }

    public bool GetFlag()
    {
        return flag;
    }

    public void SetFlag(bool value)
    {
        flag = value;
    }
}

internal sealed class ExcelExporter : ExcelReportBase
{
    /// <summary>
    /// Called by the base report with the current row, and returns the row after the block it
    /// wrote.
    /// </summary>
    protected override int WriteEmployeeRow(RosterGroup group, int row)
    {
        return GenerateOutput(MemberHelpers.ComputeMetrics(GetRequest(), group), row);
    }

    protected override int WriteEmptyRow(int row)
    {
        return GenerateOutput(MemberHelpers.ComputeMetrics(GetRequest(), null), row);
    }

    /// <summary>
    /// The first entry is written two rows below the starting row r, while the column borders begin
    /// at r itself. With r set to 5 and two entries, by-date off writes rows 7 and 8 and returns 9,
    /// with lastRow 8. By-date on adds a filled row under each entry, so it writes rows 7 and 9 and
    /// returns 11, with lastRow 9. Each value array needs at least three elements.
    /// </summary>
    int GenerateOutput(Dictionary<ReportFilter, float[]> dict, int row)
    {
        int firstRow = row;
        int col = 2;
        row += 2;
        foreach (var item in dict)
        {
            worksheet.Cells[row, 1].Value = item.Key.GetOwnerName();

            ExcelRange range = GetCellRange(row, 1, row, 1);
            range.Style.Font.Bold = true;

            col = 2;
            worksheet.Cells[row, col].Value = item.Value[0];
            col++;

            worksheet.Cells[row, col].Value = item.Value[1];
            col++;

            worksheet.Cells[row, col].Value = item.Value[2];

            range = GetCellRange(row, 1, row, col);
            SetOutsideBorder(range, ExcelBorderStyle.Thin);
            range.Style.WrapText = true;
            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

            ExcelRangeExtensions.SetFillColor(GetCellRange(row, 1, row, 1), GetColorScheme().GetSchedErrorBrush());

            // The extra row below the entry is only filled; it receives no values.
            if (GetPageLayout().GetProcessSchedByDate())
            {
                range = GetCellRange(row + 1, 1, row + 1, col);
                ExcelRangeExtensions.SetFillColor(range, GetColorScheme().GetDataErrorBrush());
                row++;
            }

            row++;
        }

        // Subtracts one more row in by-date mode to step back over the trailing filled row.
        int lastRow = GetPageLayout().GetProcessSchedByDate() ? row - 2 : row - 1;

        // Columns 1 to 4 are resized on every call, not only once per sheet.
        for (int i = 1; i < 5; i++)
        {
            worksheet.Column(i).Width = ReportBase3.RoundTime(13);
        }

        // make a border around all items
        ExcelRange allRange = GetCellRange(firstRow, 1, lastRow, 1);
        SetOutsideBorder(allRange, ExcelBorderStyle.Thin);

        allRange = GetCellRange(firstRow, 2, lastRow, 2);
        SetOutsideBorder(allRange, ExcelBorderStyle.Thin);

        allRange = GetCellRange(firstRow, 3, lastRow, 3);
        SetOutsideBorder(allRange, ExcelBorderStyle.Thin);

        allRange = GetCellRange(firstRow, 3, lastRow, 3);
        SetOutsideBorder(allRange, ExcelBorderStyle.Thin);

        allRange = GetCellRange(firstRow, 4, lastRow, 4);
        SetOutsideBorder(allRange, ExcelBorderStyle.Thin);

        // Col is 4 after any entry and stays 2 when the dictionary is empty.
        StyleHeaderRow(row, col);

        return row;
    }
}

/// <summary>
/// A plain bag of page setup values. Margins and scale are stored as given, with no range checks.
/// </summary>
internal sealed class PageSettings2
{
    bool landscape;
    bool header;
    bool footerVisible;
    bool borders;
    int marginTop;
    int marginBottom;
    int marginLeft;
    int marginRight;
    int scale;
    bool duplex;

    public bool GetLandscape()
    {
        return landscape;
    }

    public void SetLandscape(bool value)
    {
        landscape = value;
    }

    public bool GetHeader()
    {
        return header;
    }

    public void SetHeader(bool value)
    {
        header = value;
    }

    public bool GetFooterVisible()
    {
        return footerVisible;
    }

    public void SetFooterVisible(bool value)
    {
        footerVisible = value;
    }

    public bool GetBorders()
    {
        return borders;
    }

    public void SetBorders(bool value)
    {
        borders = value;
    }

    public int GetMarginTop()
    {
        return marginTop;
    }

    public void SetMarginTop(int value)
    {
        marginTop = value;
    }

    public int GetMarginBottom()
    {
        return marginBottom;
    }

    public void SetMarginBottom(int value)
    {
        marginBottom = value;
    }

    public int GetMarginLeft()
    {
        return marginLeft;
    }

    public void SetMarginLeft(int value)
    {
        marginLeft = value;
    }

    public int GetMarginRight()
    {
        return marginRight;
    }

    public void SetMarginRight(int value)
    {
        marginRight = value;
    }

    public int GetScale()
    {
        return scale;
    }

    public void SetScale(int value)
    {
        scale = value;
    }

    public bool GetDuplex()
    {
        return duplex;
    }

    public void SetDuplex(bool value)
    {
        duplex = value;
    }
}
