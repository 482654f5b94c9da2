/*
 * Subclass of MonthCalendar that paints over the native drawing after each message with code 15.
 * Highlight dates get orange cells, each booking's days get its entry's swatch colour, and today's
 * cell can get a red frame. The native control exposes no cell geometry, so the geometry is
 * inferred by probing with HitTest. ResetLayout measures one cell and the first weekday on every
 * resize. GetMonthOrigin finds and caches each visible month's top-left corner, and
 * GetDayRectangle computes a day's cell from that corner. Both arrays are walked in order and
 * abandoned at the first item starting after the view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class HighlightCalendar : System.Windows.Forms.MonthCalendar
{
    /// <summary>
    /// Cell size in pixels, as measured by ResetLayout. The sizes stay 0 if that measurement gives
    /// up early.
    /// </summary>
    private int cellWidth;
    private int cellHeight;
    /// <summary>
    /// Taken from the day of week of the leftmost date cell that ResetLayout finds.
    /// </summary>
    private DayOfWeek firstDayOfWeek;
    private bool customPaint;
    private DateTime displayStart;
    private DateTime displayEnd;
    /// <summary>
    /// Indexed directly by DateTime.Month from 1 to 12. The year is not part of the key, so
    /// GetMonthOrigin checks it again with a hit test before reusing an entry.
    /// </summary>
    private Point[] monthOrigins = new Point[13];
    /// <summary>
    /// Offsets in whole cells: the panel centre, then the four diagonal neighbours one cell away,
    /// then two cells away.
    /// </summary>
    private static Point[] probeOffsets = new Point[] { new Point(0, 0), new Point(-1, 1), new Point(1, 1), new Point(1, -1), new Point(-1, -1), new Point(-2, 2), new Point(2, 2), new Point(2, -2), new Point(-2, -2) };
    /// <summary>
    /// Expected in ascending start order, since the paint loop stops at the first booking that
    /// starts after the view.
    /// </summary>
    private Booking[] cellRanges;
    /// <summary>
    /// Expected in ascending date order for the same reason as the bookings.
    /// </summary>
    private DayRecord[] highlights;

    public HighlightCalendar()
    {
        this.customPaint = true;
        base.SizeChanged += new EventHandler(this.ResetLayout);
        // Measures the initial layout, since SizeChanged has not fired yet.
        this.ResetLayout(this, new EventArgs());
    }

    public Booking[] GetCellRanges()
    {
        return this.cellRanges;
    }

    public void SetCellRanges(Booking[] value)
    {
        this.cellRanges = value;
    }

    public DayRecord[] GetHighlights()
    {
        return this.highlights;
    }

    public void SetHighlights(DayRecord[] value)
    {
        this.highlights = value;
    }

    private void PaintHighlights(ref Message m)
    {
        // With false, the range also covers the trailing and leading days of the neighbouring
        // months shown in the grid.
        SelectionRange displayRange = base.GetDisplayRange(false);
        this.displayStart = displayRange.Start;
        this.displayEnd = displayRange.End;
        using (Graphics graphics = base.CreateGraphics())
        {
            // Each cell is first cleared with the background colour, then painted inside that
            // area.
            using (Brush brush = new SolidBrush(graphics.GetNearestColor(base.BackColor)))
            {
                if (this.GetHighlights() != null)
                {
                    foreach (DayRecord current in this.GetHighlights())
                    {
                        // Stopping here relies on the highlights being sorted by date.
                        if (DateTime.Compare(current.GetDate(), this.displayEnd) > 0)
                        {
                            break;
                        }
                        else if (DateTime.Compare(current.GetDate(), this.displayStart) >= 0)
                        {
                            using (Brush brush2 = new SolidBrush(graphics.GetNearestColor(System.Drawing.Color.Orange)))
                            {
                                Rectangle rectangle = this.GetDayRectangle(current.GetDate());
                                if (!rectangle.IsEmpty)
                                {
                                    // The coloured area is inset 2 pixels top and bottom. On the
                                    // selection start it also loses 2 pixels on the left, so the
                                    // native selection edge stays visible. A 20 by 16 cell at
                                    // (10,30) becomes (10,32,20,12), or (12,32,18,12) on the
                                    // selection start.
                                    Rectangle rect = Rectangle.Inflate(rectangle, 0, -2);
                                    if (DateTime.Compare(current.GetDate(), base.SelectionStart) == 0)
                                    {
                                        rect.X += 2;
                                        rect.Width -= 2;
                                    }
                                    graphics.FillRectangle(brush, rectangle);
                                    graphics.FillRectangle(brush2, rect);
                                    // The fill covers the native number, so the day is drawn
                                    // again, centred.
                                    TextRenderer.DrawText(graphics, current.GetDate().Day.ToString(), this.Font, rectangle, SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                                }
                            }
                        }
                    }
                }
                // Set only when today falls inside a visible booking, so the red frame appears
                // only on a booked today.
                Rectangle rectangle2 = Rectangle.Empty;
                if (this.GetCellRanges() != null)
                {
                    foreach (Booking current2 in this.GetCellRanges())
                    {
                        // A booking is skipped only when GetEnd() is before the view. Days of a
                        // partly visible range still go through GetDayRectangle.
                        if (DateTime.Compare(current2.GetStart(), this.displayEnd) > 0)
                        {
                            break;
                        }
                        else if (DateTime.Compare(current2.GetEnd(), this.displayStart) >= 0)
                        {
                            using (Brush brush3 = new SolidBrush(graphics.GetNearestColor(current2.GetEntry().GetSwatchColor())))
                            {
                                DateTime dateTime = current2.GetStart();
                                // Inclusive walk from GetStart() to GetEnd(), one cell per day.
                                while (DateTime.Compare(dateTime, current2.GetEnd()) <= 0)
                                {
                                    Rectangle rectangle3 = this.GetDayRectangle(dateTime);
                                    if (!rectangle3.IsEmpty)
                                    {
                                        if (DateTime.Compare(dateTime.Date, this.TodayDate) == 0)
                                        {
                                            rectangle2 = rectangle3;
                                        }
                                        Rectangle rect2 = Rectangle.Inflate(rectangle3, 0, -2);
                                        if (DateTime.Compare(dateTime, base.SelectionStart) == 0)
                                        {
                                            rect2.X += 2;
                                            rect2.Width -= 2;
                                        }
                                        if (DateTime.Compare(dateTime, base.SelectionEnd) == 0)
                                        {
                                            // The selection end loses 2 pixels on the right,
                                            // matching the left inset on the selection start.
                                            rect2.Width -= 2;
                                        }
                                        graphics.FillRectangle(brush, rectangle3);
                                        graphics.FillRectangle(brush3, rect2);
                                        TextRenderer.DrawText(graphics, dateTime.Day.ToString(), this.Font, rectangle3, SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                                    }
                                    dateTime = dateTime.AddDays(1.0);
                                }
                            }
                        }
                    }
                }
                if (this.ShowTodayCircle && !rectangle2.IsEmpty)
                {
                    using (Pen pen = new Pen(System.Drawing.Color.Red))
                    {
                        // Shrinking by one pixel keeps DrawRectangle's right and bottom edges
                        // inside the cell.
                        rectangle2.Width--;
                        rectangle2.Height--;
                        graphics.DrawRectangle(pen, rectangle2);
                    }
                }
            }
        }
    }

    private Rectangle GetDayRectangle(DateTime dttm)
    {
        Point point = this.GetMonthOrigin(dttm);
        if (point.IsEmpty)
        {
            return Rectangle.Empty;
        }
        // The first of the month's offset from firstDayOfWeek, wrapped into 0 to 6, gives the row
        // and column. With a Monday first day and a month starting on Wednesday the offset is 2.
        // Day 10 gives 11, so the cell is in row 1, column 4.
        DayOfWeek dayOfWeek = new DateTime(dttm.Year, dttm.Month, 1).DayOfWeek;
        int num = (int)(dayOfWeek - this.firstDayOfWeek);
        if (num < 0)
        {
            num += 7;
        }
        int width = (dttm.Day - 1 + num) / 7;
        int num2 = (dttm.Day - 1 + num) % 7;
        return new Rectangle(point.X + num2 * this.cellWidth, point.Y + width * this.cellHeight, this.cellWidth, this.cellHeight);
    }

    private Point GetMonthOrigin(DateTime dttm)
    {
        // A cached origin is reused only if the point one cell below it still hits a date in the
        // same year and month; scrolling or a change of year forces a new search.
        Point point = this.monthOrigins[dttm.Month];
        if (!point.IsEmpty)
        {
            MonthCalendar.HitTestInfo hitTestInfo = base.HitTest(point.X, point.Y + this.cellHeight);
            if (hitTestInfo.HitArea == MonthCalendar.HitArea.Date && hitTestInfo.Time.Year == dttm.Year && hitTestInfo.Time.Month == dttm.Month)
            {
                return point;
            }
        }
        // The stale entry is cleared first, so a failed search leaves no origin cached for the
        // month.
        this.monthOrigins[dttm.Month] = (point = Point.Empty);
        Point point2 = this.FindMonthPoint(dttm);
        if (point2.IsEmpty)
        {
            return Point.Empty;
        }
        // The post-decrement leaves point.X at the last x that passed. The walk moves left one
        // pixel at a time while the point, or the point one cell lower, is a date of this month,
        // so it ends at the month's left edge. Checking one row lower covers a first row that
        // starts with blank or leading cells.
        point.X = point2.X--;
        while ((base.HitTest(point2.X, point2.Y).HitArea == MonthCalendar.HitArea.Date && base.HitTest(point2.X, point2.Y).Time.Month == dttm.Month) || (base.HitTest(point2.X, point2.Y + this.cellHeight).HitArea == MonthCalendar.HitArea.Date && base.HitTest(point2.X, point2.Y + this.cellHeight).Time.Month == dttm.Month))
        {
            point.X = point2.X--;
            if (point.X < 0)
            {
                return Point.Empty;
            }
        }
        // The upward walk runs at 6.5 cells right of the left edge, in integer arithmetic: a
        // 20-pixel cell gives an offset of 130. It climbs while HitTest reports Date and stops at
        // the grid's top.
        int num = point.X + this.cellWidth * 7 * 13 / 14;
        point.Y = point2.Y--;
        while (base.HitTest(num, point2.Y).HitArea == MonthCalendar.HitArea.Date)
        {
            point.Y = point2.Y--;
            if (point.Y < 0)
            {
                return Point.Empty;
            }
        }
        this.monthOrigins[dttm.Month] = point;
        return point;
    }

    private Point FindMonthPoint(DateTime dttm)
    {
        // Probes the centre of each month panel in the CalendarDimensions grid. With 2 columns and
        // a width of 400 the centres are at x 100 and 300. A hit on another month's date abandons
        // only that panel's remaining offsets.
        for (int i = 1; i <= CalendarDimensions.Width; i++)
        {
            for (int j = 1; j <= CalendarDimensions.Height; j++)
            {
                Point[] array = probeOffsets;
                for (int k = 0; k < array.Length; k++)
                {
                    Point point = array[k];
                    Point point2 = new Point(((i - 1) * 2 + 1) * base.Width / (2 * CalendarDimensions.Width) + this.cellWidth * point.X, ((j - 1) * 2 + 1) * base.Height / (2 * CalendarDimensions.Height) + this.cellHeight * point.Y);
                    MonthCalendar.HitTestInfo hitTestInfo = base.HitTest(point2);
                    if (hitTestInfo.HitArea == MonthCalendar.HitArea.Date)
                    {
                        if (hitTestInfo.Time.Year != dttm.Year)
                        {
                            break;
                        }
                        if (hitTestInfo.Time.Month != dttm.Month)
                        {
                            break;
                        }
                        return point2;
                    }
                }
            }
        }
        return Point.Empty;
    }

    protected override void WndProc(ref Message m)
    {
        base.WndProc(ref m);
        // Painting happens after the base procedure has handled the message, so it overlays the
        // native drawing; it is skipped in the designer.
        if (m.Msg == 15 && !base.DesignMode && this.customPaint)
        {
            this.PaintHighlights(ref m);
        }
    }

    private void ResetLayout(object sender, EventArgs e)
    {
        // Any size change can move every month, so all cached origins are dropped.
        for (int i = 0; i < 13; i++)
        {
            this.monthOrigins[i] = Point.Empty;
        }
        this.cellWidth = 0;
        this.cellHeight = 0;
        this.Invalidate();
        // Starting at the centre of the first panel column, the scan moves down to the first date
        // cell, or leading cell of the previous month. It then counts pixels while the hit date
        // stays the same, which gives the cell height. If no cell is found within the client
        // height, the method returns and the cell size stays 0.
        int j = base.Width / (2 * CalendarDimensions.Width);
        int k = 0;
        while (base.HitTest(j, k).HitArea != MonthCalendar.HitArea.PrevMonthDate && base.HitTest(j, k).HitArea != MonthCalendar.HitArea.Date)
        {
            k++;
            if (k > base.ClientSize.Height)
            {
                return;
            }
        }
        int l = 1;
        DateTime cellTime = base.HitTest(j, k).Time;
        while (DateTime.Compare(base.HitTest(j, k + l).Time, cellTime) == 0)
        {
            l++;
        }
        // The same scan runs rightward along the centre of the first panel row to measure the cell
        // width. The leftmost date found there gives the first day of the week.
        j = base.Height / (2 * CalendarDimensions.Height);
        int m = 0;
        while (base.HitTest(m, j).HitArea != MonthCalendar.HitArea.Date)
        {
            m++;
            if (m > base.ClientSize.Width)
            {
                return;
            }
        }
        int n = 1;
        cellTime = base.HitTest(m, j).Time;
        while (DateTime.Compare(base.HitTest(m + n, j).Time, cellTime) == 0)
        {
            n++;
        }
        this.firstDayOfWeek = cellTime.DayOfWeek;
        this.cellWidth = n;
        this.cellHeight = l;
    }
}
