/*
 * Writes the same block-by-day roster layout into an EPPlus worksheet, starting three rows below
 * startRow. Block captions go in column 1 and days in columns 2 onward. Each pass writes a content
 * row and then a merged separator row filled with the footer colour, so every pass consumes two
 * rows. After all blocks, each day column gets a thin outside border from startRow down to the
 * last separator. The method returns the first row after the body, which lets the caller continue
 * below it.
 */
using System.Collections.Generic;
using System.Linq;

using OfficeOpenXml;
using OfficeOpenXml.Style;

sealed class ExcelTableWriter : ExcelSectionWriter
{
	protected override int WriteBody(RosterGroup group, System.Collections.Generic.List<DayRecord> days, int startRow)
	{
		System.Collections.Generic.List<TimeBlock> blocks;
		System.Collections.Generic.List<WorkspaceSession> members;
		OfficeOpenXml.ExcelRange range;
		int lastColumn, column, row;
		bool hasBlockEntries;
		int rowCount, pass, cellColumn;
		// Blocks are taken from template rather than from the group. Members still come from the
		// group and are used for the expanded-layout filter.
		blocks = MemberHelpers.GetSortedItems(template, GetRequest());
		members = MemberHelpers.GetSortedMembers(group);
		// Days occupy columns 2 to lastColumn; for example, 5 days give columns 2 to 6.
		lastColumn = 2 + days.Count - 1;
		column = 2;
		row = startRow + 3;
		foreach (TimeBlock block in blocks)
		{
			if (GetPageLayout().GetExpanded())
			{
				if (members.TrueForAll(member => !MemberHelpers.ContainsOwnedReference(group, member, block)))
				{
					continue;
				}
			}
			hasBlockEntries = false;
			foreach (DayRecord day in days)
			{
				if (day.GetAllEntries().Exists(entry => entry.GetStyle() == block))
				{
					hasBlockEntries = true;
					break;
				}
			}
			for (rowCount = hasBlockEntries ? 2 : 1, pass = 0; pass < rowCount; pass++)
			{
				range = worksheet.Cells[row, 1];
				range.Style.Numberformat.Format = ResourceStrings.grv(2000301890);
				// rowCount is 2 only when block entries exist, so this test matches the
				// hasBlockEntries && pass == 0 test used for the booking lookup below.
				if (pass == 0 && rowCount == 2)
				{
					range.Value = block.GetPrimaryText() + ResourceStrings.grv(2000336555) + LocalizedText.LookupTextOther(ResourceStrings.grv(2000301898));
				}
				else
				{
					range.Value = block.GetPrimaryText();
				}
				range.Style.Font.Bold = true;
				range.Style.WrapText = true;
				ExcelRangeExtensions.SetFillColor(range, GetColorScheme().GetBorderColor());
				range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
				cellColumn = 1;
				foreach (DayRecord day in days)
				{
					cellColumn++;
					Booking2 booking = null;
					if (hasBlockEntries && pass == 0)
					{
						booking = day.GetAllEntries().FirstOrDefault(entry => entry.GetStyle() == block);
					}
					else
					{
						booking = day.FindEntry(block);
					}
					if (booking != null)
					{
						range = worksheet.Cells[row, cellColumn];
						bool hasText = false;
						// When shown, the owner text is the first non-bold rich-text run and sets
						// hasText. The first session is then preceded by the separator string.
						if (GetPageLayout().GetLocked() && booking.GetOwner() != null)
						{
							range.RichText.Add(string.Format(ResourceStrings.grv(2000301940), (object)booking.GetOwner().GetSecondaryText())).Bold = false;
							hasText = true;
						}
						foreach (WorkspaceSession session in booking.GetEntries())
						{
							TimeWindow timeWindow = session.GetOwnerRoot().GetSlot(booking);
							if (timeWindow.IsOnDayOf(day))
							{
								// The separator string goes before every session except the first
								// run in the cell, and sessions not on this day add nothing.
								if (hasText)
								{
									range.RichText.Add(ResourceStrings.grv(2000337149)).Bold = false;
								}
								hasText = true;
								range.RichText.Add(session.GetOwnerName()).Bold = true;
								if (!GetRequest().GetLayout().GetSelected())
								{
									range.RichText.Add(ResourceStrings.grv(2000337149) + timeWindow.FormatRange()).Bold = false;
								}
							}
						}
						range.Style.WrapText = true;
						ExcelRangeExtensions.SetFillColor(range, booking.GetColor());
						range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
						range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
					}
				}
				// The row moves past the content row to the separator, whose range from column 1
				// to lastColumn is filled, bordered and merged. It then moves again to the next
				// free row.
				row++;
				range = GetCellRange(row, 1, row, lastColumn);
				ExcelRangeExtensions.SetFillColor(range, GetColorScheme().GetFooterColor());
				SetOutsideBorder(range, ExcelBorderStyle.Thin);
				range.Style.Font.Bold = true;
				ExcelRangeExtensions.MergeRange(range);
				row++;
			}
		}
		// Borders start at startRow, not at startRow + 3, so they also enclose the three rows
		// above the body. If no block was written, row - 1 is startRow + 2.
		column = 2;
		foreach (DayRecord day in days)
		{
			range = GetCellRange(startRow, column, row - 1, column);
			SetOutsideBorder(range, ExcelBorderStyle.Thin);
			column++;
		}
		// This is the row after the last separator, or startRow + 3 when every block was skipped.
		return row;
	}
}
