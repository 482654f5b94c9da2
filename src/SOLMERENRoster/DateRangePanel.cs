/*
 * A user control with two time pickers and two day selectors that together edit a start and end
 * time, raising a range-changed notification when the user moves either end. Picker edits pass
 * through OnPickerValueChanged, which snaps minutes to quarter hours via SnapToQuarterHour and
 * remembers the last accepted value per picker in previousValues and the lastStartValue and
 * lastEndValue fields. The day combos shift a picker by one day under isChangingDay, so the picker
 * handler does not re-snap the shifted value. isUpdating marks changes made in code rather than by
 * the user. SetPeriodKind and RefreshOptions rebuild the combo items from periodKind and
 * currentDay, so SetCurrentDay has to come first for the kinds that list the current day.
 */
namespace SOLMERENRoster {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    internal sealed class DateRangePanel : System.Windows.Forms.UserControl {
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.DateTimePicker startPicker;
        
        private System.Windows.Forms.DateTimePicker endPicker;
        
        private System.Windows.Forms.Label startLabel;
        
        private System.Windows.Forms.Label endLabel;
        
        private System.Windows.Forms.ComboBox endDayCombo;
        
        private System.Windows.Forms.ComboBox startDayCombo;
        
        private System.Windows.Forms.TableLayoutPanel layoutPanel;

        /// <summary>
        /// Delegate list behind SubscribeRangeChanged and UnsubscribeRangeChanged; it is null while
        /// nobody is subscribed, which OnRangeChanged checks before invoking.
        /// </summary>
        private System.EventHandler rangeChanged;

        /// <summary>
        /// Last start value OnPickerValueChanged accepted; a snapped value equal to it is not
        /// treated as a change and raises no notification.
        /// </summary>
        private System.DateTime lastStartValue;

        private System.DateTime lastEndValue;

        /// <summary>
        /// Slot 0 is the start picker and slot 1 the end picker, matching the Tag values set in the
        /// constructor. Both start at DateTime.MinValue. SnapToQuarterHour compares a new minute
        /// with this entry to tell whether a spinner went up or down, and the day handlers move the
        /// entry by a day after a day switch.
        /// </summary>
        private System.DateTime[] previousValues = new System.DateTime[2];

        /// <summary>
        /// Set while values or combo items are changed in code. OnEndDayChanged then returns at
        /// once, and the start combo's handler skips its notification.
        /// </summary>
        private bool isUpdating;

        private PeriodKind periodKind;

        /// <summary>
        /// Set while a day combo handler moves a picker, so OnPickerValueChanged returns without
        /// snapping or comparing the shifted value.
        /// </summary>
        private bool isChangingDay;

        /// <summary>
        /// Read by HasMinimumSpan, and added to the end picker's MinDate when OnEndDayChanged would
        /// step back past it.
        /// </summary>
        private int minimumMinutes;

        private bool hasTimeSlots;

        /// <summary>
        /// Reference day for both combos: index 0 stands for this day and index 1 for the next,
        /// compared by day of month only.
        /// </summary>
        private System.DateTime currentDay;

