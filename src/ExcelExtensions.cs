/*
 * Chainable helpers for Excel interop ranges; each returns the range it was given.
 * AutoFitWrappedRow measures wrapped text in a scratch cell in column 100 of the same row.
 */
using System;
using System.Drawing;
using Excel = Microsoft.Office.Interop.Excel;

internal static class ExcelExtensions
{
    public static int ToOleColor(this Color color)
    {
        return ColorTranslator.ToOle(color);
    }

    public static Excel.Range MergeWithoutAlerts(this Excel.Range range, Excel.Application excelApp)
    {
        // Alerts are off only for the Merge call and are set back to true afterwards.
        excelApp.DisplayAlerts = false;
        range.Merge(MergeType.Default);
        excelApp.DisplayAlerts = true;
        return range;
    }

    public static Excel.Range SetCellValue(this Excel.Range range, object value)
    {
        range.Value2 = value;
        return range;
    }

    public static Excel.Range MakeBold(this Excel.Range range)
    {
        range.Font.Bold = true;
        return range;
    }

    public static Excel.Range AutoFitWrappedRow(this Excel.Range range, Excel.Application excelApp)
    {
        object rangeWidth = range.ColumnWidth;
        if (rangeWidth == null || rangeWidth == DBNull.Value)
        {
            return range;
        }

        Excel.Range range2 = ((Excel.Worksheet)range.Worksheet).Cells[range.Row, 100] as Excel.Range;
        range2.Value2 = range.Value2;
        range2.WrapText = true;
        double columnWidth = (double)range2.ColumnWidth;
        // The scratch width is the first column's width times the column count, so the text wraps
        // as it would across the whole range. For example, 3 columns of width 10 give 30. The
        // saved width is put back and the cell cleared after the height is copied.
        range2.ColumnWidth = (double)rangeWidth * range.Columns.Count;
        range2.EntireRow.AutoFit();
        range.RowHeight = range2.RowHeight;
        range2.ColumnWidth = columnWidth;
        range2.Clear();
        return range;
    }
}
