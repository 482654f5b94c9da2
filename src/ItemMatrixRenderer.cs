using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Web.UI;

/// <summary>
/// Renders the schedule matrix: one row per schedule entry (two when it has pending items), one
/// cell per day, then a secondary-colour spacer row.
/// </summary>
internal sealed class ItemMatrixRenderer : ReportRenderer
{
    protected override void RenderSectionBody(Folder folder, List<DayRecord> dayList, HtmlTextWriter myWriter)
    {
        List<ScheduleEntry> entryList = new List<ScheduleEntry>(ReportDetails.GetScheduleEntries());

        // The list is a copy, so sorting here leaves the entries returned by ReportDetails in
        // their own order.
        entryList.Sort(AssignmentComparer.CompareAssignments);

        // One title column plus one column per day, so the spacer row spans the full table width.
        int colspan = dayList.Count + 1;
        foreach (ScheduleEntry entry in entryList)
        {
            // An entry gets a second row only if at least one day holds a pending item for it; the
            // first row then shows pending names, the second the assigned ones.
            bool moreThanOneLine = false;

            foreach(DayRecord day in dayList)
            {
                if (day.GetPendingEntries().Exists(a => a.Theme() == entry))
                {
                    moreThanOneLine = true;
                    break;
                }
            }

            int numberToRender = (moreThanOneLine == true)? 2 : 1;

            for (int lineRender = 0; lineRender < numberToRender; lineRender++)
            {
                myWriter.RenderBeginTag(HtmlTextWriterTag.Tr);
                // This style is added after the Tr tag has already opened, so it is applied to the
                // next tag rendered, the title Td, not to the row.
                myWriter.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorFormatter.ToHtml(GetTheme().GetPrimaryColor()));
                {
                    myWriter.RenderBeginTag(HtmlTextWriterTag.Td);

                    myWriter.RenderBeginTag(HtmlTextWriterTag.B);
                    string toWrite = entry.GetTitle();
                    if (lineRender == 0)
                    {
                        if (moreThanOneLine)
                        {
                            toWrite += Strings.NAMES_STRING;
                        }
                    }
                    myWriter.WriteEncodedText(toWrite);
                    myWriter.RenderEndTag();

                    myWriter.RenderEndTag();
                }

                foreach (DayRecord day in dayList)
                {
                    TrackedItem itemToRender = null;

                    // Only the first of two rows reads pending items; a single row always shows
                    // assigned items from FindEntryByKey.
                    if (moreThanOneLine && lineRender == 0)
                    {
                        itemToRender = day.GetPendingEntries().FirstOrDefault(a => a.Theme() == entry);
                    }
                    else
                    {
                        itemToRender = day.FindEntryByKey(entry);
                    }

                    if (itemToRender == null)
                    {
                        myWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                        myWriter.Write(Strings.EMPTY);
                        myWriter.RenderEndTag();
                        continue;
                    }

                    //init td
                    myWriter.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorFormatter.ToHtml(itemToRender.GetDisplayColor()));
                    myWriter.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, Strings.ALIGN_CENTER);
                    myWriter.RenderBeginTag(HtmlTextWriterTag.Td);

                    bool haveWrittenBinding = false;
                    // The binding code is written at most once per cell, before the first name
                    // whose range falls on this day.
                    bool renderBindingCode = GetLayout().ShowBindingCodes() && itemToRender.Binding() != null;
                    int renderCount = 0;
                    bool sectionLeftAllBlank = true;
                    foreach (StaffRoster staffRoster in itemToRender.Children())
                    {
                        TimeRange range = staffRoster.GetConflicts().GetRangeFor(itemToRender);
                        // People whose range for this item lies on another day are skipped, so a
                        // cell can end up with no names.
                        if (range.IsOnDayOf(day))
                        {
                            sectionLeftAllBlank = false;
                            if (!haveWrittenBinding)
                            {
                                if (renderBindingCode)
                                {
                                    myWriter.Write(String.Format(Strings.BINDING_CODE_FORMAT, itemToRender.Binding().GetCode()));
                                    myWriter.WriteBreak();
                                    haveWrittenBinding = true;
                                }
                            }
                            myWriter.RenderBeginTag(HtmlTextWriterTag.B);
                            myWriter.WriteEncodedText(staffRoster.GetEmployeeName());
                            myWriter.RenderEndTag();

                            if (!GetRequest().GetTemplate().ShowNamesOnly())
                            {
                                myWriter.WriteBreak();
                                myWriter.Write(range.FormatRange());
                            }
                            // renderCount is compared before it is incremented and never reaches
                            // Children().Count inside the loop, so a break follows every name,
                            // including the last.
                            if (renderCount++ != itemToRender.Children().Count)
                            {
                                myWriter.WriteBreak();
                            }
                        }
                    }
                    // Keeps the cell from being empty when no person's range fell on this day.
                    if (sectionLeftAllBlank)
                    {
                        myWriter.Write(Strings.EMPTY);
                    }

                    myWriter.RenderEndTag();
                }

                myWriter.RenderEndTag();
                WriteColorRow(myWriter, GetTheme().GetSecondaryColor(), colspan);
            }
        }
    }
}
