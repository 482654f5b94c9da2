/*
 * Exports a report into a named worksheet of an Excel workbook using EPPlus. RunExport stores the
 * request, palette, layout and the first group's host, then opens or creates the workbook and
 * sheet. It runs the subclass's delegate, which writes through the worksheet field, then saves the
 * package and opens the file. The package is disposed afterwards on every path. The remaining
 * helpers address cells by row and column, build A1-style addresses, and apply header fills and
 * borders.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

internal abstract class ReportBase3
{
    /// <summary>
    /// OpenExcelFile sets package and worksheet; subclass delegates write through worksheet, and
    /// CloseExcelFile disposes package.
    /// </summary>
    protected ExcelPackage package;
    protected ExcelWorksheet worksheet;
    protected Document2 template;
    private ReportRequest m_ExportProperties;
    private ColorScheme m_StyleProperties;
    private SessionOptions m_ManagerSignature;

    protected ReportRequest GetRequest()
    {
        return this.m_ExportProperties;
    }

    protected void SetRequest(ReportRequest a)
    {
        this.m_ExportProperties = a;
    }

    protected ColorScheme GetColorScheme()
    {
        return this.m_StyleProperties;
    }

    protected void SetColorScheme(ColorScheme a)
    {
        this.m_StyleProperties = a;
    }

    protected SessionOptions GetPageLayout()
    {
        return this.m_ManagerSignature;
    }

    protected void SetPageLayout(SessionOptions a)
    {
        this.m_ManagerSignature = a;
    }

    /// <summary>
    /// Export continues only when the report from OpenExcelFile has IsDirty true and its context
    /// still true. The context turns false when the user declines to overwrite an existing sheet.
    /// </summary>
    protected ValidationReport RunExport(ReportRequest aExportProperties, Action aCallExportDelegate)
    {
        try
        {
            string fileName = aExportProperties.GetOutputPath();
            this.SetRequest(aExportProperties);
            this.SetColorScheme(aExportProperties.GetPalette());
            this.SetPageLayout(aExportProperties.GetLayout());
            ValidationReport item = new ValidationReport();
            this.template = aExportProperties.GetGroups()[0].GetHost();
            item = this.OpenExcelFile(fileName, aExportProperties.GetName());
            if (!item.IsDirty() || !((bool) item.GetContext()))
            {
                return item;
            }
            // Set once the delegate finishes. A failure after that came from Save and is reported
            // as an error; a failure inside the delegate becomes a warning that also keeps the
            // exception.
            bool flag = false;
            try
            {
                aCallExportDelegate();
                flag = true;
                this.package.Save();
            }
            catch (Exception exception)
            {
                ErrorLog.LogException(exception);
                if (flag)
                {
                    item.AddErrorMessage(ResourceStrings.GetString(2000302008));
                }
                else
                {
                    item.AddWarningMessage(ResourceStrings.GetString(2000301994), new string[] { ResourceStrings.GetString(2000302036) });
                    item.GetExceptions().Add(exception);
                }
                return item;
            }
            Process.Start(fileName);
            return item;
        }
        finally
        {
            // Runs on every path, including early returns and failures, so the package is disposed
            // even when nothing was written.
            this.CloseExcelFile();
        }
    }

    protected ExcelRange GetCellRange(int aFrom1stRow, int aFrom1stCol, int aTo2ndRow, int aTo2ndCol)
    {
        return this.worksheet.Cells[aFrom1stRow, aFrom1stCol, aTo2ndRow, aTo2ndCol];
    }

    protected ExcelRange GetCell(int aRow, int aCol)
    {
        return this.worksheet.Cells[aRow, aCol];
    }

    /// <summary>
    /// Example: row 3, column 28 gives "AB3".
    /// </summary>
    protected string GetCellAddress(int aRow, int aCol)
    {
        int num2 = aCol;
        string columnName = this.ColumnName(num2);
        int num3 = aRow;
        return (columnName + Convert.ToString(num3));
    }

    /// <summary>
    /// Converts a 1-based column number to letters in bijective base 26. For 28, the remainder 1
    /// gives B and the rest 1 gives A, producing "AB"; 26 gives "Z". Zero or negative input returns
    /// an empty string.
    /// </summary>
    protected string ColumnName(int aColumn)
    {
        int num = aColumn;
        string str = string.Empty;
        while (num > 0)
        {
            int num2 = (num - 1) % 26;
            str = Convert.ToChar(65 + num2).ToString() + str;
            num = (num - num2) / 26;
        }
        return str;
    }

    /// <summary>
    /// Fills columns 1 through aColumnCount of the row with the header color and draws a thin
    /// border around the whole range only.
    /// </summary>
    protected void StyleHeaderRow(int aRow, int aColumnCount)
    {
        ExcelRange aRange = this.GetCellRange(aRow, 1, aRow, aColumnCount);
        ExcelRangeExtensions.SetFillColor(aRange, this.GetColorScheme().GetHeaderColor());
        this.SetOutsideBorder(aRange, ExcelBorderStyle.Thin);
    }

    protected void SetOutsideBorder(ExcelRange aRange, ExcelBorderStyle aStyle)
    {
        ExcelRange range = aRange;
        range.Style.Border.BorderAround(aStyle);
    }

    /// <summary>
    /// Unlike SetOutsideBorder, this sets all four edges of every cell in the range, so inner cell
    /// lines appear too.
    /// </summary>
    protected void SetSideBorders(ExcelRange aRange, ExcelBorderStyle aStyle)
    {
        aRange.Style.Border.Right.Style = aStyle;
        aRange.Style.Border.Left.Style = aStyle;
        aRange.Style.Border.Top.Style = aStyle;
        aRange.Style.Border.Bottom.Style = aStyle;
    }

    /// <summary>
    /// Math.Round here uses banker's rounding. For 2.0, the first step gives (14 - 5) / 7, rounded
    /// to 1.29; the remainder 0.71 times 7 rounds to 5, so about 2.714 is returned. For 0.5, (6 -
    /// 2) / 12 gives 0.33; the remainder 0.17 times 12 rounds to 2, so about 0.667 is returned. Any
    /// input whose first step is not positive, zero included, returns 0.
    /// </summary>
    public static double RoundTime(double aOriginalTime)
    {
        double num = 1.0;
        if (aOriginalTime >= 1)
        {
            num = Math.Round((Math.Round(7.0 * aOriginalTime, 0) - 5.0) / 7.0, 2);
        }
        else
        {
            num = Math.Round((Math.Round(12.0 * aOriginalTime, 0) - Math.Round(5.0 * aOriginalTime, 0)) / 12.0, 2);
        }
        double num2 = aOriginalTime - num;
        double num3 = 0.0;
        if (aOriginalTime >= 1)
        {
            num3 = Math.Round(7.0 * num2, 0) / 7.0;
        }
        else
        {
            num3 = Math.Round(12.0 * num2, 0) / 12.0 + 0.0;
        }
        if (num > 0.0)
        {
            return (aOriginalTime + num3);
        }
        return 0.0;
    }

    /// <summary>
    /// The context starts true and is set false only when the user cancels the overwrite prompt.
    /// Failures are reported through the returned report rather than thrown.
    /// </summary>
    private ValidationReport OpenExcelFile(string aPath, string aSheetName)
    {
        ValidationReport value = new ValidationReport();
        value.SetContext(true);
        try
        {
            FileInfo info = new FileInfo(aPath);
            // An existing read-only file is refused before EPPlus opens it. A missing file passes,
            // and the package then starts a new workbook.
            if (File.Exists(aPath) && info.IsReadOnly)
            {
                value.AddErrorWithArgs(ResourceStrings.GetString(2000302016), new string[] { aPath });
                return value;
            }
            this.package = new ExcelPackage(info);
            ExcelWorkbook workbook = this.package.Workbook;
            this.worksheet = null;
            // Names are compared case-insensitively, and the loop does not stop at a match, so the
            // last matching sheet is the one used.
            foreach (ExcelWorksheet sheet in workbook.Worksheets)
            {
                if (sheet.Name.ToLower() != aSheetName.ToLower())
                {
                    continue;
                }
                this.worksheet = sheet;
            }
            if (this.worksheet != null)
            {
                if (MessageDialogs.ShowWithButtons(ResourceStrings.GetString(2000302066), MessageBoxButtons.OKCancel, new string[] { aSheetName }) == DialogResult.Cancel)
                {
                    value.SetContext(false);
                    return value;
                }
                // Clears the cells but keeps the sheet itself, so its place in the workbook is
                // unchanged.
                this.worksheet.Cells.Clear();
            }
            else
            {
                this.worksheet = workbook.Worksheets.Add(aSheetName);
            }
        }
        catch (IOException exception)
        {
            ErrorLog.LogException(exception);
            value.AddErrorWithArgs(ResourceStrings.GetString(2000302016), new string[] { aPath });
        }
        catch (Exception exception2)
        {
            ErrorLog.LogException(exception2);
            value.AddWarningMessage(ResourceStrings.GetString(2000301994), new string[] { ResourceStrings.GetString(2000302036) });
            value.GetExceptions().Add(exception2);
        }
        return value;
    }

    /// <summary>
    /// Disposes the package, then forces a garbage collection and waits for finalizers. Any
    /// exception here is swallowed, so it cannot replace RunExport's result from inside its finally
    /// block.
    /// </summary>
    private void CloseExcelFile()
    {
        try
        {
            if (this.package != null)
            {
                this.package.Dispose();
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        catch
        {
            return;
        }
    }
}
