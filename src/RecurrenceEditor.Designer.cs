using System;
using System.Windows.Forms;
using System.Drawing;

partial class RecurrenceEditor
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label labelWhen;
	private System.Windows.Forms.ComboBox comboBoxFrequency;
	private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelFrequency;
	private System.Windows.Forms.Panel panelDaily;
	private System.Windows.Forms.Label labelEvery;
	private System.Windows.Forms.Label labelDays;
	private System.Windows.Forms.Panel panelWeekly;
	private System.Windows.Forms.Label labelOn;
	private System.Windows.Forms.Label labelWeeksOn;
	private System.Windows.Forms.CheckBox checkBoxSu;
	private System.Windows.Forms.CheckBox checkBoxSa;
	private System.Windows.Forms.CheckBox checkBoxFr;
	private System.Windows.Forms.CheckBox checkBoxTh;
	private System.Windows.Forms.CheckBox checkBoxWe;
	private System.Windows.Forms.CheckBox checkBoxTu;
	private System.Windows.Forms.CheckBox checkBoxMo;
	private System.Windows.Forms.NumericUpDown numericUpDownDayInterval;
	private System.Windows.Forms.NumericUpDown numericUpDownWeekOnInterval;
	private System.Windows.Forms.Panel panelMonthly;
	private System.Windows.Forms.NumericUpDown numericUpDownMonthInterval;
	private System.Windows.Forms.Label labelEveryMonth;
	private System.Windows.Forms.Label labelMonths;
	private System.Windows.Forms.RadioButton radioButtonMonhlyRelative;
	private System.Windows.Forms.RadioButton radioButtonMonthlyAbsolute;
	private System.Windows.Forms.Panel panelYearly;
	private System.Windows.Forms.NumericUpDown numericUpDownYearlyInterval;
	private System.Windows.Forms.Label labelYears;
	private System.Windows.Forms.Label labelOnEvery;
	private System.Windows.Forms.DateTimePicker dateTimePickerStartDate;
	private System.Windows.Forms.RadioButton radioButtonBeginOn;
	private System.Windows.Forms.RadioButton radioButtonBeginToday;
	private System.Windows.Forms.Label labelMonthStartDate;
	private System.Windows.Forms.Label labelRepeatPeriod;
	private System.Windows.Forms.Label labelDescription;
	private System.Windows.Forms.Label labelDescriptionStatic;

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// This method is required for Windows Forms designer support.
	/// Do not change the method contents inside the source code editor. The Forms designer might
	/// not be able to load this method if it was changed manually.
	/// </summary>
	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecurrenceEditor));
		this.labelWhen = new System.Windows.Forms.Label();
		this.comboBoxFrequency = new System.Windows.Forms.ComboBox();
		this.flowLayoutPanelFrequency = new System.Windows.Forms.FlowLayoutPanel();
		this.panelDaily = new System.Windows.Forms.Panel();
		this.numericUpDownDayInterval = new System.Windows.Forms.NumericUpDown();
		this.labelEvery = new System.Windows.Forms.Label();
		this.labelDays = new System.Windows.Forms.Label();
		this.panelWeekly = new System.Windows.Forms.Panel();
		this.numericUpDownWeekOnInterval = new System.Windows.Forms.NumericUpDown();
		this.checkBoxSu = new System.Windows.Forms.CheckBox();
		this.checkBoxSa = new System.Windows.Forms.CheckBox();
		this.checkBoxFr = new System.Windows.Forms.CheckBox();
		this.checkBoxTh = new System.Windows.Forms.CheckBox();
		this.checkBoxWe = new System.Windows.Forms.CheckBox();
		this.checkBoxTu = new System.Windows.Forms.CheckBox();
		this.labelOn = new System.Windows.Forms.Label();
		this.labelWeeksOn = new System.Windows.Forms.Label();
		this.checkBoxMo = new System.Windows.Forms.CheckBox();
		this.panelMonthly = new System.Windows.Forms.Panel();
		this.radioButtonMonhlyRelative = new System.Windows.Forms.RadioButton();
		this.radioButtonMonthlyAbsolute = new System.Windows.Forms.RadioButton();
		this.numericUpDownMonthInterval = new System.Windows.Forms.NumericUpDown();
		this.labelEveryMonth = new System.Windows.Forms.Label();
		this.labelMonths = new System.Windows.Forms.Label();
		this.panelYearly = new System.Windows.Forms.Panel();
		this.numericUpDownYearlyInterval = new System.Windows.Forms.NumericUpDown();
		this.labelYears = new System.Windows.Forms.Label();
		this.labelOnEvery = new System.Windows.Forms.Label();
		this.labelDescription = new System.Windows.Forms.Label();
		this.labelRepeatPeriod = new System.Windows.Forms.Label();
		this.dateTimePickerStartDate = new System.Windows.Forms.DateTimePicker();
		this.radioButtonBeginOn = new System.Windows.Forms.RadioButton();
		this.radioButtonBeginToday = new System.Windows.Forms.RadioButton();
		this.labelMonthStartDate = new System.Windows.Forms.Label();
		this.labelDescriptionStatic = new System.Windows.Forms.Label();
		this.flowLayoutPanelFrequency.SuspendLayout();
		this.panelDaily.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownDayInterval)).BeginInit();
		this.panelWeekly.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeekOnInterval)).BeginInit();
		this.panelMonthly.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownMonthInterval)).BeginInit();
		this.panelYearly.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownYearlyInterval)).BeginInit();
		this.SuspendLayout();
		// 
		// labelWhen
		// 
		resources.ApplyResources(this.labelWhen, "labelWhen");
		this.labelWhen.Name = "labelWhen";
		// 
		// comboBoxFrequency
		// 
		this.comboBoxFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxFrequency.FormattingEnabled = true;
		resources.ApplyResources(this.comboBoxFrequency, "comboBoxFrequency");
		this.comboBoxFrequency.Name = "comboBoxFrequency";
		this.comboBoxFrequency.SelectedIndexChanged += new System.EventHandler((sender, e) => {
			var frequency = ComboHelper.ListItem<FrequencyOption>(comboBoxFrequency).GetFrequency();
			
			foreach (Control control in flowLayoutPanelFrequency.Controls)
				if (control is Panel)
					control.Visible = (frequency == (FrequencyType)control.Tag);
			
			ComputeDescription();
		});
		// 
		// flowLayoutPanelFrequency
		// 
		resources.ApplyResources(this.flowLayoutPanelFrequency, "flowLayoutPanelFrequency");
		this.flowLayoutPanelFrequency.Controls.Add(this.panelDaily);
		this.flowLayoutPanelFrequency.Controls.Add(this.panelWeekly);
		this.flowLayoutPanelFrequency.Controls.Add(this.panelMonthly);
		this.flowLayoutPanelFrequency.Controls.Add(this.panelYearly);
		this.flowLayoutPanelFrequency.Controls.Add(this.labelDescription);
		this.flowLayoutPanelFrequency.Name = "flowLayoutPanelFrequency";
		// 
		// panelDaily
		// 
		this.panelDaily.Controls.Add(this.numericUpDownDayInterval);
		this.panelDaily.Controls.Add(this.labelEvery);
		this.panelDaily.Controls.Add(this.labelDays);
		resources.ApplyResources(this.panelDaily, "panelDaily");
		this.panelDaily.Name = "panelDaily";
		// 
		// numericUpDownDayInterval
		// 
		resources.ApplyResources(this.numericUpDownDayInterval, "numericUpDownDayInterval");
		this.numericUpDownDayInterval.Maximum = new decimal(new int[] {
		30,
		0,
		0,
		0});
		this.numericUpDownDayInterval.Minimum = new decimal(new int[] {
		1,
		0,
		0,
		0});
		this.numericUpDownDayInterval.Name = "numericUpDownDayInterval";
		this.numericUpDownDayInterval.Value = new decimal(new int[] {
		1,
		0,
		0,
		0});
		this.numericUpDownDayInterval.ValueChanged += RecomputeOnEventHandler;
		// 
		// labelEvery
		// 
		resources.ApplyResources(this.labelEvery, "labelEvery");
		this.labelEvery.Name = "labelEvery";
		// 
		// labelDays
		// 
		resources.ApplyResources(this.labelDays, "labelDays");
		this.labelDays.Name = "labelDays";
		// 
		// panelWeekly
		// 
		this.panelWeekly.Controls.Add(this.numericUpDownWeekOnInterval);
		this.panelWeekly.Controls.Add(this.checkBoxSu);
		this.panelWeekly.Controls.Add(this.checkBoxSa);
		this.panelWeekly.Controls.Add(this.checkBoxFr);
		this.panelWeekly.Controls.Add(this.checkBoxTh);
		this.panelWeekly.Controls.Add(this.checkBoxWe);
		this.panelWeekly.Controls.Add(this.checkBoxTu);
		this.panelWeekly.Controls.Add(this.labelOn);
		this.panelWeekly.Controls.Add(this.labelWeeksOn);
		this.panelWeekly.Controls.Add(this.checkBoxMo);
		resources.ApplyResources(this.panelWeekly, "panelWeekly");
		this.panelWeekly.Name = "panelWeekly";
		// 
		// numericUpDownWeekOnInterval
		// 
		resources.ApplyResources(this.numericUpDownWeekOnInterval, "numericUpDownWeekOnInterval");
		this.numericUpDownWeekOnInterval.Maximum = new decimal(new int[] {
		52,
		0,
		0,
		0});
		this.numericUpDownWeekOnInterval.Minimum = new decimal(new int[] {
		1,
		0,
		0,
		0});
		this.numericUpDownWeekOnInterval.Name = "numericUpDownWeekOnInterval";
		this.numericUpDownWeekOnInterval.Value = new decimal(new int[] {
		1,
		0,
		0,
		0});
		this.numericUpDownWeekOnInterval.ValueChanged += RecomputeOnEventHandler;
		// 
		// checkBoxSu
		// 
		resources.ApplyResources(this.checkBoxSu, "checkBoxSu");
		this.checkBoxSu.Name = "checkBoxSu";
		this.checkBoxSu.UseVisualStyleBackColor = true;
		// 
		// checkBoxSa
		// 
		resources.ApplyResources(this.checkBoxSa, "checkBoxSa");
		this.checkBoxSa.Name = "checkBoxSa";
		this.checkBoxSa.UseVisualStyleBackColor = true;
		// 
		// checkBoxFr
		// 
		resources.ApplyResources(this.checkBoxFr, "checkBoxFr");
		this.checkBoxFr.Name = "checkBoxFr";
		this.checkBoxFr.UseVisualStyleBackColor = true;
		// 
		// checkBoxTh
		// 
		resources.ApplyResources(this.checkBoxTh, "checkBoxTh");
		this.checkBoxTh.Name = "checkBoxTh";
		this.checkBoxTh.UseVisualStyleBackColor = true;
		// 
		// checkBoxWe
		// 
		resources.ApplyResources(this.checkBoxWe, "checkBoxWe");
		this.checkBoxWe.Name = "checkBoxWe";
		this.checkBoxWe.UseVisualStyleBackColor = true;
		// 
		// checkBoxTu
		// 
		resources.ApplyResources(this.checkBoxTu, "checkBoxTu");
		this.checkBoxTu.Name = "checkBoxTu";
		this.checkBoxTu.UseVisualStyleBackColor = true;
		// 
		// labelOn
		// 
		resources.ApplyResources(this.labelOn, "labelOn");
		this.labelOn.Name = "labelOn";
		// 
		// labelWeeksOn
		// 
		resources.ApplyResources(this.labelWeeksOn, "labelWeeksOn");
		this.labelWeeksOn.Name = "labelWeeksOn";
		// 
		// checkBoxMo
		// 
		resources.ApplyResources(this.checkBoxMo, "checkBoxMo");
		this.checkBoxMo.Name = "checkBoxMo";
		this.checkBoxMo.UseVisualStyleBackColor = true;
		// 
		// panelMonthly
		// 
		this.panelMonthly.Controls.Add(this.radioButtonMonhlyRelative);
		this.panelMonthly.Controls.Add(this.radioButtonMonthlyAbsolute);
		this.panelMonthly.Controls.Add(this.numericUpDownMonthInterval);
		this.panelMonthly.Controls.Add(this.labelEveryMonth);
		this.panelMonthly.Controls.Add(this.labelMonths);
		resources.ApplyResources(this.panelMonthly, "panelMonthly");
		this.panelMonthly.Name = "panelMonthly";
		// 
		// radioButtonMonhlyRelative
		// 
		resources.ApplyResources(this.radioButtonMonhlyRelative, "radioButtonMonhlyRelative");
		this.radioButtonMonhlyRelative.Name = "radioButtonMonhlyRelative";
		this.radioButtonMonhlyRelative.UseVisualStyleBackColor = true;
		// 
		// radioButtonMonthlyAbsolute
		// 
		resources.ApplyResources(this.radioButtonMonthlyAbsolute, "radioButtonMonthlyAbsolute");
		this.radioButtonMonthlyAbsolute.Checked = true;
		this.radioButtonMonthlyAbsolute.Name = "radioButtonMonthlyAbsolute";
		this.radioButtonMonthlyAbsolute.TabStop = true;
		this.radioButtonMonthlyAbsolute.UseVisualStyleBackColor = true;
		this.radioButtonMonthlyAbsolute.CheckedChanged += RecomputeOnEventHandler;
		// 
		// numericUpDownMonthInterval
		// 
		resources.ApplyResources(this.numericUpDownMonthInterval, "numericUpDownMonthInterval");
		this.numericUpDownMonthInterval.Maximum = new decimal(new int[] {
		11,
		0,
		0,
		0});
		this.numericUpDownMonthInterval.Minimum = new decimal(new int[] {
		1,
		0,
		0,
		0});
		this.numericUpDownMonthInterval.Name = "numericUpDownMonthInterval";
		this.numericUpDownMonthInterval.Value = new decimal(new int[] {
		1,
		0,
		0,
		0});
		this.numericUpDownMonthInterval.ValueChanged += RecomputeOnEventHandler;
		// 
		// labelEveryMonth
		// 
		resources.ApplyResources(this.labelEveryMonth, "labelEveryMonth");
		this.labelEveryMonth.Name = "labelEveryMonth";
		// 
		// labelMonths
		// 
		resources.ApplyResources(this.labelMonths, "labelMonths");
		this.labelMonths.Name = "labelMonths";
		// 
		// panelYearly
		// 
		this.panelYearly.Controls.Add(this.numericUpDownYearlyInterval);
		this.panelYearly.Controls.Add(this.labelYears);
		this.panelYearly.Controls.Add(this.labelOnEvery);
		resources.ApplyResources(this.panelYearly, "panelYearly");
		this.panelYearly.Name = "panelYearly";
		// 
		// numericUpDownYearlyInterval
		// 
		resources.ApplyResources(this.numericUpDownYearlyInterval, "numericUpDownYearlyInterval");
		this.numericUpDownYearlyInterval.Maximum = new decimal(new int[] {
		10,
		0,
		0,
		0});
		this.numericUpDownYearlyInterval.Minimum = new decimal(new int[] {
		1,
		0,
		0,
		0});
		this.numericUpDownYearlyInterval.Name = "numericUpDownYearlyInterval";
		this.numericUpDownYearlyInterval.Value = new decimal(new int[] {
		1,
		0,
		0,
		0});
		this.numericUpDownYearlyInterval.ValueChanged += RecomputeOnEventHandler;
		// 
		// labelYears
		// 
		resources.ApplyResources(this.labelYears, "labelYears");
		this.labelYears.Name = "labelYears";
		// 
		// labelOnEvery
		// 
		resources.ApplyResources(this.labelOnEvery, "labelOnEvery");
		this.labelOnEvery.Name = "labelOnEvery";
		// 
		// labelRepeatPeriod
		// 
		resources.ApplyResources(this.labelRepeatPeriod, "labelRepeatPeriod");
		this.labelRepeatPeriod.BackColor = System.Drawing.Color.Transparent;
		this.labelRepeatPeriod.Name = "labelRepeatPeriod";
		// 
		// labelDescription
		// 
		resources.ApplyResources(this.labelDescription, "labelDescription");
		this.labelDescription.Name = "labelDescription";
		// 
		// dateTimePickerStartDate
		// 
		resources.ApplyResources(this.dateTimePickerStartDate, "dateTimePickerStartDate");
		this.dateTimePickerStartDate.Name = "dateTimePickerStartDate";
		// 
		// radioButtonBeginOn
		// 
		resources.ApplyResources(this.radioButtonBeginOn, "radioButtonBeginOn");
		this.radioButtonBeginOn.Name = "radioButtonBeginOn";
		this.radioButtonBeginOn.TabStop = true;
		this.radioButtonBeginOn.UseVisualStyleBackColor = true;
		this.radioButtonBeginOn.CheckedChanged += radioButtonBeginOn_CheckedChanged;
		// 
		// radioButtonBeginToday
		// 
		resources.ApplyResources(this.radioButtonBeginToday, "radioButtonBeginToday");
		this.radioButtonBeginToday.Name = "radioButtonBeginToday";
		this.radioButtonBeginToday.TabStop = true;
		this.radioButtonBeginToday.UseVisualStyleBackColor = true;
		// 
		// labelMonthStartDate
		// 
		resources.ApplyResources(this.labelMonthStartDate, "labelMonthStartDate");
		this.labelMonthStartDate.Name = "labelMonthStartDate";
		// 
		// labelDescriptionStatic
		// 
		resources.ApplyResources(this.labelDescriptionStatic, "labelDescriptionStatic");
		this.labelDescriptionStatic.BackColor = System.Drawing.Color.Transparent;
		this.labelDescriptionStatic.Name = "labelDescriptionStatic";
		// 
		// RecurrenceEditor
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.labelDescriptionStatic);
		this.Controls.Add(this.labelMonthStartDate);
		this.Controls.Add(this.radioButtonBeginToday);
		this.Controls.Add(this.radioButtonBeginOn);
		this.Controls.Add(this.labelRepeatPeriod);
		this.Controls.Add(this.dateTimePickerStartDate);
		this.Controls.Add(this.flowLayoutPanelFrequency);
		this.Controls.Add(this.comboBoxFrequency);
		this.Controls.Add(this.labelWhen);
		this.Name = "RepeatingJobEvent";
		this.flowLayoutPanelFrequency.ResumeLayout(false);
		this.flowLayoutPanelFrequency.PerformLayout();
		this.panelDaily.ResumeLayout(false);
		this.panelDaily.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownDayInterval)).EndInit();
		this.panelWeekly.ResumeLayout(false);
		this.panelWeekly.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeekOnInterval)).EndInit();
		this.panelMonthly.ResumeLayout(false);
		this.panelMonthly.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownMonthInterval)).EndInit();
		this.panelYearly.ResumeLayout(false);
		this.panelYearly.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownYearlyInterval)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
