/*
 * Builds a roster report as a PDF with MigraDoc. CreatePdf stores the request, its palette and its
 * layout in fields, adds one or more sections per group, renders the document, saves it to the
 * request's output path and opens that file. AddGroup splits each group's days into page sets.
 * Each page set gets a section with a footer and heading, a day table with one header cell per
 * date, the subclass's AddBody rows, optional priority rows and an optional label table. The
 * helpers read the fields set at the start of CreatePdf, so they work only during that call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using PdfSharpCore.Pdf;

internal abstract class ReportBuilder : ReportBase2
{
    /// <summary>
    /// Taken from the Normal style in CreatePdf before any section exists. AddPriorityRows passes
    /// it to AddTextWrapped together with the 2.5 cm first-column width.
    /// </summary>
    protected Font DefaultFont;
    /// <summary>
    /// Set from the first group only, so CreateLabelTable lists that group's label styles under
    /// every group's pages.
    /// </summary>
    private Document2 host;
    private ReportRequest request;
    private ColorScheme palette;
    private SessionOptions layout;

    /// <summary>
    /// Writes the rows that are specific to the kind of report.
    /// </summary>
    protected abstract void AddBody(RosterGroup group, List<DayRecord> days, Table table);

    protected ReportRequest GetRequest()
    {
        return this.request;
    }

    private void SetRequest(ReportRequest value)
    {
        this.request = value;
    }

    protected ColorScheme GetPalette()
    {
        return this.palette;
    }

    private void SetPalette(ColorScheme value)
    {
        this.palette = value;
    }

    protected SessionOptions GetLayout()
    {
        return this.layout;
    }

    private void SetLayout(SessionOptions value)
    {
        this.layout = value;
    }

    /// <summary>
    /// The interface's Export goes straight to CreatePdf.
    /// </summary>
    ValidationReport ReportBase2.Export(ReportRequest request) => CreatePdf(request);

    public ValidationReport CreatePdf(ReportRequest request)
    {
        SetRequest(request);
        SetPalette(request.GetPalette());
        SetLayout(request.GetLayout());

        // Needs at least one group: an empty array throws IndexOutOfRangeException here, before
        // any document is built.
        host = GetRequest().GetGroups()[0].GetHost();

        Document document = new Document();
        document.Info.Subject = LocalizedText.LookupTextOther(ResourceStrings.grv(2000290827), new string[] { ResourceStrings.grv(2000336770) });
        // A null or empty request subject makes the title fall back to the localized subject built
        // above.
        document.Info.Title = (string.IsNullOrEmpty(request.GetSubject())) ? document.Info.Subject : request.GetSubject();
        document.Info.Author = ResourceStrings.grv(2000336770);
        DefaultFont = document.Styles.Normal.Font;

        document.Styles[ResourceStrings.grv(2000290869)].ParagraphFormat.AddTabStop(ResourceStrings.grv(2000290854)
                , TabAlignment.Center);

        //Define the pages for each group.  One document represents all groups.
        foreach (RosterGroup currentGroup in request.GetGroups())
        {
            // Groups without shifts have their roster rules prepared first, so AddGroup reads
            // shifts from a prepared group.
            if (!currentGroup.HasShifts())
            {
                PayCalculator.PrepareRosterRules(currentGroup);
            }

            AddGroup(currentGroup, document);
        }

        // This style change comes after all groups are added but before RenderDocument, which is
        // where the styles are applied.
        document.Styles[ResourceStrings.grv(2000291047)].Font.Name = ResourceStrings.grv(2000290832);

        // Create a renderer and prepare (=layout) the document
        PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
        renderer.Document = document;
        // Lays out the whole document; Save below writes the rendered PdfDocument.
        renderer.RenderDocument();

        // Save and display the document
        ValidationReport result = new ValidationReport();
        try
        {
            // Only UnauthorizedAccessException is turned into a report error; any other save
            // exception leaves the method.
            renderer.PdfDocument.Save(request.GetOutputPath());
        }
        catch (UnauthorizedAccessException ue)
        {
            ErrorLog.LogException(ue);
            result.AddErrorWithArgs(ResourceStrings.grv(2000302062), new string[] { request.GetOutputPath() });
            return result;
        }

        // Opens the file only after a successful save; the early return above skips this.
        Process.Start(request.GetOutputPath());

        return result;
    }

    /// <summary>
    /// Starts a new section with the footer and the heading of one page set of a group.
    /// </summary>
    protected void AddGroupHeader(Document document, RosterGroup currentGroup, List<DayRecord> days, int pageIndex, int pageCount)
    {
        Section section = document.AddSection();
        AddFooter(section);

        // The heading text depends on which page set this is, e.g. pageIndex 1 of pageCount 3.
        string paragraph_text = MemberHelpers.FormatLineRange(GetRequest(), currentGroup, days, pageIndex, pageCount);

        Paragraph paragraph_team_and_date = section.AddParagraph(paragraph_text);
        paragraph_team_and_date.Format.Font.Bold = true;
        paragraph_team_and_date.Format.Alignment = ParagraphAlignment.Center;
        paragraph_team_and_date.Format.SpaceAfter = Unit.FromCentimeter(0.75);
    }

    /// <summary>
    /// Column 0 is a 2.5 cm label column, then one 2.2 cm column per day; 5 days give 6 columns.
    /// Header cells therefore start at index 1.
    /// </summary>
    private Table CreateDayTable(RosterGroup currentGroup, List<DayRecord> days)
    {
        Table table = new Table();
        table.Borders.Width = (Unit)0.75;

        Column firstColumn = table.AddColumn(Unit.FromCentimeter(2.5));
        firstColumn.Format.Alignment = ParagraphAlignment.Left;
        firstColumn.Shading.Color = Colors.LightGray;

        Column dayColumn;
        foreach (DayRecord day in days)
        {
            dayColumn = table.AddColumn(Unit.FromCentimeter(2.2f));
            dayColumn.Format.Alignment = ParagraphAlignment.Center;
        }

        Row tableHeaderRow = table.AddRow();
        tableHeaderRow.Shading.Color = DocumentExtensions.ToMigraColor(GetPalette().GetPrimaryColor());

        int jdx = 1;
        Cell cell;
        foreach (DayRecord day in days)
        {
            cell = tableHeaderRow.Cells[jdx++];
            cell.AddParagraph(day.GetDateText()).Format.Font.Color = DocumentExtensions.ToMigraColor(GetPalette().GetSecondaryColor());
            // Template groups show only the date text, without the day name.
            if (!currentGroup.IsTemplate())
            {
                cell.AddParagraph(day.FormatDate(DateFormat.DayName)).Format.Font.Color = DocumentExtensions.ToMigraColor(GetPalette().GetAccentColor());
            }
        }
        return table;
    }

    /// <summary>
    /// Lists the priority items of the group and marks them per day.
    /// </summary>
    private bool AddPriorityRows(RosterGroup currentGroup, List<DayRecord> days, Table table)
    {
        // This separator is added even when the method returns false. AddGroup then adds another,
        // so a group without priorities ends with two separator rows.
        AddSeparatorRow(table);

        // Nothing more is written when the host has no active priority items or the layout's
        // visible flag is false.
        if (currentGroup.GetHost().GetActivePriorityItems().Length == 0 || !GetLayout().GetVisible())
        {
            return false;
        }

        Row dataTableRow = table.AddRow();
        dataTableRow.Format.Font.Bold = true;
        dataTableRow.Cells[0].AddParagraph(LocalizedText.LookupTextOther(ResourceStrings.grv(2000301876), new string[0]));
        // Spans the title across every day column, e.g. MergeRight 5 covers columns 1 to 5 for 5
        // days.
        dataTableRow.Cells[0].MergeRight = days.Count;

        Row priorityTableRow;
        int jdx;
        foreach (PriorityItem item in currentGroup.GetHost().GetActivePriorityItems())
        {
            priorityTableRow = table.AddRow();
            DocumentExtensions.AddTextWrapped(DocumentExtensions.SetBold(priorityTableRow.Cells[0].AddParagraph(), true), item.GetPrimaryText(), DefaultFont, 2.5f);
            priorityTableRow.Cells[0].Shading.Color = DocumentExtensions.ToMigraColor(GetPalette().GetHighlightColor());

            // Reset for each item and advanced for every day, whether or not it has a note, so
            // each note lands under its own date.
            jdx = 1;
            foreach (DayRecord day in days)
            {
                if (day.HasNoteFor(item))
                {
                    priorityTableRow.Cells[jdx].AddParagraph(day.FindNoteValue(item.GetPrimaryText()).ToString());
                    // Set on the whole row as soon as any day in it has a note.
                    priorityTableRow.VerticalAlignment = VerticalAlignment.Center;
                }
                jdx++;
            }
        }

        AddSeparatorRow(table);
        return true;
    }

    private Table CreateLabelTable()
    {
        // Returns null, which AddGroup skips, when there are no label styles or when the layout's
        // hidden flag is false.
        if (host.GetLabelStyles().Length == 0 || !GetLayout().GetHidden())
        {
            return null;
        }

        Table table = new Table();
        table.Borders.Width = (Unit)0.75;
        table.AddColumn();
        table.AddColumn();
        table.AddColumn(Unit.FromCentimeter(8.0));

        Row tableHeaderRow = table.AddRow();
        tableHeaderRow.Format.Font.Bold = true;
        tableHeaderRow.Cells[0].AddParagraph(LocalizedText.LookupTextOther(ResourceStrings.grv(2000301862), new string[0]));
        // Merges across the other two columns so the title fills all three.
        tableHeaderRow.Cells[0].MergeRight = 2;
        tableHeaderRow = table.AddRow();
        tableHeaderRow.Format.Font.Bold = true;
        tableHeaderRow.Cells[0].AddParagraph(LocalizedText.LookupTextOther(ResourceStrings.grv(2000302066), new string[0]));
        tableHeaderRow.Cells[1].AddParagraph(LocalizedText.LookupTextOther(ResourceStrings.grv(2000302008), new string[0]));
        tableHeaderRow.Cells[2].AddParagraph(LocalizedText.LookupTextOther(ResourceStrings.grv(2000301904), new string[0]));

        Row tableRow;
        foreach (LabelStyle label in host.GetLabelStyles())
        {
            tableRow = table.AddRow();
            DocumentExtensions.SetBold(tableRow.Cells[0].AddParagraph(), true).AddText(label.GetSecondaryText());
            tableRow.Cells[1].AddParagraph().AddText(label.GetPrimaryText());
            tableRow.Cells[2].AddParagraph().AddText(label.GetText().Replace(ResourceStrings.grv(2000331959), ResourceStrings.grv(2000337149)));
        }

        AddSeparatorRow(table);
        return table;
    }

    protected void AddSeparatorRow(Table table)
    {
        AddShadedRow(table, DocumentExtensions.ToMigraColor(GetPalette().GetHeaderColor()));
    }

    protected void AddBottomSeparatorRow(Table table)
    {
        AddShadedRow(table, DocumentExtensions.ToMigraColor(GetPalette().GetFooterColor()));
    }

    /// <summary>
    /// Both separator kinds use this: a 0.5 cm row whose only content is its colour.
    /// </summary>
    protected void AddShadedRow(Table table, Color colour)
    {
        Row row = table.AddRow();
        row.Shading.Color = colour;
        row.Height = Unit.FromCentimeter(0.5);
    }

    /// <summary>
    /// Writes one group, split into page sets of at most the configured number of days.
    /// </summary>
    private void AddGroup(RosterGroup currentGroup, Document document)
    {
        // One page set unless a positive per-page day count is smaller than the number of shifts.
        // Then it rounds up: 17 shifts at 7 give fullPages 2, remainder 3, pageCount 3.
        int pageCount = 1;
        if (GetLayout().GetPriority() > 0)
        {
            if (GetLayout().GetPriority() < currentGroup.GetShifts().Length)
            {
                int fullPages = currentGroup.GetShifts().Length / GetLayout().GetPriority();
                pageCount = currentGroup.GetShifts().Length % GetLayout().GetPriority() == 0 ? fullPages : fullPages + 1;
            }
        }

        for (int pageIndex = 0; pageIndex < pageCount; pageIndex++)
        {
            List<DayRecord> days;
            // Days already shown on earlier sets; page 2 of the 17-shift example skips 14 and
            // takes the last 3.
            int skip = pageIndex * GetLayout().GetPriority();
            // A per-page count of 0 puts every shift on the single page set.
            if (GetLayout().GetPriority() == 0)
            {
                days = currentGroup.GetShifts().ToList();
            }
            else
            {
                days = currentGroup.GetShifts().Skip(skip).Take(GetLayout().GetPriority()).ToList();
            }

            AddGroupHeader(document, currentGroup, days, pageIndex, pageCount);

            Table table = CreateDayTable(currentGroup, days);
            // Added to the section that AddGroupHeader just created, so the header call must come
            // first.
            document.LastSection.Add(table);
            AddSeparatorRow(table);

            AddBody(currentGroup, days, table);

            bool hasPriorities = AddPriorityRows(currentGroup, days, table);
            if (!hasPriorities)
            {
                AddSeparatorRow(table);
            }

            Table labelTable = CreateLabelTable();
            if (labelTable != null)
            {
                document.LastSection.Add(labelTable);
            }

            // Wide sets get a custom page width of 2.5 cm + 2.2 cm × (days + 1) + right margin,
            // with height fixed at 29.7 cm. For 10 days that is 26.7 cm plus the margin.
            if (days.Count > 7)
            {
                document.LastSection.PageSetup.PageWidth = (float)Unit.FromCentimeter(2.5)
                    + (float)Unit.FromCentimeter(2.2f) * (days.Count + 1)
                    + (float)document.DefaultPageSetup.RightMargin;
                document.LastSection.PageSetup.PageHeight = Unit.FromCentimeter(29.7);
            }
        }
    }

    private void AddFooter(Section section)
    {
        Paragraph date_time = new Paragraph();
        date_time.AddTab();
        // The localized footer text is followed by a separator resource, then the current page
        // number, another resource, and the total page count.
        date_time.AddText(LocalizedText.LookupTextOther(ResourceStrings.grv(2000290860),
                              new string[] { ResourceStrings.grv(2000336770), DateTimeExtensions.ToFormattedDate(DateTime.Today, DateFormat.LongDate) })
                          + ResourceStrings.grv(2000336555));

        date_time.AddPageField();
        date_time.AddText(ResourceStrings.grv(2000301452));
        date_time.AddNumPagesField();

        // With odd and even footers on, the even-page footer is separate, so it gets its own clone
        // of the paragraph.
        section.PageSetup.OddAndEvenPagesHeaderFooter = true;
        section.Footers.Primary.Add(date_time);
        section.Footers.EvenPage.Add(date_time.Clone());
    }
}