        public DateRangePanel() {
            this.InitializeComponent();
            // These tags give each picker its slot in previousValues; SnapToQuarterHour reads them
            // back with Convert.ToInt32.
            this.startPicker.Tag = 0;
            this.endPicker.Tag = 1;
            // The display format follows the 24-hour setting and replaces the format assigned in
            // InitializeComponent.
            if (SOLMERENRoster.Properties.Settings.Default.Use24HTime) {
                this.startPicker.CustomFormat = Strings.atg(607455733);
                this.endPicker.CustomFormat = Strings.atg(607455733);
            }
            else {
                this.startPicker.CustomFormat = Strings.atg(607455713);
                this.endPicker.CustomFormat = Strings.atg(607455713);
            }
        }

        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-row, three-column table with labels, day combos and pickers, start on row 0
        /// and end on row 1; the pickers use up-down spinners. The inline start-combo handler works
        /// like OnEndDayChanged. Index 0 steps the start back a day unless its day of month already
        /// equals the current day's, clamped to MinDate. Index 1 adds a day, passes it through
        /// WithHourAndMinute with 0, 0 and clamps to MaxDate. Unlike OnEndDayChanged, it still
        /// moves the picker while isUpdating is set and only skips the notification.
        /// </summary>
        private void InitializeComponent() {
            this.startPicker = new System.Windows.Forms.DateTimePicker();
            this.endPicker = new System.Windows.Forms.DateTimePicker();
            this.startLabel = new System.Windows.Forms.Label();
            this.endLabel = new System.Windows.Forms.Label();
            this.endDayCombo = new System.Windows.Forms.ComboBox();
            this.startDayCombo = new System.Windows.Forms.ComboBox();
            this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // startPicker
            // 
            this.startPicker.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.startPicker.CustomFormat = Strings.atg(607455733);
            this.startPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startPicker.Location = new System.Drawing.Point(158, 9);
            this.startPicker.Name = Strings.atg(607455250);
            this.startPicker.ShowUpDown = true;
            this.startPicker.Size = new System.Drawing.Size(72, 20);
            this.startPicker.TabIndex = 1;
            this.startPicker.ValueChanged += new System.EventHandler(this.OnPickerValueChanged);
            // 
            // endPicker
            // 
            this.endPicker.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.endPicker.CustomFormat = Strings.atg(607455733);
            this.endPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endPicker.Location = new System.Drawing.Point(158, 48);
            this.endPicker.Name = Strings.atg(607455235);
            this.endPicker.ShowUpDown = true;
            this.endPicker.Size = new System.Drawing.Size(72, 20);
            this.endPicker.TabIndex = 3;
            this.endPicker.ValueChanged += new System.EventHandler(this.OnPickerValueChanged);
            // 
            // startLabel
            // 
            this.startLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.startLabel.AutoSize = true;
            this.startLabel.Location = new System.Drawing.Point(1, 13);
            this.startLabel.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
            this.startLabel.Name = Strings.atg(607455294);
            this.startLabel.Size = new System.Drawing.Size(29, 13);
            this.startLabel.TabIndex = 2;
            this.startLabel.Text = Strings.atg(607455279);
            // 
            // endLabel
            // 
            this.endLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.endLabel.AutoSize = true;
            this.endLabel.Location = new System.Drawing.Point(1, 52);
            this.endLabel.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
            this.endLabel.Name = Strings.atg(607455323);
            this.endLabel.Size = new System.Drawing.Size(26, 13);
            this.endLabel.TabIndex = 3;
            this.endLabel.Text = Strings.atg(607455318);
            // 
            // endDayCombo
            // 
            this.endDayCombo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.endDayCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.endDayCombo.FormattingEnabled = true;
            this.endDayCombo.Location = new System.Drawing.Point(53, 48);
            this.endDayCombo.Name = Strings.atg(607455308);
            this.endDayCombo.Size = new System.Drawing.Size(81, 21);
            this.endDayCombo.TabIndex = 2;
            this.endDayCombo.SelectedIndexChanged += new System.EventHandler(this.OnEndDayChanged);
            // 
            // startDayCombo
            // 
            this.startDayCombo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.startDayCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.startDayCombo.FormattingEnabled = true;
            this.startDayCombo.Location = new System.Drawing.Point(53, 9);
            this.startDayCombo.Name = Strings.atg(607455356);
            this.startDayCombo.Size = new System.Drawing.Size(81, 21);
            this.startDayCombo.TabIndex = 0;
            this.startDayCombo.SelectedIndexChanged += new System.EventHandler(delegate (object sender, System.EventArgs e)
            {
                this.isChangingDay = true;
                switch (this.startDayCombo.SelectedIndex) {
                    case 0:
                        if ((this.GetCurrentDay().Day != this.startPicker.Value.Day)) {
                            System.DateTime earlier = this.startPicker.Value.AddDays(-1);
                            this.startPicker.Value = ((earlier < this.startPicker.MinDate) 
                                        ? this.startPicker.MinDate 
                                        : earlier);
                        }
                        break;
                    case 1:
                        if ((this.GetCurrentDay().Day == this.startPicker.Value.Day)) {
                            System.DateTime later = DateTimeExtensions.WithHourAndMinute(this.startPicker.Value.AddDays(1), 0, 0);
                            this.startPicker.Value = ((later > this.startPicker.MaxDate) 
                                        ? this.startPicker.MaxDate 
                                        : later);
                        }
                        break;
                }
                int dir = 0;
                if ((this.previousValues[0].Day > this.startPicker.Value.Day)) {
                    dir = -1;
                }
                else {
                    if ((this.previousValues[0].Day < this.startPicker.Value.Day)) {
                        dir = 1;
                    }
                }
                if ((dir != 0)) {
                    this.previousValues[0] = this.previousValues[0].AddDays(dir);
                }
                if ((isUpdating == false)) {
                    this.OnRangeChanged(new System.EventArgs());
                }
                this.isChangingDay = false;
            });
            // 
            // layoutPanel
            // 
            this.layoutPanel.ColumnCount = 3;
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutPanel.Controls.Add(this.endDayCombo, 1, 1);
            this.layoutPanel.Controls.Add(this.endLabel, 0, 1);
            this.layoutPanel.Controls.Add(this.endPicker, 2, 1);
            this.layoutPanel.Controls.Add(this.startLabel, 0, 0);
            this.layoutPanel.Controls.Add(this.startPicker, 2, 0);
            this.layoutPanel.Controls.Add(this.startDayCombo, 1, 0);
            this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanel.Location = new System.Drawing.Point(0, 0);
            this.layoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.layoutPanel.Name = Strings.atg(607476812);
            this.layoutPanel.RowCount = 2;
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanel.Size = new System.Drawing.Size(233, 78);
            this.layoutPanel.TabIndex = 4;
            // 
            // DateRangePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutPanel);
            this.Name = Strings.atg(607455330);
            this.Size = new System.Drawing.Size(233, 78);
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds the handler with a compare-exchange loop: if another thread replaced the list
        /// between the read and the swap, the loop retries with the newer list, so neither change
        /// is lost.
        /// </summary>
        public void SubscribeRangeChanged(System.EventHandler handler) {
            System.EventHandler previous;
            System.EventHandler current = this.rangeChanged;
            do {
                previous = current;
                System.EventHandler combined = ((System.EventHandler)(System.Delegate.Combine(previous, handler)));
                current = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.rangeChanged, combined, previous);
            }
            while ((current != previous));
        }

