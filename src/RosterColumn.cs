using System.Windows.Forms;

/// <summary>
/// A day column of the staff roster grid (RosterForm); its cells are ItemCell.
/// </summary>
internal sealed class RosterColumn : DataGridViewColumn
{
    public RosterColumn() : base(new ItemCell())
    {
    }
}
