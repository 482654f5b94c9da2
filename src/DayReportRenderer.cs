/*
 * Writes a group's report body as HTML table rows, one section per time block in the order
 * MemberHelpers sorts them. Each section has a header row spanning every column, then one row per
 * member who owns the block, with a name cell and one cell per day. A coloured spacer row follows
 * when no member owns the block. The member list is sorted once and reused for every block.
 */
using System.Collections.Generic;
using System.Web.UI;

sealed class DayReportRenderer : ReportWriterBase
{
    protected override void WriteBody(RosterGroup group, List<DayRecord> days, HtmlReportWriter writer)
    {
        List<TimeBlock> timespans = MemberHelpers.GetSortedItems(reportData, GetOptions());
        
        // One column per day plus the member name column, so seven days give a colspan of 8.
        int colspan = days.Count + 1;

        List<WorkspaceSession> members = MemberHelpers.GetSortedMembers(group);

        foreach (TimeBlock block in timespans)
        {
            if (GetLayout().HideEmptyRows())
            {
                // With empty rows hidden, a block no member owns is skipped before its header is
                // written, so the spacer below is drawn only when hiding is off.
                if (members.TrueForAll(member => !MemberHelpers.ContainsOwnedReference(group, member, block)))
                {
                    continue;
                }
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            // The Tr is already open, so this colspan and background colour belong to the Td
            // opened next.
            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, colspan.ToString());
            writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Extensions2.ToHtml(GetStyle().GetOccupiedColor()));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderBeginTag(HtmlTextWriterTag.B);
            writer.WriteEncodedText(string.Format(ResourceStrings.grv(2000301920), block.GetPrimaryText(), block.GetSecondaryText()));
            // These three Close calls balance the B, Td and Tr opened for the header row.
            writer.Close();
            writer.Close();
            writer.Close();

            // Records whether any member row was written for this block and decides whether the
            // spacer is needed.
            bool shown = false;

            foreach (WorkspaceSession member in members)
            {
                if (MemberHelpers.ContainsOwnedReference(group, member, block))
                {
                    shown = true;
                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Extensions2.ToHtml(GetStyle().GetClockInOutColor()));
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    writer.RenderBeginTag(HtmlTextWriterTag.B);
                    writer.WriteEncodedText(member.GetOwnerName());
                    writer.Close();
                    // Only the B and the name Td are closed here; the Tr stays open for the day
                    // cells and is closed after them.
                    writer.Close();

                    foreach (DayRecord day in days)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Align, ResourceStrings.grv(2000300417));
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        // The cell text is built from the day, member, block and layout, so the
                        // same member gets a separate label for each day column.
                        writer.WriteEncodedText(MemberHelpers.BuildLabel(day, member, block, GetLayout()));
                        writer.Close();
                    }

                    writer.Close();
                }
            }
            
            if (!shown)
            {
                WriteColoredSpacer(writer, GetStyle().GetEmptyRowColor(), colspan);
            }
        }
    }
}
