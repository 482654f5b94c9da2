/*
 * Builds an HTML report from a ReportRequest. CreateReport stores the request, palette and layout
 * in fields, renders each RosterGroup through RenderRecord, and joins the results with separators.
 * RenderRecord splits a group's shifts into column batches sized by the layout priority. For each
 * batch it writes a caption and a bordered table with date headers, then the subclass's WriteBody
 * rows. When the request has no source it also adds notes rows and a label table. Every helper
 * reads the shared fields, so CreateReport must run before any rendering, and the finished markup
 * is returned in a ValidationReport.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

/// <summary>
///   Summary description for MultipleTableHTML.
/// </summary>
internal abstract class ReportWriterBase : ReportBase2
{
    /// <summary>
    /// Host document of the first group, set by CreateReport; WriteCommonTable reads its label
    /// styles and WriteRecordRows checks its active priority items against it.
    /// </summary>
    protected Document2 reportData;
    private ReportRequest request;
    private ColorScheme scheme;
    private SessionOptions sessionOptions;

    /// <summary>
    /// Subclasses write the body rows for one batch of records; it runs inside the open table,
    /// after the header row and a spacer row and before the optional notes rows, so it must leave
    /// its tags balanced.
    /// </summary>
    protected abstract void WriteBody(RosterGroup group, System.Collections.Generic.List<DayRecord> records, HtmlReportWriter writer);

    protected ReportRequest GetOptions() { return this.request; }
    protected void SetOptions(ReportRequest value) { this.request = value; }

    protected ColorScheme GetStyle() { return this.scheme; }
    protected void SetStyle(ColorScheme value) { this.scheme = value; }

    protected SessionOptions GetLayout() { return this.sessionOptions; }
    protected void SetLayout(SessionOptions value) { this.sessionOptions = value; }

    /// <summary>
    /// The interface entry point forwards straight to CreateReport, so both paths set up the same
    /// shared state.
    /// </summary>
    ValidationReport ReportBase2.Export(ReportRequest request) => CreateReport(request);

    public ValidationReport CreateReport(ReportRequest request)
    {
        // Index 0 is read without a length check, so an empty group array throws here before any
        // field is set.
        reportData = request.GetGroups()[0].GetHost();
        SetOptions(request);
        SetStyle(request.GetPalette());
        SetLayout(request.GetLayout());

        // Passed as the second format argument when the report is written to a file.
        string text = ResourceStrings.grv(2000291457);

        var output = new ValidationReport();
        string bodyText = string.Empty;


        for (int i = 0; i < request.GetGroups().Length; i++)
        {
            RosterGroup file = request.GetGroups()[i];
            // Groups reporting no shifts are passed to PayCalculator.PrepareRosterRules before
            // they are rendered.
            if (!file.HasShifts())
            {
                PayCalculator.PrepareRosterRules(file);
            }
            bodyText += RenderRecord(file);

            // Separators go only between groups: with three groups one is appended after index 0
            // and one after index 1, and the separator string depends on whether a source is set.
            if (i < request.GetGroups().Length - 1)
            {
                if (!request.HasSource())
                {
                    bodyText += ResourceStrings.grv(2000296590);
                }
                else
                {
                    bodyText += ResourceStrings.grv(2000291393);
                }
            }
        }

        // With a source, RenderRecord skips the label table, so one shared label table is appended
        // once after all groups.
        if (request.HasSource())
        {
            using (var stringWriter = new System.IO.StringWriter())
            {

                var innerWriter = new HtmlReportWriter(stringWriter);
                innerWriter.Write(ResourceStrings.grv(2000291453));
                WriteCommonTable(innerWriter);
                bodyText += stringWriter.ToString();
                stringWriter.Close();
            }
        }

        // File output needs both the sorted flag and a non-empty path; the body is formatted into
        // the file, which is then started through the shell, while the returned body stays
        // unwrapped.
        if (request.GetIsSorted() && !string.IsNullOrEmpty(request.GetOutputPath()))
        {
            using (var outputWriter = new System.IO.StreamWriter(request.GetOutputPath()))
            {
                outputWriter.Write(ResourceStrings.grv(2000291218), bodyText, text);
            }
            System.Diagnostics.Process.Start(request.GetOutputPath());
        }
        else if (this is TimetableHtmlRenderer) //Only show the HTML for the preview
        {

            bodyText = string.Format(ResourceStrings.grv(2000291091), bodyText);
        }

        // Set in every branch, so the caller always receives the body markup, wrapped only on the
        // preview branch.
        output.SetContext(bodyText);

        return output;


    }



    protected virtual string RenderRecord(RosterGroup group)
    {

        #region Setup
        var stringWriter = new System.IO.StringWriter(); //Writer which prints to StringBuilder
        var writer = new HtmlReportWriter(stringWriter); //Wraps around stringWriter and writes in HTML format

        //If a group needs multiple tables, this works out how many are needed
        int numberofTables = 1;
        // Priority is the maximum number of shift columns per table. With 10 shifts and priority
        // 4, exactTables is 2 and the remainder 2 adds one, giving 3 tables; priority 0, or a
        // priority of at least the shift count, keeps a single table.
        if (GetLayout().GetPriority() > 0)
        {
            if (GetLayout().GetPriority() < group.GetShifts().Length)
            {
                int exactTables = group.GetShifts().Length / GetLayout().GetPriority();
                numberofTables = group.GetShifts().Length % GetLayout().GetPriority() == 0 ? exactTables : exactTables + 1;
            }
        }

        for (int tableNo = 0; tableNo < numberofTables; tableNo++)
        {
            var fileAbsentees = new System.Collections.Generic.List<DayRecord>();
            // Offset of this batch: table 2 with priority 4 skips 8 shifts, and Take then yields
            // only the 2 left over.
            int persons = tableNo * GetLayout().GetPriority();
            // Priority 0 means no splitting, so the only table gets every shift.
            if (GetLayout().GetPriority() == 0)
            {
                fileAbsentees = group.GetShifts().ToList();
            }
            else
            {
                fileAbsentees = group.GetShifts().Skip(persons).Take(GetLayout().GetPriority()).ToList();
            }

            WriteCaption(writer, group, fileAbsentees, tableNo, numberofTables);

            // The check does not depend on tableNo, so it fires on the first batch: a group that
            // does not own the requested source gets its caption and a message, then the writer is
            // closed and the method returns without writing any table.
            if (GetOptions().HasSource() && !PlacementExtensions.HasOwnedItem(group, GetOptions().GetSource()))
            {
                writer.Write(ResourceStrings.grv(2000291183) + LocalizedText.LookupTextOther(ResourceStrings.grv(2000290971)) + ResourceStrings.grv(2000290949));

                writer.Close();
                return stringWriter.ToString();
            }
            else
            {
                // HtmlTextWriter queues these attributes and styles for the next RenderBeginTag,
                // so they land on the table tag.
                writer.AddAttribute(HtmlTextWriterAttribute.Border, ResourceStrings.grv(2000305050));
                writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, ResourceStrings.grv(2000337471));
                writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, ResourceStrings.grv(2000305050));
                writer.AddStyleAttribute(HtmlTextWriterStyle.BorderColor, ResourceStrings.grv(2000290998));
                writer.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, ResourceStrings.grv(2000290976));
                writer.AddStyleAttribute(HtmlTextWriterStyle.BorderWidth, ResourceStrings.grv(2000290988));
                writer.RenderBeginTag(HtmlTextWriterTag.Table);
            }

            #endregion
            #region Main tables

            // For example, 4 records give 5 columns; the count drives the colspan of every spacer
            // row.
            int numberOfColumns = fileAbsentees.Count + 1; //Add one for the titles
            WriteColumnHeaders(writer, fileAbsentees, group);

            WriteSpacerRow(writer, numberOfColumns);
            WriteBody(group, fileAbsentees, writer);

            // Stays false when a source is set or when WriteRecordRows wrote nothing.
            bool atLeastOneRecord = false;
            if (!GetOptions().HasSource())
            {
                WriteSpacerRow(writer, numberOfColumns);
                atLeastOneRecord = WriteRecordRows(writer, group, fileAbsentees, numberOfColumns);
            }
            writer.RenderEndTag(); //Close table

            #endregion

            // WriteRecordRows ends with its own spacer, so an extra one is written only when it
            // produced nothing; the label table then follows each batch, whereas with a source one
            // spacer is written here and the label table is left to CreateReport.
            if (!GetOptions().HasSource())
            {
                if (!atLeastOneRecord)
                {
                    WriteSpacerRow(writer, numberOfColumns);
                }
                WriteCommonTable(writer);
            }
            else
            {
                WriteSpacerRow(writer, numberOfColumns);
            }

            // Separator between batches, picked by the same source rule as between groups in
            // CreateReport.
            if (tableNo != numberofTables - 1) //Blank spacer row
            {
                if (!GetOptions().HasSource())
                {
                    writer.Write(ResourceStrings.grv(2000296590));
                }
                else
                {
                    writer.Write(ResourceStrings.grv(2000291393));
                }
            }
        }

        writer.Close();
        return stringWriter.ToString();
    }

    protected void WriteSpacerRow(HtmlReportWriter writer, int columns)
    {
        WriteColoredSpacer(writer, GetStyle().GetHeaderColor(), columns);
    }

    protected void WriteColoredSpacer(HtmlReportWriter writer, System.Drawing.Color color, int columns)
    {
        // Attributes added after the row opens are queued for the next tag, so the colspan and
        // background end up on the single cell.
        writer.RenderBeginTag(HtmlTextWriterTag.Tr);
        writer.AddAttribute(HtmlTextWriterAttribute.Colspan, columns.ToString());
        writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Extensions2.ToHtml(color));
        writer.RenderBeginTag(HtmlTextWriterTag.Td);
        writer.Write(ResourceStrings.grv(2000294737));
        writer.RenderEndTag();
        writer.RenderEndTag();
    }

    /// <summary>
    ///  Caption above a table of the group's records
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="group"></param>
    /// <param name="records"></param>
    /// <param name="tableNo"></param>
    /// <param name="tableCount"></param>
    protected void WriteCaption(HtmlReportWriter writer, RosterGroup group, List<DayRecord> records, int tableNo, int tableCount)
    {
        // Centred block whose caption is bold and HTML-encoded, written only when the formatted
        // caption is non-empty; a line break always follows.
        writer.AddAttribute(HtmlTextWriterAttribute.Align, ResourceStrings.grv(2000300417));
        writer.RenderBeginTag(HtmlTextWriterTag.Div);

        string caption = MemberHelpers.FormatLineRange(GetOptions(), group, records, tableNo, tableCount);

        if (!string.IsNullOrEmpty(caption))
        {
            writer.RenderBeginTag(HtmlTextWriterTag.B);
            writer.WriteEncodedText(caption);
            writer.RenderEndTag();
        }

        writer.RenderEndTag();
        writer.WriteBreak();
    }

    /// <summary>
    /// The top of the table, a list of all records
    /// </summary>
    protected void WriteColumnHeaders(HtmlReportWriter writer, System.Collections.Generic.List<DayRecord> fileAbsentees, RosterGroup file)
    {
        // The empty first cell sits above the title column that body rows use.
        writer.RenderBeginTag(HtmlTextWriterTag.Tr);
        writer.RenderBeginTag(HtmlTextWriterTag.Td);
        writer.RenderEndTag();

        foreach (DayRecord person in fileAbsentees)
        {
            writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, ResourceStrings.grv(2000291034));
            writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Extensions2.ToHtml(GetStyle().GetPrimaryColor()));
            writer.AddAttribute(HtmlTextWriterAttribute.Align, ResourceStrings.grv(2000300417));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.AddStyleAttribute(HtmlTextWriterStyle.Color, Extensions2.ToHtml(GetStyle().GetSecondaryColor()));
            writer.RenderBeginTag(HtmlTextWriterTag.Span);

            writer.Write(person.GetDateText());

            writer.RenderEndTag();
            // Non-template groups get a second, accent-coloured line with the short date under the
            // date text.
            if (!file.IsTemplate())
            {
                writer.WriteBreak();
                writer.AddStyleAttribute(HtmlTextWriterStyle.Color, Extensions2.ToHtml(GetStyle().GetAccentColor()));
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.Write(person.FormatDate(DateFormat.Short));
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
        writer.RenderEndTag();
    }

    /// <summary>
    /// Displays the markup for the additional table of labels
    /// </summary>
    /// <param name="writer"></param>
    private void WriteCommonTable(HtmlReportWriter writer)
    {
        // Nothing is written when there are no label styles or when the layout's GetHidden returns
        // false.
        if (reportData.GetLabelStyles().Length == 0 || !GetLayout().GetHidden()) { return; }

        writer.AddAttribute(HtmlTextWriterAttribute.Border, ResourceStrings.grv(2000305050));
        writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, ResourceStrings.grv(2000337471));
        writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, ResourceStrings.grv(2000305050));
        writer.AddStyleAttribute(HtmlTextWriterStyle.BorderColor, ResourceStrings.grv(2000290998));
        writer.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, ResourceStrings.grv(2000290976));
        writer.AddStyleAttribute(HtmlTextWriterStyle.BorderWidth, ResourceStrings.grv(2000290988));
        writer.RenderBeginTag(HtmlTextWriterTag.Table);

        writer.RenderBeginTag(HtmlTextWriterTag.Tr);
        // Three matches the three cells written for each label row below.
        writer.AddAttribute(HtmlTextWriterAttribute.Colspan, 3.ToString());
        Extensions2.ApplyFormat(writer, LocalizedText.LookupTextOther(ResourceStrings.grv(2000301862)), true);
        writer.RenderEndTag();

        writer.RenderBeginTag(HtmlTextWriterTag.Tr);
        Extensions2.ApplyFormat(writer, LocalizedText.LookupTextOther(ResourceStrings.grv(2000302066)), true);
        Extensions2.ApplyFormat(writer, LocalizedText.LookupTextOther(ResourceStrings.grv(2000302008)), true);
        Extensions2.ApplyFormat(writer, LocalizedText.LookupTextOther(ResourceStrings.grv(2000301904)), true);
        writer.RenderEndTag();

        foreach (LabelStyle person in reportData.GetLabelStyles())
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            // The first two texts are encoded before formatting; the third is encoded, has one
            // resource string replaced by another, and is then written as is.
            Extensions2.ApplyFormat(writer, System.Net.WebUtility.HtmlEncode(person.GetSecondaryText()), true);
            Extensions2.ApplyFormat(writer, System.Net.WebUtility.HtmlEncode(person.GetPrimaryText()), false);
            string fieldText = System.Net.WebUtility.HtmlEncode(person.GetText()).Replace(ResourceStrings.grv(2000337149), ResourceStrings.grv(2000291009));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.Write(fieldText);
            writer.RenderEndTag();
            writer.RenderEndTag();
        }
        // The closing spacer spans the same three columns.
        WriteSpacerRow(writer, 3);
        writer.RenderEndTag();
    }

    /// <summary>
    /// Must match individual items to each record
    /// </summary>
    /// <param name="writer"></param>
    /// <param name="group"></param>
    /// <param name="records"></param>
    /// <param name="columns"></param>
    private bool WriteRecordRows(HtmlReportWriter writer, RosterGroup group, List<DayRecord> records, int columns)
    {

        // Returns false without output when the stored document has no active priority items or
        // the layout is not visible; the rows themselves come from this group's host.
        if (reportData.GetActivePriorityItems().Length == 0 || !GetLayout().GetVisible()) { return false; }

        writer.RenderBeginTag(HtmlTextWriterTag.Tr);
        writer.AddAttribute(HtmlTextWriterAttribute.Colspan, columns.ToString());
        Extensions2.ApplyFormat(writer, LocalizedText.LookupTextOther(ResourceStrings.grv(2000301876)), true);
        writer.RenderEndTag();

        // One row per priority item: its title cell, then for each record a centred cell holding
        // the record's note value or a placeholder.
        foreach (PriorityItem fosUsage in group.GetHost().GetActivePriorityItems())
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Extensions2.ToHtml(GetStyle().GetHighlightColor()));

            Extensions2.ApplyFormat(writer, fosUsage.GetPrimaryText(), true);

            foreach (DayRecord fileAbsentee in records)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Align, ResourceStrings.grv(2000300417));
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                if (fileAbsentee.HasNoteFor(fosUsage))
                {
                    writer.Write(fileAbsentee.FindNoteValue(fosUsage.GetPrimaryText()));
                }
                else
                {
                    writer.Write(ResourceStrings.grv(2000294737));
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        // Returning true tells RenderRecord that this closing spacer is already written.
        WriteSpacerRow(writer, columns);

        return true;
    }
}
