using System;
using System.Windows.Forms;
using System.Drawing;

//Create a new Calendar editing control.
internal sealed class DateEditingControl : DateTimePicker, IDataGridViewEditingControl
{
    /// <summary>
    /// The grid assigns this through EditingControlDataGridView, and OnValueChanged uses it to mark
    /// the current cell dirty.
    /// </summary>
    private DataGridView dataGridView;
    private bool valueChanged;
    private int rowIndex;

    // Implements the IDataGridViewEditingControl.EditingControlFormattedValue property.
    public object EditingControlFormattedValue
    {
        #region Method 'EditingControlData'

        get
        {
            // Formats the value as a short date using the current culture.
            return Value.ToShortDateString();
        }
        set
        {
            // Values that are not strings are ignored and the current Value is kept. A string that
            // cannot be parsed sets Value to the current date and time instead of leaving it
            // unchanged.
            if (value is string)
            {
                try
                {
                    // This will throw an exception of the string is null, empty, or not in the format of a date.
                    Value = DateTime.Parse((string)value);
                }
                catch
                {
                    // In the case of an exception, just use the default value so we're not left with a null value.
                    Value = DateTime.Now;
                }
            }
        }

        #endregion

    }

    public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
    {
        #region Method 'GetEditingControlFormattedValue'

        return EditingControlFormattedValue;

        #endregion
    }

    // Implements the IDataGridViewEditingControl.ApplyCellStyleToEditingControl method.
    public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
    {
        #region Method 'ApplyCellStyleToEditingControl(...)'

        Font = dataGridViewCellStyle.Font;    // Use the DataGridView font.
        CalendarForeColor = dataGridViewCellStyle.ForeColor;
        CalendarMonthBackground = dataGridViewCellStyle.BackColor;    // Use the DataGridView back color.
        CustomFormat = dataGridViewCellStyle.Format;  //Add the custom format.

        #endregion
    }

    // Implements the IDataGridViewEditingControl.EditingControlRowIndex property.
    public int EditingControlRowIndex
    {
        #region Method 'EditingControlRowIndex'

        get
        {
            return rowIndex;
        }
        set
        {
            rowIndex = value;
        }

        #endregion
    }

    // Implements the IDataGridViewEditingControl.EditingControlWantsInputKey method.
    public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
    {
        #region Method 'EditingControlWantsInputKey'

        // Let the DateTimePicker handle the keys listed.
        switch (key & Keys.KeyCode)
        {
            // Arrow, Home, End and paging keys stay with the picker so they step through date
            // parts instead of moving the grid's current cell.
            case Keys.Left:
            case Keys.Up:
            case Keys.Down:
            case Keys.Right:
            case Keys.Home:
            case Keys.End:
            case Keys.PageDown:
            case Keys.PageUp:
                return true;
            default:
                // Any other key goes to the grid when the grid asks for it, and stays with the
                // picker otherwise.
                return !dataGridViewWantsInputKey;
        }

        #endregion
    }

    // Implements the IDataGridViewEditingControl.PrepareEditingControlForEdit method.
    public void PrepareEditingControlForEdit(bool selectAll)
    {
    }

    // Implements the IDataGridViewEditingControl.RepositionEditingControlOnValueChange property.
    public bool RepositionEditingControlOnValueChange
    {
        #region Method 'RepositionEditingControlOnValueChange'

        get
        {
            // Value changes never move or resize the editing control.
            return false;
        }
        #endregion
    }

    // Implements the IDataGridViewEditingControl.EditingControlDataGridView property.
    public DataGridView EditingControlDataGridView
    {
        #region Method'EditingControlDataGridView'

        get
        {
            return dataGridView;
        }
        set
        {
            dataGridView = value;
        }

        #endregion

    }

    // Implements the IDataGridViewEditingControl.EditingControlValueChanged property.
    public bool EditingControlValueChanged
    {
        #region Method 'EditingControlValueChanged'

        get
        {
            return valueChanged;
        }
        set
        {
            valueChanged = value;
        }

        #endregion
    }

    // Implements the IDataGridViewEditingControl.EditingPanelCursor property.
    public Cursor EditingPanelCursor
    {
        #region Method 'EditingPanelCursor'

        get
        {
            return base.Cursor;
        }

        #endregion
    }

    protected override void OnValueChanged(EventArgs eventargs)
    {

        // Notify the DataGridView that the contents of the cell have changed.
        valueChanged = true;
        // The flag is set before notifying. Without NotifyCurrentCellDirty the grid would not
        // treat the cell as changed and would not commit the new date.
        this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
        base.OnValueChanged(eventargs);
    }
}