        /// <summary>
        /// Same retry loop as SubscribeRangeChanged; removing a handler that is not in the list
        /// leaves the list as it was.
        /// </summary>
        public void UnsubscribeRangeChanged(System.EventHandler handler) {
            System.EventHandler previous;
            System.EventHandler current = this.rangeChanged;
            do {
                previous = current;
                System.EventHandler remaining = ((System.EventHandler)(System.Delegate.Remove(previous, handler)));
                current = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.rangeChanged, remaining, previous);
            }
            while ((current != previous));
        }

        public TimeRange GetRange() {
            return new TimeRange(this.startPicker.Value, this.endPicker.Value);
        }

        /// <summary>
        /// OnPickerValueChanged does not check isUpdating, so each assignment here may still be
        /// snapped and may still raise the range notification. The start is assigned before the
        /// end.
        /// </summary>
        public void SetRange(TimeRange range) {
            try {
                this.isUpdating = true;
                this.startPicker.Value = range.GetStart();
                this.endPicker.Value = range.GetEnd();
                this.isUpdating = false;
            }
            catch (System.ArgumentOutOfRangeException e) {
                // A picker rejects a value outside its MinDate and MaxDate. The rethrown exception
                // carries the requested range and both pickers' limits, with the original
                // exception inside.
                string message = string.Format(Strings.atg(607455383), range.FormatFull(), this.startPicker.MinDate, this.startPicker.MaxDate, this.endPicker.MinDate, this.endPicker.MaxDate);
                throw new System.ArgumentOutOfRangeException(message, e);
            }
        }

