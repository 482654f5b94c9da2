using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
///     Writes the folders of the export settings to an Excel worksheet, page by page, with a
///     header row, the section rows, the category quantities and the notes legend.
/// </summary>
internal abstract class ExcelReportWriter :
    MergeType, IReportBuilder
{
    #region Public Methods

    /// <summary>
    ///     Creates the report for the given settings.
    /// </summary>
    /// <param name="settings">The export settings.</param>
    /// <returns>The result of the export.</returns>
    public ResultLog CreateReport( ExportSettings settings )
    {
        return this.BuildMonthlyReport( settings, new Action( this.WriteAllSheets ) );
    }

    #endregion

    #region Protected Methods

    /// <summary>
    ///     Writes the rows of one section.
    /// </summary>
    /// <param name="folder">The folder of the section.</param>
    /// <param name="days">The days shown on the page.</param>
    /// <param name="startRow">The first row to write.</param>
    /// <returns>The row after the section.</returns>
    protected abstract int WriteSectionRows( Folder folder, List<DayRecord> days, int startRow );

    /// <summary>
    ///     Writes every folder of the settings, separated by page breaks.
    /// </summary>
    protected void WriteAllSheets( )
    {
        int currentRow = 1;

        for ( int sectionIndex  = 0; sectionIndex < this.GetSettings( ).GetItems( ).Length; sectionIndex++ )
        {
            Folder section = this.GetSettings( ).GetItems( )[ sectionIndex ];

            if ( !section.IsDataLoaded( ) )
            {
                RateCalculator.Prepare( section );
            }

            // Two empty rows separate consecutive folders.
            currentRow = this.WriteFolder( section, currentRow ) + 2;

            // No page break follows the last folder.
            if ( sectionIndex < this.GetSettings( ).GetItems( ).Length - 1 )
            {
                this.WorkSheet.HPageBreaks.Add( this.CreateRange( currentRow, 1, currentRow, 1 ) );
            }
        }
    }

    /// <summary>
    ///     Writes the quantity of each category for each day.
    /// </summary>
    /// <param name="folder">The folder whose categories are written.</param>
    /// <param name="days">The days shown on the page.</param>
    /// <param name="startRow">The first row to write.</param>
    /// <returns>The row after the block.</returns>
    protected int WriteDataRows( Folder folder, List<DayRecord> days, int startRow )
    {
        Excel.Range range;
        // Column 1 holds category names; days fill columns 2 to days.Count + 1.
        int lastColumn = days.Count + 1;
        int currentRow = startRow;

        foreach ( Category2 category in folder.Navigator( ).GetCategories( ) )
        {
            this.WorkSheet.Cells[ currentRow, 1 ] = category.GetName( );

            range = this.CreateRange( currentRow, 1, currentRow, 1 );
            range.Interior.Color = ExcelExtensions.ToOleColor( this.GetColors( ).CategoryCellColor( ) );
            range.WrapText = true;

            currentRow++;
        }

        int currentCell   = 2;
        int categoryCount = folder.Navigator( ).GetCategories( ).Length;

        foreach ( DayRecord day in days )
        {
            // Each day restarts at startRow, so a category keeps the same row across all day
            // columns; days with no line item leave that cell empty.
            currentRow = startRow;

            foreach ( Category2 category in folder.Navigator( ).GetCategories( ) )
            {
                if ( day.HasLineItemFor( category ) )
                {
                    int quantity = day.GetQuantityByName( category.GetName( ) );
                    this.WorkSheet.Cells[ currentRow, currentCell ] = quantity;
                    this.CreateRange( currentRow, currentCell, currentRow, currentCell ).HorizontalAlignment = 
                        Excel.XlHAlign.xlHAlignCenter;
                }

                currentRow++;
            }

            currentCell++;
        }

        ExcelExtensions.MakeBold( this.CreateRange( startRow, 1, startRow + categoryCount, 1 ) );

        range = this.CreateRange( startRow, 1, startRow + categoryCount - 1, lastColumn );
        range.Borders[ Excel.XlBordersIndex.xlEdgeBottom ].LineStyle = Excel.XlLineStyle.xlContinuous;
        range.Borders[ Excel.XlBordersIndex.xlEdgeRight ].LineStyle = Excel.XlLineStyle.xlContinuous;
        range.Borders[ Excel.XlBordersIndex.xlEdgeLeft ].LineStyle = Excel.XlLineStyle.xlContinuous;

        // An inside horizontal border needs at least two rows, so a single category skips it.
        if ( categoryCount > 1 )
        {
            range.Borders[ Excel.XlBordersIndex.xlInsideHorizontal ].LineStyle = Excel.XlLineStyle.xlContinuous;
        }

        range.Borders[ Excel.XlBordersIndex.xlInsideVertical ].LineStyle = Excel.XlLineStyle.xlContinuous;

        this.FinishBlock( startRow + categoryCount, lastColumn );

        // Leaves one row after the block, on which FinishBlock was run.
        return startRow + categoryCount + 1;
    }

    /// <summary>
    ///     Writes the titled category block when categories exist and are enabled.
    /// </summary>
    /// <param name="folder">The folder of the section.</param>
    /// <param name="days">The days shown on the page.</param>
    /// <param name="startRow">The first row to write.</param>
    /// <param name="lastColumn">The last column of the page.</param>
    /// <returns>The row after the block.</returns>
    protected int WriteNotesSection( Folder folder, List<DayRecord> days, int startRow, int lastColumn )
    {
        int nextRow = startRow;

        if ( Catalog.GetCategories( ).Length > 0 )
        {
            if ( this.GetOptions( ).ShowCategories( ) )
            {
                ExcelExtensions.MakeBold( 
                    ExcelExtensions.SetCellValue( this.CreateRange( startRow, 1, startRow, 1 ), Strings.Get( 607479043 ) ) );

                Excel.Range range = this.CreateRange( startRow, 1, startRow, lastColumn );
                range.Borders[ Excel.XlBordersIndex.xlEdgeBottom ].LineStyle = Excel.XlLineStyle.xlDouble;

                nextRow = this.WriteDataRows( folder, days, startRow + 1 );
            }
        }

        return nextRow;
    }

    /// <summary>
    ///     Writes the legend of the notes when notes exist and are enabled.
    /// </summary>
    /// <param name="currentRow">The first row to write.</param>
    /// <param name="lastColumn">The last column of the page.</param>
    /// <returns>The row after the legend.</returns>
    protected int WriteFooterSection( int currentRow, int lastColumn )
    {
        int nextRow = currentRow;

        if ( Catalog.GetNotes( ).Length > 0 )
        {
            if ( this.GetOptions( ).ShowNotes( ) )
            {
                ExcelExtensions.MakeBold( 
                    ExcelExtensions.SetCellValue( this.GetCell( currentRow, 1 ), Strings.Get( 607479100 ) ) );

                Excel.Range range = this.CreateRange( currentRow, 1, currentRow, lastColumn );
                range.Borders[ Excel.XlBordersIndex.xlEdgeBottom ].LineStyle = Excel.XlLineStyle.xlDouble;

                currentRow++;

                ExcelExtensions.MakeBold( 
                    ExcelExtensions.SetCellValue( this.GetCell( currentRow, 1 ), Strings.Get( 607479077 ) ) );

                ExcelExtensions.MergeWithoutAlerts( 
                    ExcelExtensions.MakeBold( 
                        ExcelExtensions.SetCellValue( this.CreateRange( currentRow, 2, currentRow, 3 ), Strings.Get( 607507077 ) ) ), 
                    this.ExcelApplication );

                ExcelExtensions.MergeWithoutAlerts( 
                    ExcelExtensions.MakeBold( 
                        ExcelExtensions.SetCellValue( this.CreateRange( currentRow, 4, currentRow, 8 ), Strings.Get( 607479121 ) ) ), 
                    this.ExcelApplication );

                range = this.CreateRange( currentRow, 1, currentRow, lastColumn );
                range.Borders[ Excel.XlBordersIndex.xlEdgeBottom ].LineStyle = Excel.XlLineStyle.xlDouble;

                currentRow++;

                foreach ( Category note in Catalog.GetNotes( ) )
                {
                    ExcelExtensions.MakeBold( 
                        ExcelExtensions.SetCellValue( this.GetCell( currentRow, 1 ), note.GetShortName( ) ) );

                    ExcelExtensions.MergeWithoutAlerts( 
                        ExcelExtensions.SetCellValue( this.CreateRange( currentRow, 2, currentRow, 3 ), note.GetName( ) ), 
                        this.ExcelApplication );

                    ExcelExtensions.AutoFitWrappedRow( 
                        ExcelExtensions.MergeWithoutAlerts( 
                            ExcelExtensions.SetCellValue( 
                                this.CreateRange( currentRow, 4, currentRow, 8 ), 
                                note.GetDescription( ).Replace( Strings.Get( 607479106 ), Strings.Get( 607515660 ) ) ), 
                            this.ExcelApplication ), 
                        this.ExcelApplication ).WrapText = true;

                    currentRow++;
                }

                this.FinishBlock( currentRow, lastColumn );

                nextRow = currentRow + 1;
            }
        }

        return nextRow;
    }

    /// <summary>
    ///     Writes the page title and the day headers.
    /// </summary>
    /// <param name="folder">The folder of the section.</param>
    /// <param name="days">The days shown on the page.</param>
    /// <param name="titleRow">The row of the title.</param>
    /// <param name="currentRow">The row of the day headers.</param>
    /// <param name="currentCell">The first column of the day headers.</param>
    /// <param name="pageIndex">The index of the page.</param>
    /// <param name="pageCount">The number of pages.</param>
    protected void WriteHeaderRow( Folder folder, List<DayRecord> days, int titleRow, 
        int currentRow, int currentCell, int pageIndex, int pageCount )
    {
        string title = ItemLabelBuilder.FormatRangeLabel( this.GetSettings( ), folder, days, pageIndex, pageCount );

        ExcelExtensions.MakeBold( 
            ExcelExtensions.MergeWithoutAlerts( 
                ExcelExtensions.SetCellValue( this.CreateRange( titleRow, 2, titleRow, 7 ), title ), 
                this.ExcelApplication ) ).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;

        foreach ( DayRecord day in days )
        {
            ( this.WorkSheet.Cells[ currentRow, currentCell ] as Excel.Range ).ColumnWidth = 10;
            this.WorkSheet.Cells[ currentRow, currentCell ] = day.FormatDateText( );

            if ( !folder.IsLoaded( ) )
            {
                this.WorkSheet.Cells[ currentRow + 1, currentCell ] = day.FormatDateWith( DateFormat.ShortDayOfWeek );
            }

            Excel.Range cell = this.CreateRange( currentRow, currentCell, currentRow + 1, currentCell );
            cell.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            cell.Font.Bold           = true;
            cell.Interior.Color      = ExcelExtensions.ToOleColor( this.GetColors( ).ReportInfoCellColor( ) );

            this.CreateRange( currentRow, currentCell, currentRow, currentCell ).Font.Color = 
                ExcelExtensions.ToOleColor( this.GetColors( ).ReportInfoCellFontColor( ) );
            this.GetCell( currentRow + 1, currentCell ).Font.Color = 
                ExcelExtensions.ToOleColor( this.GetColors( ).ReportInfoCellSubFontColor( ) );

            ++currentCell;
        }

        this.FinishBlock( currentRow + 2, currentCell - 1 );
    }

    #endregion

    #region Private Methods

    /// <summary>
    ///     Writes one folder, split into pages of the configured number of days.
    /// </summary>
    /// <param name="folder">The folder to write.</param>
    /// <param name="startRow">The first row to write.</param>
    /// <returns>The row after the folder.</returns>
    private int WriteFolder( Folder folder, int startRow )
    {
        int currentRow = startRow;
        int pageCount  = 1;

        if ( this.GetOptions( ).DaysPerPage( ) > 0 )
        {
            if ( this.GetOptions( ).DaysPerPage( ) < folder.Records( ).Length )
            {
                // Pages are rounded up: 10 days at 3 per page give 3 full pages plus one for the
                // last day, 4 in all.
                int fullPages = folder.Records( ).Length / this.GetOptions( ).DaysPerPage( );
                pageCount     = folder.Records( ).Length % this.GetOptions( ).DaysPerPage( ) == 0 
                                ? fullPages 
                                : fullPages + 1;
            }
        }

        for ( int pageIndex = 0; pageIndex < pageCount; pageIndex++ )
        {
            List<DayRecord> days;
            int skip = pageIndex * this.GetOptions( ).DaysPerPage( );

            // A value of 0 days per page puts every day on a single page; pageCount stays 1 then.
            if ( this.GetOptions( ).DaysPerPage( ) == 0 )
            {
                days = folder.Records( ).ToList( );
            }
            else
            {
                days = folder.Records( ).Skip( skip ).Take( this.GetOptions( ).DaysPerPage( ) ).ToList( );
            }

            // The title row comes first, one row is left free, and the day headers take the two
            // rows after it.
            int headerRow  = 2 + currentRow;
            int titleRow   = currentRow;
            int lastColumn = 2 + days.Count - 1;

            this.WriteHeaderRow( folder, days, titleRow, headerRow, 2, pageIndex, pageCount );

            int sectionEnd = this.WriteSectionRows( folder, days, headerRow );
            this.FinishBlock( sectionEnd, lastColumn );

            int nextRow = this.WriteNotesSection( folder, days, sectionEnd + 1, lastColumn );

            // When the notes section wrote nothing, its start row is finished here so the page
            // still gets that closing block.
            if ( nextRow == sectionEnd + 1 )
            {
                this.FinishBlock( nextRow, lastColumn );
            }

            nextRow++;
            nextRow    = this.WriteFooterSection( nextRow, lastColumn );
            currentRow = nextRow;

            // Page breaks are added between pages of a folder only; the break between folders is
            // added by the caller.
            if ( pageCount > 1 && pageIndex != pageCount - 1 )
            {
                this.WorkSheet.HPageBreaks.Add( this.CreateRange( currentRow, 1, currentRow, 1 ) );
            }

            currentRow++;
        }

        return currentRow;
    }

    #endregion
}
