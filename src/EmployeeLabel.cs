using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// One hour of a time ruler, placed at (x, y) with the hour's text at its top. Callers set the
/// height to the pixels the label spans.
/// </summary>
internal sealed class EmployeeLabel : Label
{
    public EmployeeLabel(int x, int y, string text)
    {
        Location = new Point(x, y);
        Size = new Size(50, 20);
        TextAlign = ContentAlignment.TopRight;
        Text = text;
    }
}
