/*
 * Writes per-item totals as table rows into the worksheet, either for one folder or, with a null
 * folder, for all folders. Both section overrides hand a totals dictionary to WriteRows. WriteRows
 * writes its rows from two rows below the given start, styles them, and returns the row after the
 * section so the caller can continue below it.
 */
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;

internal sealed class ExcelPageWriter : SheetReportBase
{
    protected override int WriteItemSection(Folder folder, int startRow)
    {
        return WriteRows(ItemLabelBuilder.CalculateTotals(huq(), folder), startRow);
    }

    protected override int WriteTotalsSection(int startRow)
    {
        return WriteRows(ItemLabelBuilder.CalculateTotals(huq(), null), startRow);
    }

    /// <summary>
    /// Each entry gives a bold label in column 1 and its first three values in columns 2 to 4, so
    /// every value array needs at least three items.
    /// </summary>
    int WriteRows(Dictionary<CatalogItem2, float[]> totals, int startRow)
    {
        Range range;
        KeyValuePair<CatalogItem2, float[]> kvp = default;

        int column = 2;
        int row = startRow + 2;
        using (Dictionary<CatalogItem2, float[]>.Enumerator enumerator = totals.GetEnumerator())
        {
            for (; enumerator.MoveNext(); row++)
            {
                kvp = enumerator.Current;
                huk.Cells[row, 1] = kvp.Key.ghq();
                range = hux(row, 1, row, 1);
                range.Font.Bold = true;

                column = 2;

                huk.Cells[row, column] = kvp.Value[0];
                column++;
                huk.Cells[row, column] = kvp.Value[1];
                column++;
                huk.Cells[row, column] = kvp.Value[2];
                range = hux(row, 1, row, column);
                hvc(range, XlLineStyle.xlContinuous);

                range.WrapText = true;
                range.HorizontalAlignment = Constants.xlCenter;
                range.VerticalAlignment = Constants.xlCenter;

                hux(row, 1, row, 1).Interior.Color = ExcelExtensions.ToOleColor(hus().zh());

                // When this flag is set, the row after each entry is only coloured and then
                // skipped, leaving one spacer row per entry.
                if (!huu().gqb())
                    continue;

                range = hux(row + 1, 1, row + 1, column);
                range.Interior.Color = ExcelExtensions.ToOleColor(hus().zn());

                row++;
            }
        }

        // lastRow is the final data row: with startRow 10, one entry is written on row 12; row
        // then ends at 14 with spacers or at 13 without, and both give 12.
        int lastRow = huu().gqb() ? row - 2 : row - 1;
        range = hux(startRow, 1, lastRow, 1);
        hvc(range, XlLineStyle.xlContinuous);
        range.ColumnWidth = 13;
        range = hux(startRow, 2, lastRow, 2);
        hvc(range, XlLineStyle.xlContinuous);
        range.ColumnWidth = 13;
        range = hux(startRow, 3, lastRow, 3);
        hvc(range, XlLineStyle.xlContinuous);
        range.ColumnWidth = 13;
        range = hux(startRow, 3, lastRow, 3);
        hvc(range, XlLineStyle.xlContinuous);
        range.ColumnWidth = 13;
        range = hux(startRow, 4, lastRow, 4);
        hvc(range, XlLineStyle.xlContinuous);
        range.ColumnWidth = 13;

        hvb(row, column);

        return row;
    }
}
