/*
 * Ties four delete-warning check boxes to the matching application settings. The boxes are filled
 * from the settings when records change, and the settings are written back from the boxes in
 * OnInitialized.
 */
using SOLMERENRoster.Properties;

sealed partial class SettingsPanel : TooltipUserControl
{
    /// <summary>
    /// Copies each stored flag into its check box, the reverse of OnInitialized.
    /// </summary>
    void LoadCurrentSettings()
    {
        chkWarnEmployee.Checked = Settings.Default.DisplayWarningWhenDeletingEmp;
        chkWarnShift.Checked = Settings.Default.DisplayWarningWhenDeletingShift;
        chkWarnDay.Checked = Settings.Default.DisplayWarningWhenDeletingDay;
        chkWarnEvent.Checked = Settings.Default.DisplayWarningWhenDeletingEvent;
    }

    /// <summary>
    /// Writes the current check states into Settings.Default; Save is not called here.
    /// </summary>
    public override void OnInitialized()
    {
        Settings.Default.DisplayWarningWhenDeletingEmp = chkWarnEmployee.Checked;
        Settings.Default.DisplayWarningWhenDeletingShift = chkWarnShift.Checked;
        Settings.Default.DisplayWarningWhenDeletingDay = chkWarnDay.Checked;
        Settings.Default.DisplayWarningWhenDeletingEvent = chkWarnEvent.Checked;
    }
    public override void OnRecordsChanged()
    {
        LoadCurrentSettings();
    }
}
