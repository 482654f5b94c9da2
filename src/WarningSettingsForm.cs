/*
 * Moves four warning switches and two numeric limits between Settings.Default and the page's
 * controls. The constructor builds the controls and then fills them from the settings.
 * OnBeforeLoad writes the controls into Settings.Default, OnBeforeSave copies the settings back
 * into the controls, and OnAfterLoad does nothing. Ticking a limit's checkbox enables its number
 * box through the CheckedChanged handlers.
 */
using System;
using System.Windows.Forms;
using SOLMERENRoster.Properties;


using System.ComponentModel;

/// <summary>
/// Edits the warning flags and limits held in Settings.Default. Each limit's input is enabled only
/// while its checkbox is ticked. (Version B called this page WarningOptionsPanel.)
/// </summary>
internal sealed class WarningSettingsForm : TooltipBaseForm
{
	private IContainer components;

	private CheckBox backToBackCheck;

	private GroupBox warningsGroup;

	private NumericUpDown minMinutesInput;

	private CheckBox minShiftTimeCheck;

	private Label minShiftTimeLabel;

	private CheckBox notAvailableCheck;

	private CheckBox maxShiftsCheck;

	private NumericUpDown maxShiftsInput;

	private Label shiftsPerDayLabel;

	private AutoHeightLabel infoLabel;

	public WarningSettingsForm()
	{
		this.InitializeComponent();
		this.LoadSettings();
	}

	private void LoadSettings()
	{
		this.backToBackCheck.Checked = Settings.Default.UseBackToBackWarnings;
		// Enabled is set directly because assigning Checked its current value raises no
		// CheckedChanged. NumericUpDown throws if a stored value falls outside 15–480 minutes or
		// 1–50 shifts.
		this.minMinutesInput.Enabled = Settings.Default.UseMinWorkMinWarning;
		this.minMinutesInput.Value = Settings.Default.MinMinutesOnAShift;
		this.minShiftTimeCheck.Checked = Settings.Default.UseMinWorkMinWarning;
		this.notAvailableCheck.Checked = Settings.Default.UseTimeAvailabilityWarning;
		this.maxShiftsCheck.Checked = Settings.Default.UseMaxShiftsPerDayWarning;
		this.maxShiftsInput.Enabled = Settings.Default.UseMaxShiftsPerDayWarning;
		this.maxShiftsInput.Value = Settings.Default.MaxShiftsPerDay;
	}

	public override void OnBeforeLoad()
	{
		Settings.Default.UseBackToBackWarnings = this.backToBackCheck.Checked;
		// The decimal-to-int cast drops any fraction, so the stored value is always a whole
		// number.
		Settings.Default.MinMinutesOnAShift = (int)this.minMinutesInput.Value;
		Settings.Default.UseMinWorkMinWarning = this.minShiftTimeCheck.Checked;
		Settings.Default.UseTimeAvailabilityWarning = this.notAvailableCheck.Checked;
		Settings.Default.MaxShiftsPerDay = (int)this.maxShiftsInput.Value;
		Settings.Default.UseMaxShiftsPerDayWarning = this.maxShiftsCheck.Checked;
	}

	public override void OnAfterLoad()
	{
	}

	public override void OnBeforeSave()
	{
		this.LoadSettings();
	}

