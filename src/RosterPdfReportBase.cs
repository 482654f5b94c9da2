/*
 * Builds a PDF roster with MigraDoc and PdfSharpCore. RenderReport stores the settings, palette
 * and page options, then adds sections for each folder. Each section gets a title, a day table and
 * an optional template table. The day table holds a header band, rows from the subclass's
 * PopulateTable, and optional line-item rows. When gql() is positive, days are split into pages of
 * that size, and a page with more than seven days gets a custom width. The rendered file is saved
 * to settings.GetTitle() and opened with Process.Start. The protected getters return values set by
 * RenderReport.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using PdfSharpCore.Pdf;

internal abstract class RosterPdfReportBase : IReportBuilder
{
	protected Font DefaultFont;
	private EntityCatalog catalog;
	private ExportSettings request;
	private ColorPalette palette;
	private DisplayOptions2 pageOptions;

	/// <summary>
	/// Subclasses add their own rows to the day table. The header band and the day columns already
	/// exist when this is called.
	/// </summary>
	protected abstract void PopulateTable(Folder folder, List<DayRecord> days, Table table);

	protected ExportSettings GetRequest()
	{
		return request;
	}

	private void SetRequest(ExportSettings value)
	{
		request = value;
	}

	protected ColorPalette GetPalette()
	{
		return palette;
	}

	private void SetPalette(ColorPalette value)
	{
		palette = value;
	}

	protected DisplayOptions2 GetPageOptions()
	{
		return pageOptions;
	}

	private void SetPageOptions(DisplayOptions2 value)
	{
		pageOptions = value;
	}

	public ResultLog RenderReport(ExportSettings settings)
	{
		SetRequest(settings);
		SetPalette(settings.GetOptions());
		SetPageOptions(settings.GetTemplate());
		// The catalog comes from the first item only, so GetItems() must not be empty.
		// CreateTemplateTable uses this catalog for every folder.
		catalog = GetRequest().GetItems()[0].Navigator();
		Document document = new Document();
		document.Info.Title = string.IsNullOrEmpty(settings.GetOutputPath()) ? Strings.atg(607476075) : settings.GetOutputPath();
		document.Info.Subject = Strings.atg(607476075);
		document.Info.Author = Strings.atg(607515234);
		// Captured here so AddFittedText can measure category names against the document's normal
		// font.
		DefaultFont = document.Styles.Normal.Font;
		document.Styles[Strings.atg(607476104)].ParagraphFormat.AddTabStop(Strings.atg(607476155), TabAlignment.Center);
		foreach (Folder folder in settings.GetItems())
		{
			if (!folder.IsDataLoaded())
			{
				// Loaded folders skip rate preparation but still get sections.
				RateCalculator.Prepare(folder);
			}
			AddFolderSections(folder, document);
		}
		// Passing true asks the renderer for Unicode text encoding.
		PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
		renderer.Document = document;
		renderer.RenderDocument();
		renderer.PdfDocument.Save(settings.GetTitle());
		// Opens the saved file with whatever program the shell associates with it.
		Process.Start(settings.GetTitle());
		return new ResultLog();
	}

	/// <summary>
	/// Each call starts a new section, so every page chunk begins on a new page with its own
	/// footer.
	/// </summary>
	protected void AddSectionTitle(Document document, Folder folder, List<DayRecord> days, int pageIndex, int pageCount)
	{
		Section section = document.AddSection();
		AddPageFooter(section);
		string title = ItemLabelBuilder.FormatRangeLabel(GetRequest(), folder, days, pageIndex, pageCount);
		Paragraph paragraph = document.LastSection.AddParagraph(title);
		paragraph.Format.Font.Bold = true;
		paragraph.Format.Alignment = ParagraphAlignment.Center;
		paragraph.Format.SpaceAfter = Unit.FromCentimeter(0.75);
	}

	/// <summary>
	/// The first column is 2.5 cm wide for labels and each day column is 2.2 cm. The same widths
	/// are used in the page-width formula in AddFolderSections. Header cell 0 is left empty.
	/// </summary>
	private Table CreateDayTable(Folder folder, List<DayRecord> days)
	{
		Table table = new Table();
		table.Borders.Width = 0.75;
		Column firstColumn = table.AddColumn(Unit.FromCentimeter(2.5));
		firstColumn.Format.Alignment = ParagraphAlignment.Left;
		firstColumn.Shading.Color = Colors.LightGray;
		foreach (DayRecord day in days)
		{
			Column column = table.AddColumn(Unit.FromCentimeter(2.2f));
			column.Format.Alignment = ParagraphAlignment.Center;
		}
		Row headerRow = table.AddRow();
		headerRow.Shading.Color = DocumentExtensions.ToMigraDoc(GetPalette().yz());
		int cellIndex = 1;
		foreach (DayRecord day in days)
		{
			Cell cell = headerRow.Cells[cellIndex++];
			cell.AddParagraph(day.FormatDateText()).Format.Font.Color = DocumentExtensions.ToMigraDoc(GetPalette().zb());
			// A second header line with day and month is shown only for folders that are not
			// loaded.
			if (!folder.IsLoaded())
			{
				cell.AddParagraph(day.FormatDateWith(DateFormat.DayMonth)).Format.Font.Color = DocumentExtensions.ToMigraDoc(GetPalette().zd());
			}
		}
		return table;
	}

	/// <summary>
	/// Always adds a leading shaded row. It returns false right after that row when there are no
	/// active schedules or gqd() is off, and the caller then closes the table with another shaded
	/// row. Otherwise it adds a title row, one row per category and a closing shaded row.
	/// </summary>
	private bool AddLineItemRows(Folder folder, List<DayRecord> days, Table table)
	{
		AddHeaderRow(table);
		if (folder.Navigator().GetActiveSchedules().Length == 0 || !GetPageOptions().gqd())
		{
			return false;
		}
		Row titleRow = table.AddRow();
		titleRow.Format.Font.Bold = true;
		titleRow.Cells[0].AddParagraph(Strings.atg(607479043));
		// MergeRight = days.Count makes the title span the label column and every day column.
		titleRow.Cells[0].MergeRight = days.Count;
		foreach (Category2 category in folder.Navigator().GetActiveSchedules())
		{
			Row row = table.AddRow();
			DocumentExtensions.AddFittedText(DocumentExtensions.SetBold(row.Cells[0].AddParagraph(), true), category.har(), DefaultFont, 2.5f);
			row.Cells[0].Shading.Color = DocumentExtensions.ToMigraDoc(GetPalette().zl());
			int cellIndex = 1;
			foreach (DayRecord day in days)
			{
				// Days with no line item for the category leave their cell empty, but cellIndex
				// still moves forward so the columns stay aligned.
				if (day.HasLineItemFor(category))
				{
					row.Cells[cellIndex].AddParagraph(day.GetQuantityByName(category.har()).ToString());
					row.VerticalAlignment = VerticalAlignment.Center;
				}
				cellIndex++;
			}
		}
		AddHeaderRow(table);
		return true;
	}

	/// <summary>
	/// Returns null when there are no active templates or gqh() is off, and the caller then adds no
	/// table.
	/// </summary>
	private Table CreateTemplateTable()
	{
		if (catalog.GetActiveTemplates().Length == 0 || !GetPageOptions().gqh())
		{
			return null;
		}
		Table table = new Table();
		table.Borders.Width = 0.75;
		table.AddColumn();
		table.AddColumn();
		table.AddColumn(Unit.FromCentimeter(8));
		Row titleRow = table.AddRow();
		titleRow.Format.Font.Bold = true;
		titleRow.Cells[0].AddParagraph(Strings.atg(607479100));
		// MergeRight = 2 spans all three columns.
		titleRow.Cells[0].MergeRight = 2;
		Row headerRow = table.AddRow();
		headerRow.Format.Font.Bold = true;
		headerRow.Cells[0].AddParagraph(Strings.atg(607476019));
		headerRow.Cells[1].AddParagraph(Strings.atg(607507077));
		headerRow.Cells[2].AddParagraph(Strings.atg(607479121));
		foreach (Category template in catalog.GetActiveTemplates())
		{
			Row row = table.AddRow();
			DocumentExtensions.SetBold(row.Cells[0].AddParagraph(), true).AddText(template.hat());
			row.Cells[1].AddParagraph().AddText(template.har());
			row.Cells[2].AddParagraph().AddText(template.djb().Replace(Strings.atg(607479106), Strings.atg(607515660)));
		}
		AddHeaderRow(table);
		return table;
	}

	/// <summary>
	/// Header and footer rows are empty 0.5 cm shaded bands that differ only in palette color.
	/// </summary>
	protected void AddHeaderRow(Table table)
	{
		AddShadedRow(table, DocumentExtensions.ToMigraDoc(GetPalette().zj()));
	}

	protected void AddFooterRow(Table table)
	{
		AddShadedRow(table, DocumentExtensions.ToMigraDoc(GetPalette().zn()));
	}

	protected void AddShadedRow(Table table, Color color)
	{
		Row row = table.AddRow();
		row.Shading.Color = color;
		row.Height = Unit.FromCentimeter(0.5);
	}

	private void AddFolderSections(Folder folder, Document document)
	{
		int pageCount = 1;
		// Example: gql() = 7 with 16 records gives fullPages = 2 with remainder 2, so pageCount =
		// 3. The pages then skip 0, 7 and 14 records and take 7, 7 and 2. If gql() is at least the
		// record count, pageCount stays 1.
		if (GetPageOptions().gql() > 0)
		{
			if (GetPageOptions().gql() < folder.Records().Length)
			{
				int fullPages = folder.Records().Length / GetPageOptions().gql();
				pageCount = folder.Records().Length % GetPageOptions().gql() == 0 ? fullPages : fullPages + 1;
			}
		}
		for (int page = 0; page < pageCount; page++)
		{
			List<DayRecord> days;
			int skip = page * GetPageOptions().gql();
			// A value of 0 means no paging, so all records go in one section.
			if (GetPageOptions().gql() == 0)
			{
				days = folder.Records().ToList();
			}
			else
			{
				days = folder.Records().Skip(skip).Take(GetPageOptions().gql()).ToList();
			}
			AddSectionTitle(document, folder, days, page, pageCount);
			Table table = CreateDayTable(folder, days);
			document.LastSection.Add(table);
			// This leading band sits above PopulateTable's rows. AddLineItemRows adds another band
			// right after them.
			AddHeaderRow(table);
			PopulateTable(folder, days, table);
			bool hasLineItems = AddLineItemRows(folder, days, table);
			if (!hasLineItems)
			{
				AddHeaderRow(table);
			}
			Table templateTable = CreateTemplateTable();
			if (templateTable != null)
			{
				document.LastSection.Add(templateTable);
			}
			// Example: 10 days give a width of 2.5 cm + 2.2 cm × 11 = 26.7 cm plus the right
			// margin. The height is fixed at 29.7 cm.
			if (days.Count > 7)
			{
				document.LastSection.PageSetup.PageWidth = Unit.FromCentimeter(2.5).Point + Unit.FromCentimeter(2.2f).Point * (days.Count + 1) + document.DefaultPageSetup.RightMargin.Point;
				document.LastSection.PageSetup.PageHeight = Unit.FromCentimeter(29.7);
			}
		}
	}

	private void AddPageFooter(Section section)
	{
		Paragraph paragraph = new Paragraph();
		paragraph.AddTab();
		paragraph.AddText(Strings.atg(607476145));
		paragraph.AddPageField();
		paragraph.AddText(Strings.atg(607476169));
		paragraph.AddNumPagesField();
		// With separate odd and even footers turned on, both footers are filled. The even one gets
		// a clone so each footer owns its own paragraph object.
		section.PageSetup.OddAndEvenPagesHeaderFooter = true;
		section.Footers.Primary.Add(paragraph);
		section.Footers.EvenPage.Add(paragraph.Clone());
	}
}