        /// <summary>
        /// Widens MaxDate first, then sets MinDate and MaxDate, so a new range after the current
        /// maximum is accepted.
        /// </summary>
        public void SetStartLimits(TimeRange range) {
            this.isUpdating = true;
            try {
                this.startPicker.MaxDate = System.Windows.Forms.DateTimePicker.MaximumDateTime;
                this.startPicker.MinDate = range.GetStart();
                this.startPicker.MaxDate = range.GetEnd();
            }
            finally {
                // The finally block clears the flag even when a limit throws, for example when the
                // range's end lies before its start, which leaves MaxDate below MinDate.
                this.isUpdating = false;
            }
        }

        public TimeRange GetStartLimits() {
            return new TimeRange(this.startPicker.MinDate, this.startPicker.MaxDate);
        }

        /// <summary>
        /// Uses the same widen-then-narrow order as SetStartLimits, so a range lying after the
        /// current maximum is accepted, but it leaves isUpdating untouched.
        /// </summary>
        public void SetEndLimits(TimeRange range) {
            this.endPicker.MaxDate = System.Windows.Forms.DateTimePicker.MaximumDateTime;
            this.endPicker.MinDate = range.GetStart();
            this.endPicker.MaxDate = range.GetEnd();
        }

        public TimeRange GetEndLimits() {
            return new TimeRange(this.endPicker.MinDate, this.endPicker.MaxDate);
        }

        public int GetMinimumMinutes() {
            return this.minimumMinutes;
        }

        public void SetMinimumMinutes(int value) {
            this.minimumMinutes = value;
        }

        public bool GetHasTimeSlots() {
            return this.hasTimeSlots;
        }

        public void SetHasTimeSlots(bool value) {
            this.hasTimeSlots = value;
        }

        public PeriodKind GetPeriodKind() {
            return this.periodKind;
        }

        /// <summary>
        /// Changing the kind rebuilds both combos at once, so their items and visibility match it.
        /// </summary>
        public void SetPeriodKind(PeriodKind kind) {
            this.periodKind = kind;
            this.RefreshOptions();
        }

        public System.DateTime GetCurrentDay() {
            return this.currentDay;
        }

        public void SetCurrentDay(System.DateTime day) {
            this.currentDay = day;
        }

        /// <summary>
        /// True when end minus start, in minutes, is at least the minimum. For example, 09:00 to
        /// 09:45 with a minimum of 60 gives 45 and false. A negative span fails any minimum of zero
        /// or more.
        /// </summary>
        public bool HasMinimumSpan() {
            return ((this.endPicker.Value - this.startPicker.Value).TotalMinutes >= this.GetMinimumMinutes());
        }

