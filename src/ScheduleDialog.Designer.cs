using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

/* ReSharper disable ArrangeThisQualifier */
partial class ScheduleDialog
{
    /// <summary>
    /// Dispose the form
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    #region VCF

    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleDialog));
        this.startDatePicker = new System.Windows.Forms.DateTimePicker();
        this.lblStartingDate = new System.Windows.Forms.Label();
        this.lblSchedule = new System.Windows.Forms.Label();
        this.lblRosterName = new System.Windows.Forms.Label();
        this.txtRosterName = new System.Windows.Forms.TextBox();
        this.cbStartingDay = new System.Windows.Forms.ComboBox();
        this.gbRosterOptions = new System.Windows.Forms.GroupBox();
        this.cbRosterOffDuties = new System.Windows.Forms.CheckBox();
        this.checkRepeatDaily = new System.Windows.Forms.CheckBox();
        this.checkRepeatWeekly = new System.Windows.Forms.CheckBox();
        this.checkRepeatMonthly = new System.Windows.Forms.CheckBox();
        this.checkRepeatYearly = new System.Windows.Forms.CheckBox();
        this.gbType = new System.Windows.Forms.GroupBox();
        this.radioSelectedDates = new System.Windows.Forms.RadioButton();
        this.radioDateRange = new System.Windows.Forms.RadioButton();
        this.cbTeam = new System.Windows.Forms.ComboBox();
        this.cbIndividual = new System.Windows.Forms.ComboBox();
        this.radioMonthly = new System.Windows.Forms.RadioButton();
        this.clbImportDay = new System.Windows.Forms.CheckedListBox();
        this.lblImportDay = new System.Windows.Forms.Label();
        this.cbRosterLength = new System.Windows.Forms.ComboBox();
        this.cbStartingWeek = new System.Windows.Forms.CheckBox();
        this.gbRosterOptions.SuspendLayout();
        this.gbType.SuspendLayout();
        this.SuspendLayout();
        // 
        // startDatePicker
        // 
        resources.ApplyResources(this.startDatePicker, "dpStartingWeek");
        this.startDatePicker.Name = "dpStartingWeek";
        this.startDatePicker.ValueChanged += new System.EventHandler(this.StartDatePicker_ValueChanged);
        // 
        // lblStartingDate
        // 
        resources.ApplyResources(this.lblStartingDate, "lblStartingDate");
        this.lblStartingDate.BackColor = System.Drawing.Color.Transparent;
        this.lblStartingDate.Name = "lblStartingDate";
        // 
        // lblSchedule
        // 
        resources.ApplyResources(this.lblSchedule, "lblSchedule");
        this.lblSchedule.BackColor = System.Drawing.Color.Transparent;
        this.lblSchedule.Name = "lblSchedule";
        // 
        // lblRosterName
        // 
        resources.ApplyResources(this.lblRosterName, "lblRosterName");
        this.lblRosterName.BackColor = System.Drawing.Color.Transparent;
        this.lblRosterName.Name = "lblRosterName";
        // 
        // txtRosterName
        // 
        resources.ApplyResources(this.txtRosterName, "txtRosterName");
        this.txtRosterName.Name = "txtRosterName";
        // 
        // cbStartingDay
        // 
        resources.ApplyResources(this.cbStartingDay, "cbRosterLength");
        this.cbStartingDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbStartingDay.FormattingEnabled = true;
        this.cbStartingDay.Name = "cbRosterLength";
        this.cbStartingDay.SelectedIndexChanged += new System.EventHandler(this.CbStartingDay_SelectedIndexChanged);
        // 
        // gbRosterOptions
        // 
        resources.ApplyResources(this.gbRosterOptions, "gbRosterOptions");
        this.gbRosterOptions.BackColor = System.Drawing.Color.Transparent;
        this.gbRosterOptions.Controls.Add(this.cbRosterOffDuties);
        this.gbRosterOptions.Controls.Add(this.checkRepeatDaily);
        this.gbRosterOptions.Controls.Add(this.checkRepeatWeekly);
        this.gbRosterOptions.Controls.Add(this.checkRepeatMonthly);
        this.gbRosterOptions.Controls.Add(this.checkRepeatYearly);
        this.gbRosterOptions.Name = "gbRosterOptions";
        this.gbRosterOptions.TabStop = false;
        // 
        // cbRosterOffDuties
        // 
        resources.ApplyResources(this.cbRosterOffDuties, "cbRosterOffDuties");
        this.cbRosterOffDuties.BackColor = System.Drawing.Color.Transparent;
        this.cbRosterOffDuties.Name = "cbRosterOffDuties";
        this.cbRosterOffDuties.UseVisualStyleBackColor = false;
        // 
        // checkRepeatDaily
        // 
        resources.ApplyResources(this.checkRepeatDaily, "cbFillRosterVacant");
        this.checkRepeatDaily.BackColor = System.Drawing.Color.Transparent;
        this.checkRepeatDaily.Name = "cbFillRosterVacant";
        this.checkRepeatDaily.UseVisualStyleBackColor = false;
        this.checkRepeatDaily.CheckedChanged += new System.EventHandler(this.CbRosterOption_CheckedChanged);
        // 
        // checkRepeatWeekly
        // 
        resources.ApplyResources(this.checkRepeatWeekly, "cbRosterOnCallH");
        this.checkRepeatWeekly.BackColor = System.Drawing.Color.Transparent;
        this.checkRepeatWeekly.Name = "cbRosterOnCallH";
        this.checkRepeatWeekly.UseVisualStyleBackColor = false;
        // 
        // checkRepeatMonthly
        // 
        resources.ApplyResources(this.checkRepeatMonthly, "cbRosterDutyB");
        this.checkRepeatMonthly.BackColor = System.Drawing.Color.Transparent;
        this.checkRepeatMonthly.Name = "cbRosterDutyB";
        this.checkRepeatMonthly.UseVisualStyleBackColor = false;
        this.checkRepeatMonthly.CheckedChanged += new System.EventHandler(this.CbRosterOption_CheckedChanged);
        // 
        // checkRepeatYearly
        // 
        resources.ApplyResources(this.checkRepeatYearly, "cbRosterOnCallW");
        this.checkRepeatYearly.BackColor = System.Drawing.Color.Transparent;
        this.checkRepeatYearly.Name = "cbRosterOnCallW";
        this.checkRepeatYearly.UseVisualStyleBackColor = false;
        // 
        // gbType
        // 
        resources.ApplyResources(this.gbType, "gbType");
        this.gbType.BackColor = System.Drawing.Color.Transparent;
        this.gbType.Controls.Add(this.radioSelectedDates);
        this.gbType.Controls.Add(this.radioDateRange);
        this.gbType.Controls.Add(this.cbTeam);
        this.gbType.Controls.Add(this.cbIndividual);
        this.gbType.Controls.Add(this.radioMonthly);
        this.gbType.Name = "gbType";
        this.gbType.TabStop = false;
        // 
        // radioSelectedDates
        // 
        resources.ApplyResources(this.radioSelectedDates, "rbTeam");
        this.radioSelectedDates.BackColor = System.Drawing.Color.Transparent;
        this.radioSelectedDates.Checked = true;
        this.radioSelectedDates.Name = "rbTeam";
        this.radioSelectedDates.TabStop = true;
        this.radioSelectedDates.UseVisualStyleBackColor = false;
        this.radioSelectedDates.CheckedChanged += new System.EventHandler(this.RbType_CheckedChanged);
        // 
        // radioDateRange
        // 
        resources.ApplyResources(this.radioDateRange, "rbIndividual");
        this.radioDateRange.BackColor = System.Drawing.Color.Transparent;
        this.radioDateRange.Name = "rbIndividual";
        this.radioDateRange.UseVisualStyleBackColor = false;
        this.radioDateRange.CheckedChanged += new System.EventHandler(this.RbType_CheckedChanged);
        // 
        // cbTeam
        // 
        resources.ApplyResources(this.cbTeam, "cbTeam");
        this.cbTeam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbTeam.FormattingEnabled = true;
        this.cbTeam.Name = "cbTeam";
        // 
        // cbIndividual
        // 
        resources.ApplyResources(this.cbIndividual, "cbIndividual");
        this.cbIndividual.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbIndividual.FormattingEnabled = true;
        this.cbIndividual.Name = "cbIndividual";
        // 
        // radioMonthly
        // 
        resources.ApplyResources(this.radioMonthly, "rbTemplate");
        this.radioMonthly.BackColor = System.Drawing.Color.Transparent;
        this.radioMonthly.Name = "rbTemplate";
        this.radioMonthly.UseVisualStyleBackColor = false;
        this.radioMonthly.CheckedChanged += new System.EventHandler(this.RbType_CheckedChanged);
        // 
        // clbImportDay
        // 
        resources.ApplyResources(this.clbImportDay, "clbImportDay");
        this.clbImportDay.CheckOnClick = true;
        this.clbImportDay.FormattingEnabled = true;
        this.clbImportDay.Name = "clbImportDay";
        // 
        // lblImportDay
        // 
        resources.ApplyResources(this.lblImportDay, "lblImportDay");
        this.lblImportDay.BackColor = System.Drawing.Color.Transparent;
        this.lblImportDay.Name = "lblImportDay";
        // 
        // cbRosterLength
        // 
        resources.ApplyResources(this.cbRosterLength, "cbStartingDay");
        this.cbRosterLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbRosterLength.FormattingEnabled = true;
        this.cbRosterLength.Name = "cbStartingDay";
        this.cbRosterLength.SelectedIndexChanged += new System.EventHandler(this.CbRosterLength_SelectedIndexChanged);
        // 
        // cbStartingWeek
        // 
        resources.ApplyResources(this.cbStartingWeek, "cbStartingWeek");
        this.cbStartingWeek.Name = "cbStartingWeek";
        this.cbStartingWeek.UseVisualStyleBackColor = true;
        this.cbStartingWeek.CheckedChanged += new System.EventHandler(delegate(object o, System.EventArgs e) 
        {
            if (this.cbStartingWeek.Checked == true)
            {
                this.storedDate = this.startDatePicker.Value;
                this.startDatePicker.Visible = false;
                this.cbStartingDay.Visible = true;
                this.cbStartingDay.Location = CbPosition;
                this.UpdateStartingDay();
            }
            else
            {
                this.startDatePicker.Value = this.storedDate;
                this.startDatePicker.Visible = true;
                this.cbStartingDay.Visible = false;
            }
            this.UpdateStartingDay();
        });
        // 
        // ScheduleDialog
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.Controls.Add(this.cbStartingWeek);
        this.Controls.Add(this.cbRosterLength);
        this.Controls.Add(this.lblImportDay);
        this.Controls.Add(this.clbImportDay);
        this.Controls.Add(this.gbType);
        this.Controls.Add(this.gbRosterOptions);
        this.Controls.Add(this.cbStartingDay);
        this.Controls.Add(this.txtRosterName);
        this.Controls.Add(this.lblRosterName);
        this.Controls.Add(this.lblSchedule);
        this.Controls.Add(this.lblStartingDate);
        this.Controls.Add(this.startDatePicker);
        this.ForeColor = System.Drawing.Color.Black;
        this.Name = "NewRosterFrm";
        this.gbRosterOptions.ResumeLayout(false);
        this.gbRosterOptions.PerformLayout();
        this.gbType.ResumeLayout(false);
        this.gbType.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    #region Fields
    /// <summary>
    /// Starting-date DateTimePicker
    /// </summary>
    protected DateTimePicker startDatePicker;

    /// <summary>
    /// Roster-length ComboBox
    /// </summary>
    private ComboBox cbRosterLength;

    /// <summary>
    /// Roster-type selection buttons
    /// </summary>
    protected RadioButton radioDateRange, radioSelectedDates, radioMonthly;

    /// <summary>
    /// Checkbox to pick the starting day from a list instead of the date picker
    /// </summary>
    private CheckBox cbStartingWeek;

    protected CheckBox checkRepeatYearly;

    protected CheckBox checkRepeatWeekly;

    protected CheckBox checkRepeatMonthly;

    private CheckBox cbRosterOffDuties;

    protected CheckBox checkRepeatDaily;

    /// <summary>
    /// CheckedListBox for selecting the days of the new roster
    /// </summary>
    private CheckedListBox clbImportDay;

    /// <summary>
    /// ComboBox for selecting starting days for the new roster
    /// </summary>
    private ComboBox cbStartingDay;

    private IContainer components;

    private GroupBox gbRosterOptions;

    private GroupBox gbType;

    private Label lblImportDay;

    private Label lblRosterName;

    private Label lblSchedule;

    private Label lblStartingDate;

    private TextBox txtRosterName;

    private ComboBox cbTeam;

    private ComboBox cbIndividual;
    #endregion
}
