partial class CountRuleEditor
{
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        // Resources for localization
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CountRuleEditor));
        this.numericLabel = new System.Windows.Forms.Label();
        this.numericUpDown = new System.Windows.Forms.NumericUpDown();
        this.ignoreCheckbox = new System.Windows.Forms.CheckBox();
        this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
        this.ddl = new FilterLinkPanel();
        this.labelContainer = new System.Windows.Forms.Panel();
        this.numericRangeControl = new CheckBoxPanel();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
        this.mainLayout.SuspendLayout();
        this.labelContainer.SuspendLayout();
        this.SuspendLayout();
        // 
        // numericLabel
        // 
        resources.ApplyResources(this.numericLabel, "numericLabel");
        this.numericLabel.Name = "numericLabel";
        // 
        // numericUpDown
        // 
        resources.ApplyResources(this.numericUpDown, "numericUpDown");
        this.numericUpDown.Maximum = new decimal(new int[] {
        500,
        0,
        0,
        0});
        this.numericUpDown.Name = "numericUpDown";
        this.numericUpDown.ValueChanged += new System.EventHandler(this.OnValueChanged);
        // 
        // ignoreCheckbox
        // 
        resources.ApplyResources(this.ignoreCheckbox, "ignoreCheckbox");
        this.ignoreCheckbox.Name = "ignoreCheckbox";
        this.ignoreCheckbox.UseVisualStyleBackColor = true;
        this.ignoreCheckbox.CheckedChanged += new System.EventHandler(this.OnValueChanged);
        // 
        // mainLayout
        // 
        resources.ApplyResources(this.mainLayout, "mainLayout");
        this.mainLayout.Controls.Add(this.ddl, 2, 0);
        this.mainLayout.Controls.Add(this.numericUpDown, 1, 0);
        this.mainLayout.Controls.Add(this.labelContainer, 0, 0);
        this.mainLayout.Controls.Add(this.numericRangeControl, 3, 0);
        this.mainLayout.Name = "mainLayout";
        // 
        // ddl
        // 
        this.ddl.SetSubject(null);
        resources.ApplyResources(this.ddl, "ddl");
        this.ddl.Name = "ddl";
        this.ddl.AddSelectionChanged(new System.EventHandler(this.OnValueChanged));
        // 
        // labelContainer
        // 
        this.labelContainer.Controls.Add(this.ignoreCheckbox);
        this.labelContainer.Controls.Add(this.numericLabel);
        resources.ApplyResources(this.labelContainer, "labelContainer");
        this.labelContainer.Name = "labelContainer";
        // 
        // numericRangeControl
        // 
        resources.ApplyResources(this.numericRangeControl, "numericRangeControl");
        this.numericRangeControl.Name = "numericRangeControl";
        this.numericRangeControl.AddChangedHandler(new System.EventHandler(this.OnValueChanged));
        // 
        // HIDE
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.mainLayout);
        this.Name = "HIDE";
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
        this.mainLayout.ResumeLayout(false);
        this.mainLayout.PerformLayout();
        this.labelContainer.ResumeLayout(false);
        this.labelContainer.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
