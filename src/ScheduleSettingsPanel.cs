/*
 * A WinForms control that edits one staffing setting: a numeric minimum capped at 500, a ruleset
 * selector and a pair of check boxes under a header row. Bind stores the DisplayOptions and
 * Context and copies the registry's GridModel for the options key into the controls. Every later
 * edit passes through Update(object, EventArgs), which marks the panel dirty and raises
 * SettingsChanged. GetSelection reads the controls back into a new GridModel, so Bind has to run
 * before it and before SetToolTip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ScheduleSettingsPanel : UserControl, IListEditor
{
    private IContainer components;
    private Label nameLabel;
    private NumericUpDown minShiftStaffingNumericUpDown;
    private Label tList;
    private Label stList;
    private Label enList;
    private Label pcList;
    private Label tgList;
    private SelectorControl rulesetControl;
    private TableLayoutPanel settingsTableLayoutPanel;
    private OptionPairControl codePicker;
    private EventHandler valueChanged;
    private Context currentICD;
    private bool currentICDChanged;
    private DisplayOptions configuration;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Row 0 holds the header labels and row 1 the editors. The numeric box, the ruleset control
    /// and the code picker all report changes to Update(object, EventArgs).
    /// </summary>
    private void InitializeComponent()
    {
        this.nameLabel = new System.Windows.Forms.Label();
        this.minShiftStaffingNumericUpDown = new System.Windows.Forms.NumericUpDown();
        this.tList = new System.Windows.Forms.Label();
        this.stList = new System.Windows.Forms.Label();
        this.enList = new System.Windows.Forms.Label();
        this.pcList = new System.Windows.Forms.Label();
        this.tgList = new System.Windows.Forms.Label();
        this.settingsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.rulesetControl = new SelectorControl();
        this.codePicker = new OptionPairControl();
        ((System.ComponentModel.ISupportInitialize)(this.minShiftStaffingNumericUpDown)).BeginInit();
        this.settingsTableLayoutPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // nameLabel
        // 
        this.nameLabel.AutoSize = true;
        this.nameLabel.Location = new System.Drawing.Point(3, 31);
        this.nameLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
        this.nameLabel.Name = "nameLabel";
        this.nameLabel.Size = new System.Drawing.Size(35, 13);
        this.nameLabel.TabIndex = 0;
        this.nameLabel.Text = "label1";
        // 
        // minShiftStaffingNumericUpDown
        // 
        this.minShiftStaffingNumericUpDown.Location = new System.Drawing.Point(258, 31);
        this.minShiftStaffingNumericUpDown.Maximum = new decimal(new int[] {
        500,
        0,
        0,
        0});
        this.minShiftStaffingNumericUpDown.Name = "minShiftStaffingNumericUpDown";
        this.minShiftStaffingNumericUpDown.Size = new System.Drawing.Size(50, 20);
        this.minShiftStaffingNumericUpDown.TabIndex = 0;
        this.minShiftStaffingNumericUpDown.ValueChanged += new System.EventHandler(this.Update);
        // 
        // tList
        // 
        this.tList.AutoSize = true;
        this.tList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tList.ForeColor = System.Drawing.Color.RoyalBlue;
        this.tList.Location = new System.Drawing.Point(3, 0);
        this.tList.Name = "tList";
        this.tList.Padding = new System.Windows.Forms.Padding(0, 5, 0, 10);
        this.tList.Size = new System.Drawing.Size(98, 28);
        this.tList.TabIndex = 6;
        this.tList.Text = "Min num staff";
        // 
        // stList
        // 
        this.stList.AutoSize = true;
        this.stList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.stList.ForeColor = System.Drawing.Color.RoyalBlue;
        this.stList.Location = new System.Drawing.Point(258, 0);
        this.stList.Name = "stList";
        this.stList.Padding = new System.Windows.Forms.Padding(0, 5, 0, 10);
        this.stList.Size = new System.Drawing.Size(39, 28);
        this.stList.TabIndex = 7;
        this.stList.Text = "From";
        // 
        // enList
        // 
        this.enList.AutoSize = true;
        this.enList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.enList.ForeColor = System.Drawing.Color.RoyalBlue;
        this.enList.Location = new System.Drawing.Point(398, 0);
        this.enList.Name = "enList";
        this.enList.Padding = new System.Windows.Forms.Padding(0, 5, 0, 10);
        this.enList.Size = new System.Drawing.Size(105, 28);
        this.enList.TabIndex = 8;
        this.enList.Text = "Applicable to";
        // 
        // pcList
        // 
        this.pcList.AutoSize = true;
        this.pcList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.pcList.ForeColor = System.Drawing.Color.RoyalBlue;
        this.pcList.Location = new System.Drawing.Point(564, 0);
        this.pcList.Name = "pcList";
        this.pcList.Padding = new System.Windows.Forms.Padding(0, 5, 0, 10);
        this.pcList.Size = new System.Drawing.Size(34, 28);
        this.pcList.TabIndex = 9;
        this.pcList.Text = "Code";
        // 
        // tgList
        // 
        this.tgList.AutoSize = true;
        this.tgList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tgList.ForeColor = System.Drawing.Color.RoyalBlue;
        this.tgList.Location = new System.Drawing.Point(665, 0);
        this.tgList.Name = "tgList";
        this.tgList.Padding = new System.Windows.Forms.Padding(0, 5, 0, 10);
        this.tgList.Size = new System.Drawing.Size(43, 28);
        this.tgList.TabIndex = 10;
        this.tgList.Text = "Colour";
        // 
        // settingsTableLayoutPanel
        // 
        this.settingsTableLayoutPanel.AutoSize = true;
        this.settingsTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.settingsTableLayoutPanel.ColumnCount = 6;
        this.settingsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 255F));
        this.settingsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
        this.settingsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.settingsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.settingsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.settingsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.settingsTableLayoutPanel.Controls.Add(this.nameLabel, 0, 1);
        this.settingsTableLayoutPanel.Controls.Add(this.tgList, 4, 0);
        this.settingsTableLayoutPanel.Controls.Add(this.pcList, 3, 0);
        this.settingsTableLayoutPanel.Controls.Add(this.tList, 0, 0);
        this.settingsTableLayoutPanel.Controls.Add(this.enList, 2, 0);
        this.settingsTableLayoutPanel.Controls.Add(this.stList, 1, 0);
        this.settingsTableLayoutPanel.Controls.Add(this.minShiftStaffingNumericUpDown, 1, 1);
        this.settingsTableLayoutPanel.Controls.Add(this.rulesetControl, 2, 1);
        this.settingsTableLayoutPanel.Controls.Add(this.codePicker, 3, 1);
        this.settingsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
        this.settingsTableLayoutPanel.Name = "settingsTableLayoutPanel";
        this.settingsTableLayoutPanel.RowCount = 2;
        this.settingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.settingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.settingsTableLayoutPanel.Size = new System.Drawing.Size(711, 74);
        this.settingsTableLayoutPanel.TabIndex = 14;
        // 
        // rulesetControl
        // 
        this.rulesetControl.ContextBundle(null);
        this.rulesetControl.Location = new System.Drawing.Point(398, 31);
        this.rulesetControl.Name = "rulesetControl";
        this.rulesetControl.Size = new System.Drawing.Size(160, 40);
        this.rulesetControl.TabIndex = 12;
        this.rulesetControl.RulesetChanged(new System.EventHandler(this.Update));
        // 
        // codePicker
        // 
        this.codePicker.AutoSize = true;
        this.codePicker.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.codePicker.Location = new System.Drawing.Point(564, 31);
        this.codePicker.Name = "codePicker";
        this.codePicker.Size = new System.Drawing.Size(95, 23);
        this.codePicker.TabIndex = 13;
        this.codePicker.AddStateChanged(new System.EventHandler(this.Update));
        // 
        // SettingsAddIn
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.Controls.Add(this.settingsTableLayoutPanel);
        this.Name = "SettingsAddIn";
        this.Size = new System.Drawing.Size(714, 77);
        ((System.ComponentModel.ISupportInitialize)(this.minShiftStaffingNumericUpDown)).EndInit();
        this.settingsTableLayoutPanel.ResumeLayout(false);
        this.settingsTableLayoutPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    public event EventHandler SettingsChanged
    {
        add { this.valueChanged += value; }
        remove { this.valueChanged -= value; }
    }

    public DisplayOptions Options
    {
        get { return this.configuration; }

        set { this.configuration = value; }
    }

    public bool IsDirty
    {
        get { return this.currentICDChanged; }
        private set { this.currentICDChanged = value; }
    }

    public bool IsAutoSizeRow()
    {
        return this.settingsTableLayoutPanel.RowStyles[0].SizeType == SizeType.AutoSize;
    }

    public void SetAutoSizeRow(bool flag)
    {
        if (!flag)
        {
            // Hiding makes the header row absolute with height 0, which collapses it; showing
            // switches it back to auto size.
            this.settingsTableLayoutPanel.RowStyles[0].SizeType = SizeType.Absolute;
            this.settingsTableLayoutPanel.RowStyles[0].Height = 0F;
        }
        else
        {
            this.settingsTableLayoutPanel.RowStyles[0].SizeType = SizeType.AutoSize;
        }
    }

    public Context Source
    {
        get { return this.currentICD; }

        set { this.currentICD = value; }
    }

    public void SetToolTip(ToolTip toolTip)
    {
        toolTip.SetToolTip(this.nameLabel, this.Options.GetDescription());
        toolTip.SetToolTip(this.minShiftStaffingNumericUpDown, this.Options.GetDescription());
        // The editors' tooltips are set first because the header labels below copy them with
        // GetToolTip.
        this.rulesetControl.SetToolTip(toolTip);
        this.codePicker.SetTooltips(toolTip);

        toolTip.SetToolTip(
            this.tList,
            "Specifies the minimum number of staff required on each shift.");

        toolTip.SetToolTip(
            this.stList,
            "Specifies the range of applicable daterities for which the headcount limit applies.");

        toolTip.SetToolTip(
            this.enList,
            toolTip.GetToolTip(this.rulesetControl));

        toolTip.SetToolTip(
            this.pcList,
            toolTip.GetToolTip(this.codePicker.GetFirstCheck()));

        toolTip.SetToolTip(
            this.tgList,
            toolTip.GetToolTip(this.codePicker.GetSecondCheck()));
    }

    public void Bind(DisplayOptions config, Context context)
    {
        this.Options = config;
        this.Source = context;
        this.rulesetControl.ContextBundle(context);
        // Update writes control values, which can fire the change handlers and mark the panel
        // dirty. IsDirty and the ruleset change state are therefore reset after it.
        this.Update();
        this.IsDirty = false;
        this.rulesetControl.ResetCurrentRulesetChanged();
    }

    public void GetSelection(
        out GridModel staffingOutput,
        out ApplyScope rulesetPickerDeletionSetOutput)
    {
        GridModel numericParameter = this.Source.Registry.GetStaffingBy(
            this.Options.GetKey());

        // Row height, row index and priority come from the registry's current model; only the
        // count and the two checks come from the controls. The first check is negated, mirroring
        // Update, which checks it when IsReadOnlyState is false.
        var p = new GridModel(
            (int)this.minShiftStaffingNumericUpDown.Value,
            numericParameter.RowHeight(),
            !this.codePicker.GetFirstCheck().Checked,
            this.codePicker.GetSecondCheck().Checked);

        p.SetRowIndex(numericParameter.RowIndex());
        p.SetPriority(numericParameter.Priority());
        // The numeric value fills both the ratio and the width, so 12 gives 12f and 12; Update
        // reads back only the width.
        p.SetFirstCellRatio((float)this.minShiftStaffingNumericUpDown.Value);
        p.SetFirstCellWidth((int)this.minShiftStaffingNumericUpDown.Value);
        staffingOutput = p;

        rulesetPickerDeletionSetOutput = this.rulesetControl.EventExtractRulesetPickerDeletionSet();
    }
    
    private void Update()
    {
        this.nameLabel.Text = this.Options.GetCaption();

        GridModel numericParameter =
            this.Source.Registry.GetStaffingBy(this.Options.GetKey());

        // NumericUpDown throws ArgumentOutOfRangeException for a width outside 0 to 500.
        this.minShiftStaffingNumericUpDown.Value = numericParameter.GetFirstCellWidth();
        this.codePicker.GetSecondCheck().Checked = numericParameter.IsLockedState();
        this.codePicker.GetFirstCheck().Checked = !numericParameter.IsReadOnlyState();
        this.UpdateState(this.codePicker.GetSecondCheck().Checked);
    }

    protected void OnSettingsChanged(object sender, EventArgs e)
    {
        // Copying the delegate first keeps an unsubscribe between the null check and the call from
        // leaving a null handler.
        EventHandler handler = this.valueChanged;
        if (handler != null)
        {
            handler(sender, e);
        }
    }

    private void Update(object sender, EventArgs e)
    {
        // Only the second check changes which editors are enabled. Every change marks the panel
        // dirty and forwards the original sender.
        if (sender == this.codePicker.GetSecondCheck())
        {
            this.UpdateState(this.codePicker.GetSecondCheck().Checked);
        }

        this.IsDirty = true;
        this.OnSettingsChanged(sender, e);
    }

    private void UpdateState(bool flag)
    {
        this.minShiftStaffingNumericUpDown.Enabled = flag;
        this.codePicker.GetFirstCheck().Enabled = flag;
    }
}
