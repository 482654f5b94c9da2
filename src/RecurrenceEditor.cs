/*
 * Turns an Appointment into control states and back. The constructor builds the controls, then
 * loads the pattern: it tags each frequency panel with a FrequencyType and each weekday checkbox
 * with a WeekdayOption, fills in the values, and only then sets _Initialised. Every later change
 * to a control goes through ComputeDescription. That method calls BuildRecurrence, which makes a
 * fresh Appointment from the current control state, and labelDescription shows the result. The
 * panel Tags are also read by the combo box's SelectedIndexChanged handler, which shows the one
 * panel whose Tag equals the chosen frequency.
 */
using System;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class RecurrenceEditor : ValidatedUserControl
{
	/// <summary>
	/// Stays false while InitComponentsForForm sets control values, because those assignments fire
	/// ValueChanged and CheckedChanged before the combo box has been populated for BuildRecurrence
	/// to read.
	/// </summary>
	bool _Initialised;

	public RecurrenceEditor(Appointment pattern)
	{
		InitializeComponent();
		InitComponentsForForm(pattern);
	}
	
	private void InitComponentsForForm(Appointment newJobPattern)
	{
		labelMonthStartDate.Text = DateTimeExtensions.ToFormattedDate(newJobPattern.Date, DateFormat.LongDate);
		// BuildRecurrence reads this Tag back as the anchor date for the new Appointment and for
		// the weekday and day-of-month rules.
		labelMonthStartDate.Tag  = newJobPattern.Date;

		var daily = new FrequencyOption();
		daily.SetLabel(FormatMessage("job_daily", new string[0]));
		daily.SetFrequency(FrequencyType.DailyFrequency);
		var weekly = new FrequencyOption();
		weekly.SetLabel(FormatMessage("job_weekly", new string[0]));
		weekly.SetFrequency(FrequencyType.WeeklyFrequency);
		var monthly = new FrequencyOption();
		monthly.SetLabel(FormatMessage("job_monthly", new string[0]));
		monthly.SetFrequency(FrequencyType.MonthlyFrequency);
		var yearly = new FrequencyOption();
		yearly.SetLabel(FormatMessage("job_yearly", new string[0]));
		yearly.SetFrequency(FrequencyType.YearlyFrequency);

		FrequencyOption[] frequencies = { daily, weekly, monthly, yearly };
		
		// The combo handler and the visibility loop below compare these Tags with the selected
		// frequency, so each panel must carry exactly one FrequencyType.
		panelDaily.Tag   = FrequencyType.DailyFrequency;
		panelWeekly.Tag  = FrequencyType.WeeklyFrequency;
		panelMonthly.Tag = FrequencyType.MonthlyFrequency;
		panelYearly.Tag  = FrequencyType.YearlyFrequency;

		// The masks are powers of two, from Monday = 1 to Sunday = 64, so a set of days fits in
		// one int; for example, Monday, Wednesday and Friday give 1|4|16 = 21.
		var monday = new WeekdayOption();
		monday.SetBitMask(1);
		monday.SetDay(DayOfWeek.Monday);
		checkBoxMo.Tag = monday;
		var tuesday = new WeekdayOption();
		tuesday.SetBitMask(2);
		tuesday.SetDay(DayOfWeek.Tuesday);
		checkBoxTu.Tag = tuesday;
		var wednesday = new WeekdayOption();
		wednesday.SetBitMask(4);
		wednesday.SetDay(DayOfWeek.Wednesday);
		checkBoxWe.Tag = wednesday;
		var thursday = new WeekdayOption();
		thursday.SetBitMask(8);
		thursday.SetDay(DayOfWeek.Thursday);
		checkBoxTh.Tag = thursday;
		var friday = new WeekdayOption();
		friday.SetBitMask(16);
		friday.SetDay(DayOfWeek.Friday);
		checkBoxFr.Tag = friday;
		var saturday = new WeekdayOption();
		saturday.SetBitMask(32);
		saturday.SetDay(DayOfWeek.Saturday);
		checkBoxSa.Tag = saturday;
		var sunday = new WeekdayOption();
		sunday.SetBitMask(64);
		sunday.SetDay(DayOfWeek.Sunday);
		checkBoxSu.Tag = sunday;

		foreach (var checkBox in panelWeekly.Controls.OfType<CheckBox>())
			checkBox.CheckedChanged += RecomputeOnEventHandler;

		// MonthlyRelativeFrequency has no combo entry of its own and is shown as monthly; any
		// other frequency not in the list throws.
		var selectedItem = frequencies.FirstOrDefault(d => d.GetFrequency() == newJobPattern.Frequency);
		
		if (selectedItem == null)
		{
			if (newJobPattern.Frequency == FrequencyType.MonthlyRelativeFrequency)
			     selectedItem = frequencies.First(d => d.GetFrequency() == FrequencyType.MonthlyFrequency);
			else throw new ArgumentException ("job_unrecognised" + newJobPattern.Frequency);
		}

		if (newJobPattern.StartDate != null) {
			radioButtonBeginOn.Checked = true;
			dateTimePickerStartDate.Value = newJobPattern.StartDate.Value;
		} else
			radioButtonBeginToday.Checked = true;
		
		flowLayoutPanelFrequency.AutoSize     = true;
		flowLayoutPanelFrequency.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		// Daily keeps its interval in RecurrenceInterval, while the weekly, monthly and yearly
		// panels use Interval; weekly uses RecurrenceInterval for its day mask. A value outside a
		// spinner's Minimum..Maximum (days 1–30, weeks 1–52, months 1–11, years 1–10) throws
		// ArgumentOutOfRangeException.
		if (newJobPattern.Frequency == FrequencyType.DailyFrequency)
			numericUpDownDayInterval.Value = newJobPattern.RecurrenceInterval;
		else if (newJobPattern.Frequency == FrequencyType.WeeklyFrequency) {
			numericUpDownWeekOnInterval.Value = newJobPattern.Interval;
			foreach (var checkBox in panelWeekly.Controls.OfType<CheckBox>())
				checkBox.Checked = ((checkBox.Tag as WeekdayOption).GetBitMask() & newJobPattern.RecurrenceInterval) > 0;
		} else if (newJobPattern.Frequency == FrequencyType.MonthlyFrequency || newJobPattern.Frequency == FrequencyType.MonthlyRelativeFrequency) {
			numericUpDownMonthInterval.Value		= newJobPattern.Interval;
			radioButtonMonthlyAbsolute.Checked		= newJobPattern.Frequency == FrequencyType.MonthlyFrequency;
			radioButtonMonhlyRelative.Checked		= !radioButtonMonthlyAbsolute.Checked;
		} else if (newJobPattern.Frequency == FrequencyType.YearlyFrequency)
			numericUpDownYearlyInterval.Value = newJobPattern.Interval;


		ComboHelper.Populate<FrequencyOption>(
			comboBoxFrequency,
			frequencies,
			frequency => frequency.GetLabel(),
			selectedItem,
			false
		);
		
		// Only Panel controls are toggled, so labelDescription in the same flow panel stays
		// visible.
		foreach (var control in flowLayoutPanelFrequency.Controls.OfType<Panel>())
			control.Visible = (FrequencyType)control.Tag == newJobPattern.Frequency;
		
		/*   The monthly panel also serves the relative monthly frequency   */
		if (newJobPattern.Frequency == FrequencyType.MonthlyRelativeFrequency)
		     panelMonthly.Visible = true;
		
		// Set directly because radioButtonBeginOn's handler only runs when its checked state
		// changes, which it does not do when Begin Today is chosen.
		dateTimePickerStartDate.Enabled  = this.radioButtonBeginOn.Checked;

		_Initialised = true;

		ComputeDescription();
	}
	
	public Appointment BuildRecurrence()
	{
		FrequencyType frequency = ComboHelper.ListItem<FrequencyOption>(comboBoxFrequency).GetFrequency();
		// Each call builds a new Appointment. Timeunits is reset to 0 and only the relative
		// monthly branch sets it.
		Appointment jobPattern = new Appointment(string.Empty, string.Empty, (DateTime) labelMonthStartDate.Tag);
		jobPattern.Frequency = frequency;
		jobPattern.Timeunits = 0;
		
		 /*   Fill in the start date if 'On' is selected   */
		jobPattern.StartDate = radioButtonBeginOn.Checked ? dateTimePickerStartDate.Value : (DateTime?) null;
		
		switch (frequency) {
			case FrequencyType.DailyFrequency:
				jobPattern.RecurrenceInterval = (int) numericUpDownDayInterval.Value;
				break;
			case FrequencyType.WeeklyFrequency:
				jobPattern.Interval = (int) numericUpDownWeekOnInterval.Value;
				int recurrenceInterval = 0;
				foreach (var checkBox in panelWeekly.Controls.OfType<CheckBox>().Where(cb => cb.Checked))
					recurrenceInterval |= (checkBox.Tag as WeekdayOption).GetBitMask();
				// With no boxes checked, the start date's own weekday is used; for a Thursday
				// start the mask becomes 8.
				if (recurrenceInterval == 0) {
					var dayCheckBox = panelWeekly.Controls.OfType<CheckBox>()
						.First(cb => (cb.Tag as WeekdayOption).GetDay() == ((DateTime) labelMonthStartDate.Tag).DayOfWeek);
					recurrenceInterval = (dayCheckBox.Tag as WeekdayOption).GetBitMask();
				}
				jobPattern.RecurrenceInterval = recurrenceInterval;
				break;
			case FrequencyType.MonthlyFrequency:
				jobPattern.Interval = (int) numericUpDownMonthInterval.Value;
				if (radioButtonMonthlyAbsolute.Checked)
					jobPattern.RecurrenceInterval = jobPattern.Date.Day;
				else {
					jobPattern.Frequency = FrequencyType.MonthlyRelativeFrequency;
					// DayOfWeek counts Sunday as 0, so adding 1 gives 1–7. The loop counts how
					// many days with the same weekday fall from the 1st up to the date: if the 1st
					// and the 15th are both Mondays, it counts the 1st, 8th and 15th, so Timeunits
					// is 3.
					jobPattern.RecurrenceInterval = (int) jobPattern.Date.DayOfWeek + 1;
					int occurrence = 0;
					for (DateTime d = new DateTime(jobPattern.Date.Year, jobPattern.Date.Month, 1); d <= jobPattern.Date; d = d.AddDays(1)) {
						if (d.DayOfWeek == jobPattern.Date.DayOfWeek)
							occurrence++;
					}
					jobPattern.Timeunits = occurrence;
				}
				break;
			case FrequencyType.YearlyFrequency:
				jobPattern.Interval = (int) numericUpDownYearlyInterval.Value;
				// The rule is stored as the day of the year, so 1 February gives 32.
				jobPattern.RecurrenceInterval = jobPattern.Date.DayOfYear;
				break;
		}
		
		return jobPattern;
	}
	
	/// <summary>
	/// Enables the date picker only while Begin On is selected, then refreshes the description.
	/// </summary>
	private void radioButtonBeginOn_CheckedChanged(object sender, EventArgs e)
	{
		dateTimePickerStartDate.Enabled  = radioButtonBeginOn.Checked;
		
		ComputeDescription();
	}
	
	/// <summary>
	/// Description of the job repeat pattern include a lot of description and
	/// is likely to have different values as individual controls are updated -
	/// to avoid reading of partially complete variables - this method just
	/// recomputes whenever something gets clicked
	/// </summary>
	void ComputeDescription()
	{
		// Before initialisation is finished, this does nothing, so events fired during loading do
		// not call BuildRecurrence.
		if (_Initialised) {
			var pattern = BuildRecurrence();
			labelDescription.Text  = ScheduleDescriber.DescribeSchedule(pattern);
		}
	}
	
	void RecomputeOnEventHandler(object sender, EventArgs e)
	{
		ComputeDescription();
	}

	/// <summary>
	/// One combo item: a display label together with the FrequencyType that BuildRecurrence
	/// switches on.
	/// </summary>
	private sealed class FrequencyOption
	{
		private FrequencyType frequency;
		private string label;

		public FrequencyType GetFrequency()
		{
			return frequency;
		}

		public void SetFrequency(FrequencyType value)
		{
			frequency = value;
		}

		public string GetLabel()
		{
			return label;
		}

		public void SetLabel(string value)
		{
			label = value;
		}
	}

	/// <summary>
	/// Links a weekday checkbox to its bit in the weekly day mask and to the DayOfWeek used for the
	/// fallback when no day is checked.
	/// </summary>
	private sealed class WeekdayOption
	{
		private int bitMask;
		private DayOfWeek day;

		public int GetBitMask()
		{
			return bitMask;
		}

		public void SetBitMask(int value)
		{
			bitMask = value;
		}

		public DayOfWeek GetDay()
		{
			return day;
		}

		public void SetDay(DayOfWeek value)
		{
			day = value;
		}
	}
}
