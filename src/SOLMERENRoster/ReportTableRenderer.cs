/*
 * Renders the body of one report section as HTML table rows. It takes a sorted copy of the
 * schedule entries and writes a bold header row for each entry that spans every column. Next comes
 * one row per roster in the folder that holds that entry: the employee name, then one
 * centered-by-attribute cell per day. When no roster holds the entry, a single filler row in the
 * theme's empty color takes their place.
 */
namespace SOLMERENRoster
{
    using System;
    using System.Collections.Generic;
    using System.Web.UI;

    internal sealed class ReportTableRenderer : ReportRenderer
    {
        protected override void RenderSectionBody(Folder folder, List<DayRecord> days, HtmlTextWriter writer)
        {
            // Copying into a new list lets the sort reorder only this local list, not the
            // collection GetEntries returns.
            List<ScheduleEntry> entries = new List<ScheduleEntry>(ReportDetails.GetEntries());
            entries.Sort(new Comparison<ScheduleEntry>(AssignmentComparer.CompareAssignments));
            // One name column plus one per day. For example, 7 days gives 8, which is used as the
            // header colspan.
            int columnCount = days.Count + 1;
            foreach (ScheduleEntry entry in entries)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                // HtmlTextWriter applies queued attributes to the next RenderBeginTag. The colspan
                // and background therefore land on the Td, because the Tr has already been opened.
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, columnCount.ToString());
                writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorFormatter.ToHtml(this.GetTheme().GetHeaderColor()));
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.RenderBeginTag(HtmlTextWriterTag.B);
                writer.WriteEncodedText(string.Format(Strings.Get(607479161), entry.GetName(), entry.GetPeriodText()));
                // The three end tags close B, Td and Tr in that order.
                writer.RenderEndTag();
                writer.RenderEndTag();
                writer.RenderEndTag();
                bool hasRows = false;
                foreach (StaffRoster roster in ItemLabelBuilder.GetSortedItems(folder))
                {
                    if (!ItemLabelBuilder.ContainsAssignment(folder, roster, entry))
                    {
                        continue;
                    }
                    hasRows = true;
                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorFormatter.ToHtml(this.GetTheme().GetRowHeaderColor()));
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    writer.RenderBeginTag(HtmlTextWriterTag.B);
                    writer.WriteEncodedText(roster.GetEmployeeName());
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                    foreach (DayRecord day in days)
                    {
                        // The attribute is queued again for each cell, because every
                        // RenderBeginTag consumes the queued attributes.
                        writer.AddAttribute(HtmlTextWriterAttribute.Align, Strings.Get(607475979));
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        writer.WriteEncodedText(ItemLabelBuilder.BuildTitle(day, roster, entry, this.GetLayout()));
                        writer.RenderEndTag();
                    }
                    writer.RenderEndTag();
                }
                if (!hasRows)
                {
                    // Receives columnCount, so the filler row presumably spans the same width as
                    // the header.
                    WriteColorRow(writer, this.GetTheme().GetEmptyColor(), columnCount);
                }
            }
        }
    }
}
