/*
 * Lets the user edit a DisplayOptions2 set of display settings. LoadSettings copies an options
 * object into the controls; after that each control change runs UpdateValue, which builds a fresh
 * DisplayOptions2 from the current control state and passes it to every subscribed ChangeHandler2.
 * The coordinate grid column count is stored as 0 when the every-day checkbox is off, and the
 * numeric box is editable only while that box is checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


internal sealed class OptionsPanel : UserControl
{
    /// <summary>
    /// Multicast delegate of subscribers; null while nobody is subscribed, which UpdateValue checks
    /// before calling.
    /// </summary>
    private ChangeHandler2 _onUpdateProgramStart;

    #region Visual Fields
    private IContainer components;
    private GroupBox horizontalBox;
    private CheckBox registrationCheckBox;

    private Label label6;
    private CheckBox singerPartNameCheck;
    private TextBox longPartNameInput;
    private TextBox shortPartNameInput;
    private Label label7;
    private CheckBox partCompareCheckBox;
    private CheckBox dayDetailsCheck;
    private CheckBox evalCheckBox;
    private Label label10;
    private NumericUpDown coordinateGridColumns;
    private CheckBox dayUnifyCheck;
    private CheckBox dayNumbersCheck;
    #endregion

    public OptionsPanel()
    {
        InitializeComponent();
        // Runs after UpdateValue, which InitializeComponent attached to the same event first.
        this.dayUnifyCheck.CheckedChanged += (c,e)=>{
            this.coordinateGridColumns.Enabled = this.dayUnifyCheck.Checked;
        };
    }

    public void AddChangeHandler(ChangeHandler2 callback)
    {
        _onUpdateProgramStart += callback;
    }
    public void RemoveChangeHandler(ChangeHandler2 callback)
    {
        _onUpdateProgramStart -= callback;
    }
    /// <summary>
    /// Setting a control to a different value raises its change event, so subscribers may be called
    /// during loading, each time with only the controls filled in so far.
    /// </summary>
    public void LoadSettings(DisplayOptions2 props)
    {
        this.longPartNameInput.Text = props.GetLongPartNames();
        this.shortPartNameInput.Text = props.GetShortPartNames();
        this.singerPartNameCheck.Checked = props.GetUseCommonParts();
        this.registrationCheckBox.Checked = props.GetUseRegistrationAutofill();
        this.evalCheckBox.Checked = props.GetUseEvaluationAutofill();
        this.dayDetailsCheck.Checked = props.GetShowDayDetails();
        this.partCompareCheckBox.Checked = props.GetCompareParts();
        this.dayUnifyCheck.Checked = props.GetCoordinateGridColumns() > 0;
        // A stored 0 means the grid option is off; the box then shows 7, since its minimum of 1
        // cannot show 0.
        this.coordinateGridColumns.Value = 
            (props.GetCoordinateGridColumns() > 0)
                ? props.GetCoordinateGridColumns()
                : 7;
        this.coordinateGridColumns.Enabled = this.dayUnifyCheck.Checked;
        this.dayNumbersCheck.Checked = props.GetUseDayIndexForCoordinateGrid();
    }

    public void ApplyToolTips(ToolTip toolTip)
    {
        toolTip.SetToolTip(this.longPartNameInput, "Text shown as the long row header.");
        toolTip.SetToolTip(this.shortPartNameInput, "Text shown as the short row header.");
        toolTip.SetToolTip(this.singerPartNameCheck, "Use regular names for the parts.");
        toolTip.SetToolTip(this.registrationCheckBox, "Fill in registration coordinates automatically.");
        toolTip.SetToolTip(this.dayDetailsCheck, "Show extra details for each day.");
        toolTip.SetToolTip(this.partCompareCheckBox, "Show similarities and differences between parts.");
        toolTip.SetToolTip(this.evalCheckBox, "Fill in evaluator schedules automatically.");
        toolTip.SetToolTip(this.dayUnifyCheck, "Set the number of days per week.");
        toolTip.SetToolTip(this.dayNumbersCheck, "Show the day index instead of the day of week in the coordinate grid.");
    }

    private void UpdateValue(object sender, EventArgs e)
    {
        if (_onUpdateProgramStart != null)
        {
            _onUpdateProgramStart(GetValue());
        }
    }
	
	/// <summary>
	/// Creates a new object on each call, so subscribers never share one instance with the panel.
	/// </summary>
	private DisplayOptions2 GetValue()
	{
		var props = new DisplayOptions2();
        props.SetUseCommonParts(this.singerPartNameCheck.Checked);
        props.SetLongPartNames(this.longPartNameInput.Text);
        props.SetShortPartNames(this.shortPartNameInput.Text);
        props.SetCompareParts(this.partCompareCheckBox.Checked);
        props.SetShowDayDetails(this.dayDetailsCheck.Checked);
        props.SetUseEvaluationAutofill(this.evalCheckBox.Checked);
        props.SetUseRegistrationAutofill(this.registrationCheckBox.Checked);
        props.SetUseDayIndexForCoordinateGrid(this.dayNumbersCheck.Checked);
        // Checked with 5 in the box gives 5; unchecked gives 0 whatever the box shows, and the
        // cast turns the decimal Value into an int.
        props.SetCoordinateGridColumns((int)(this.dayUnifyCheck.Checked ? this.coordinateGridColumns.Value : 0));
		return props;
	}

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: every editable control's change event is wired to UpdateValue, and both
    /// text boxes accept at most six characters.
    /// </summary>
    private void InitializeComponent()
    {
		this.horizontalBox = new System.Windows.Forms.GroupBox();
		this.dayNumbersCheck = new System.Windows.Forms.CheckBox();
		this.label10 = new System.Windows.Forms.Label();
		this.coordinateGridColumns = new System.Windows.Forms.NumericUpDown();
		this.dayUnifyCheck = new System.Windows.Forms.CheckBox();
		this.evalCheckBox = new System.Windows.Forms.CheckBox();
		this.dayDetailsCheck = new System.Windows.Forms.CheckBox();
		this.partCompareCheckBox = new System.Windows.Forms.CheckBox();
		this.registrationCheckBox = new System.Windows.Forms.CheckBox();
		this.label6 = new System.Windows.Forms.Label();
		this.singerPartNameCheck = new System.Windows.Forms.CheckBox();
		this.longPartNameInput = new System.Windows.Forms.TextBox();
		this.shortPartNameInput = new System.Windows.Forms.TextBox();
		this.label7 = new System.Windows.Forms.Label();
		this.horizontalBox.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.coordinateGridColumns)).BeginInit();
		this.SuspendLayout();
		// 
		// horizontalBox
		// 
		this.horizontalBox.Controls.Add(this.dayNumbersCheck);
		this.horizontalBox.Controls.Add(this.label10);
		this.horizontalBox.Controls.Add(this.coordinateGridColumns);
		this.horizontalBox.Controls.Add(this.dayUnifyCheck);
		this.horizontalBox.Controls.Add(this.evalCheckBox);
		this.horizontalBox.Controls.Add(this.dayDetailsCheck);
		this.horizontalBox.Controls.Add(this.partCompareCheckBox);
		this.horizontalBox.Controls.Add(this.registrationCheckBox);
		this.horizontalBox.Controls.Add(this.label6);
		this.horizontalBox.Controls.Add(this.singerPartNameCheck);
		this.horizontalBox.Controls.Add(this.longPartNameInput);
		this.horizontalBox.Controls.Add(this.shortPartNameInput);
		this.horizontalBox.Controls.Add(this.label7);
		this.horizontalBox.Location = new System.Drawing.Point(3, 8);
		this.horizontalBox.Name = "horizontalBox";
		this.horizontalBox.Size = new System.Drawing.Size(355, 264);
		this.horizontalBox.TabIndex = 0;
		this.horizontalBox.TabStop = false;
		this.horizontalBox.Text = "Settings - New Program";
		// 
		// dayNumbersCheck
		// 
		this.dayNumbersCheck.AutoSize = true;
		this.dayNumbersCheck.Location = new System.Drawing.Point(18, 231);
		this.dayNumbersCheck.Name = "dayNumbersCheck";
		this.dayNumbersCheck.Size = new System.Drawing.Size(248, 17);
		this.dayNumbersCheck.TabIndex = 23;
		this.dayNumbersCheck.Text = "Use Day Index Instead of Day Of Week in Coordinate Grid";
		this.dayNumbersCheck.UseVisualStyleBackColor = true;
		this.dayNumbersCheck.CheckedChanged += new System.EventHandler(this.UpdateValue);
		// 
		// label10
		// 
		this.label10.AutoSize = true;
		this.label10.BackColor = System.Drawing.Color.Transparent;
		this.label10.Location = new System.Drawing.Point(161, 206);
		this.label10.Name = "label10";
		this.label10.Size = new System.Drawing.Size(74, 13);
		this.label10.TabIndex = 22;
		this.label10.Text = "days per week is";
		// 
		// coordinateGridColumns
		// 
		this.coordinateGridColumns.Location = new System.Drawing.Point(113, 204);
		this.coordinateGridColumns.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
		this.coordinateGridColumns.Name = "coordinateGridColumns";
		this.coordinateGridColumns.Size = new System.Drawing.Size(42, 20);
		this.coordinateGridColumns.TabIndex = 21;
		this.coordinateGridColumns.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});
		this.coordinateGridColumns.ValueChanged += new System.EventHandler(this.UpdateValue);
		// 
		// dayUnifyCheck
		// 
		this.dayUnifyCheck.AutoSize = true;
		this.dayUnifyCheck.Location = new System.Drawing.Point(18, 205);
		this.dayUnifyCheck.Name = "dayUnifyCheck";
		this.dayUnifyCheck.Size = new System.Drawing.Size(97, 17);
		this.dayUnifyCheck.TabIndex = 20;
		this.dayUnifyCheck.Text = "Program Rehearses Every Day";
		this.dayUnifyCheck.UseVisualStyleBackColor = true;
		this.dayUnifyCheck.CheckedChanged += new System.EventHandler(this.UpdateValue);
		// 
		// evalCheckBox
		// 
		this.evalCheckBox.AutoSize = true;
		this.evalCheckBox.Location = new System.Drawing.Point(18, 179);
		this.evalCheckBox.Name = "evalCheckBox";
		this.evalCheckBox.Size = new System.Drawing.Size(259, 17);
		this.evalCheckBox.TabIndex = 19;
		this.evalCheckBox.Text = "Use Autofill for Evaluator Schedules";
		this.evalCheckBox.UseVisualStyleBackColor = true;
		this.evalCheckBox.CheckedChanged += new System.EventHandler(this.UpdateValue);
		// 
		// dayDetailsCheck
		// 
		this.dayDetailsCheck.AutoSize = true;
		this.dayDetailsCheck.Location = new System.Drawing.Point(18, 127);
		this.dayDetailsCheck.Name = "dayDetailsCheck";
		this.dayDetailsCheck.Size = new System.Drawing.Size(102, 17);
		this.dayDetailsCheck.TabIndex = 4;
		this.dayDetailsCheck.Text = "Offer Extra Day Details";
		this.dayDetailsCheck.UseVisualStyleBackColor = true;
		this.dayDetailsCheck.CheckedChanged += new System.EventHandler(this.UpdateValue);
		// 
		// partCompareCheckBox
		// 
		this.partCompareCheckBox.AutoSize = true;
		this.partCompareCheckBox.Location = new System.Drawing.Point(18, 153);
		this.partCompareCheckBox.Name = "partCompareCheckBox";
		this.partCompareCheckBox.Size = new System.Drawing.Size(137, 17);
		this.partCompareCheckBox.TabIndex = 5;
		this.partCompareCheckBox.Text = "Offer Similarities and Differences";
		this.partCompareCheckBox.UseVisualStyleBackColor = true;
		this.partCompareCheckBox.CheckedChanged += new System.EventHandler(this.UpdateValue);
		// 
		// registrationCheckBox
		// 
		this.registrationCheckBox.AutoSize = true;
		this.registrationCheckBox.Location = new System.Drawing.Point(18, 101);
		this.registrationCheckBox.Name = "registrationCheckBox";
		this.registrationCheckBox.Size = new System.Drawing.Size(100, 17);
		this.registrationCheckBox.TabIndex = 3;
		this.registrationCheckBox.Text = "Use Autofill for Registration Coordinates";
		this.registrationCheckBox.UseVisualStyleBackColor = true;
		this.registrationCheckBox.CheckedChanged += new System.EventHandler(this.UpdateValue);
		// 
		// label6
		// 
		this.label6.AutoSize = true;
		this.label6.BackColor = System.Drawing.Color.Transparent;
		this.label6.Location = new System.Drawing.Point(15, 29);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(147, 13);
		this.label6.TabIndex = 16;
		this.label6.Text = "Long Row Header Is";
		// 
		// singerPartNameCheck
		// 
		this.singerPartNameCheck.AutoSize = true;
		this.singerPartNameCheck.Location = new System.Drawing.Point(18, 75);
		this.singerPartNameCheck.Name = "singerPartNameCheck";
		this.singerPartNameCheck.Size = new System.Drawing.Size(211, 17);
		this.singerPartNameCheck.TabIndex = 2;
		this.singerPartNameCheck.Text = "Use Regular Names for Singer Parts";
		this.singerPartNameCheck.UseVisualStyleBackColor = true;
		this.singerPartNameCheck.CheckedChanged += new System.EventHandler(this.UpdateValue);
		// 
		// longPartNameInput
		// 
		this.longPartNameInput.Location = new System.Drawing.Point(193, 26);
		this.longPartNameInput.MaxLength = 6;
		this.longPartNameInput.Name = "longPartNameInput";
		this.longPartNameInput.Size = new System.Drawing.Size(57, 20);
		this.longPartNameInput.TabIndex = 0;
		this.longPartNameInput.TextChanged += new System.EventHandler(this.UpdateValue);
		// 
		// shortPartNameInput
		// 
		this.shortPartNameInput.Location = new System.Drawing.Point(193, 49);
		this.shortPartNameInput.MaxLength = 6;
		this.shortPartNameInput.Name = "shortPartNameInput";
		this.shortPartNameInput.Size = new System.Drawing.Size(57, 20);
		this.shortPartNameInput.TabIndex = 1;
		this.shortPartNameInput.TextChanged += new System.EventHandler(this.UpdateValue);
		// 
		// label7
		// 
		this.label7.AutoSize = true;
		this.label7.BackColor = System.Drawing.Color.Transparent;
		this.label7.Location = new System.Drawing.Point(15, 52);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(150, 13);
		this.label7.TabIndex = 18;
		this.label7.Text = "Short Row Header Is";
		// 
		// OptionsPanel
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.horizontalBox);
		this.Name = "ProgramPanel";
		this.Size = new System.Drawing.Size(364, 293);
		this.horizontalBox.ResumeLayout(false);
		this.horizontalBox.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.coordinateGridColumns)).EndInit();
		this.ResumeLayout(false);

    }
}
