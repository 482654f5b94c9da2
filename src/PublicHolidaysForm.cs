/*
 * Edits the public-holiday list kept as strings in the application settings.
 * ResetDataGridViewDataSource parses each string into a SavedFileInfo, sorts by date and fills one
 * row per holiday with date, enabled flag and description, keeping the object in the row's Tag.
 * OnBeforeLoad does the reverse: it replaces the settings collection with one string per grid row,
 * then refreshes the main form's totals. OnBeforeSave rebuilds the grid from the settings.
 */
using System;
using System.Linq;
using System.Windows.Forms;

sealed partial class PublicHolidaysForm : TooltipBaseForm
{

	#region Others

	private void ResetDataGridViewDataSource()
	{
		publicHolidaysGrid.Rows.Clear();

		// With no stored collection, the grid stays empty.
		if (SOLMERENRoster.Properties.Settings.Default.PublicHolidays == null)
			return;

		// Sorting by date lists rows in chronological order whatever order the strings were stored
		// in.
		var datesAndHolidayCollection = from holiday in EnumerableExtensions.ToGenericList<string>(SOLMERENRoster.Properties.Settings.Default.PublicHolidays)
										select SavedFileInfo.Parse(holiday) into p
										orderby p.GetSavedAt()
										select p;

		// Inserting into grid.
		//
		int rowIndex;
		DataGridViewRow row;
		foreach(SavedFileInfo holiday in datesAndHolidayCollection)
		{
			rowIndex = publicHolidaysGrid.Rows.Add();
			row = publicHolidaysGrid.Rows[rowIndex];

			row.Tag = holiday;
			row.Cells[colDate.Index].Value = holiday.GetSavedAt();
			(row.Cells[colIsEnabled.Index] as DataGridViewCheckBoxCell).Value = holiday.GetIsPrimary();
			row.Cells[colDescription.Index].Value = holiday.GetSourceName();
		}
	}
	
	#endregion
	
	public override void OnBeforeSave()
	{
		ResetDataGridViewDataSource();
	}

	public override void OnBeforeLoad()
	{
		// A fresh collection replaces the old one, so rows deleted from the grid are gone from the
		// settings.
		SOLMERENRoster.Properties.Settings.Default.PublicHolidays = new System.Collections.Specialized.StringCollection();

		foreach(DataGridViewRow row in publicHolidaysGrid.Rows)
		{
			// This cast expects each date cell to hold a DateTime; rows from btnAdd_Click start
			// with today's date.
			var dt = (DateTime)row.Cells[colDate.Index].Value;
			var isActive = (row.Cells[colIsEnabled.Index] as DataGridViewCheckBoxCell).Value;
			// An unset checkbox is null and counts as not enabled.
			var isChecked = isActive != null ? Convert.ToBoolean(isActive) : false;

			var holiday = new SavedFileInfo();
			// A DBNull description is stored as an empty string.
			holiday.SetSourceName(row.Cells[colDescription.Index].Value is DBNull ? string.Empty : (string) row.Cells[colDescription.Index].Value);
			holiday.SetIsPrimary(isChecked);
			holiday.SetSavedAt(dt);

			SOLMERENRoster.Properties.Settings.Default.PublicHolidays.Add(holiday.ToString());
		}

		MainForm.GetInstance().RefreshTotals();
	}

	private void btnAdd_Click(object sender, EventArgs e)
	{
		int rowIndex = publicHolidaysGrid.Rows.Add();
		DataGridViewRow row = publicHolidaysGrid.Rows[rowIndex];

		var holiday = new SavedFileInfo();
		holiday.SetSavedAt(DateTime.Today);

		row.Tag = holiday;
		row.Cells[colDate.Index].Style.Format = DateTimeExtensions.GetDateFormat(DateFormat.ShorthDate);
		row.Cells[colDate.Index].Value = holiday.GetSavedAt();
		// New rows start enabled and use the short date format.
		row.Cells[colIsEnabled.Index].Value = true;
	}

	private void btnRemove_Click(object sender, EventArgs e)
	{
		if (publicHolidaysGrid.SelectedCells.Count > 0)
		{
			// Only the row of the first selected cell is removed, even when cells in several rows
			// are selected.
			publicHolidaysGrid.Rows.RemoveAt(publicHolidaysGrid.SelectedCells[0].RowIndex);
		}
	}

	private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
	{
		// A click on a date or description cell starts editing at once; the checkbox column is
		// left out.
		if (e.RowIndex >= 0 && (e.ColumnIndex == colDate.Index || e.ColumnIndex == colDescription.Index))
		{
			publicHolidaysGrid.BeginEdit(false);
		}
	}
}
