using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Places the controls of a form or control whose layout was kept in its resource file under
/// hidden names (README), so that none is found: one under another in tab order, a label to the
/// left of the box that follows it; lists, grids, browsers and tab controls take a larger share.
/// Group boxes and panels hold their own controls the same way. Places and sizes only: the texts
/// stay blank.
/// </summary>
internal static class HiddenLayout
{
    private const int Gap = 6;
    private const int LabelWidth = 120;
    private const int FillerHeight = 120;

    /// <summary>
    /// Places the controls of <paramref name="container"/> and sizes it to hold them,
    /// <paramref name="width"/> wide. Given a <paramref name="height"/>, the controls that start
    /// below it go on in a second column to the right.
    /// </summary>
    internal static void Place(Control container, int width = 420, int height = 0)
    {
        Size size = Stack(container, width);
        if (height > 0 && size.Height > height)
        {
            foreach (Control control in container.Controls)
            {
                if (control.Top > height)
                    control.Location = new Point(control.Left + size.Width, control.Top - height);
            }
            size = new Size(2 * size.Width, container.Controls.Cast<Control>().Max(control => control.Bottom) + Gap);
        }
        container.ClientSize = size;
    }

    /// <summary>
    /// Places the children of <paramref name="container"/> in a column at least
    /// <paramref name="width"/> wide and returns the size they take. Docked children keep their place.
    /// </summary>
    private static Size Stack(Control container, int width)
    {
        Control[] children = container.Controls.Cast<Control>().OrderBy(control => control.TabIndex).ToArray();
        // Controls that lay out their own parts keep their size, and the column widens to hold them.
        foreach (Control control in children.Where(control => !Stretches(control)))
        {
            if (control is FlowLayoutPanel || control is TableLayoutPanel)
                control.Size = control.GetPreferredSize(Size.Empty);
            width = System.Math.Max(width, control.Width + 2 * Gap);
        }
        int y = container is GroupBox ? 3 * Gap : Gap;
        // Buttons, pictures and other controls of their own size stand side by side in a row
        // while they fit.
        int rowX = Gap;
        int rowHeight = 0;
        for (int i = 0; i < children.Length; i++)
        {
            Control control = children[i];
            if (control.Dock != DockStyle.None)
            {
                if (IsHolder(control))
                    Stack(control, control.Width);
                continue;
            }
            if (!Stretches(control))
            {
                if (rowX > Gap && rowX + control.Width + Gap > width)
                {
                    y += rowHeight + Gap;
                    rowX = Gap;
                    rowHeight = 0;
                }
                control.Location = new Point(rowX, y);
                rowX += control.Width + Gap;
                rowHeight = System.Math.Max(rowHeight, control.Height);
                continue;
            }
            if (rowX > Gap)
            {
                y += rowHeight + Gap;
                rowX = Gap;
                rowHeight = 0;
            }
            int x = Gap;
            int w = width - 2 * Gap;
            if (control is Label && i + 1 < children.Length && IsBox(children[i + 1]))
            {
                control.SetBounds(x, y, LabelWidth, children[i + 1].Height);
                control = children[++i];
                x += LabelWidth + Gap;
                w -= LabelWidth + Gap;
            }
            int h = control.Height;
            if (control is TabControl)
            {
                h = FillerHeight;
                foreach (TabPage page in ((TabControl)control).TabPages)
                    h = System.Math.Max(h, Stack(page, w - 2 * Gap).Height + 5 * Gap);
            }
            else if (IsFiller(control))
                h = FillerHeight;
            // A panel that the code fills later keeps its own height.
            else if (IsHolder(control) && control.Controls.Cast<Control>().Any(child => child.Dock == DockStyle.None))
            {
                Size size = Stack(control, w);
                h = size.Height;
                w = size.Width;
                width = System.Math.Max(width, x + w + Gap);
            }
            control.SetBounds(x, y, w, h);
            y += h + Gap;
        }
        return new Size(width, rowX > Gap ? y + rowHeight + Gap : y);
    }

    /// <summary>A control that takes the column's width; the others keep their own.</summary>
    private static bool Stretches(Control control)
    {
        return control is Label || IsBox(control) || IsFiller(control) || IsHolder(control) || control is TabControl;
    }

    /// <summary>A box that a label names: it sits to the label's right.</summary>
    private static bool IsBox(Control control)
    {
        return (control is TextBoxBase && !((TextBoxBase)control).Multiline) || control is ComboBox || control is UpDownBase || control is DateTimePicker;
    }

    /// <summary>A control that shows rows or pages and takes a larger share of the height.</summary>
    private static bool IsFiller(Control control)
    {
        return control is ListView || control is ListBox || control is DataGridView || control is TreeView || control is WebBrowserBase || (control is TextBoxBase && ((TextBoxBase)control).Multiline);
    }

    /// <summary>A plain container whose own controls are placed the same way.</summary>
    private static bool IsHolder(Control control)
    {
        return control is GroupBox || control is TabPage || control.GetType() == typeof(Panel);
    }
}
