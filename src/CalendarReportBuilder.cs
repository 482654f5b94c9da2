/*
 * Renders a calendar-style HTML report from a report request. Create copies the request's palette,
 * layout and date-range tag into fields that every writer method reads, so it must run first.
 * GetSavedRosters builds one date per day of the range and splits the dates into chunks.
 * WriteCalendarBody writes one table per chunk, with a header row of days and a row per roster
 * that lists each day's booking categories. The page is returned inside a ValidationReport and,
 * when requested, also saved to disk and opened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web.UI;

sealed class CalendarReportBuilder : ReportBase2
{
    /// <summary>
    /// Host document of the first request group; its filters supply the table rows when the date
    /// range is not enabled.
    /// </summary>
    protected Document2 source;
    /// <summary>
    /// Set from the request tag in Create; supplies the start and end dates, the chunk size and the
    /// flag that picks how rows are chosen.
    /// </summary>
    private DateRangeFilter m_dateRange;
    private ReportRequest m_request;
    private ColorScheme m_colorScheme;
    private SessionOptions m_options;

    protected ReportRequest GetRequest () { return m_request; }
    protected void SetRequest (ReportRequest value) { m_request = value; }
    protected ColorScheme GetColorScheme () { return m_colorScheme; }
    protected void SetColorScheme (ColorScheme value) { m_colorScheme = value; }
    protected SessionOptions GetOptions () { return m_options; }
    protected void SetOptions (SessionOptions value) { m_options = value; }

    ValidationReport ReportBase2.Export(ReportRequest request) => Create(request);

    public ValidationReport Create(ReportRequest reportdata)
    {
        source = reportdata.GetGroups()[0].GetHost();
        SetRequest(reportdata);
        SetColorScheme(reportdata.GetPalette());
        SetOptions(reportdata.GetLayout());

        string strStyle = ResourceStrings.Get(2000296197);
        // The tag must be a DateRangeFilter or this cast throws.
        m_dateRange = (DateRangeFilter)reportdata.GetTag();
        ValidationReport newReport = new ValidationReport();

        string strOutput = GetSavedRosters();
        // The colour placeholder in the style template is replaced with the scheme's text colour
        // before the body and style are merged into the page template.
        strStyle = strStyle.Replace(ResourceStrings.Get(2000291805), Extensions2.ToHtml(GetColorScheme().GetTextColor()));
        strOutput = string.Format(ResourceStrings.Get(2000291834), strOutput, strStyle);

        // The page is written to disk only when the request is flagged as sorted and has an output
        // path; the writer is disposed before the shell opens the file, so the content is flushed
        // first.
        if (reportdata.GetIsSorted())
        {
            //Save the HTML
            if (!string.IsNullOrEmpty(reportdata.GetOutputPath()))
            {
                using (StreamWriter sw = new StreamWriter(reportdata.GetOutputPath()))
                {
                    sw.Write(strOutput);
                }
                System.Diagnostics.Process.Start(reportdata.GetOutputPath());
            }
        }
        newReport.SetContext(strOutput);
        return newReport;
    }

    private string GetSavedRosters()
    {
        int iLoops = 1;
        DateTime dt;
        DateTime dt2;
        int period;
        int roll;
        int days;

        dt = m_dateRange.GetStartDate();
        dt2 = m_dateRange.GetEndDate();
        roll = m_dateRange.GetCount();
        // Inclusive day count: a range from the 1st to the 10th gives 9 whole days plus one, so 10
        // columns; the cast drops any fractional day.
        period = (int)(dt2 - dt).TotalDays + 1;

        // The table count is the ceiling of period / roll. With 10 days and roll 7, days is 1 and
        // the remainder of 3 adds one, giving tables of 7 and 3 days; with roll 5 it is exactly 2.
        // A roll of zero, or one at least as long as the period, keeps a single table.
        if (roll > 0)
        {
            if (roll < period)
            {
                days = period / roll;
                iLoops = period % roll == 0 ? days : days + 1;
            }
        }

        System.IO.StringWriter sw = new System.IO.StringWriter();
        HtmlReportWriter html = new HtmlReportWriter(sw);

        DateTime[] arrDates = new DateTime[period];
        for (int x = 0; x < period; x++)
        {
            arrDates[x] = dt.AddDays(x);
        }

        // Each pass skips the days already shown; with roll 0 the whole range goes into one table.
        for (int c = 0; c < iLoops; c++)
        {
            int start = c * roll;
            if (roll == 0)
                WriteCalendarBody(html, arrDates);
            else
                WriteCalendarBody(html, arrDates.Skip(start).Take(roll).ToArray());
        }
        html.Close();
        return sw.ToString();
    }

    protected void WriteCalendarBody(HtmlReportWriter html, DateTime[] dates)
    {
        html.AddAttribute(HtmlTextWriterAttribute.Class, "report_table");
        html.RenderBeginTag(HtmlTextWriterTag.Table);
        WriteDayHeaders(html, dates);

        // With the range disabled, every filter of the host document is listed in owner-name
        // order. Otherwise the members of the first request group are mapped to their owners, in
        // the order MemberHelpers sorts them. This choice is repeated for every chunk.
        ReportFilter[] arrGroups;
        if (!m_dateRange.GetEnabled())
        {
            arrGroups = source.GetFilters().OrderBy(GetRosterName).ToArray();
        }
        else
        {
            List<WorkspaceSession> lstMembers = MemberHelpers.GetSortedMembers(GetRequest().GetGroups()[0]);
            arrGroups = lstMembers.Select(GetRoster).ToArray();
        }

        foreach (ReportFilter filter in arrGroups)
        {
            html.RenderBeginTag(HtmlTextWriterTag.Tr);
            html.AddAttribute(HtmlTextWriterAttribute.Class, "report_group_title");
            html.RenderBeginTag(HtmlTextWriterTag.Td);
            html.WriteEncodedText(filter.GetOwnerName());
            html.RenderEndTag();

            foreach (DateTime dOn in dates)
            {
                html.RenderBeginTag(HtmlTextWriterTag.Td);
                // A booking appears on each day from its start to its end date inclusive; only
                // dates are compared, so the time of day is ignored, and overlapping bookings
                // stack as several spans in one cell.
                Booking[] arrBookings = filter.GetFilteredItems().Where(booking => booking.GetStartDate().Date <= dOn.Date && booking.GetEndDate().Date >= dOn.Date).ToArray();
                foreach (Booking booking in arrBookings)
                {
                    // HtmlTextWriter attributes apply only to the next begin tag, so the class and
                    // colour are queued again for every span.
                    html.AddAttribute(HtmlTextWriterAttribute.Class, ResourceStrings.Get(2000291477));
                    html.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Extensions2.ToHtml(booking.GetCategory().GetColor()));
                    html.RenderBeginTag(HtmlTextWriterTag.Span);
                    html.WriteEncodedText(booking.GetCategory().GetName());
                    html.RenderEndTag();
                }
                html.RenderEndTag();
            }
            html.RenderEndTag();
        }
        html.RenderEndTag();
    }

    protected void WriteSpacerRow(HtmlReportWriter html, int columns)
    {
        WriteColoredCell(html, GetColorScheme().GetHeaderColor(), columns);
    }

    /// <summary>
    /// Writes a row with a single cell that spans the given number of columns, filled with the
    /// colour.
    /// </summary>
    protected void WriteColoredCell(HtmlReportWriter html, Color color, int columns)
    {
        html.RenderBeginTag(HtmlTextWriterTag.Tr);
        html.AddAttribute(HtmlTextWriterAttribute.Colspan, columns.ToString());
        html.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Extensions2.ToHtml(color));
        html.RenderBeginTag(HtmlTextWriterTag.Td);
        html.Write(ResourceStrings.Get(2000294737));
        html.RenderEndTag();
        html.RenderEndTag();
    }

    /// <summary>
    /// The div stays empty when the formatted note text is empty; the horizontal rule is written
    /// after it in every case.
    /// </summary>
    protected void WriteNotes(HtmlReportWriter html, RosterGroup group, List<DayRecord> records, int first, int last)
    {
        html.AddAttribute(HtmlTextWriterAttribute.Align, ResourceStrings.Get(2000300417));
        html.RenderBeginTag(HtmlTextWriterTag.Div);
        string strNotes = MemberHelpers.FormatLineRange(GetRequest(), group, records, first, last);
        if (!string.IsNullOrEmpty(strNotes))
        {
            html.RenderBeginTag(HtmlTextWriterTag.B);
            html.WriteEncodedText(strNotes);
            html.RenderEndTag();
        }
        html.RenderEndTag();
        html.WriteHrTag();
    }

    protected void WriteDayHeaders(HtmlReportWriter html, DateTime[] dates)
    {
        html.RenderBeginTag(HtmlTextWriterTag.Tr);
        // The blank first cell sits above the column of roster names, so the day headers line up
        // with the booking cells.
        html.RenderBeginTag(HtmlTextWriterTag.Td);
        html.RenderEndTag();

        foreach (DateTime date in dates)
        {
            // Each header shows the weekday in the secondary colour above a rule, and the day and
            // month in the accent colour, on a primary-colour background.
            html.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Extensions2.ToHtml(GetColorScheme().GetPrimaryColor()));
            html.AddAttribute(HtmlTextWriterAttribute.Class, ResourceStrings.Get(2000296509));
            html.RenderBeginTag(HtmlTextWriterTag.Td);
            html.AddStyleAttribute(HtmlTextWriterStyle.Color, Extensions2.ToHtml(GetColorScheme().GetSecondaryColor()));
            html.RenderBeginTag(HtmlTextWriterTag.Span);
            html.Write(DateTimeExtensions.ToFormattedDate(date, DateFormat.DayOfWeek));
            html.RenderEndTag();
            html.WriteHrTag();
            html.AddStyleAttribute(HtmlTextWriterStyle.Color, Extensions2.ToHtml(GetColorScheme().GetAccentColor()));
            html.RenderBeginTag(HtmlTextWriterTag.Span);
            html.Write(DateTimeExtensions.ToFormattedDate(date, DateFormat.DayMonth));
            html.RenderEndTag();
            html.RenderEndTag();
        }
        html.RenderEndTag();
    }

    private static ReportFilter GetRoster(WorkspaceSession a) => a.GetOwner();

    private static string GetRosterName(ReportFilter a) => a.GetOwnerName();
}
