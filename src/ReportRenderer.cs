/*
 * Builds an HTML report from the folders in an ExportSettings object. Render stores the settings,
 * theme and layout in fields, then appends one RenderSection result per folder, with a separator
 * chosen by HasSource between folders. It can add a templates table, write the result to a file
 * and open it, and it returns the HTML in a ResultLog. RenderSection splits each folder's records
 * into pages of GetColumnsPerPage columns and emits a table per page; derived classes fill the
 * body rows through RenderSectionBody. The getters and ReportDetails are only set by Render, so
 * the helpers assume Render has run first.
 */
using System.Linq;

internal abstract class ReportRenderer : IReportBuilder
{
    /// <summary>
    /// Taken from the first folder's Navigator. The templates table and the schedule-count check
    /// read it, while schedule rows come from each folder's own navigator.
    /// </summary>
    protected EntityCatalog ReportDetails;
    private ExportSettings request;
    private ColorPalette theme;
    private DisplayOptions2 layout;

    protected ExportSettings GetRequest()
    {
        return request;
    }

    protected void SetRequest(ExportSettings value)
    {
        this.request = value;
        return;
    }

    protected ColorPalette GetTheme()
    {
        return theme;
    }

    protected void SetTheme(ColorPalette value)
    {
        this.theme = value;
        return;
    }

    protected DisplayOptions2 GetLayout()
    {
        return layout;
    }

    protected void SetLayout(DisplayOptions2 value)
    {
        this.layout = value;
        return;
    }

    /// <summary>
    /// Expects at least one item in settings, since element 0 is read before the loop.
    /// </summary>
    public ResultLog Render(ExportSettings settings)
    {
        ReportDetails = settings.GetItems()[0].Navigator();
        SetRequest(settings);
        SetTheme(settings.GetOptions());
        SetLayout(settings.GetTemplate());
        // Used only as the second argument of the file write below.
        string styleBlock = Strings.Get(607479624);
        ResultLog result = new ResultLog();
        string html = string.Empty;
        for (int index = 0; index < settings.GetItems().Length; index++)
        {
            Folder folder = settings.GetItems()[index];
            // Loaded folders are still rendered, just without rate preparation.
            if (!folder.IsDataLoaded())
            {
                RateCalculator.Prepare(folder);
            }
            html += this.RenderSection(folder);
            // Separators go only between folders, so 3 folders get 2. With a source set a
            // different separator string is used.
            if (index < (settings.GetItems().Length - 1))
            {
                if (!settings.HasSource())
                {
                    html += Strings.Get(607479304);
                }
                else
                {
                    html += Strings.Get(607479385);
                }
            }
        }
        // With a source, the templates table is written once at the end of the whole report.
        // Without one, RenderSection writes it after every page instead.
        if (settings.HasSource())
        {
            System.IO.StringWriter stringWriter = new System.IO.StringWriter();
            try
            {
                System.Web.UI.HtmlTextWriter writer = new System.Web.UI.HtmlTextWriter(stringWriter);
                writer.Write(Strings.Get(607479365));
                this.WriteTemplatesTable(writer);
                html += stringWriter.ToString();
                stringWriter.Close();
            }
            finally
            {
                stringWriter.Dispose();
            }
        }
        // When verbose and a title is set, the title is used as a file path. The format string
        // receives html and styleBlock as its two arguments, and Process.Start then opens the
        // written file.
        if ((settings.GetIsVerbose() && (!string.IsNullOrEmpty(settings.GetTitle()))))
        {
            System.IO.StreamWriter fileWriter = new System.IO.StreamWriter(settings.GetTitle());
            try
            {
                fileWriter.Write(Strings.Get(607479412), html, styleBlock);
            }
            finally
            {
                fileWriter.Dispose();
            }
            System.Diagnostics.Process.Start(settings.GetTitle());
        }
        result.SetPayload(html);
        return result;
    }

    protected abstract void RenderSectionBody(Folder folder, System.Collections.Generic.List<DayRecord> records, System.Web.UI.HtmlTextWriter writer);