	protected override void Dispose(bool disposing)
	{
		bool flag = disposing ? true : false;
		if (flag)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Minutes run from 15 to 480 in steps of 15, and shifts per day from 1 to 50.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(WarningSettingsForm));
		this.backToBackCheck = new CheckBox();
		this.warningsGroup = new GroupBox();
		this.shiftsPerDayLabel = new Label();
		this.maxShiftsInput = new NumericUpDown();
		this.maxShiftsCheck = new CheckBox();
		this.notAvailableCheck = new CheckBox();
		this.minShiftTimeLabel = new Label();
		this.minMinutesInput = new NumericUpDown();
		this.minShiftTimeCheck = new CheckBox();
		this.infoLabel = new AutoHeightLabel();
		this.warningsGroup.SuspendLayout();
		((ISupportInitialize)this.maxShiftsInput).BeginInit();
		((ISupportInitialize)this.minMinutesInput).BeginInit();
		base.SuspendLayout();
		this.backToBackCheck.AutoSize = true;
		this.backToBackCheck.Location = new System.Drawing.Point(13, 29);
		this.backToBackCheck.Name = "_back2backWarningsCheck";
		this.backToBackCheck.Size = new System.Drawing.Size(131, 17);
		this.backToBackCheck.TabIndex = 0;
		this.backToBackCheck.Text = "Back to back warnings";
		this.toolTip.SetToolTip(this.backToBackCheck, "Turn on to get warnings when an operator is assigned multiple back-to-back shifts");
		this.backToBackCheck.UseVisualStyleBackColor = true;
		this.warningsGroup.Controls.Add(this.shiftsPerDayLabel);
		this.warningsGroup.Controls.Add(this.maxShiftsInput);
		this.warningsGroup.Controls.Add(this.maxShiftsCheck);
		this.warningsGroup.Controls.Add(this.notAvailableCheck);
		this.warningsGroup.Controls.Add(this.minShiftTimeLabel);
		this.warningsGroup.Controls.Add(this.minMinutesInput);
		this.warningsGroup.Controls.Add(this.minShiftTimeCheck);
		this.warningsGroup.Controls.Add(this.backToBackCheck);
		this.warningsGroup.Location = new System.Drawing.Point(20, 15);
		this.warningsGroup.Name = "_warningsGroup";
		this.warningsGroup.Size = new System.Drawing.Size(380, 187);
		this.warningsGroup.TabIndex = 1;
		this.warningsGroup.TabStop = false;
		this.warningsGroup.Text = "Warnings";
		this.shiftsPerDayLabel.AutoSize = true;
		this.shiftsPerDayLabel.Location = new System.Drawing.Point(239, 138);
		this.shiftsPerDayLabel.Name = "_shiftsOperatorLabel";
		this.shiftsPerDayLabel.Size = new System.Drawing.Size(75, 13);
		this.shiftsPerDayLabel.TabIndex = 7;
		this.shiftsPerDayLabel.Text = "shift(s) per day";
		this.maxShiftsInput.Location = new System.Drawing.Point(192, 136);
		this.maxShiftsInput.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
		this.maxShiftsInput.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		this.maxShiftsInput.Name = "_maxShiftsNum";
		this.maxShiftsInput.Size = new System.Drawing.Size(41, 20);
		this.maxShiftsInput.TabIndex = 5;
		this.maxShiftsInput.Value = new decimal(new int[] { 1, 0, 0, 0 });
		this.maxShiftsCheck.AutoSize = true;
		this.maxShiftsCheck.Location = new System.Drawing.Point(13, 137);
		this.maxShiftsCheck.Name = "_maxShiftDayWarning";
		this.maxShiftsCheck.Size = new System.Drawing.Size(178, 17);
		this.maxShiftsCheck.TabIndex = 4;
		this.maxShiftsCheck.Text = "Maximum shifts assigned per day";
		this.toolTip.SetToolTip(this.maxShiftsCheck, "Turn on to get warnings when an operator is assigned multiple shifts in one day");
		this.maxShiftsCheck.UseVisualStyleBackColor = true;
		this.maxShiftsCheck.CheckedChanged += delegate(object sender, EventArgs e)
		{
			this.maxShiftsInput.Enabled = this.maxShiftsCheck.Checked;
		};
		this.notAvailableCheck.AutoSize = true;
		this.notAvailableCheck.Location = new System.Drawing.Point(13, 101);
		this.notAvailableCheck.Name = "_operatorNotAvailableWarning";
		this.notAvailableCheck.Size = new System.Drawing.Size(153, 17);
		this.notAvailableCheck.TabIndex = 3;
		this.notAvailableCheck.Text = "Operator not available";
		this.toolTip.SetToolTip(this.notAvailableCheck, componentResourceManager.GetString("_operatorNotAvailableCheck.ToolTip"));
		this.notAvailableCheck.UseVisualStyleBackColor = true;
		this.minShiftTimeLabel.AutoSize = true;
		this.minShiftTimeLabel.Location = new System.Drawing.Point(229, 66);
		this.minShiftTimeLabel.Name = "_minShiftTimeOperatorLabel";
		this.minShiftTimeLabel.Size = new System.Drawing.Size(89, 13);
		this.minShiftTimeLabel.TabIndex = 4;
		this.minShiftTimeLabel.Text = "minute(s) per shift";
		this.minMinutesInput.Increment = new decimal(new int[] { 15, 0, 0, 0 });
		this.minMinutesInput.Location = new System.Drawing.Point(182, 64);
		this.minMinutesInput.Maximum = new decimal(new int[] { 480, 0, 0, 0 });
		this.minMinutesInput.Minimum = new decimal(new int[] { 15, 0, 0, 0 });
		this.minMinutesInput.Name = "_minMinutesNum";
		this.minMinutesInput.Size = new System.Drawing.Size(41, 20);
		this.minMinutesInput.TabIndex = 2;
		this.minMinutesInput.Value = new decimal(new int[] { 15, 0, 0, 0 });
		this.minShiftTimeCheck.AutoSize = true;
		this.minShiftTimeCheck.Location = new System.Drawing.Point(13, 65);
		this.minShiftTimeCheck.Name = "_minShiftTimeWarning";
		this.minShiftTimeCheck.Size = new System.Drawing.Size(173, 17);
		this.minShiftTimeCheck.TabIndex = 1;
		this.minShiftTimeCheck.Text = "Shifts shorter than";
		this.toolTip.SetToolTip(this.minShiftTimeCheck, "Turn on to get warnings when an operator is assigned a shift shorter than the specified duration");
		this.minShiftTimeCheck.UseVisualStyleBackColor = true;
		this.minShiftTimeCheck.CheckedChanged += delegate(object sender, EventArgs e)
		{
			this.minMinutesInput.Enabled = this.minShiftTimeCheck.Checked;
		};
		this.infoLabel.Location = new System.Drawing.Point(20, 217);
		this.infoLabel.Name = "_topPanel";
		this.infoLabel.Size = new System.Drawing.Size(363, 26);
		this.infoLabel.TabIndex = 2;
		this.infoLabel.Text = "Warnings are sent when the selected information is inputted";
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(this.infoLabel);
		base.Controls.Add(this.warningsGroup);
		base.Name = "WarningControl";
		base.Padding = new Padding(10, 10, 0, 0);
		base.Size = new System.Drawing.Size(428, 263);
		this.warningsGroup.ResumeLayout(false);
		this.warningsGroup.PerformLayout();
		((ISupportInitialize)this.maxShiftsInput).EndInit();
		((ISupportInitialize)this.minMinutesInput).EndInit();
		base.ResumeLayout(false);
	}
}
