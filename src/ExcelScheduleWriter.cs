/*
 * Writes a roster group as a grid: a header row of time-block columns, then one row per day with
 * its date in column 1 and, under each block column, who works it. A first pass gives each block
 * one column or two, and the day pass repeats that choice so data cells sit under their headers.
 * Borders and header styling come last, and the returned row is where following content may start.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using OfficeOpenXml;
using System.Drawing;


sealed class ExcelScheduleWriter : ExcelSectionWriter
{
    /// <summary>
    /// The header row is addOne + 3 and the day rows follow directly below it.
    /// </summary>
    protected override Int32 WriteBody(RosterGroup iq, List<DayRecord> lr, Int32 @addOne)
    {
        // Get the shift types in their order
        //
        List<TimeBlock> divisions = MemberHelpers.GetSortedItems(template, GetRequest());

        // Create Column Headings
        //
        var skipFist = addOne + 3;

        // Records, per time block, whether it was given two columns, so the day loop can reproduce
        // the header layout.
        Dictionary<TimeBlock, bool> shouldMergeUpDictionary = new Dictionary<TimeBlock, bool>();
        Int32 counter = 1;

        foreach (var d in divisions)
        {
            shouldMergeUpDictionary[d] = false;
            bool use2 = false;

            foreach (var r in lr)
            {
                // A block gets two columns as soon as any day has any entry of that style; the
                // remaining days are not checked after the first hit.
                if (r.GetAllEntries().Exists(b => b.GetStyle() == d))
                {
                    use2 = true;
                    shouldMergeUpDictionary[d] = true;
                    break;
                }
            }

            Int32 cols = use2 ? 2 : 1;

            for (int i = 0; i < cols; ++i)
            {
                // The counter starts at 1 and is incremented before use, so headers begin in
                // column 2 and column 1 is left for dates. Example: block A with entries and block
                // B without give headers in columns 2, 3 and 4.
                ++counter;    // col
                ExcelRange cell = worksheet.Cells[skipFist, counter];
                cell.Style.Numberformat.Format = IXmlRosterStatics.IXmlRosterStaticsFormateTimeCode;

                // Only the first of a block's two columns carries the extra localized suffix; the
                // second repeats the plain block text.
                if (i == 0 && cols == 2)
                {
                    cell.Value = d.GetPrimaryText() + IXmlRosterStatics.StrCellValueVertialCrossDot_Trap + LocalizedText.LookupTextOther(Strings.Resource_koodotot_bizifra_pKirot, new string[0]);
                }
                else
                {
                    cell.Value = d.GetPrimaryText();
                }

                cell.Style.Font.Bold = true;
                cell.Style.WrapText = true;
                ExcelRangeExtensions.SetFillColor(cell, GetColorScheme().GetHeaderColor());
                cell.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
            }
        }

        ++skipFist;

        // Write the days
        //
        int dayC = skipFist;
        var columnCount = 1;
        foreach (var rev in lr)
        {
            String head = DateTimeExtensions.ToFormattedDate(rev.GetDate(), DateFormat.Ordinal);

            // Template groups show only the ordinal date; real schedules append the weekday.
            if (!iq.IsTemplate())
            {
                head = head + IXmlRosterStatics.StrCellValueVertialCrossDot_Trap + rev.FormatDate(DateFormat.DayOfWeek);
            }

            var cell = GetCellRange(dayC, 1, dayC, 1);
            cell.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
            cell.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
            cell.Style.Font.Bold = true;
            ExcelRangeExtensions.SetFillColor(cell, GetColorScheme().GetDateColumnColor());
            cell.Value = head;

            // Reset for each day so every row walks the same columns as the header pass.
            columnCount = 1;
            foreach (var d in divisions)
            {
                bool shouldMergeUp = shouldMergeUpDictionary[d];

                for (int i = 0; i < (shouldMergeUp ? 2 : 1); ++i)
                {
                    // Fits the column the counter points at before it advances, so column 1 and
                    // then each earlier data column are fitted in turn.
                    worksheet.Column(columnCount).AutoFit(14);
                    ++columnCount;    // col

                    Booking2 rs = null;

                    // The first of two columns takes the day's first entry of that style from all
                    // entries; any other column uses FindEntry for the block.
                    if (shouldMergeUp && i == 0)
                    {
                        rs = rev.GetAllEntries().FirstOrDefault(b => b.GetStyle() == d);
                    }
                    else
                    {
                        rs = rev.FindEntry(d);
                    }

                    // Cells with no booking are left empty and unstyled; only filled cells get the
                    // booking's colour and centring.
                    if (rs != null)
                    {
                        bool hasText = false;
                        cell = worksheet.Cells[dayC, columnCount];
                        cell.Style.WrapText = true;

                        // The owner line comes first when the layout shows owners, and hasText
                        // then puts a separator before the first session.
                        if (GetPageLayout().ShowsOwner() && rs.GetOwner() != null)
                        {
                            string ownerText = string.Format(Strings.OutputXmls_OwnerFormat, rs.GetOwner().GetSecondaryText());
                            cell.RichText.Add(ownerText).Bold = false;
                            hasText = true;
                        }

                        foreach (WorkspaceSession session in rs.GetEntries())
                        {
                            TimeWindow range = session.GetOwnerRoot().GetDutyOrContractTimeRange(rs);

                            // Only sessions whose duty or contract range IsOnDayOf this day are
                            // listed in the cell.
                            if (range.IsOnDayOf(rev))
                            {
                                if (hasText)
                                {
                                    cell.RichText.Add(Strings.OutputXmls_Separator).Bold = false;
                                }

                                hasText = true;
                                cell.RichText.Add(session.GetOwnerName()).Bold = true;

                                // Names-only output drops the time range after each bold name.
                                if (!GetRequest().GetOptions().IsNamesOnly())
                                {
                                    cell.RichText.Add(Strings.OutputXmls_Separator + range.FormatRange()).Bold = false;
                                }
                            }
                        }

                        ExcelRangeExtensions.SetFillColor(cell, rs.GetColor());
                        cell.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                        cell.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    }
                }
            }

            ++dayC;
        }

        // add borders round
        //
        var borderRange = GetCellRange(skipFist, 1, dayC - 1, columnCount);
        // The border spans only the day rows, from the first day row to the last, across columns 1
        // to the final columnCount.
        SetOutsideBorder(borderRange, OfficeOpenXml.Style.ExcelBorderStyle.Thin);
        SetSideBorders(borderRange, OfficeOpenXml.Style.ExcelBorderStyle.Thin);
        StyleHeaderRow(dayC, columnCount);

        // Leaves one blank row after the last day: with addOne 1 the header is row 4, seven days
        // fill rows 5 to 11, dayC ends at 12 and 13 is returned.
        return dayC + 1;
    }
}
