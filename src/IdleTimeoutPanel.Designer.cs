using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

partial class IdleTimeoutPanel
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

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

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IdleTimeoutPanel));
            this.cbAutoSave = new System.Windows.Forms.CheckBox();
            this.nudInterval = new System.Windows.Forms.NumericUpDown();
            this.lblOn = new System.Windows.Forms.Label();
            this.lblMinute = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // cbAutoSave
            // 
            resources.ApplyResources(this.cbAutoSave, "cbAutoSave");
            this.cbAutoSave.Name = "cbAutoSave";
            this.toolTip.SetToolTip(this.cbAutoSave, resources.GetString("cbAutoSave.ToolTip"));
            this.cbAutoSave.UseVisualStyleBackColor = true;
            // 
            // nudInterval
            // 
            resources.ApplyResources(this.nudInterval, "nudInterval");
            this.nudInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudInterval.Name = "nudInterval";
            this.toolTip.SetToolTip(this.nudInterval, resources.GetString("nudInterval.ToolTip"));
            this.nudInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblOn
            // 
            resources.ApplyResources(this.lblOn, "lblOn");
            this.lblOn.Name = "lblOn";
            this.toolTip.SetToolTip(this.lblOn, resources.GetString("lblOn.ToolTip"));
            // 
            // lblMinute
            // 
            resources.ApplyResources(this.lblMinute, "lblMinute");
            this.lblMinute.Name = "lblMinute";
            this.toolTip.SetToolTip(this.lblMinute, resources.GetString("lblMinute.ToolTip"));
            // 
            // cu_DataAutoSave
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblMinute);
            this.Controls.Add(this.lblOn);
            this.Controls.Add(this.nudInterval);
            this.Controls.Add(this.cbAutoSave);
            this.Name = "cu_DataAutoSave";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private CheckBox cbAutoSave;
    private NumericUpDown nudInterval;
    private Label lblOn;
    private Label lblMinute;
}
