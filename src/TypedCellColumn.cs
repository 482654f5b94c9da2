using System;
using System.Windows.Forms;

/// <summary>
/// A DataGridViewColumn whose cell template must be a DateTimeCell.
/// </summary>
internal sealed class TypedCellColumn : DataGridViewColumn
{
    /// <summary>
    /// The DataGridViewCellTemplate to use.
    /// </summary>
    public override DataGridViewCell CellTemplate
    {
        get
        {
            return base.CellTemplate;
        }
        set
        {
            // ensure that the cell used for the template is a DateTimeCell.
            if (value != null)
            {
                // This accepts DateTimeCell or any base type of it. A class derived from
                // DateTimeCell fails this check. Null skips the check and clears the template.
                if (!value.GetType().IsAssignableFrom(typeof(DateTimeCell)))
                {
                    throw new InvalidCastException(SOLMERENRoster.Properties.Resources.IsNotPasswordCell);
                }
            }
            base.CellTemplate = value;
        }
    }
}
