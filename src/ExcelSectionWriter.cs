/*
 * Writes roster groups onto one worksheet as sections, one after another down the rows. Export
 * hands AddPageBreaks to the base export run, which calls WriteSection for each group.
 * WriteSection splits the group's days into pages and, for each page, writes the day headers, the
 * subclass body from WriteBody, a per-day note summary and a table of label notes. Each writer
 * returns the next free row and the caller carries on from it, so the calls must run in this
 * order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SOLMERENRoster;
using OfficeOpenXml;
using OfficeOpenXml.Style;

internal abstract class ExcelSectionWriter : ReportBase3, ReportBase2
{
	public ValidationReport Export(ReportRequest request)
	{
		return base.RunExport(request, AddPageBreaks);
	}

	protected void AddPageBreaks()
	{
		// Rows start at 1. Two blank rows follow each section, and a page break is set on that row
		// for every group but the last.
		int row = 1;
		for (int i = 0; i < GetRequest().GetGroups().Length; i++)
		{
			RosterGroup group = GetRequest().GetGroups()[i];
			if (!group.HasShifts())
			{
				PayCalculator.PrepareRosterRules(group);
			}
			row = WriteSection(group, row) + 2;
			if (i < GetRequest().GetGroups().Length - 1)
			{
				worksheet.Row(row).PageBreak = true;
			}
		}
	}

	protected int WriteSummaryTable(RosterGroup group, List<DayRecord> days, int startRow)
	{
		bool merged = false;
		// merged is false, so labels use column 1 and days start at column 2. With 7 days,
		// lastColumn is 8.
		int lastColumn = days.Count + (merged ? 2 : 1);
		int row = startRow;
		foreach (PriorityItem item in group.GetHost().GetActivePriorityItems())
		{
			worksheet.Cells[row, 1].Value = item.GetPrimaryText();
			ExcelRange excelRange;
			if (merged)
			{
				worksheet.Cells[row, 1, row, 2].Merge = true;
				excelRange = ExcelRangeExtensions.MergeRange(GetCellRange(row, 1, row, 2));
			}
			else
			{
				excelRange = GetCellRange(row, 1, row, 1);
			}
			ExcelRangeExtensions.SetFillColor(excelRange, GetColorScheme().GetHighlightColor());
			excelRange.Style.WrapText = true;
			row++;
		}
		row = startRow;
		int column = (merged ? 3 : 2);
		int itemCount = group.GetHost().GetActivePriorityItems().Length;
		// Values are written one column per day and one row per item. The item list is read again
		// here, so labels and values line up only while it keeps the same order. A day with no
		// note for an item leaves that cell empty.
		foreach (DayRecord day in days)
		{
			row = startRow;
			foreach (PriorityItem item in group.GetHost().GetActivePriorityItems())
			{
				if (day.HasNoteFor(item))
				{
					int value = day.FindNoteValue(item.GetPrimaryText());
					worksheet.Cells[row, column].Value = value;
					GetCellRange(row, column, row, column).Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
				}
				row++;
			}
			column++;
		}
		GetCellRange(startRow, 1, startRow + itemCount, 1).Style.Font.Bold = true;
		ExcelRange tableRange = GetCellRange(startRow, 1, startRow + itemCount - 1, lastColumn);
		tableRange.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
		tableRange.Style.Border.Right.Style = ExcelBorderStyle.Thin;
		tableRange.Style.Border.Left.Style = ExcelBorderStyle.Thin;
		StyleHeaderRow(startRow + itemCount, lastColumn);
		// Example: startRow 10 with 3 items fills rows 10 to 12, styles row 13 and returns 14.
		return startRow + itemCount + 1;
	}

	protected int WriteSectionTitle(RosterGroup group, List<DayRecord> days, int row, int lastColumn)
	{
		int result = row;
		// Written only when the template has active priority items and the layout's visible flag
		// is set; otherwise row is returned unchanged.
		if (template.GetActivePriorityItems().Length > 0 && GetPageLayout().GetVisible())
		{
			ExcelRange excelRange = GetCellRange(row, 1, row, 1);
			excelRange.Value = LocalizedText.LookupTextOther(ResourceStrings.grv(2000301876));
			excelRange.Style.Font.Bold = true;
			excelRange = GetCellRange(row, 1, row, lastColumn);
			excelRange.Style.Border.Bottom.Style = ExcelBorderStyle.Double;
			result = WriteSummaryTable(group, days, row + 1);
		}
		return result;
	}

	protected int WriteDetailTable(int row, int lastColumn)
	{
		int result = row;
		if (template.GetLabelStyles().Length > 0 && GetPageLayout().GetHidden())
		{
			ExcelRangeExtensions.MakeBold(ExcelRangeExtensions.SetCellValue(GetCell(row, 1), LocalizedText.LookupTextOther(ResourceStrings.grv(2000301862))));
			ExcelRange excelRange = GetCellRange(row, 1, row, lastColumn);
			excelRange.Style.Border.Bottom.Style = ExcelBorderStyle.Double;
			row++;
			ExcelRangeExtensions.MakeBold(ExcelRangeExtensions.SetCellValue(GetCell(row, 1), LocalizedText.LookupTextOther(ResourceStrings.grv(2000302066))));
			// The caption row and every note row share three blocks: column 1, columns 2 to 3 and
			// columns 4 to 8, whatever lastColumn is.
			ExcelRangeExtensions.MergeRange(ExcelRangeExtensions.MakeBold(ExcelRangeExtensions.SetCellValue(GetCellRange(row, 2, row, 3), LocalizedText.LookupTextOther(ResourceStrings.grv(2000302008)))));
			ExcelRangeExtensions.MergeRange(ExcelRangeExtensions.MakeBold(ExcelRangeExtensions.SetCellValue(GetCellRange(row, 4, row, 8), LocalizedText.LookupTextOther(ResourceStrings.grv(2000301904)))));
			excelRange = GetCellRange(row, 1, row, lastColumn);
			excelRange.Style.Border.Bottom.Style = ExcelBorderStyle.Double;
			row++;
			LabelStyle[] notes = template.GetLabelStyles();
			foreach (LabelStyle note in notes)
			{
				ExcelRangeExtensions.MakeBold(ExcelRangeExtensions.SetCellValue(GetCell(row, 1), note.GetSecondaryText()));
				ExcelRangeExtensions.MergeRange(ExcelRangeExtensions.SetCellValue(GetCellRange(row, 2, row, 3), note.GetPrimaryText()));
				ExcelRange textRange = ExcelRangeExtensions.MergeRange(ExcelRangeExtensions.SetCellValue(GetCellRange(row, 4, row, 8), note.GetText().Replace(ResourceStrings.grv(2000331959), ResourceStrings.grv(2000337149))));
				textRange.Style.WrapText = true;
				double height = textRange.Worksheet.Row(textRange.Start.Row).Height;
				// Row height only grows, at 15 points per piece of the note text split on the
				// separator. Two separators give three pieces and 45, which replaces a height of
				// 15 but not one of 60.
				int neededHeight = note.GetText().Split(new string[1] { ResourceStrings.grv(2000331959) }, StringSplitOptions.None)
					.Length * 15;
				if (neededHeight > height)
				{
					textRange.Worksheet.Row(textRange.Start.Row).Height = neededHeight;
				}
				row++;
			}
			StyleHeaderRow(row, lastColumn);
			result = row + 1;
		}
		return result;
	}

	protected virtual int WriteRowHeaders(RosterGroup group, List<DayRecord> days, int titleRow, int headerRow, int column, int pageIndex, int pageCount)
	{
		string text = MemberHelpers.FormatLineRange(GetRequest(), group, days, pageIndex, pageCount);
		ExcelRangeExtensions.MakeBold(ExcelRangeExtensions.MergeRange(ExcelRangeExtensions.SetCellValue(GetCellRange(titleRow, 2, titleRow, 7), text))).Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
		// These two writers get only the merged title, with no day header cells, and continue on
		// the row after headerRow.
		if (this is TimetableSheetWriter || this is ExcelScheduleWriter)
		{
			return headerRow + 1;
		}
		foreach (DayRecord day in days)
		{
			worksheet.Column(column).Width = ReportBase3.RoundTime(10.0);
			worksheet.Cells[headerRow, column].Value = day.GetDateText();
			if (!group.IsTemplate())
			{
				worksheet.Cells[headerRow + 1, column].Value = day.FormatDate(DateFormat.ShortDate);
			}
			ExcelRange excelRange = GetCellRange(headerRow, column, headerRow + 1, column);
			excelRange.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
			excelRange.Style.Font.Bold = true;
			ExcelRangeExtensions.SetFillColor(excelRange, GetColorScheme().GetPrimaryColor());
			GetCellRange(headerRow, column, headerRow, column).Style.Font.Color.SetColor(GetColorScheme().GetSecondaryColor());
			GetCell(headerRow + 1, column).Style.Font.Color.SetColor(GetColorScheme().GetAccentColor());
			column++;
		}
		StyleHeaderRow(headerRow + 2, column - 1);
		// Example: headerRow 3 and five days from column 2 fill columns 2 to 6, style row 5 and
		// return 6.
		return headerRow + 3;
	}

	private int WriteSection(RosterGroup group, int startRow)
	{
		int row = startRow;
		int pageCount = 1;
		// Priority is the number of days per page. 10 shifts with priority 4 give 2 full pages
		// plus a remainder, so 3 pages of 4, 4 and 2 days. Priority 0, or a priority not below the
		// shift count, gives one page.
		if (GetPageLayout().GetPriority() > 0 && GetPageLayout().GetPriority() < group.GetShifts().Length)
		{
			int fullPages = group.GetShifts().Length / GetPageLayout().GetPriority();
			pageCount = ((group.GetShifts().Length % GetPageLayout().GetPriority() != 0) ? (fullPages + 1) : fullPages);
		}
		for (int i = 0; i < pageCount; i++)
		{
			List<DayRecord> list = new List<DayRecord>();
			int skip = i * GetPageLayout().GetPriority();
			if (GetPageLayout().GetPriority() == 0)
			{
				list = group.GetShifts().ToList();
			}
			else
			{
				list = group.GetShifts().Skip(skip).Take(GetPageLayout().GetPriority())
					.ToList();
			}
			// The title row comes first, then a blank row, then the header row.
			int headerRow = 2 + row;
			int titleRow = row;
			int lastColumn = 2 + list.Count - 1;
			row = WriteRowHeaders(group, list, titleRow, headerRow, 2, i, pageCount);
			// WriteBody gets headerRow, not the row WriteRowHeaders returned, and its return value
			// is the next free row.
			row = WriteBody(group, list, headerRow);
			if (!(this is TimetableSheetWriter) && !(this is ExcelScheduleWriter))
			{
				StyleHeaderRow(row, lastColumn);
				row++;
			}
			row = WriteSectionTitle(group, list, row, lastColumn);
			row = WriteDetailTable(row, lastColumn);
			if (pageCount > 1 && i != pageCount - 1)
			{
				worksheet.Row(row).PageBreak = true;
			}
			row++;
		}
		return row;
	}

	/// <summary>
	/// Subclasses write the body rows for the given days, starting from the header row passed in,
	/// and return the next free row.
	/// </summary>
	protected abstract int WriteBody(RosterGroup group, List<DayRecord> days, int row);
}
