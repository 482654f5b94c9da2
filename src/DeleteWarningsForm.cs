/*
 * Keeps four delete-warning flags in step between the application settings and this form's
 * checkboxes: LoadSettings copies settings into the boxes, OnBeforeLoad writes the boxes back to
 * settings, and OnBeforeSave refreshes the boxes from settings.
 */
using SOLMERENRoster.Properties;

partial class DeleteWarningsForm : TooltipBaseForm {

	#region Settings

	/// <summary>
	/// The constructor runs this right after InitializeComponent, so the checkboxes already exist
	/// when they are set.
	/// </summary>
	private void LoadSettings()
	{
		this.checkWarnDeleteEmp.Checked = Settings.Default.DisplayWarningWhenDeletingEmp;
		this.checkWarnDeleteShift.Checked = Settings.Default.DisplayWarningWhenDeletingShift;
		this.checkWarnDeleteDay.Checked = Settings.Default.DisplayWarningWhenDeletingDay;
		this.checkWarnDeleteEvent.Checked = Settings.Default.DisplayWarningWhenDeletingEvent;
	}

	/// <summary>
	/// Overwrites all four settings with the checkbox states at the time of the call.
	/// </summary>
	public override void OnBeforeLoad()
	{
		Settings.Default.DisplayWarningWhenDeletingEmp = this.checkWarnDeleteEmp.Checked;
		Settings.Default.DisplayWarningWhenDeletingShift = this.checkWarnDeleteShift.Checked;
		Settings.Default.DisplayWarningWhenDeletingDay = this.checkWarnDeleteDay.Checked;
		Settings.Default.DisplayWarningWhenDeletingEvent = this.checkWarnDeleteEvent.Checked;
	}

	public override void OnBeforeSave()
	{
		this.LoadSettings();
	}

	#endregion
};
