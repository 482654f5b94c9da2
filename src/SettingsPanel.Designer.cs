partial class SettingsPanel
{
    System.ComponentModel.IContainer components = null;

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
    void InitializeComponent()
    {
        this.chkWarnEmployee = new System.Windows.Forms.CheckBox();
        this.GbWarnings = new System.Windows.Forms.GroupBox();
        this.chkWarnEvent = new System.Windows.Forms.CheckBox();
        this.chkWarnDay = new System.Windows.Forms.CheckBox();
        this.chkWarnShift = new System.Windows.Forms.CheckBox();
        this.GbWarnings.SuspendLayout();
        this.SuspendLayout();
        // 
        // chkWarnEmployee
        // 
        this.chkWarnEmployee.AutoSize = true;
        this.chkWarnEmployee.Location = new System.Drawing.Point(13, 29);
        this.chkWarnEmployee.Name = "chkWarnEmployee";
        this.chkWarnEmployee.Size = new System.Drawing.Size(128, 17);
        this.chkWarnEmployee.TabIndex = 0;
        this.chkWarnEmployee.Text = "When deleting &employee";
        this.HelpTooltip.SetToolTip(this.chkWarnEmployee, "This will cause a pop up prompt asking for confirmation every time the user " +
                "deletes an employee from the employee table. This warning pertains only to the " +
                "currently loaded roster");
        this.chkWarnEmployee.UseVisualStyleBackColor = true;
        // 
        // GbWarnings
        // 
        this.GbWarnings.Controls.Add(this.chkWarnEvent);
        this.GbWarnings.Controls.Add(this.chkWarnDay);
        this.GbWarnings.Controls.Add(this.chkWarnShift);
        this.GbWarnings.Controls.Add(this.chkWarnEmployee);
        this.GbWarnings.Location = new System.Drawing.Point(20, 15);
        this.GbWarnings.Name = "GbWarnings";
        this.GbWarnings.Size = new System.Drawing.Size(380, 187);
        this.GbWarnings.TabIndex = 1;
        this.GbWarnings.TabStop = false;
        this.GbWarnings.Text = "Delete warnings";
        // 
        // chkWarnEvent
        // 
        this.chkWarnEvent.AutoSize = true;
        this.chkWarnEvent.Location = new System.Drawing.Point(13, 131);
        this.chkWarnEvent.Name = "chkWarnEvent";
        this.chkWarnEvent.Size = new System.Drawing.Size(110, 17);
        this.chkWarnEvent.TabIndex = 3;
        this.chkWarnEvent.Text = "When deleting &event";
        this.HelpTooltip.SetToolTip(this.chkWarnEvent, "Show confirmation pop up whenever the user deletes an event from the event table" +
                "");
        this.chkWarnEvent.UseVisualStyleBackColor = true;
        // 
        // chkWarnDay
        // 
        this.chkWarnDay.AutoSize = true;
        this.chkWarnDay.Location = new System.Drawing.Point(13, 97);
        this.chkWarnDay.Name = "chkWarnDay";
        this.chkWarnDay.Size = new System.Drawing.Size(94, 17);
        this.chkWarnDay.TabIndex = 2;
        this.chkWarnDay.Text = "When deleting &day";
        this.HelpTooltip.SetToolTip(this.chkWarnDay, "Show confirmation pop up whenever the user deletes a day (column) from the shift" +
                " roster");
        this.chkWarnDay.UseVisualStyleBackColor = true;
        // 
        // chkWarnShift
        // 
        this.chkWarnShift.AutoSize = true;
        this.chkWarnShift.Location = new System.Drawing.Point(13, 63);
        this.chkWarnShift.Name = "chkWarnShift";
        this.chkWarnShift.Size = new System.Drawing.Size(96, 17);
        this.chkWarnShift.TabIndex = 1;
        this.chkWarnShift.Text = "When deleting &shift";
        this.HelpTooltip.SetToolTip(this.chkWarnShift, "Show confirmation pop up whenver the user deletes and entire shift (row) from th" +
                "e shift roster");
        this.chkWarnShift.UseVisualStyleBackColor = true;
        // 
        // DeleteWarnings
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.GbWarnings);
        this.Name = "DeleteWarnings";
        this.Size = new System.Drawing.Size(428, 263);
        this.GbWarnings.ResumeLayout(false);
        this.GbWarnings.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.CheckBox chkWarnEmployee;
    private System.Windows.Forms.GroupBox GbWarnings;
    private System.Windows.Forms.CheckBox chkWarnEvent;
    private System.Windows.Forms.CheckBox chkWarnDay;
    private System.Windows.Forms.CheckBox chkWarnShift;
}
