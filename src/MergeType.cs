using System;
using Microsoft.Office.Interop.Excel;

/// <summary>
/// Base of the writers that fill a sheet in the Excel program (ExcelReportWriter,
/// SheetReportBase). It starts Excel with a new workbook, keeps the settings, colours, page options
/// and catalog of the export for the writers, and holds their shared range, cell and border helpers.
/// The writers call each member under one of two names; the short one hands on to the other.
/// </summary>
internal abstract class MergeType
{
    /// <summary>
    /// Passed to Range.Merge for Excel's default, which merges the whole range into one cell.
    /// </summary>
    public static readonly object Default = Type.Missing;

    protected Application ExcelApplication;

    protected Worksheet WorkSheet;

    /// <summary>
    /// The catalog of the first folder, as in the PDF and HTML writers.
    /// </summary>
    protected EntityCatalog Catalog;

    private ExportSettings settings;

    private ColorPalette colors;

    private DisplayOptions2 options;

    protected Application hui { get { return ExcelApplication; } }

    protected Worksheet huk { get { return WorkSheet; } }

    protected ExportSettings GetSettings() { return settings; }

    protected ExportSettings huq() { return GetSettings(); }

    protected ColorPalette GetColors() { return colors; }

    protected ColorPalette hus() { return GetColors(); }

    protected DisplayOptions2 GetOptions() { return options; }

    protected DisplayOptions2 huu() { return GetOptions(); }

    /// <summary>
    /// Keeps the export's settings for the writers, opens a new workbook in Excel, lets
    /// writeSheets fill its sheet and then shows Excel with the result.
    /// </summary>
    protected ResultLog BuildMonthlyReport(ExportSettings exportSettings, Action writeSheets)
    {
        settings = exportSettings;
        colors = exportSettings.GetOptions();
        options = exportSettings.GetTemplate();
        Catalog = exportSettings.GetItems()[0].Navigator();
        ExcelApplication = new Application();
        WorkSheet = (Worksheet)ExcelApplication.Workbooks.Add().ActiveSheet;
        writeSheets();
        ExcelApplication.Visible = true;
        return new ResultLog();
    }

    protected ResultLog huw(ExportSettings exportSettings, Action writeSheets) { return BuildMonthlyReport(exportSettings, writeSheets); }

    protected Range CreateRange(int firstRow, int firstColumn, int lastRow, int lastColumn)
    {
        return WorkSheet.get_Range(WorkSheet.Cells[firstRow, firstColumn], WorkSheet.Cells[lastRow, lastColumn]);
    }

    protected Range hux(int firstRow, int firstColumn, int lastRow, int lastColumn) { return CreateRange(firstRow, firstColumn, lastRow, lastColumn); }

    protected Range GetCell(int row, int column)
    {
        return (Range)WorkSheet.Cells[row, column];
    }

    /// <summary>
    /// Closes a block with a spacer row in the spacer colour over columns 1 to lastColumn, framed.
    /// </summary>
    protected void FinishBlock(int row, int lastColumn)
    {
        Range range = CreateRange(row, 1, row, lastColumn);
        range.Interior.Color = ExcelExtensions.ToOleColor(GetColors().GetSpacerColor());
        hvc(range, XlLineStyle.xlContinuous);
    }

    protected void hvb(int row, int lastColumn) { FinishBlock(row, lastColumn); }

    /// <summary>
    /// Frames the range: its four outer edges get the line style.
    /// </summary>
    protected void hvc(Range range, XlLineStyle lineStyle)
    {
        range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = lineStyle;
        range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = lineStyle;
        range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = lineStyle;
        range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = lineStyle;
    }
}
