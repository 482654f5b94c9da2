/*
 * Edits a settings object taken from the navigator's chart setup. InitFormParameters copies its
 * values into numeric and check controls. OnBeforeLoad writes them back and asks the main form to
 * refresh its totals, and TryGetError rejects an invalid date period. Three check boxes each gate
 * a numeric input through CheckedChanged handlers; the label width input is enabled while either
 * of two boxes is checked. The constructor runs InitializeComponent before loading the settings,
 * because that is where every control is created.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

internal sealed class OptionsForm : TooltipBaseForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components;

    private System.Windows.Forms.NumericUpDown nudHeight;

    private System.Windows.Forms.Label lblHeight;

    private System.Windows.Forms.GroupBox groupBox1;

    private System.Windows.Forms.NumericUpDown nudTextSize;

    private System.Windows.Forms.Label label6;

    private System.Windows.Forms.Label label5;

    private Panel panel1;

    private DateRangeSelector rangeSelector;

    private System.Windows.Forms.GroupBox grpLimit;

    private System.Windows.Forms.NumericUpDown nudLimit;

    private System.Windows.Forms.NumericUpDown nudBarcodeHeight;

    private System.Windows.Forms.CheckBox chkName;

    private System.Windows.Forms.GroupBox grpCheckBoxes;

    private System.Windows.Forms.CheckBox chkPrintSpecial;

    private System.Windows.Forms.Label lblLabelWidth;

    private System.Windows.Forms.NumericUpDown nudSpecialThreshold;

    private System.Windows.Forms.CheckBox chkCheckBoxes;

    private System.Windows.Forms.GroupBox grpSpecial;

    private System.Windows.Forms.NumericUpDown nudLabelWidth;

    private System.Windows.Forms.CheckBox chkForceWidth;
    /// <summary>
    /// Fetched once in the constructor; OnBeforeLoad writes the edited values into this same
    /// reference.
    /// </summary>
    private BillingSettings _settings;

    public OptionsForm()
        : base(true)
    {
        InitializeComponent();

        // Set after InitializeComponent, which assigned Font scaling, so this is the setting that
        // stays.
        AutoScaleMode = AutoScaleMode.Inherit;

        this._settings = GetNavigator().GetChartSetup();
        chkPrintSpecial.CheckedChanged += new EventHandler(this.chkPrintSpecial_CheckedChanged);
        // Same rule as chkForceWidth_CheckedChanged: the width input stays enabled while either
        // box is checked.
        chkName.CheckedChanged += new EventHandler((object a, EventArgs e) => 
        {
            this.nudLabelWidth.Enabled = this.chkForceWidth.Checked || this.chkName.Checked;
        });
        chkForceWidth.CheckedChanged += new EventHandler(this.chkForceWidth_CheckedChanged);
        chkCheckBoxes.CheckedChanged += new EventHandler(this.chkCheckBoxes_CheckedChanged);

        // These calls replace the designer's Single mode, zero-tick date and zero span with a
        // range picker anchored at the release date and a 60 minute minimum span.
        this.rangeSelector.SetSelectionMode(PickerMode.Range);
        this.rangeSelector.SetSelectedDate(ReleaseDates.ReleaseDate);
        this.rangeSelector.SetMinSpanMinutes(60);

        // Handlers are attached before loading, so setting Checked there can fire them. The method
        // still sets each Enabled state itself, which covers values where Checked does not change.
        this.InitFormParameters();

        // Set last so it overrides the size applied from resources during InitializeComponent.
        Height = 390;
    }

    #region "Dispose"

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region "Windows Designer Code"

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (OptionsForm));
        this.panel1 = new System.Windows.Forms.Panel();
        this.grpSpecial = new System.Windows.Forms.GroupBox();
        this.nudSpecialThreshold = new System.Windows.Forms.NumericUpDown();
        this.chkCheckBoxes = new System.Windows.Forms.CheckBox();
        this.grpCheckBoxes = new System.Windows.Forms.GroupBox();
        this.chkName = new System.Windows.Forms.CheckBox();
        this.lblLabelWidth = new System.Windows.Forms.Label();
        this.nudLabelWidth = new System.Windows.Forms.NumericUpDown();
        this.chkForceWidth = new System.Windows.Forms.CheckBox();
        this.grpLimit = new System.Windows.Forms.GroupBox();
        this.nudLimit = new System.Windows.Forms.NumericUpDown();
        this.rangeSelector = new DateRangeSelector();
        this.chkPrintSpecial = new System.Windows.Forms.CheckBox();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.label6 = new System.Windows.Forms.Label();
        this.nudBarcodeHeight = new System.Windows.Forms.NumericUpDown();
        this.nudTextSize = new System.Windows.Forms.NumericUpDown();
        this.label5 = new System.Windows.Forms.Label();
        this.lblHeight = new System.Windows.Forms.Label();
        this.nudHeight = new System.Windows.Forms.NumericUpDown();
        this.panel1.SuspendLayout();
        this.grpSpecial.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize) (this.nudSpecialThreshold)).BeginInit();
        this.grpCheckBoxes.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize) (this.nudLabelWidth)).BeginInit();
        this.grpLimit.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize) (this.nudLimit)).BeginInit();
        this.groupBox1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize) (this.nudBarcodeHeight)).BeginInit();
        ((System.ComponentModel.ISupportInitialize) (this.nudTextSize)).BeginInit();
        ((System.ComponentModel.ISupportInitialize) (this.nudHeight)).BeginInit();
        this.SuspendLayout();
        // 
        // panel1
        // 
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Controls.Add(this.grpSpecial);
        this.panel1.Controls.Add(this.grpCheckBoxes);
        this.panel1.Controls.Add(this.grpLimit);
        this.panel1.Controls.Add(this.groupBox1);
        this.panel1.Name = "panel1";
        // 
        // grpSpecial
        // 
        this.grpSpecial.Controls.Add(this.nudSpecialThreshold);
        this.grpSpecial.Controls.Add(this.chkCheckBoxes);
        resources.ApplyResources(this.grpSpecial, "grpSpecial");
        this.grpSpecial.Name = "grpSpecial";
        this.grpSpecial.TabStop = false;
        // 
        // chkCheckBoxes
        // 
        resources.ApplyResources(this.chkCheckBoxes, "chkCheckBoxes");
        this.chkCheckBoxes.Name = "chkCheckBoxes";
        this.chkCheckBoxes.UseVisualStyleBackColor = true;
        // 
        // nudSpecialThreshold
        // 
        this.nudSpecialThreshold.DecimalPlaces = 2;
        resources.ApplyResources(this.nudSpecialThreshold, "nudSpecialThreshold");
        this.nudSpecialThreshold.Maximum = new decimal(new int[] {
        300,
        0,
        0,
        0});
        this.nudSpecialThreshold.Name = "nudSpecialThreshold";
        // 
        // grpCheckBoxes
        // 
        this.grpCheckBoxes.Controls.Add(this.chkName);
        this.grpCheckBoxes.Controls.Add(this.lblLabelWidth);
        this.grpCheckBoxes.Controls.Add(this.nudLabelWidth);
        this.grpCheckBoxes.Controls.Add(this.chkForceWidth);
        resources.ApplyResources(this.grpCheckBoxes, "grpCheckBoxes");
        this.grpCheckBoxes.Name = "grpCheckBoxes";
        this.grpCheckBoxes.TabStop = false;
        // 
        // chkName
        // 
        resources.ApplyResources(this.chkName, "chkName");
        this.chkName.Name = "chkName";
        this.chkName.UseVisualStyleBackColor = true;
        // 
        // lblLabelWidth
        // 
        resources.ApplyResources(this.lblLabelWidth, "lblLabelWidth");
        this.lblLabelWidth.BackColor = System.Drawing.Color.Transparent;
        this.lblLabelWidth.Name = "lblLabelWidth";
        this.toolTip.SetToolTip(this.lblLabelWidth, resources.GetString("lblLabelWidth.ToolTip"));
        // 
        // nudLabelWidth
        // 
        this.nudLabelWidth.DecimalPlaces = 2;
        resources.ApplyResources(this.nudLabelWidth, "nudLabelWidth");
        this.nudLabelWidth.Maximum = new decimal(new int[] {
        300,
        0,
        0,
        0});
        this.nudLabelWidth.Name = "nudLabelWidth";
        // 
        // chkForceWidth
        // 
        resources.ApplyResources(this.chkForceWidth, "chkForceWidth");
        this.chkForceWidth.Name = "chkForceWidth";
        this.chkForceWidth.UseVisualStyleBackColor = true;
        // 
        // grpLimit
        // 
        this.grpLimit.Controls.Add(this.nudLimit);
        this.grpLimit.Controls.Add(this.rangeSelector);
        this.grpLimit.Controls.Add(this.chkPrintSpecial);
        resources.ApplyResources(this.grpLimit, "grpLimit");
        this.grpLimit.Name = "grpLimit";
        this.grpLimit.TabStop = false;
        // 
        // nudLimit
        // 
        this.nudLimit.DecimalPlaces = 2;
        resources.ApplyResources(this.nudLimit, "nudLimit");
        this.nudLimit.Maximum = new decimal(new int[] {
        300,
        0,
        0,
        0});
        this.nudLimit.Name = "nudLimit";
        // 
        // rangeSelector
        // 
        this.rangeSelector.SetEditable(false);
        this.rangeSelector.SetSelectionMode(PickerMode.Single);
        resources.ApplyResources(this.rangeSelector, "rangeSelector");
        this.rangeSelector.SetMinSpanMinutes(0);
        this.rangeSelector.Name = "rangeSelector";
        this.rangeSelector.SetSelectedDate(new DateTime(0L));
        // 
        // chkPrintSpecial
        // 
        resources.ApplyResources(this.chkPrintSpecial, "chkPrintSpecial");
        this.chkPrintSpecial.Name = "chkPrintSpecial";
        this.chkPrintSpecial.UseVisualStyleBackColor = true;
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.label6);
        this.groupBox1.Controls.Add(this.nudBarcodeHeight);
        this.groupBox1.Controls.Add(this.nudTextSize);
        this.groupBox1.Controls.Add(this.label5);
        this.groupBox1.Controls.Add(this.lblHeight);
        this.groupBox1.Controls.Add(this.nudHeight);
        resources.ApplyResources(this.groupBox1, "groupBox1");
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.TabStop = false;
        // 
        // label6
        // 
        resources.ApplyResources(this.label6, "label6");
        this.label6.BackColor = System.Drawing.Color.Transparent;
        this.label6.Name = "label6";
        this.toolTip.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
        // 
        // nudBarcodeHeight
        // 
        this.nudBarcodeHeight.DecimalPlaces = 1;
        resources.ApplyResources(this.nudBarcodeHeight, "nudBarcodeHeight");
        this.nudBarcodeHeight.Name = "nudBarcodeHeight";
        this.toolTip.SetToolTip(this.nudBarcodeHeight, resources.GetString("nudBarcodeHeight.ToolTip"));
        this.nudBarcodeHeight.Value = new decimal(new int[] {
        40,
        0,
        0,
        0});
        // 
        // nudTextSize
        // 
        this.nudTextSize.DecimalPlaces = 1;
        resources.ApplyResources(this.nudTextSize, "nudTextSize");
        this.nudTextSize.Maximum = new decimal(new int[] {
        24,
        0,
        0,
        0});
        this.nudTextSize.Name = "nudTextSize";
        this.toolTip.SetToolTip(this.nudTextSize, resources.GetString("nudTextSize.ToolTip"));
        this.nudTextSize.Value = new decimal(new int[] {
        8,
        0,
        0,
        0});
        // 
        // label5
        // 
        resources.ApplyResources(this.label5, "label5");
        this.label5.BackColor = System.Drawing.Color.Transparent;
        this.label5.Name = "label5";
        this.toolTip.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
        // 
        // lblHeight
        // 
        resources.ApplyResources(this.lblHeight, "lblHeight");
        this.lblHeight.BackColor = System.Drawing.Color.Transparent;
        this.lblHeight.Name = "lblHeight";
        this.toolTip.SetToolTip(this.lblHeight, resources.GetString("lblHeight.ToolTip"));
        // 
        // nudTopMargin
        // 
        this.nudHeight.DecimalPlaces = 1;
        resources.ApplyResources(this.nudHeight, "nudTopMargin");
        this.nudHeight.Name = "nudTopMargin";
        this.toolTip.SetToolTip(this.nudHeight, resources.GetString("nudTopMargin.ToolTip"));
        this.nudHeight.Value = new decimal(new int[] {
        40,
        0,
        0,
        0});
        // 
        // AbsenceLabels
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panel1);
        this.Name = "AbsenceLabels";
        this.panel1.ResumeLayout(false);
        this.grpSpecial.ResumeLayout(false);
        this.grpSpecial.PerformLayout();
        ((System.ComponentModel.ISupportInitialize) (this.nudSpecialThreshold)).EndInit();
        this.grpCheckBoxes.ResumeLayout(false);
        this.grpCheckBoxes.PerformLayout();
        ((System.ComponentModel.ISupportInitialize) (this.nudLabelWidth)).EndInit();
        this.grpLimit.ResumeLayout(false);
        this.grpLimit.PerformLayout();
        ((System.ComponentModel.ISupportInitialize) (this.nudLimit)).EndInit();
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize) (this.nudBarcodeHeight)).EndInit();
        ((System.ComponentModel.ISupportInitialize) (this.nudTextSize)).EndInit();
        ((System.ComponentModel.ISupportInitialize) (this.nudHeight)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private void InitFormParameters()
    {
        // numbers
        this.nudHeight.Value = (decimal)this._settings.GetHeaderHeight(); 
        // NumericUpDown rejects a Value outside its Minimum and Maximum, so stored values must fit
        // the ranges set in the designer and resources, such as 300 for the limit, width and
        // threshold inputs and 24 for text size.
        this.nudBarcodeHeight.Value = (decimal)this._settings.GetRowHeight();
        this.nudTextSize.Value = (decimal)this._settings.GetPadding(); 

        this.chkPrintSpecial.Checked = this._settings.IsActive();
        this.rangeSelector.SetRange(this._settings.GetDateRange());
        this.nudLimit.Value = this._settings.GetLimitAmount();
        this.nudLimit.Enabled = this.chkPrintSpecial.Checked;

        this.chkForceWidth.Checked = this._settings.IsEnabled();
        this.chkName.Checked = this._settings.IsDefault();
        this.nudLabelWidth.Value = this._settings.GetRateAmount();
        this.nudLabelWidth.Enabled = this.chkForceWidth.Checked || this.chkName.Checked;

        this.chkCheckBoxes.Checked = this._settings.IsApplied();
        this.nudSpecialThreshold.Value = this._settings.GetThreshold();
        this.nudSpecialThreshold.Enabled = this.chkCheckBoxes.Checked;

        this.rangeSelector.RefreshModeOptions();
    }

    public override bool TryGetError(out string strError)
    {
        strError = null;
        // strError stays null when the period is valid, so the method returns true; otherwise it
        // returns false along with the formatted message.
        if (!this.rangeSelector.IsSpanValid())
        {
            strError = FormatDetail("The selected period is not valid.", new string[0]);
        }
        return string.IsNullOrEmpty(strError);
    }

    public override void OnBeforeLoad()
    {
        // numbers
        this._settings.SetPadding((float)this.nudTextSize.Value);
        this._settings.SetHeaderHeight((float)this.nudHeight.Value);
        this._settings.SetRowHeight((float)this.nudBarcodeHeight.Value);

        this._settings.SetActive(this.chkPrintSpecial.Checked);
        this._settings.SetLimitAmount(this.nudLimit.Value);
        this._settings.SetDateRange(this.rangeSelector.GetRange());
        this._settings.SetEnabled(this.chkForceWidth.Checked);
        this._settings.SetDefault(this.chkName.Checked);
        this._settings.SetRateAmount(this.nudLabelWidth.Value);
        this._settings.SetApplied(this.chkCheckBoxes.Checked);
        this._settings.SetThreshold(this.nudSpecialThreshold.Value);

        // Runs after every setting is written, so the recalculated totals see the new values.
        MainForm.GetInstance().RefreshTotals();
    }

    public override void OnAfterSave()
    {
        // Scaling by a factor of 1 leaves sizes unchanged; Invalidate(true) then repaints the
        // panel and all of its child controls.
        this.panel1.Scale(new SizeF(1, 1));
        this.panel1.Invalidate(true);
    }

    private void chkForceWidth_CheckedChanged(object sender, EventArgs e)
    {
        this.nudLabelWidth.Enabled = this.chkForceWidth.Checked || this.chkName.Checked;
    }

    private void chkPrintSpecial_CheckedChanged(object sender, EventArgs e)
    {
        this.nudLimit.Enabled = this.chkPrintSpecial.Checked;
    }

    private void chkCheckBoxes_CheckedChanged(object sender, EventArgs e)
    {
        this.nudSpecialThreshold.Enabled = this.chkCheckBoxes.Checked;
    }
}
