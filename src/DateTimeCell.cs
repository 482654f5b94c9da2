using System;

sealed class DateTimeCell : System.Windows.Forms.DataGridViewTextBoxCell {

	#region InitializeEditingControl

	/// <summary>void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)</summary>
	public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle)
	{
		base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
		DateEditingControl editor = base.DataGridView.EditingControl as DateEditingControl;

		/* Check for null value */
		if (this.Value == null) {

			/* Use a default time-stamp */
			editor.Value = (DateTime)DefaultNewRowValue;

		} else {
			/* Set the inline-edit control's value */
			editor.Value = (DateTime)this.Value;
		}
	} // void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)


	#endregion

	#region Properties

	/// <summary>
	/// This must match the cast of EditingControl in InitializeEditingControl.
	/// </summary>
	public override System.Type EditType {
		get {
			return typeof(DateEditingControl);
		}
	}

	/// <summary>
	/// A non-null Value is cast straight to DateTime when editing begins.
	/// </summary>
	public override System.Type ValueType {
		get {
			return typeof(System.DateTime);
		}
	}

	/// <summary>
	/// This is read again each time, so an empty cell's editor opens at the moment editing starts.
	/// </summary>
	public override object DefaultNewRowValue {
		get {
			return DateTime.Now;
		}
	}

	#endregion
};
