partial class DateRangeSelector
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateRangeSelector));
        this.StartTimeDateTimePicker = new System.Windows.Forms.DateTimePicker();
        this.EndTimeDateTimePicker = new System.Windows.Forms.DateTimePicker();
        this.startDateLabel = new System.Windows.Forms.Label();
        this.endDateLabel = new System.Windows.Forms.Label();
        this.startDateComboBox = new System.Windows.Forms.ComboBox();
        this.endDateComboBox = new System.Windows.Forms.ComboBox();
        this.DateTimePickerTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.DateTimePickerTableLayoutPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // StartTimeDateTimePicker
        // 
        resources.ApplyResources(this.StartTimeDateTimePicker, "StartTimeDateTimePicker");
        this.StartTimeDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.StartTimeDateTimePicker.Name = "StartTimeDateTimePicker";
        this.StartTimeDateTimePicker.ShowUpDown = true;
        this.StartTimeDateTimePicker.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
        // 
        // EndTimeDateTimePicker
        // 
        resources.ApplyResources(this.EndTimeDateTimePicker, "EndTimeDateTimePicker");
        this.EndTimeDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.EndTimeDateTimePicker.Name = "EndTimeDateTimePicker";
        this.EndTimeDateTimePicker.ShowUpDown = true;
        this.EndTimeDateTimePicker.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
        // 
        // startDateLabel
        // 
        resources.ApplyResources(this.startDateLabel, "startDateLabel");
        this.startDateLabel.Name = "startDateLabel";
        // 
        // endDateLabel
        // 
        resources.ApplyResources(this.endDateLabel, "endDateLabel");
        this.endDateLabel.Name = "endDateLabel";
        // 
        // startDateComboBox
        // 
        resources.ApplyResources(this.startDateComboBox, "startDateComboBox");
        this.startDateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.startDateComboBox.FormattingEnabled = true;
        this.startDateComboBox.Name = "startDateComboBox";
        this.startDateComboBox.SelectedIndexChanged += new System.EventHandler(this.startEndDateComboBox_SelectedIndexChanged);
        // 
        // endDateComboBox
        // 
        resources.ApplyResources(this.endDateComboBox, "endDateComboBox");
        this.endDateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.endDateComboBox.FormattingEnabled = true;
        this.endDateComboBox.Name = "endDateComboBox";
        this.endDateComboBox.SelectedIndexChanged += new System.EventHandler((object sender, System.EventArgs e) =>
        {
            System.DateTime tempStart;
            //Ignore the value changes of the pickers while the day is moved
            ignoreValueChanged = true;

            int selection = endDateComboBox.SelectedIndex;
            if (selection == 0)
            {
                //If the start is no longer on the selected day, move it back a day
                if (GetSelectedDate().Day != StartTimeDateTimePicker.Value.Day)
                {
                    tempStart = StartTimeDateTimePicker.Value.AddDays(-1);
                    StartTimeDateTimePicker.Value = tempStart < StartTimeDateTimePicker.MinDate
                        ? EndTimeDateTimePicker.MinDate
                        : tempStart;
                }
            }
            else if (selection == 1)
            {
                //If the start is still on the selected day, move it to midnight of the next day
                if (GetSelectedDate().Day == StartTimeDateTimePicker.Value.Day)
                {
                    tempStart = DateTimeExtensions.WithHourMinute(StartTimeDateTimePicker.Value.AddDays(1), 0, 0);

                    StartTimeDateTimePicker.Value = tempStart > StartTimeDateTimePicker.MaxDate
                        ? StartTimeDateTimePicker.MaxDate
                        : tempStart;
                }
            }

            int drift = 0;
            if (lastValues[0].Day > StartTimeDateTimePicker.Value.Day)
                drift = -1;
            else if (lastValues[0].Day < StartTimeDateTimePicker.Value.Day)
                drift = 1;

            if (drift != 0)
                lastValues[0] = lastValues[0].AddDays(drift);

            if (!updateStart)
                OnChangeUpdate(new System.EventArgs());

            ignoreValueChanged = false;
        });
        // 
        // DateTimePickerTableLayoutPanel
        // 
        resources.ApplyResources(this.DateTimePickerTableLayoutPanel, "DateTimePickerTableLayoutPanel");
        this.DateTimePickerTableLayoutPanel.Controls.Add(this.startDateComboBox, 1, 1);
        this.DateTimePickerTableLayoutPanel.Controls.Add(this.endDateLabel, 0, 1);
        this.DateTimePickerTableLayoutPanel.Controls.Add(this.EndTimeDateTimePicker, 2, 1);
        this.DateTimePickerTableLayoutPanel.Controls.Add(this.startDateLabel, 0, 0);
        this.DateTimePickerTableLayoutPanel.Controls.Add(this.StartTimeDateTimePicker, 2, 0);
        this.DateTimePickerTableLayoutPanel.Controls.Add(this.endDateComboBox, 1, 0);
        this.DateTimePickerTableLayoutPanel.Name = "DateTimePickerTableLayoutPanel";
        // 
        // DateRangeSelector
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.DateTimePickerTableLayoutPanel);
        this.Name = "Schedule";
        this.DateTimePickerTableLayoutPanel.ResumeLayout(false);
        this.DateTimePickerTableLayoutPanel.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion
    private System.Windows.Forms.DateTimePicker StartTimeDateTimePicker;
    private System.Windows.Forms.DateTimePicker EndTimeDateTimePicker;
    private System.Windows.Forms.Label startDateLabel;
    private System.Windows.Forms.Label endDateLabel;
    private System.Windows.Forms.ComboBox startDateComboBox;
    private System.Windows.Forms.ComboBox endDateComboBox;
    private System.Windows.Forms.TableLayoutPanel DateTimePickerTableLayoutPanel;
}
