sealed partial class ExpirationForm {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpirationForm));
        this.HoursLabel = new System.Windows.Forms.Label();
        this.HoursArithmeticNumericUpDown = new System.Windows.Forms.NumericUpDown();
        this.MinutesLabel = new System.Windows.Forms.Label();
        this.MinutesArithmeticNumericUpDown = new System.Windows.Forms.NumericUpDown();
        this.PayPeriodLabel = new System.Windows.Forms.Label();
        this.TimeScaleSettingContainerGroupBox = new System.Windows.Forms.GroupBox();
        this.WarningLabel = new System.Windows.Forms.Label();
        this.PresentationControlSectionGroupBox = new System.Windows.Forms.GroupBox();
        this.PresentationControl = new DateRangeSelector();
        this.BasePanel = new System.Windows.Forms.Panel();
        ((System.ComponentModel.ISupportInitialize)(this.HoursArithmeticNumericUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.MinutesArithmeticNumericUpDown)).BeginInit();
        this.TimeScaleSettingContainerGroupBox.SuspendLayout();
        this.PresentationControlSectionGroupBox.SuspendLayout();
        this.BasePanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // HoursLabel
        // 
        resources.ApplyResources(this.HoursLabel, "HoursLabel");
        this.HoursLabel.BackColor = System.Drawing.Color.Transparent;
        this.HoursLabel.Name = "HoursLabel";
        // 
        // HoursArithmeticNumericUpDown
        // 
        this.HoursArithmeticNumericUpDown.Increment = new decimal(new int[] {
            15,
            0,
            0,
            0});
        resources.ApplyResources(this.HoursArithmeticNumericUpDown, "HoursArithmeticNumericUpDown");
        this.HoursArithmeticNumericUpDown.Maximum = new decimal(new int[] {
            45,
            0,
            0,
            0});
        this.HoursArithmeticNumericUpDown.Name = "HoursArithmeticNumericUpDown";
        this.toolTip.SetToolTip(this.HoursArithmeticNumericUpDown, resources.GetString("HoursArithmeticNumericUpDown.ToolTip"));
        this.HoursArithmeticNumericUpDown.ValueChanged += new System.EventHandler(this.DurationChanged);
        // 
        // MinutesLabel
        // 
        resources.ApplyResources(this.MinutesLabel, "MinutesLabel");
        this.MinutesLabel.BackColor = System.Drawing.Color.Transparent;
        this.MinutesLabel.Name = "MinutesLabel";
        // 
        // MinutesArithmeticNumericUpDown
        // 
        resources.ApplyResources(this.MinutesArithmeticNumericUpDown, "MinutesArithmeticNumericUpDown");
        this.MinutesArithmeticNumericUpDown.Maximum = new decimal(new int[] {
            48,
            0,
            0,
            0});
        this.MinutesArithmeticNumericUpDown.Name = "MinutesArithmeticNumericUpDown";
        this.toolTip.SetToolTip(this.MinutesArithmeticNumericUpDown, resources.GetString("MinutesArithmeticNumericUpDown.ToolTip"));
        this.MinutesArithmeticNumericUpDown.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
        this.MinutesArithmeticNumericUpDown.ValueChanged += new System.EventHandler(this.DurationChanged);
        // 
        // PayPeriodLabel
        // 
        resources.ApplyResources(this.PayPeriodLabel, "PayPeriodLabel");
        this.PayPeriodLabel.BackColor = System.Drawing.Color.Transparent;
        this.PayPeriodLabel.Name = "PayPeriodLabel";
        this.toolTip.SetToolTip(this.PayPeriodLabel, resources.GetString("PayPeriodLabel.ToolTip"));
        // 
        // TimeScaleSettingContainerGroupBox
        // 
        this.TimeScaleSettingContainerGroupBox.Controls.Add(this.HoursLabel);
        this.TimeScaleSettingContainerGroupBox.Controls.Add(this.PayPeriodLabel);
        this.TimeScaleSettingContainerGroupBox.Controls.Add(this.HoursArithmeticNumericUpDown);
        this.TimeScaleSettingContainerGroupBox.Controls.Add(this.MinutesArithmeticNumericUpDown);
        this.TimeScaleSettingContainerGroupBox.Controls.Add(this.MinutesLabel);
        resources.ApplyResources(this.TimeScaleSettingContainerGroupBox, "TimeScaleSettingContainerGroupBox");
        this.TimeScaleSettingContainerGroupBox.Name = "TimeScaleSettingContainerGroupBox";
        this.TimeScaleSettingContainerGroupBox.TabStop = false;
        // 
        // WarningLabel
        // 
        resources.ApplyResources(this.WarningLabel, "WarningLabel");
        this.WarningLabel.ForeColor = System.Drawing.Color.Red;
        this.WarningLabel.Name = "WarningLabel";
        // 
        // PresentationControlSectionGroupBox
        // 
        this.PresentationControlSectionGroupBox.Controls.Add(this.PresentationControl);
        resources.ApplyResources(this.PresentationControlSectionGroupBox, "PresentationControlSectionGroupBox");
        this.PresentationControlSectionGroupBox.Name = "PresentationControlSectionGroupBox";
        this.PresentationControlSectionGroupBox.TabStop = false;
        // 
        // PresentationControl
        // 
        this.PresentationControl.SetEditable(false);
        this.PresentationControl.SetSelectionMode(PickerMode.Default);
        resources.ApplyResources(this.PresentationControl, "PresentationControl");
        this.PresentationControl.SetMinSpanMinutes(0);
        this.PresentationControl.Name = "PresentationControl";
        this.PresentationControl.SetSelectedDate(new System.DateTime(((long)(0))));
        // 
        // BasePanel
        // 
        resources.ApplyResources(this.BasePanel, "BasePanel");
        this.BasePanel.Controls.Add(this.PresentationControlSectionGroupBox);
        this.BasePanel.Controls.Add(this.TimeScaleSettingContainerGroupBox);
        this.BasePanel.Controls.Add(this.WarningLabel);
        this.BasePanel.Name = "BasePanel";
        // 
        // ExpirationForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.BasePanel);
        this.Name = "acc";
        ((System.ComponentModel.ISupportInitialize)(this.HoursArithmeticNumericUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.MinutesArithmeticNumericUpDown)).EndInit();
        this.TimeScaleSettingContainerGroupBox.ResumeLayout(false);
        this.TimeScaleSettingContainerGroupBox.PerformLayout();
        this.PresentationControlSectionGroupBox.ResumeLayout(false);
        this.BasePanel.ResumeLayout(false);
        this.BasePanel.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.Label HoursLabel;
    private System.Windows.Forms.NumericUpDown HoursArithmeticNumericUpDown;
    private System.Windows.Forms.Label MinutesLabel;
    private System.Windows.Forms.NumericUpDown MinutesArithmeticNumericUpDown;
    private System.Windows.Forms.Label PayPeriodLabel;
    private System.Windows.Forms.GroupBox TimeScaleSettingContainerGroupBox;
    private System.Windows.Forms.Label WarningLabel;
    private System.Windows.Forms.GroupBox PresentationControlSectionGroupBox;
    private DateRangeSelector PresentationControl;
    private System.Windows.Forms.Panel BasePanel;
}
