// Stand-in for Microsoft.Office.Interop.Excel. Excel is a host program and is not rebuilt: these
// plain classes take the place of its object model so that the program's Excel writers run. They
// keep cells, values and styles in memory; nothing is shown, saved or printed. Only the types and
// members the program calls are here, and the Xl enums carry Excel's own values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign { xlHAlignCenter = -4108 }

    public enum XlVAlign { xlVAlignCenter = -4108 }

    public enum Constants { xlCenter = -4108 }

    public enum XlLineStyle { xlContinuous = 1, xlDouble = -4119 }

    public enum XlBordersIndex
    {
        xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10, xlInsideVertical = 11, xlInsideHorizontal = 12
    }

    public class Application
    {
        public bool DisplayAlerts { get; set; } = true;

        public bool Visible { get; set; }

        public Workbooks Workbooks { get; } = new Workbooks();
    }

    public class Workbooks
    {
        private readonly List<Workbook> workbooks = new List<Workbook>();

        public Workbook Add(object Template = null)
        {
            var workbook = new Workbook();
            workbooks.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        public object ActiveSheet { get; } = new Worksheet();
    }

    public class HPageBreaks
    {
        internal readonly List<int> Rows = new List<int>();

        /// <summary>Breaks the page above the row of Before.</summary>
        public void Add(object Before)
        {
            Rows.Add(((Range)Before).Row);
        }
    }

    public class Worksheet
    {
        internal readonly Dictionary<Tuple<int, int>, Range> StoredCells = new Dictionary<Tuple<int, int>, Range>();
        internal readonly Dictionary<int, double> Widths = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> Heights = new Dictionary<int, double>();
        internal readonly List<Range> MergedAreas = new List<Range>();

        public Worksheet()
        {
            Cells = new Range(this, 1, 1, 1048576, 16384);
        }

        public Range Cells { get; }

        public HPageBreaks HPageBreaks { get; } = new HPageBreaks();

        public Range get_Range(object Cell1, object Cell2)
        {
            Range first = (Range)Cell1, second = (Range)Cell2;
            return Area(Math.Min(first.Top, second.Top), Math.Min(first.Left, second.Left),
                Math.Max(first.Bottom, second.Bottom), Math.Max(first.Right, second.Right));
        }

        internal Range Area(int top, int left, int bottom, int right)
        {
            return top == bottom && left == right ? Cell(top, left) : new Range(this, top, left, bottom, right);
        }

        internal Range Cell(int row, int column)
        {
            var key = Tuple.Create(row, column);
            Range cell;
            if (!StoredCells.TryGetValue(key, out cell))
                StoredCells[key] = cell = new Range(this, row, column, row, column);
            return cell;
        }

        /// <summary>Excel's standard width in characters, and height in points.</summary>
        internal double Width(int column) { return Widths.ContainsKey(column) ? Widths[column] : 8.43; }

        internal double Height(int row) { return Heights.ContainsKey(row) ? Heights[row] : 15; }
    }

    /// <summary>
    /// Holds its own settings, or hands each one on to the parts it covers (the cells of a range,
    /// their fonts, fills or borders) and reads them from the first.
    /// </summary>
    public abstract class Part
    {
        private readonly IEnumerable<Part> parts;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal Part(IEnumerable<Part> parts)
        {
            this.parts = parts;
        }

        internal object Get(string name)
        {
            object value;
            return parts != null ? parts.First().Get(name) : values.TryGetValue(name, out value) ? value : null;
        }

        internal void Set(string name, object value)
        {
            if (parts == null)
                values[name] = value;
            else
                foreach (Part part in parts)
                    part.Set(name, value);
        }
    }

    public class Font : Part
    {
        internal Font(IEnumerable<Part> parts) : base(parts) { }

        public object Bold { get { return Get(nameof(Bold)); } set { Set(nameof(Bold), value); } }

        public object Color { get { return Get(nameof(Color)); } set { Set(nameof(Color), value); } }
    }

    public class Interior : Part
    {
        internal Interior(IEnumerable<Part> parts) : base(parts) { }

        public object Color { get { return Get(nameof(Color)); } set { Set(nameof(Color), value); } }
    }

    public class Border : Part
    {
        internal Border(IEnumerable<Part> parts) : base(parts) { }

        public object LineStyle { get { return Get(nameof(LineStyle)); } set { Set(nameof(LineStyle), value); } }
    }

    public class Borders
    {
        private readonly Range range;

        internal Borders(Range range)
        {
            this.range = range;
        }

        /// <summary>An inside border is kept as the right or bottom edge of the cells before it.</summary>
        public Border this[XlBordersIndex Index]
        {
            get
            {
                Func<Range, bool> on;
                switch (Index)
                {
                    case XlBordersIndex.xlEdgeLeft: on = cell => cell.Left == range.Left; break;
                    case XlBordersIndex.xlEdgeTop: on = cell => cell.Top == range.Top; break;
                    case XlBordersIndex.xlEdgeBottom: on = cell => cell.Top == range.Bottom; break;
                    case XlBordersIndex.xlEdgeRight: on = cell => cell.Left == range.Right; break;
                    case XlBordersIndex.xlInsideVertical: on = cell => cell.Left < range.Right; break;
                    default: on = cell => cell.Top < range.Bottom; break;
                }
                XlBordersIndex edge = Index == XlBordersIndex.xlInsideVertical ? XlBordersIndex.xlEdgeRight
                    : Index == XlBordersIndex.xlInsideHorizontal ? XlBordersIndex.xlEdgeBottom : Index;
                return new Border(range.Each().Where(on).Select(cell => cell.Edge(edge)));
            }
        }
    }

    public class Characters
    {
        internal Characters(int start, int length)
        {
            Start = start;
            Length = length;
        }

        internal int Start { get; }

        internal int Length { get; }

        public Font Font { get; } = new Font(null);
    }

    public class Range : Part
    {
        private readonly Worksheet sheet;
        private readonly bool columns;
        private Font font;
        private Interior interior;
        private readonly Dictionary<XlBordersIndex, Border> edges = new Dictionary<XlBordersIndex, Border>();
        private readonly List<Characters> characters = new List<Characters>();

        internal Range(Worksheet sheet, int top, int left, int bottom, int right, bool columns = false)
            : base(top == bottom && left == right ? null : CellsOf(sheet, top, left, bottom, right))
        {
            this.sheet = sheet;
            Top = top;
            Left = left;
            Bottom = bottom;
            Right = right;
            this.columns = columns;
        }

        internal int Top { get; }

        internal int Left { get; }

        internal int Bottom { get; }

        internal int Right { get; }

        private bool IsCell { get { return Top == Bottom && Left == Right; } }

        /// <summary>The cell at row and column counted from 1 within this range.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return sheet.Cell(Top + Convert.ToInt32(RowIndex) - 1, Left + Convert.ToInt32(ColumnIndex) - 1); }
            set { ((Range)this[RowIndex, ColumnIndex]).Value2 = value; }
        }

        public object Value2 { get { return Get(nameof(Value2)); } set { Set(nameof(Value2), value); } }

        public object WrapText { get { return Get(nameof(WrapText)); } set { Set(nameof(WrapText), value); } }

        public object HorizontalAlignment { get { return Get(nameof(HorizontalAlignment)); } set { Set(nameof(HorizontalAlignment), value); } }

        public object VerticalAlignment { get { return Get(nameof(VerticalAlignment)); } set { Set(nameof(VerticalAlignment), value); } }

        public Font Font
        {
            get { return IsCell ? font ?? (font = new Font(null)) : new Font(Each().Select(cell => cell.Font)); }
        }

        public Interior Interior
        {
            get { return IsCell ? interior ?? (interior = new Interior(null)) : new Interior(Each().Select(cell => cell.Interior)); }
        }

        public Borders Borders { get { return new Borders(this); } }

        /// <summary>The width shared by all columns of the range, else DBNull as in Excel.</summary>
        public object ColumnWidth
        {
            get
            {
                double width = sheet.Width(Left);
                for (int column = Left + 1; column <= Right; column++)
                    if (sheet.Width(column) != width)
                        return DBNull.Value;
                return width;
            }
            set
            {
                for (int column = Left; column <= Right; column++)
                    sheet.Widths[column] = Convert.ToDouble(value);
            }
        }

        public object RowHeight
        {
            get
            {
                double height = sheet.Height(Top);
                for (int row = Top + 1; row <= Bottom; row++)
                    if (sheet.Height(row) != height)
                        return DBNull.Value;
                return height;
            }
            set
            {
                for (int row = Top; row <= Bottom; row++)
                    sheet.Heights[row] = Convert.ToDouble(value);
            }
        }

        public Worksheet Worksheet { get { return sheet; } }

        public int Row { get { return Top; } }

        public Range Columns { get { return new Range(sheet, Top, Left, Bottom, Right, true); } }

        /// <summary>The number of cells, or of columns for a range taken from Columns.</summary>
        public int Count { get { return columns ? Right - Left + 1 : (Bottom - Top + 1) * (Right - Left + 1); } }

        public Range EntireRow { get { return new Range(sheet, Top, 1, Bottom, 16384); } }

        /// <summary>Merges the range into one cell, which keeps the first cell's value.</summary>
        public void Merge(object Across)
        {
            foreach (Range cell in Each().Skip(1))
                cell.Value2 = null;
            sheet.MergedAreas.Add(this);
        }

        /// <summary>
        /// Approximates Excel's fit: 15 points a line, a wrapped text taking a line for each
        /// column width of characters.
        /// </summary>
        public object AutoFit()
        {
            for (int row = Top; row <= Bottom; row++)
            {
                int lines = 1;
                foreach (Range cell in sheet.StoredCells.Values.Where(cell => cell.Top == row))
                {
                    string[] text = Convert.ToString(cell.Value2).Split('\n');
                    lines = Math.Max(lines, true.Equals(cell.WrapText)
                        ? text.Sum(part => Math.Max(1, (int)Math.Ceiling(part.Length / sheet.Width(cell.Left))))
                        : text.Length);
                }
                sheet.Heights[row] = 15.0 * lines;
            }
            return true;
        }

        /// <summary>Removes the values and styles of the range's cells.</summary>
        public object Clear()
        {
            foreach (var key in sheet.StoredCells.Keys.Where(key => key.Item1 >= Top && key.Item1 <= Bottom
                && key.Item2 >= Left && key.Item2 <= Right).ToList())
                sheet.StoredCells.Remove(key);
            return true;
        }

        /// <summary>A run of the first cell's text, counted from 1.</summary>
        public Characters get_Characters(object Start, object Length)
        {
            var run = new Characters(Convert.ToInt32(Start), Convert.ToInt32(Length));
            sheet.Cell(Top, Left).characters.Add(run);
            return run;
        }

        internal IEnumerable<Range> Each()
        {
            return CellsOf(sheet, Top, Left, Bottom, Right);
        }

        internal Border Edge(XlBordersIndex edge)
        {
            Border border;
            if (!edges.TryGetValue(edge, out border))
                edges[edge] = border = new Border(null);
            return border;
        }

        private static IEnumerable<Range> CellsOf(Worksheet sheet, int top, int left, int bottom, int right)
        {
            for (int row = top; row <= bottom; row++)
                for (int column = left; column <= right; column++)
                    yield return sheet.Cell(row, column);
        }
    }
}