    /// <summary>
    /// Page count is a ceiling division. 10 records at 4 columns gives 2 full pages plus a
    /// remainder, so 3 pages; 8 records gives 2. A columns value of 0, or one at least the record
    /// count, leaves a single page.
    /// </summary>
    private string RenderSection(Folder folder)
    {
        System.IO.StringWriter stringWriter = new System.IO.StringWriter();
        System.Web.UI.HtmlTextWriter writer = new System.Web.UI.HtmlTextWriter(stringWriter);
        int pageCount = 1;
        if (this.GetLayout().GetColumnsPerPage() > 0)
        {
            if (this.GetLayout().GetColumnsPerPage() < folder.Records().Length)
            {
                int fullPages = (folder.Records().Length / this.GetLayout().GetColumnsPerPage());
                pageCount = ((folder.Records().Length % this.GetLayout().GetColumnsPerPage()) == 0) ? fullPages : (fullPages + 1);
            }
        }
        int page = 0;
        while (page < pageCount)
        {
            System.Collections.Generic.List<DayRecord> pageRecords = new System.Collections.Generic.List<DayRecord>();
            // Page 2 at 4 per page skips 8 records and takes at most 4, so with 10 records it gets
            // the last 2. A zero value means no paging and takes every record.
            int skipCount = (page * this.GetLayout().GetColumnsPerPage());
            if (this.GetLayout().GetColumnsPerPage() == 0)
            {
                pageRecords = folder.Records().ToList<DayRecord>();
            }
            else
            {
                pageRecords = folder.Records().Skip<DayRecord>(skipCount).Take<DayRecord>(this.GetLayout().GetColumnsPerPage()).ToList<DayRecord>();
            }
            this.WriteSectionHeader(writer, folder, pageRecords, page, pageCount);
            // With a source and no conflicts, a fixed message follows the first page's header and
            // the section ends there, skipping the table and any later pages.
            if ((this.GetRequest().HasSource() && (!ConflictChecker.HasConflicts(folder, this.GetRequest().GetSource()))))
            {
                writer.Write(Strings.Get(607479436));
                writer.Close();
                return stringWriter.ToString();
            }
            // HtmlTextWriter queues attributes and styles until the next RenderBeginTag, so these
            // land on the table tag.
            writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Border, Strings.Get(607479508));
            writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Cellspacing, Strings.Get(607479500));
            writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Cellpadding, Strings.Get(607479508));
            writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.BorderColor, Strings.Get(607479492));
            writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.BorderStyle, Strings.Get(607479542));
            writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.BorderWidth, Strings.Get(607479522));
            writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Table);
            // One extra column for the leading label cell that starts each row.
            int columnCount = (pageRecords.Count + 1);
            this.WriteColumnHeaders(writer, pageRecords, folder);
            this.WriteSpacerRow(writer, columnCount);
            this.RenderSectionBody(folder, pageRecords, writer);
            // WriteScheduleRows ends with its own spacer, so the closing spacer is added only when
            // it wrote nothing.
            bool schedulesWritten = false;
            if (!this.GetRequest().HasSource())
            {
                this.WriteSpacerRow(writer, columnCount);
                schedulesWritten = this.WriteScheduleRows(writer, folder, pageRecords, columnCount);
            }
            writer.RenderEndTag();
            if (!this.GetRequest().HasSource())
            {
                if ((!schedulesWritten))
                {
                    this.WriteSpacerRow(writer, columnCount);
                }
                this.WriteTemplatesTable(writer);
            }
            else
            {
                this.WriteSpacerRow(writer, columnCount);
            }
            // Page separators reuse the folder separator strings and are skipped after the last
            // page.
            if (page != (pageCount - 1))
            {
                if (!this.GetRequest().HasSource())
                {
                    writer.Write(Strings.Get(607479304));
                }
                else
                {
                    writer.Write(Strings.Get(607479385));
                }
            }
            page++;
        }
        writer.Close();
        return stringWriter.ToString();
    }

    protected void WriteSpacerRow(System.Web.UI.HtmlTextWriter writer, int columnCount)
    {
        this.WriteColorRow(writer, this.GetTheme().GetSpacerColor(), columnCount);
    }

    /// <summary>
    /// Writes one row holding a single cell that spans columnCount columns with the given
    /// background. The colspan and colour are queued after the row opens, so they apply to the
    /// cell.
    /// </summary>
    protected void WriteColorRow(System.Web.UI.HtmlTextWriter writer, System.Drawing.Color color, int columnCount)
    {
        writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Tr);
        writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Colspan, columnCount.ToString());
        writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.BackgroundColor, ColorFormatter.ToHtml(color));
        writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Td);
        writer.Write(Strings.Get(607475992));
        writer.RenderEndTag();
        writer.RenderEndTag();
    }

    /// <summary>
    /// The range label is HTML-encoded and bolded. When it is null or empty, the div is written
    /// empty but the break still follows.
    /// </summary>
    protected void WriteSectionHeader(System.Web.UI.HtmlTextWriter writer, Folder folder, System.Collections.Generic.List<DayRecord> records, int page, int pageCount)
    {
        writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Align, Strings.Get(607475979));
        writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Div);
        string label = ItemLabelBuilder.FormatRangeLabel(this.GetRequest(), folder, records, page, pageCount);
        if (!string.IsNullOrEmpty(label))
        {
            writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.B);
            writer.WriteEncodedText(label);
            writer.RenderEndTag();
        }
        writer.RenderEndTag();
        writer.WriteBreak();
    }

    /// <summary>
    /// The first cell is left empty above the label column. Each record then gets a header cell
    /// with its date text, plus a weekday line when the folder's IsLoaded returns false.
    /// </summary>
    protected void WriteColumnHeaders(System.Web.UI.HtmlTextWriter writer, System.Collections.Generic.List<DayRecord> records, Folder folder)
    {
        writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Tr);
        writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Td);
        writer.RenderEndTag();
        foreach (DayRecord record in records)
        {
            writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.FontWeight, Strings.Get(607475974));
            writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.BackgroundColor, ColorFormatter.ToHtml(this.GetTheme().GetHeaderBackColor()));
            writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Align, Strings.Get(607475979));
            writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Td);
            writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Color, ColorFormatter.ToHtml(this.GetTheme().GetHeaderForeColor()));
            writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Span);
            writer.Write(record.FormatDateText());
            writer.RenderEndTag();
            if (!folder.IsLoaded())
            {
                writer.WriteBreak();
                writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Color, ColorFormatter.ToHtml(this.GetTheme().GetSubHeaderForeColor()));
                writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Span);
                writer.Write(record.FormatDateWith(DateFormat.WeekdayName));
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
        writer.RenderEndTag();
    }

    private void WriteTemplatesTable(System.Web.UI.HtmlTextWriter writer)
    {
        // Nothing is written when there are no active templates or the layout hides them.
        if ((this.ReportDetails.GetActiveTemplates().Length == 0) || (!this.GetLayout().GetShowTemplates()))
        {
            return;
        }
        writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Border, Strings.Get(607479508));
        writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Cellspacing, Strings.Get(607479500));
        writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Cellpadding, Strings.Get(607479508));
        writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.BorderColor, Strings.Get(607479492));
        writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.BorderStyle, Strings.Get(607479542));
        writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.BorderWidth, Strings.Get(607479522));
        writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Table);
        writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Tr);
        writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Colspan, 3.ToString());
        ColorFormatter.WriteCell(writer, Strings.Get(607479100), true);
        writer.RenderEndTag();
        writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Tr);
        ColorFormatter.WriteCell(writer, Strings.Get(607476019), true);
        ColorFormatter.WriteCell(writer, Strings.Get(607507077), true);
        ColorFormatter.WriteCell(writer, Strings.Get(607479121), true);
        writer.RenderEndTag();
        Category[] templates = this.ReportDetails.GetActiveTemplates();
        for (int index = 0; index < templates.Length; index++)
        {
            Category template = templates[index];
            writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Tr);
            ColorFormatter.WriteCell(writer, template.GetShortName(), true);
            ColorFormatter.WriteCell(writer, template.GetName(), false);
            // The description is HTML-encoded before one substring replacement and then written
            // raw, so the replacement text is not encoded again.
            string description = System.Web.HttpUtility.HtmlEncode(template.GetDescription()).Replace(Strings.Get(607515660), Strings.Get(607476013));
            writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Td);
            writer.Write(description);
            writer.RenderEndTag();
            writer.RenderEndTag();
        }
        this.WriteSpacerRow(writer, 3);
        writer.RenderEndTag();
    }

    /// <summary>
    /// Returns whether any rows were written, which RenderSection uses to avoid a double spacer.
    /// The count check uses ReportDetails, but the rows list the schedules of this folder's
    /// navigator.
    /// </summary>
    private bool WriteScheduleRows(System.Web.UI.HtmlTextWriter writer, Folder folder, System.Collections.Generic.List<DayRecord> records, int columnCount)
    {
        if ((this.ReportDetails.GetActiveSchedules().Length == 0) || (!this.GetLayout().GetShowSchedules()))
        {
            return false;
        }
        writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Tr);
        writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Colspan, columnCount.ToString());
        ColorFormatter.WriteCell(writer, Strings.Get(607479043), true);
        writer.RenderEndTag();
        foreach (Category2 schedule in folder.Navigator().GetActiveSchedules())
        {
            writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Tr);
            writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.BackgroundColor, ColorFormatter.ToHtml(this.GetTheme().GetScheduleBackColor()));
            ColorFormatter.WriteCell(writer, schedule.GetName(), true);
            foreach (DayRecord record in records)
            {
                writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Align, Strings.Get(607475979));
                writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Td);
                // Shows the record's quantity for the schedule's name when it has a line item for
                // it, and the placeholder string otherwise.
                if (record.HasLineItemFor(schedule))
                {
                    writer.Write(record.GetQuantityByName(schedule.GetName()));
                }
                else
                {
                    writer.Write(Strings.Get(607475992));
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
        this.WriteSpacerRow(writer, columnCount);
        return true;
    }
}
