/*
 * Fills the body of a MigraDoc report table for one roster group, with one band per sorted time
 * block. A block gets two rows when any day holds an entry styled as that block, and one row
 * otherwise. Column 0 holds the block caption. Each later column holds one day's booking, listing
 * the sessions whose time window falls on that day. A separator row in the footer colour, merged
 * across every day column, follows each content row. The table needs at least days.Count + 1 cells
 * per row.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;

using MigraDocCore.DocumentObjectModel.Tables;

sealed class DocumentTableFiller : ReportBuilder
{
	protected override void AddBody(RosterGroup group, System.Collections.Generic.List<DayRecord> days, MigraDocCore.DocumentObjectModel.Tables.Table table)
	{
		System.Collections.Generic.List<TimeBlock> blocks;
		System.Collections.Generic.List<WorkspaceSession> members;
		bool hasBlockEntries;
		int rowCount, pass;
		MigraDocCore.DocumentObjectModel.Tables.Row row;
		string caption;
		int column;
		Booking2 booking;
		MigraDocCore.DocumentObjectModel.Paragraph paragraph;
		bool ownerWritten, showOwner;
		int written;
		TimeWindow timeWindow;
		MigraDocCore.DocumentObjectModel.Tables.Row separator;
		blocks = MemberHelpers.GetSortedItems(group.GetHost(), GetRequest());
		members = MemberHelpers.GetSortedMembers(group);
		foreach (TimeBlock block in blocks)
		{
			// When GetLayout().GetExpanded() is true, a block that no member of the group references is
			// left out.
			if (GetLayout().GetExpanded())
			{
				if (members.TrueForAll(member => !MemberHelpers.ContainsOwnedReference(group, member, block)))
				{
					continue;
				}
			}
			// hasBlockEntries becomes true as soon as one day has an entry whose style is this
			// block. It then decides both the row count and how each pass looks up its booking.
			hasBlockEntries = false;
			foreach (DayRecord day in days)
			{
				if (day.GetAllEntries().Exists(entry => entry.GetStyle() == block))
				{
					hasBlockEntries = true;
					break;
				}
			}
			// With block entries the loop runs pass 0 and pass 1. Pass 0 shows the style-matched
			// entry with the extended caption, and pass 1 shows the FindEntry result. Without
			// block entries only pass 0 runs, using FindEntry.
			for (rowCount = hasBlockEntries ? 2 : 1, pass = 0; pass < rowCount; pass++)
			{
				row = table.AddRow();
				caption = block.GetPrimaryText();
				if (hasBlockEntries && pass == 0)
				{
					caption += ResourceStrings.grv(2000336555) + LocalizedText.LookupTextOther(ResourceStrings.grv(2000301898));
				}
				DocumentExtensions.AddTextWrapped(DocumentExtensions.SetBold(row.Cells[0].AddParagraph(), true), caption, DefaultFont, 2.5f);
				row.Cells[0].Shading.Color = DocumentExtensions.ToMigraColor(GetPalette().GetBorderColor());
				row.VerticalAlignment = VerticalAlignment.Center;
				// column is incremented before each use, so the first day lands in cell 1 and cell
				// 0 stays reserved for the caption.
				column = 0;
				foreach (DayRecord day in days)
				{
					column++;
					booking = null;
					if (hasBlockEntries && pass == 0)
					{
						// FirstOrDefault takes only the first entry matching the block, so further
						// matching entries on the same day are not shown in this row.
						booking = day.GetAllEntries().FirstOrDefault(entry => entry.GetStyle() == block);
					}
					else
					{
						booking = day.FindEntry(block);
					}
					if (booking != null)
					{
						paragraph = row.Cells[column].AddParagraph();
						ownerWritten = false;
						// The owner line is written at most once per cell, just before the first
						// session that falls on this day, and only when the layout is locked and
						// the booking has an owner.
						showOwner = GetLayout().GetLocked() && booking.GetOwner() != null;
						written = 0;
						foreach (WorkspaceSession session in booking.GetEntries())
						{
							timeWindow = session.GetOwnerRoot().GetSlot(booking);
							// Sessions whose slot for this booking lies on another day are skipped
							// entirely.
							if (timeWindow.IsOnDayOf(day))
							{
								if (!ownerWritten && showOwner)
								{
									paragraph.AddText(string.Format(ResourceStrings.grv(2000290910), (object)booking.GetOwner().GetSecondaryText()));
									ownerWritten = true;
								}
								DocumentExtensions.AddFormattedTextWrapped(paragraph, session.GetOwnerName(), DefaultFont, MigraDocCore.DocumentObjectModel.TextFormat.Bold, 2.2f);
								if (!GetRequest().GetLayout().GetSelected())
								{
									paragraph.AddText(ResourceStrings.grv(2000337149) + timeWindow.FormatRange());
								}
								// written counts only the sessions actually output. A newline is
								// added after each one until that count equals the booking's total
								// entry count.
								if (++written != booking.GetEntries().Count)
								{
									paragraph.AddChar('\n');
								}
							}
						}
						row[column].Shading.Color = DocumentExtensions.ToMigraColor(booking.GetColor());
						row.Cells[column].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
					}
				}
				separator = table.AddRow();
				separator.Shading.Color = DocumentExtensions.ToMigraColor(GetPalette().GetFooterColor());
				// MergeRight = days.Count joins cell 0 with every day cell; for example, with 7
				// days the separator spans 8 cells. A two-pass block therefore gets two
				// separators.
				separator[0].MergeRight = days.Count;
			}
		}
	}
}
