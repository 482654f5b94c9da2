/*
 * Lays out a roster group's days as an Excel timetable. Each day gets a merged two-row heading and
 * one column per lane of non-overlapping bookings. Every row of the sheet stands for a quarter
 * hour, counted from the earliest start hour found across all the days. WriteBody places the
 * bookings, then calls SetTimeLine to write the hour labels down column 1 and sizes the rows and
 * columns of the whole block.
 */
using System;
using System.Collections.Generic;
using OfficeOpenXml;
using OfficeOpenXml.Style;

/// <summary>
/// Writes the timetable of a roster group to an Excel worksheet using EPPlus.
/// </summary>
internal sealed class TimetableSheetWriter : ExcelSectionWriter
{
    /// <summary>Writes the day headings, the bookings of each day and the hour timeline.</summary>
    /// <param name="group">The roster group being exported.</param>
    /// <param name="days">The days to write.</param>
    /// <param name="row">The first row to write to.</param>
    /// <returns>The row after the written section.</returns>
    protected override int WriteBody(RosterGroup group, List<DayRecord> days, int row)
    {
        int column;
        ExcelRange range;
        int headingRow = row;

        // Column 1 holds the hour timeline, so day columns start at 2; the headings use row and
        // row + 1, and the timeline begins two rows below row.
        column = 2;
        int timeRow = 2 + row;

        //Find the earliest start of all the days.
        TimeWindow span = ScheduleHelpers.SummarizeShifts(days.ToArray());
        // Every booking's row is measured from this earliest hour, so all the days share one
        // vertical scale.
        int startPeriodOfDay = span.GetStartHour();

        // laneCount counts lanes across all days, so 2 + laneCount is the sheet column of the
        // current lane; it advances in step with column.
        int laneCount = 0; //Keep track of the lanes written so far.
        int endRow;

        for (int i = 0; i < days.Count; i++)
        {
            DayRecord day = days[i];
            List<List<Booking2>> lanes = AssignmentPartitioner.GroupNonOverlapping(day);

            int laneWidth = lanes.Count;
            // A day with no bookings still takes one column for its heading; the increment at 730
            // keeps laneCount in step with column for that case.
            if (laneWidth == 0)
                laneWidth = 1;

            //First set the day heading.
            range = GetCellRange(headingRow, column, headingRow, column + laneWidth - 1);
            ExcelRangeExtensions.MergeRange(range);
            range.Value = day.GetDateText();
            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            ExcelRangeExtensions.SetFillColor(range, GetRequest().ExcelHeading().Fill());
            range.Style.Font.Color.SetColor(GetRequest().ExcelHeading().FontColor());
            range.Style.Font.Bold = true;

            range = GetCellRange(headingRow + 1, column, headingRow + 1, column + laneWidth - 1);
            ExcelRangeExtensions.MergeRange(range);
            // For template groups the second heading row is still merged and styled but left
            // without a date.
            if (!group.IsTemplate())
                worksheet.Cells[headingRow + 1, column].Value = day.FormatDate(DateFormat.Heading);

            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            ExcelRangeExtensions.SetFillColor(range, GetRequest().ExcelHeading().Fill());
            range.Style.Font.Color.SetColor(GetRequest().ExcelHeading().FontColorSecondary());
            range.Style.Font.Bold = true;

            range = GetCellRange(headingRow, column, headingRow + 1, column + laneWidth - 1);
            SetOutsideBorder(range, ExcelBorderStyle.Thin);

            column += laneWidth;

            if (lanes.Count == 0)
                ++laneCount;

            foreach (List<Booking2> lane in lanes)
            {
                foreach (Booking2 booking in lane)
                {
                    int cellRow = timeRow;
                    int cellColumn = 2 + laneCount;
                    int length;

                    //Convert times to quarter hours, then to rows on the timeline.
                    if (!booking.GetPeriod().IsStartDaySet())
                    {
                        // Hours become quarter-hour rows; the extra 0.0333 h (two minutes) stops a
                        // value just below a whole quarter from truncating down, e.g. 1.5 h gives
                        // (1.5 + 0.033) * 4 = 6.13, so 6 rows.
                        length = (int)((booking.GetPeriod().GetDurationHours() + 0.033333335f) * 4f);
                        // Quarter-hour offset from the timeline start: a 9:30 start with an
                        // earliest hour of 8 gives (9.5 - 8) * 4 = 6 rows below timeRow.
                        cellRow += (int)((booking.GetPeriod().GetStartHour() + booking.GetPeriod().GetStartMinute() / 60d - startPeriodOfDay) * 4d);
                    }
                    else if (ReferenceEquals(booking.GetSchedule(), day))
                    {
                        // The booking's own day: it keeps its start row but its length only runs
                        // to the end of that day.
                        length = (int)((booking.GetPeriod().HoursUntilEndOfDay() + 0.033333335f) * 4f);
                        cellRow += (int)((booking.GetPeriod().GetStartHour() + booking.GetPeriod().GetStartMinute() / 60d - startPeriodOfDay) * 4d);
                    }
                    else
                    {
                        // A booking listed under a day other than its own schedule stays at the
                        // top row of the timeline, with a length taken from HoursPastEndHour.
                        length = (int)((booking.GetPeriod().HoursPastEndHour() + 0.033333335f) * 4f);
                    }

                    // The first row of the block holds the title; the remaining length - 1 rows
                    // are merged below it for the owner names.
                    range = GetCellRange(cellRow, cellColumn, cellRow, cellColumn);
                    range.Style.Numberformat.Format = "DDD hh:mm AM/PM";
                    range.Value = booking.GetTitle();
                    range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    SetOutsideBorder(range, ExcelBorderStyle.Thin);

                    // The leading newline separates the names from the title when both share one
                    // cell in the single-row case.
                    string text = "\n";
                    foreach (WorkspaceSession session in booking.GetEntries())
                    {
                        text = text + session.GetOwnerName() + "\n";
                    }

                    if (length > 1)
                    {
                        range = GetCellRange(cellRow + 1, cellColumn, cellRow + length - 1, cellColumn);
                        ExcelRangeExtensions.MergeRange(range);
                        ExcelRangeExtensions.SetFillColor(range, booking.GetColor());
                        SetOutsideBorder(range, ExcelBorderStyle.Thin);
                        range.Style.VerticalAlignment = ExcelVerticalAlignment.Distributed;
                        range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        range.Value = string.Empty;
                        range.Value = text;
                    }
                    else
                        range.Value = booking.GetTitle() + text;
                }
                // The lane column advances only after all of the lane's bookings are written, so
                // they share one column.
                ++laneCount;
            }
        }

        //Set the final positioning
        {
            // endRow comes back as the row just after the last hour block, which bounds the sizing
            // below.
            SetTimeLine(timeRow, startPeriodOfDay, out endRow);

            range = GetCellRange(timeRow, 1, endRow, column);
            {
                for (int i = timeRow; i < endRow; i++)
                    range.Worksheet.Row(i).Height = 7d;

                // column is one past the last day column here, so that extra column is sized as
                // well.
                for (int i = 1; i <= column; i++)
                    range.Worksheet.Column(i).Width = ReportBase3.RoundTime(7d);

                range.Style.Font.Size = 8f;
            }
            // One blank row is left between this section and whatever is written next.
            return endRow + 1;
        }
    }

