/*
 * Writes the body of an Excel roster sheet, one block of rows per active schedule entry, sorted by
 * start time with AssignmentComparer, and one column per day. An entry that has a pending item on
 * any day gets two rows: the first shows pending items and the second shows the regular entry
 * found by key. Each day cell lists the staff whose time falls on that day, with each name made
 * bold through recorded character spans. Every entry row is followed by a merged, shaded separator
 * row. Vertical borders are then drawn down each day column, and the method returns the first
 * unused row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

internal sealed class ExcelRosterSheetWriter : ExcelReportWriter
{
	protected override int WriteSectionRows(Folder folder, List<DayRecord> days, int startRow)
	{
		// Copying into a new list means the sort reorders only this local list.
		List<ScheduleEntry> entries = new List<ScheduleEntry>(Catalog.GetActiveLinks());
		entries.Sort(new Comparison<ScheduleEntry>(AssignmentComparer.CompareAssignments));
		Range range;
		// Column 1 holds entry labels and days start at column 2, so 5 days give lastColumn = 6.
		int lastColumn = 2 + days.Count - 1;
		int column = 2;
		int row = startRow + 3;
		foreach (ScheduleEntry entry in entries)
		{
			bool hasPending = false;
			foreach (DayRecord day in days)
			{
				if (day.GetPendingEntries().Exists(candidate => candidate.Theme() == entry))
				{
					hasPending = true;
					break;
				}
			}
			// rowCount is 2 only when some day has a pending item for this entry; pass 0 then
			// shows pending items and pass 1 shows the regular entries.
			for (int rowCount = hasPending ? 2 : 1, pass = 0; pass < rowCount; pass++)
			{
				range = huk.Cells[row, 1] as Range;
				if (pass == 0 && rowCount == 2)
					range.Value2 = entry.har() + Strings.atg(607479145);
				else
					range.Value2 = entry.har();
				range.Font.Bold = true;
				range.WrapText = true;
				range.Interior.Color = ExcelExtensions.ToOleColor(hus().zf());
				range.VerticalAlignment = XlVAlign.xlVAlignCenter;
				// Incremented before use, so the first day lands in column 2, matching lastColumn.
				int dayColumn = 1;
				foreach (DayRecord day in days)
				{
					dayColumn++;
					TrackedItem item;
					if (hasPending && pass == 0)
						item = day.GetPendingEntries().FirstOrDefault(candidate => candidate.Theme() == entry);
					else
						item = day.FindEntryByKey(entry);
					if (item != null)
					{
						string text = string.Empty;
						// Holds (start, length) pairs, with 1-based starts, in the form that
						// get_Characters takes.
						List<int> boldRanges = new List<int>();
						int start = 1;
						if (huu().gqf() && item.Binding() != null)
						{
							text = string.Format(Strings.atg(607479185), item.Binding().hat());
							// Moves the first name's bold start past the prefix: a 6-character
							// prefix puts the first name at character 7.
							start = text.Length + 1;
						}
						foreach (StaffRoster staff in item.Children())
						{
							TimeRange time = staff.GetConflicts().gdl(item);
							// Staff whose time for this item is not on this day are left out of
							// the cell.
							if (time.IsOnDayOf(day))
							{
								boldRanges.Add(start);
								boldRanges.Add(staff.GetEmployeeName().Length);
								text += staff.GetEmployeeName();
								if (!huq().GetTemplate().gqj())
									text += Strings.atg(607515660) + time.FormatRange();
								text += Strings.atg(607515660);
								start = text.Length + 1;
							}
						}
						// Drops the final character appended after the last name. If no name was
						// added, the cell is emptied even when a binding prefix was written.
						if (text != string.Empty && boldRanges.Count > 0)
							text = text.Remove(text.Length - 1);
						else
							text = string.Empty;
						range = huk.Cells[row, dayColumn] as Range;
						range.Value2 = text;
						for (int i = 0; i < boldRanges.Count; i += 2)
							range.get_Characters(boldRanges[i], boldRanges[i + 1]).Font.Bold = true;
						range.Interior.Color = ExcelExtensions.ToOleColor(item.GetDisplayColor());
						range.VerticalAlignment = XlVAlign.xlVAlignCenter;
						range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					}
				}
				// Each pass uses two rows: the content row, then a merged separator row spanning
				// columns 1 to lastColumn.
				row++;
				range = hux(row, 1, row, lastColumn);
				range.Interior.Color = ExcelExtensions.ToOleColor(hus().zn());
				hvc(range, XlLineStyle.xlContinuous);
				range.Font.Bold = true;
				ExcelExtensions.MergeWithoutAlerts(range, hui);
				row++;
			}
		}
		// Draws a continuous border around each day column from startRow down to the last written
		// row.
		foreach (DayRecord day in days)
		{
			range = hux(startRow, column, row - 1, column);
			hvc(range, XlLineStyle.xlContinuous);
			column++;
		}
		return row;
	}
}

internal static class AssignmentComparer
{
	/// <summary>
	/// Orders entries by their GetTeacher() time ranges. It returns 0 when neither starts before
	/// the other, and List.Sort may then leave the two in either order.
	/// </summary>
	public static int CompareAssignments(ScheduleEntry first, ScheduleEntry second)
	{
		TimeRange time = first.GetTeacher();
		if (time.StartsBefore(second.GetTeacher()))
			return -1;
		if (second.GetTeacher().StartsBefore(first.GetTeacher()))
			return 1;
		return 0;
	}
}
