/*
 * Fills a roster table with one row per sorted staff roster: a bold, shaded name cell, then one
 * description cell per day column.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using System.Collections.Generic;

internal sealed class ReportTableSection : RosterPdfReportBase
{
    protected override void PopulateTable(Folder args, List<DayRecord> columns, MigraDocCore.DocumentObjectModel.Tables.Table table)
    {
		foreach (StaffRoster roster in ItemLabelBuilder.GetSortedItems(args)) {
			var row = table.AddRow();
			row.VerticalAlignment = VerticalAlignment.Center;
			DocumentExtensions.AddFittedText(DocumentExtensions.SetBold(row.Cells[0].AddParagraph(), true), roster.GetEmployeeName(), DefaultFont, 2.5f);
			row.Cells[0].Shading.Color = DocumentExtensions.ToMigraDoc(GetPalette().zh());
			row.VerticalAlignment = VerticalAlignment.Center;
			// Day cells start at 1 because cell 0 holds the name, so the table needs columns.Count
			// + 1 columns.
			int column = 1;
			foreach (DayRecord day in columns) {
				row.Cells[column].AddParagraph(ItemLabelBuilder.BuildDescription(day, roster, GetPageOptions()));
				column++;
			}
			// This check sits inside the roster loop, so a footer row follows each roster row
			// while the option is set.
			if (GetPageOptions().gqb()) AddFooterRow(table);
		}
	}
}
