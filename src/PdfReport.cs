/*
 * Builds a PDF of roster tables with MigraDoc and saves it to the request's output path. CreatePdf
 * stores the request, palette and layout in fields that subclasses read through the protected
 * getters. It then adds one section per roster group, or a single empty section in draft mode,
 * renders the document and opens the saved file. Each section gets a centred heading, then a
 * four-column table holding a caption row and a header-colored shaded row. The subclass's
 * FillTable or FillEmptyTable then appends the body rows.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

internal abstract class PdfReport : ReportBase2
{
    /// <summary>
    /// The Normal style's font, captured in CreatePdf before any page is built, so subclasses have
    /// it while they fill tables.
    /// </summary>
    protected MigraDocCore.DocumentObjectModel.Font font;
    private Document2 m_CurrentDep;
    private ReportRequest m_ExportProperties;
    private ColorScheme m_StyleProperties;
    private SessionOptions m_ManagerSignature;

    /// <summary>
    /// Called once per group in non-draft mode, after the caption row and the shaded header row
    /// already exist; implementations append their rows to the table.
    /// </summary>
    protected abstract void FillTable(RosterGroup aGroup, MigraDocCore.DocumentObjectModel.Tables.Table aTable);
    /// <summary>
    /// Called instead of FillTable for the single page of a draft export, where no group is passed.
    /// </summary>
    protected abstract void FillEmptyTable(MigraDocCore.DocumentObjectModel.Tables.Table aTable);

    protected ReportRequest GetRequest()
    {
        return this.m_ExportProperties;
    }

    private void SetRequest(ReportRequest a)
    {
        this.m_ExportProperties = a;
    }

    protected ColorScheme GetColorScheme()
    {
        return this.m_StyleProperties;
    }

    private void SetColorScheme(ColorScheme a)
    {
        this.m_StyleProperties = a;
    }

    protected SessionOptions GetPageLayout()
    {
        return this.m_ManagerSignature;
    }

    private void SetPageLayout(SessionOptions a)
    {
        this.m_ManagerSignature = a;
    }

    /// <summary>
    /// Explicit implementation, so callers holding a ReportBase2 reach CreatePdf through Export.
    /// </summary>
    ValidationReport ReportBase2.Export(ReportRequest request) => CreatePdf(request);

    public ValidationReport CreatePdf(ReportRequest aExportProperties)
    {
        this.SetRequest(aExportProperties);
        this.SetColorScheme(aExportProperties.GetPalette());
        this.SetPageLayout(aExportProperties.GetLayout());
        // Takes the host of the first group, so the request must carry at least one group.
        this.m_CurrentDep = this.GetRequest().GetGroups()[0].GetHost();
        MigraDocCore.DocumentObjectModel.Document builder = new MigraDocCore.DocumentObjectModel.Document();
        builder.Info.Subject = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000291061), new string[] { ResourceStrings.GetString(2000336770) });
        builder.Info.Title = string.IsNullOrEmpty(aExportProperties.GetSubject()) ? builder.Info.Subject : aExportProperties.GetSubject();
        builder.Info.Author = ResourceStrings.GetString(2000336770);
        this.font = builder.Styles.Normal.Font;
        // Groups without shifts are prepared even in draft mode, although only non-draft mode
        // gives each group its own page.
        foreach (RosterGroup group in aExportProperties.GetGroups())
        {
            if (!group.HasShifts())
            {
                PayCalculator.PrepareRosterRules(group);
            }
            if (!aExportProperties.GetIsDraft())
            {
                this.AddPdfPage(group, builder);
            }
        }
        if (aExportProperties.GetIsDraft())
        {
            this.AddPdfPage(null, builder);
        }
        // MigraDoc resolves styles at render time, so changing this style's font after the pages
        // are built still takes effect, provided it happens before RenderDocument.
        builder.Styles[ResourceStrings.GetString(2000291047)].Font.Name = ResourceStrings.GetString(2000290832);
        // The true argument asks MigraDoc for Unicode text encoding in the PDF.
        MigraDocCore.Rendering.PdfDocumentRenderer renderer = new MigraDocCore.Rendering.PdfDocumentRenderer(true);
        renderer.Document = builder;
        renderer.RenderDocument();
        ValidationReport item = new ValidationReport();
        // Only access denial is caught; it becomes a report error naming the path, and the file is
        // then not opened. Other save exceptions propagate to the caller.
        try
        {
            renderer.PdfDocument.Save(aExportProperties.GetOutputPath());
        }
        catch (UnauthorizedAccessException exception)
        {
            ErrorLog.LogException(exception);
            item.AddErrorWithArgs(ResourceStrings.GetString(2000302062), new string[] { aExportProperties.GetOutputPath() });
            return item;
        }
        // Reached only after a successful save; this method has added no errors to the returned
        // report.
        Process.Start(aExportProperties.GetOutputPath());
        return item;
    }

    /// <summary>
    /// Every call starts a new section, so each group lands in its own section. aGroup is null for
    /// the draft page and is passed on unchanged.
    /// </summary>
    protected void AddSectionHeader(MigraDocCore.DocumentObjectModel.Document aDocument, RosterGroup aGroup)
    {
        aDocument.AddSection();
        string headerText = MemberHelpers.FormatSpecifier(this.GetRequest(), aGroup);
        MigraDocCore.DocumentObjectModel.Paragraph paragraph = aDocument.LastSection.AddParagraph(headerText);
        paragraph.Format.Font.Bold = true;
        paragraph.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
        paragraph.Format.SpaceAfter = MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(0.75);
    }

    /// <summary>
    /// Returns a table 10.9 cm wide: a 2.5 cm grey left-aligned column plus three centred columns
    /// of about 2.8 cm each. It holds one caption row, and the last caption is formatted with the
    /// configured currency symbol.
    /// </summary>
    private MigraDocCore.DocumentObjectModel.Tables.Table DrawTableHeader(RosterGroup aGroup)
    {
        MigraDocCore.DocumentObjectModel.Tables.Table table = new MigraDocCore.DocumentObjectModel.Tables.Table();
        table.Borders.Width = 0.75;
        MigraDocCore.DocumentObjectModel.Tables.Column column = table.AddColumn(MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(2.5));
        column.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
        column.Shading.Color = MigraDocCore.DocumentObjectModel.Colors.LightGray;
        MigraDocCore.DocumentObjectModel.Tables.Column column2 = table.AddColumn(MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(2.799999952316284));
        column2.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
        MigraDocCore.DocumentObjectModel.Tables.Column column3 = table.AddColumn(MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(2.799999952316284));
        column3.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
        MigraDocCore.DocumentObjectModel.Tables.Column column4 = table.AddColumn(MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(2.799999952316284));
        column4.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
        MigraDocCore.DocumentObjectModel.Tables.Row row = table.AddRow();
        row.Cells[0].AddParagraph(LocalizedText.LookupTextOther(ResourceStrings.GetString(2000302076), new string[0]));
        row.Cells[1].AddParagraph(LocalizedText.LookupTextOther(ResourceStrings.GetString(2000302062), new string[0]));
        row.Cells[2].AddParagraph(LocalizedText.LookupTextOther(ResourceStrings.GetString(2000301848), new string[0]));
        MigraDocCore.DocumentObjectModel.Tables.Cell cell = row.Cells[3];
        string text = ResourceStrings.GetString(2000301834);
        string[] textArgs = new string[] { SOLMERENRoster.Properties.Settings.Default.CurrencySymbol };
        cell.AddParagraph(LocalizedText.LookupTextOther(text, textArgs));
        return table;
    }

    protected void AddHeaderRow(MigraDocCore.DocumentObjectModel.Tables.Table aTable)
    {
        this.AddShadedRow(aTable, DocumentExtensions.ToMigraColor(this.GetColorScheme().GetHeaderColor()));
    }

    protected void AddFooterRow(MigraDocCore.DocumentObjectModel.Tables.Table aTable)
    {
        this.AddShadedRow(aTable, DocumentExtensions.ToMigraColor(this.GetColorScheme().GetFooterColor()));
    }

    /// <summary>
    /// Adds an empty row with a fixed height of 0.5 cm; AddHeaderRow and AddFooterRow call it with
    /// the scheme's header and footer colors.
    /// </summary>
    protected void AddShadedRow(MigraDocCore.DocumentObjectModel.Tables.Table aTable, MigraDocCore.DocumentObjectModel.Color aColor)
    {
        MigraDocCore.DocumentObjectModel.Tables.Row row = aTable.AddRow();
        row.Shading.Color = aColor;
        row.Height = MigraDocCore.DocumentObjectModel.Unit.FromCentimeter(0.5);
    }

    /// <summary>
    /// The table is placed in the section before any rows are added, and the header-colored row
    /// always comes before the body rows from FillTable or FillEmptyTable.
    /// </summary>
    private void AddPdfPage(RosterGroup aGroup, MigraDocCore.DocumentObjectModel.Document aDocument)
    {
        this.AddSectionHeader(aDocument, aGroup);
        MigraDocCore.DocumentObjectModel.Tables.Table lTable = this.DrawTableHeader(aGroup);
        aDocument.LastSection.Add(lTable);
        this.AddHeaderRow(lTable);
        if (aGroup != null)
        {
            this.FillTable(aGroup, lTable);
        }
        else
        {
            this.FillEmptyTable(lTable);
        }
    }
}
