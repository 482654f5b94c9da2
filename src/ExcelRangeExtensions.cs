/*
 * Chaining helpers for EPPlus ranges. Each one sets a single value or style and returns the same
 * range, for example range.SetCellValue("x").MergeRange().MakeBold().
 */
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;

internal static class ExcelRangeExtensions
{
	public static ExcelRange SetCellValue(this ExcelRange range, object value)
	{
		range.Value = value;
		return range;
	}

	public static ExcelRange MergeRange(this ExcelRange range)
	{
		range.Merge = true;
		return range;
	}

	public static ExcelRange MakeBold(this ExcelRange range)
	{
		range.Style.Font.Bold = true;
		return range;
	}

	public static ExcelRange SetFillColor(this ExcelRange range, Color color)
	{
		// EPPlus needs a fill pattern before a background colour can be set, so the solid pattern
		// is assigned first.
		range.Style.Fill.PatternType = ExcelFillStyle.Solid;
		range.Style.Fill.BackgroundColor.SetColor(color);
		return range;
	}
}