        /// <summary>
        /// Runs with isUpdating set, so choosing a combo index in code does not move the end picker
        /// through OnEndDayChanged.
        /// </summary>
        public void RefreshOptions() {
            this.isUpdating = true;
            this.endDayCombo.Items.Clear();
            // For ecn the end combo is hidden and left empty.
            if ((this.periodKind == PeriodKind.ecn)) {
                this.endDayCombo.Hide();
            }
            else {
                this.endDayCombo.Show();
                // For kinds other than edn and edb, entry 0 is a fixed text and the entry added
                // below describes the day after the start; index 0 is chosen when start and end
                // share a day of month.
                if (((this.GetPeriodKind() != PeriodKind.edn)
                            && (this.GetPeriodKind() != PeriodKind.edb))) {
                    this.endDayCombo.Items.Add(Strings.atg(607455482));
                }
                if ((this.periodKind == PeriodKind.ecu)) {
                    this.endDayCombo.Items.Add(DateTimeExtensions.ToFormattedDate(this.startPicker.Value.AddDays(1).Date, DateFormat.ihq));
                }
                else if ((this.periodKind == PeriodKind.ect)) {
                    this.endDayCombo.Items.Add(DateTimeExtensions.ToFormattedDate(this.startPicker.Value.AddDays(1).Date, DateFormat.ihz));
                }
                else if ((this.periodKind == PeriodKind.ecs)) {
                    this.endDayCombo.Items.Add(Strings.atg(607455467));
                }
                else if ((this.GetPeriodKind() == PeriodKind.edn)) {
                    this.endDayCombo.Items.Add(DateTimeExtensions.ToFormattedDate(this.GetCurrentDay().Date, DateFormat.ihq));
                    this.endDayCombo.Items.Add(DateTimeExtensions.ToFormattedDate(this.GetCurrentDay().AddDays(1).Date, DateFormat.ihq));
                }
                else if ((this.GetPeriodKind() == PeriodKind.edb)) {
                    this.endDayCombo.Items.Add(DateTimeExtensions.ToFormattedDate(this.GetCurrentDay().Date, DateFormat.ihz));
                    this.endDayCombo.Items.Add(DateTimeExtensions.ToFormattedDate(this.GetCurrentDay().AddDays(1).Date, DateFormat.ihz));
                }
                if (((this.GetPeriodKind() != PeriodKind.edn) 
                            && (this.GetPeriodKind() != PeriodKind.edb))) {
                    this.endDayCombo.SelectedIndex = ((this.startPicker.Value.Day == this.endPicker.Value.Day) 
                                ? 0 
                                : 1);
                }
                else {
                    this.endDayCombo.SelectedIndex = ((this.endPicker.Value.Day == this.GetCurrentDay().Day) 
                                ? 0 
                                : 1);
                }
            }
            // The start combo appears only for edn and edb, where it offers the current day and
            // the next, like the end combo.
            this.startDayCombo.Items.Clear();
            if (((this.GetPeriodKind() != PeriodKind.edn) 
                        && (this.GetPeriodKind() != PeriodKind.edb))) {
                this.startDayCombo.Hide();
            }
            else {
                this.startDayCombo.Show();
                if ((this.GetPeriodKind() == PeriodKind.edn)) {
                    this.startDayCombo.Items.Add(DateTimeExtensions.ToFormattedDate(this.GetCurrentDay().Date, DateFormat.ihq));
                    this.startDayCombo.Items.Add(DateTimeExtensions.ToFormattedDate(this.GetCurrentDay().AddDays(1).Date, DateFormat.ihq));
                }
                else {
                    if ((this.GetPeriodKind() == PeriodKind.edb)) {
                        this.startDayCombo.Items.Add(DateTimeExtensions.ToFormattedDate(this.GetCurrentDay().Date, DateFormat.ihz));
                        this.startDayCombo.Items.Add(DateTimeExtensions.ToFormattedDate(this.GetCurrentDay().AddDays(1).Date, DateFormat.ihz));
                    }
                }
                // The index is chosen to agree with the start's day. The start combo's handler,
                // which runs on this assignment, therefore leaves the picker in place, and it
                // skips the notification because isUpdating is set.
                this.startDayCombo.SelectedIndex = ((this.startPicker.Value.Day == this.GetCurrentDay().Day) 
                            ? 0 
                            : 1);
            }
            this.isUpdating = false;
        }

