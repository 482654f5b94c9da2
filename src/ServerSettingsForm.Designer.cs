sealed partial class ServerSettingsForm {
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerSettingsForm));
        this.NotationLabel = new System.Windows.Forms.Label();
        this.MandatoryCheckBox = new System.Windows.Forms.CheckBox();
        this.SaturationTextBox = new System.Windows.Forms.TextBox();
        this.FontSizeTextBox = new System.Windows.Forms.TextBox();
        this.SaturationLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // NotationLabel
        // 
        resources.ApplyResources(this.NotationLabel, "NotationLabel");
        this.NotationLabel.BackColor = System.Drawing.Color.Transparent;
        this.NotationLabel.Name = "NotationLabel";
        // 
        // MandatoryCheckBox
        // 
        resources.ApplyResources(this.MandatoryCheckBox, "MandatoryCheckBox");
        this.MandatoryCheckBox.BackColor = System.Drawing.Color.Transparent;
        this.MandatoryCheckBox.Name = "MandatoryCheckBox";
        this.MandatoryCheckBox.UseVisualStyleBackColor = false;
        // 
        // SaturationTextBox
        // 
        resources.ApplyResources(this.SaturationTextBox, "SaturationTextBox");
        this.SaturationTextBox.Name = "SaturationTextBox";
        // 
        // FontSizeTextBox
        // 
        resources.ApplyResources(this.FontSizeTextBox, "FontSizeTextBox");
        this.FontSizeTextBox.Name = "FontSizeTextBox";
        // 
        // SaturationLabel
        // 
        resources.ApplyResources(this.SaturationLabel, "SaturationLabel");
        this.SaturationLabel.BackColor = System.Drawing.Color.Transparent;
        this.SaturationLabel.Name = "SaturationLabel";
        // 
        // ServerSettingsForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.FontSizeTextBox);
        this.Controls.Add(this.SaturationLabel);
        this.Controls.Add(this.SaturationTextBox);
        this.Controls.Add(this.MandatoryCheckBox);
        this.Controls.Add(this.NotationLabel);
        this.Name = "acd";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    private System.Windows.Forms.Label NotationLabel;
    private System.Windows.Forms.CheckBox MandatoryCheckBox;
    private System.Windows.Forms.TextBox SaturationTextBox;
    private System.Windows.Forms.TextBox FontSizeTextBox;
    private System.Windows.Forms.Label SaturationLabel;
}