    /// <summary>
    /// Used to create the timeline.
    /// </summary>
    /// <param name="time">First row to work with.</param>
    /// <param name="eT">The earliest hour of the timeline.</param>
    /// <param name="fourMinutesAfter">The row after the last hour of the timeline.</param>
    private void SetTimeLine(int time, int eT, out int fourMinutesAfter)
    {
        ExcelRange cell;
        int currentRow = time;
        fourMinutesAfter = currentRow;
        // hours is read once per hour from eT to 23, so it must hold at least 24 - eT labels.
        List<string> hours = ScheduleHelpers.HourLabels(eT);
        int i = 0;

        // Each hour takes four merged rows, one per quarter, matching the * 4 arithmetic in
        // WriteBody; starting at 8 gives 16 hours and 64 rows.
        for (int hour = eT; hour < 24; hour++)
        {
            cell = GetCellRange(currentRow, 1, currentRow + 4 - 1, 1);
            ExcelRangeExtensions.MergeRange(cell);
            cell.Value = hours[i++];
            currentRow += 4;
            cell.Style.VerticalAlignment = ExcelVerticalAlignment.Top;
            fourMinutesAfter = currentRow;
        }

        SetOutsideBorder(GetCellRange(time, 1, currentRow - 1, 1), ExcelBorderStyle.Thin);
        GetCellRange(time, 1, currentRow - 1, 1).Style.Border.Right.Style = ExcelBorderStyle.Thin;
    }
}