        /// <summary>
        /// Handles both pickers. If the snapped value differs from the last accepted one and lies
        /// within the picker's limits, it is recorded, written back and notified. An out-of-range
        /// snap puts the last accepted value back. Writing picker.Value re-enters this handler,
        /// where the already-snapped value equals the stored one and is only reassigned.
        /// </summary>
        private void OnPickerValueChanged(object sender, System.EventArgs e) {
            System.Windows.Forms.DateTimePicker picker = ((System.Windows.Forms.DateTimePicker)(sender));
            System.DateTime value = System.DateTime.MinValue;
            System.DateTime valueOld = System.DateTime.MinValue;
            try {
                // A day combo is shifting this picker; returning here keeps the shift exactly as
                // set.
                if ((this.isChangingDay == true)) {
                    return;
                }
                int dimension = ((picker != this.startPicker) 
                            ? 1 
                            : 0);
                valueOld = ((picker == this.startPicker) 
                            ? this.lastStartValue 
                            : this.lastEndValue);
                value = this.SnapToQuarterHour(picker);
                if ((value != valueOld)) {
                    if (((value >= picker.MinDate) 
                                && (value <= picker.MaxDate))) {
                        this.previousValues[dimension] = value;
                        if ((dimension == 0)) {
                            this.lastStartValue = value;
                        }
                        else {
                            this.lastEndValue = value;
                        }
                        picker.Value = value;
                        this.OnRangeChanged(new System.EventArgs());
                    }
                    else {
                        // Restoring valueOld re-enters this handler, which then finds it equal to
                        // the stored value.
                        if ((picker.Value != valueOld)) {
                            picker.Value = valueOld;
                        }
                    }
                }
                else {
                    picker.Value = value;
                }
            }
            catch (System.ArgumentOutOfRangeException ee) {
                // The rethrown exception records the picker's value, the snapped and previous
                // values, and the picker's limits.
                string message = string.Format(Strings.atg(607455460), picker.Value, value, valueOld, picker.MinDate, picker.MaxDate);
                throw new System.ArgumentOutOfRangeException(message, ee);
            }
        }
        
        /// <summary>
        /// Raises the notification with this control as the sender; nothing happens when no handler
        /// is subscribed.
        /// </summary>
        protected void OnRangeChanged(System.EventArgs e) {
            if ((this.rangeChanged != null)) {
                this.rangeChanged(this, e);
            }
        }
        
