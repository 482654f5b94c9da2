/*
 * Writes the HTML body of a group schedule report: for each block from GetSortedItems, a header
 * cell followed by one cell per day. When the layout hides unused blocks, a block is skipped if
 * ContainsOwnedReference finds no member of the group for it. A block that is the style of some
 * booking on a shown day gets two rows: the first lists bookings styled with it, the second the
 * booking returned by FindEntry. Other blocks get one row. Every row is followed by a coloured
 * spacer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

internal sealed class ScheduleReportWriter : ReportWriterBase
{
    protected override void WriteBody(RosterGroup group, List<DayRecord> days, HtmlReportWriter writer)
    {
        List<TimeBlock> blocks = MemberHelpers.GetSortedItems(reportData, GetOptions());
        List<WorkspaceSession> members = MemberHelpers.GetSortedMembers(group);
        // There is one column per day plus the block header column, so 7 days give a spacer
        // spanning 8 columns.
        int columnCount = days.Count + 1;

        foreach (TimeBlock block in blocks)
        {
            if (GetLayout().HideUnusedBlocks())
            {
                if (members.TrueForAll(member => !MemberHelpers.ContainsOwnedReference(group, member, block)))
                {
                    continue;
                }
            }

            // This is set when any shown day has a booking whose style is this block, and it
            // decides between one row and two.
            bool hasOwnStyle = false;
            foreach (DayRecord day in days)
            {
                if (day.GetAllEntries().Exists(booking => booking.GetStyle() == block))
                {
                    hasOwnStyle = true;
                    break;
                }
            }

            int rowCount = hasOwnStyle ? 2 : 1;
            for (int row = 0; row < rowCount; row++)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Extensions2.ToHtml(GetStyle().GetHeaderColor()));
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.RenderBeginTag(HtmlTextWriterTag.B);
                string title = block.GetPrimaryText();
                if (row == 0)
                {
                    if (hasOwnStyle)
                    {
                        // Only the first row of a two-row block gets the extra suffix in its
                        // title; the second row shows the plain name.
                        title = title + ResourceStrings.GetString(2000336555) + LocalizedText.LookupTextOther(ResourceStrings.GetString(2000301898), new string[0]);
                    }
                }
                writer.WriteEncodedText(title);
                writer.RenderEndTag();
                writer.RenderEndTag();

                foreach (DayRecord day in days)
                {
                    Booking2 booking = null;
                    // On the first row of a styled block, the cell uses the first booking of the
                    // day whose style is the block; on every other row it uses the day's own
                    // lookup for the block.
                    if (hasOwnStyle && row == 0)
                    {
                        booking = day.GetAllEntries().FirstOrDefault(entry => entry.GetStyle() == block);
                    }
                    else
                    {
                        booking = day.FindEntry(block);
                    }

                    // A day without a booking still gets a cell holding the placeholder resource
                    // text, which keeps the columns aligned.
                    if (booking == null)
                    {
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        writer.Write(ResourceStrings.GetString(2000294737));
                        writer.RenderEndTag();
                    }
                    else
                    {
                        writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Extensions2.ToHtml(booking.GetColor()));
                        writer.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, ResourceStrings.GetString(2000300417));
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        bool ownerWritten = false;
                        // The owner line is written at most once per cell, before the first
                        // session on this day, and only when the layout enables it and the booking
                        // has an owner.
                        bool showOwner = GetLayout().ShowOwner() && booking.GetOwner() != null;
                        int index = 0;
                        bool isEmpty = true;
                        foreach (WorkspaceSession session in booking.GetEntries())
                        {
                            TimeWindow period = session.GetOwnerRoot().GetPeriodFor(booking);
                            // Sessions whose period for this booking falls on another day are left
                            // out. If none remain, the cell gets the same placeholder as a missing
                            // booking.
                            if (period.IsOnDayOf(day))
                            {
                                isEmpty = false;
                                if (!ownerWritten)
                                {
                                    if (showOwner)
                                    {
                                        writer.Write(string.Format(ResourceStrings.GetString(2000301940), System.Net.WebUtility.HtmlEncode(booking.GetOwner().GetSecondaryText())));
                                        writer.WriteBreak();
                                        ownerWritten = true;
                                    }
                                }
                                writer.RenderBeginTag(HtmlTextWriterTag.B);
                                writer.WriteEncodedText(session.GetOwnerName());
                                writer.RenderEndTag();
                                if (!GetOptions().GetDisplay().HideTimes())
                                {
                                    writer.WriteBreak();
                                    writer.Write(period.FormatRange());
                                }
                                if (index++ != booking.GetEntries().Count)
                                {
                                    writer.WriteBreak();
                                }
                            }
                        }
                        if (isEmpty)
                        {
                            writer.Write(ResourceStrings.GetString(2000294737));
                        }
                        writer.RenderEndTag();
                    }
                }

                writer.RenderEndTag();
                WriteColoredSpacer(writer, GetStyle().GetSeparatorColor(), columnCount);
            }
        }
    }
}
