/*
 * Holds a link label that paints a visual-styles tab page behind itself and a base for Excel sheet
 * reports. BuildSheet passes WriteAllSections to huw, which writes one header and item block per
 * folder, with page breaks between blocks, or a single header and totals block when the report is
 * hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using SOLMERENRoster.Properties;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// Link label that paints a visual-styles tab page behind itself.
/// </summary>
internal sealed class TabPageLinkLabel : LinkLabel
{
	/// <summary>
	/// Both sizes start at zero until set from outside and define the tab page rectangle drawn
	/// behind the label.
	/// </summary>
	private int tabPageWidth;

	private int tabPageHeight;

	protected override void OnPaintBackground(PaintEventArgs pea)
	{
		base.OnPaintBackground(pea);
		// Without visual style support the base background is kept and no tab page is drawn.
		if (!TabRenderer.IsSupported || !Application.RenderWithVisualStyles || !VisualStyleInformation.IsSupportedByOS || !VisualStyleInformation.IsEnabledByUser)
		{
			return;
		}
		Graphics graphics = pea.Graphics;
		// Offsetting by the negated location draws the tab page as if from the parent's origin, so
		// the label's background lines up with the page behind it.
		int x = -this.Location.X;
		int y = -this.Location.Y;
		TabRenderer.DrawTabPage(graphics, new Rectangle(x, y, GetTabPageWidth(), GetTabPageHeight()));
		if (this.Image != null)
		{
			// The image is drawn again because the tab page paint covers it.
			this.DrawImage(pea.Graphics, this.Image, this.ClientRectangle, this.RtlTranslateAlignment(this.ImageAlign));
		}
	}

	public int GetTabPageWidth()
	{
		return this.tabPageWidth;
	}

	public void SetTabPageWidth(int value)
	{
		this.tabPageWidth = value;
	}

	public int GetTabPageHeight()
	{
		return this.tabPageHeight;
	}

	public void SetTabPageHeight(int value)
	{
		this.tabPageHeight = value;
	}
}

/// <summary>
/// Subclasses write the item and totals rows; the returned row from WriteItemSection decides where
/// the next block starts.
/// </summary>
internal abstract class SheetReportBase : MergeType, IReportBuilder
{
	protected abstract int WriteItemSection(Folder folder, int row);

	protected abstract int WriteTotalsSection(int row);

	public ResultLog BuildSheet(ExportSettings settings)
	{
		return huw(settings, new Action(this.WriteAllSections));
	}

	protected void WriteAllSections()
	{
		// Row tracking example: num is 1, the caption goes on row 1, column titles on row 3, items
		// start at row 3; if WriteItemSection returns 10, the next block starts at 12.
		int num = 1;
		for (int i = 0; i < this.huq().GetItems().Length; i++)
		{
			Folder folder = this.huq().GetItems()[i];
			// Folders that are not yet loaded are prepared even when the report is hidden.
			if (!folder.IsDataLoaded())
			{
				// Loaded folders are not prepared, but their sections are still written.
				RateCalculator.Prepare(folder);
			}
			if (!this.huq().GetIsHidden())
			{
				this.WriteSectionHeader(folder, num, num + 2, 4);
				num = this.WriteItemSection(folder, num + 2) + 2;
				// No page break follows the last folder.
				if (i < this.huq().GetItems().Length - 1)
				{
					this.huk.HPageBreaks.Add(this.hux(num, 1, num, 1));
				}
			}
		}
		// Hidden reports get one header without a folder and a totals block starting two rows
		// below it.
		if (this.huq().GetIsHidden())
		{
			this.WriteSectionHeader(null, num, num + 2, 4);
			this.WriteTotalsSection(num + 2);
		}
	}

	/// <summary>
	/// Writes a merged, bold, centred caption across columns 2 to 7 of curRow and bold, centred
	/// column titles on curRowPlus2.
	/// </summary>
	protected void WriteSectionHeader(Folder folder, int curRow, int curRowPlus2, int startColumn)
	{
		string caption = ItemLabelBuilder.BuildSummaryLabel(this.huq(), folder);
		ExcelExtensions.MakeBold(ExcelExtensions.MergeWithoutAlerts(ExcelExtensions.SetCellValue(this.hux(curRow, 2, curRow, 7), caption), this.hui)).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
		// With startColumn 4 the titles fill columns 1 to 4: name, year, month and monthly price.
		this.huk.Cells[curRowPlus2, startColumn - 3] = Localizations.TitleStrings.GetString("RosterName");
		this.huk.Cells[curRowPlus2, startColumn - 2] = Localizations.TitleStrings.GetString("Year");
		this.huk.Cells[curRowPlus2, startColumn - 1] = Localizations.TitleStrings.GetString("Month");
		// The currency symbol from settings is inserted into the price title's format string.
		this.huk.Cells[curRowPlus2, startColumn] = string.Format(Localizations.TitleStrings.GetString("MonthlyPrice"), SOLMERENRoster.Properties.Settings.Default.CurrencySymbol);
		Excel.Range range = this.hux(curRowPlus2, 1, curRowPlus2, startColumn);
		range.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
		range.Font.Bold = true;
		this.hvb(curRowPlus2 + 1, startColumn);
	}
}