        /// <summary>
        /// Maps a spinner-edited time onto a quarter hour, using the direction of travel: the new
        /// minute is compared with the last value recorded for this picker. For example, stepping
        /// up from :00 to :01 gives :15, and stepping down from :15 to :14 gives :00. Only the
        /// minute changes; the date and hour stay as the picker shows them, and seconds are
        /// dropped.
        /// </summary>
        private System.DateTime SnapToQuarterHour(System.Windows.Forms.DateTimePicker picker) {
            int minuteCorrected = 0;
            int hour;
            int index;
            System.DateTime asSubmitted = picker.Value;
            hour = asSubmitted.Hour;
            index = System.Convert.ToInt32(picker.Tag);
            // Minutes already on a quarter, and 23:59, are accepted unchanged and become the new
            // previous value for this picker.
            if ((((((picker.Value.Minute == 0) 
                        || (picker.Value.Minute == 15)) 
                        || (picker.Value.Minute == 30)) 
                        || (picker.Value.Minute == 45)) 
                        || ((picker.Value.Hour == 23) 
                        && (picker.Value.Minute == 59)))) {
                this.previousValues[index] = picker.Value;
                return picker.Value;
            }
            System.DateTime previous = this.previousValues[index];
            // A larger minute than before is read as an upward step. :01, :16 and :31 go to the
            // next quarter, and :46 wraps to :00 of the same hour, or to :59 at hour 23. A :59
            // here comes from stepping down past :00 (for example :00 to :59), so it maps to :45.
            if ((picker.Value.Minute > previous.Minute)) {
                switch (picker.Value.Minute) {
                    case 1:
                        minuteCorrected = 15;
                        break;
                    case 16:
                        minuteCorrected = 30;
                        break;
                    case 31:
                        minuteCorrected = 45;
                        break;
                    case 46:
                        if ((hour != 23)) {
                            minuteCorrected = 0;
                        }
                        else {
                            minuteCorrected = 59;
                        }
                        break;
                    case 59:
                        minuteCorrected = 45;
                        break;
                    // Other minutes, such as typed ones, round to the nearest quarter: 20 gives 15
                    // and 40 gives 45, while 52 and above give 0 of the same hour.
                    default:
                        minuteCorrected = picker.Value.Minute;
                        if ((minuteCorrected <= 7)) {
                            minuteCorrected = 0;
                        }
                        else {
                            if ((minuteCorrected <= 22)) {
                                minuteCorrected = 15;
                            }
                            else {
                                if ((minuteCorrected < 37)) {
                                    minuteCorrected = 30;
                                }
                                else {
                                    if ((minuteCorrected < 52)) {
                                        minuteCorrected = 45;
                                    }
                                    else {
                                        minuteCorrected = 0;
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            else {
                // An equal or smaller minute is read as a downward step: :44, :29 and :14 drop to
                // the quarter below, and :59 becomes :45 except at hour 23, where it stays :59.
                switch (picker.Value.Minute) {
                    case 59:
                        if ((hour == 23)) {
                            minuteCorrected = 59;
                        }
                        else {
                            minuteCorrected = 45;
                        }
                        break;
                    case 44:
                        minuteCorrected = 30;
                        break;
                    case 29:
                        minuteCorrected = 15;
                        break;
                    case 14:
                        minuteCorrected = 0;
                        break;
                    // Same rounding as the upward branch, except that 52 and above give 45 instead
                    // of wrapping to 0.
                    default:
                        minuteCorrected = picker.Value.Minute;
                        if ((minuteCorrected <= 7)) {
                            minuteCorrected = 0;
                        }
                        else {
                            if ((minuteCorrected <= 22)) {
                                minuteCorrected = 15;
                            }
                            else {
                                if ((minuteCorrected < 37)) {
                                    minuteCorrected = 30;
                                }
                                else {
                                    if ((minuteCorrected < 52)) {
                                        minuteCorrected = 45;
                                    }
                                    else {
                                        minuteCorrected = 45;
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            if ((hour == 24)) {
                hour = 23;
                minuteCorrected = 59;
            }
            else {
                if ((hour == -1)) {
                    hour = minuteCorrected = 0;
                }
            }
            // The result is not checked against the picker's limits here; OnPickerValueChanged
            // does that.
            return new System.DateTime(picker.Value.Year, picker.Value.Month, picker.Value.Day, hour, minuteCorrected, 0);
        }
        
        /// <summary>
        /// Index 0 moves the end back a day when its day of month differs from the current day's.
        /// If that would fall below MinDate, the end goes to MinDate plus the minimum span instead;
        /// with MinDate 08:00 on the current day, a minimum of 30 and an end of 07:00 the next day,
        /// the end becomes 08:30. Index 1 moves the end forward a day when it is on the current
        /// day, clamped to MaxDate. When no clamp applies, the time of day is kept.
        /// </summary>
        private void OnEndDayChanged(object sender, System.EventArgs e) {
            // Combo changes made in code, as in RefreshOptions, leave the end picker alone.
            if ((this.isUpdating == true)) {
                return;
            }
            // Keeps OnPickerValueChanged from snapping or checking the shifted value.
            this.isChangingDay = true;
            switch (this.endDayCombo.SelectedIndex) {
                case 0:
                    if ((this.GetCurrentDay().Day != this.endPicker.Value.Day)) {
                        System.DateTime earlier = this.endPicker.Value.AddDays(-1);
                        this.endPicker.Value = ((earlier < this.endPicker.MinDate) 
                                    ? this.endPicker.MinDate.AddMinutes(this.GetMinimumMinutes()) 
                                    : earlier);
                    }
                    break;
                case 1:
                    if ((this.GetCurrentDay().Day == this.endPicker.Value.Day)) {
                        System.DateTime later = this.endPicker.Value.AddDays(1);
                        this.endPicker.Value = ((later > this.endPicker.MaxDate) 
                                    ? this.endPicker.MaxDate 
                                    : later);
                    }
                    break;
            }
            // Moves previousValues[1] one day toward the picker's new day of month, so it follows
            // the shift made above.
            int dir = 0;
            if ((this.previousValues[1].Day > this.endPicker.Value.Day)) {
                dir = -1;
            }
            else {
                if ((this.previousValues[1].Day < this.endPicker.Value.Day)) {
                    dir = 1;
                }
            }
            if ((dir != 0)) {
                this.previousValues[1] = this.previousValues[1].AddDays(dir);
            }
            if ((this.isUpdating == false)) {
                this.OnRangeChanged(new System.EventArgs());
            }
            this.isChangingDay = false;
        }
    }
}
