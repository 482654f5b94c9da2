/*
 * Edits one category's factor through a label with the category name, a number box for its value
 * and a check box for whether it is used. The constructor loads the value and the check box from
 * the entity catalog's factor entry for the category id. Any later edit marks the control dirty
 * and forwards the inner control's event to valueChanged subscribers, who read the result with
 * GetValue and IsEnabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ValueEditorControl : UserControl
{
    private IContainer components;
    private Label factorLabel;
    private NumericUpDown factorUpDown;
    private CheckBox factorUseUpDown;
    private EventHandler valueChanged;
    private EntityCatalog Factors;
    private bool Touched;
    private DisplayOptions PointCategory;
    
    public ValueEditorControl(DisplayOptions c, EntityCatalog f)
    {
        this.InitializeComponent();
        this.SetItem(c);
        this.Factors = f;
        // DisplayValues reads both PointCategory and Factors, so it must run after both are set.
        this.DisplayValues();
        // Setting the box and the check box in DisplayValues can fire Control_EventTriggered and
        // mark the control touched. Clearing the flag afterwards makes it mean an edit by the
        // user.
        this.Touch(false);
    }
    protected override void Dispose( bool disposing )
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        this.factorLabel = new Label();
        this.factorUpDown = new NumericUpDown();
        this.factorUseUpDown = new CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.factorUpDown)).BeginInit();
        this.SuspendLayout();
        this.factorLabel.AutoSize = true;
        this.factorLabel.Location = new Point( 22, 10);
        this.factorLabel.Name = "factorLabel";
        this.factorLabel.Size = new Size( 35, 13);
        this.factorLabel.TabIndex = 0;
        this.factorLabel.Text = "label1";
        this.factorUpDown.Location = new Point( 287, 8);
        this.factorUpDown.Name = "factorUpDown";
        this.factorUpDown.Size = new Size(44, 20);
        this.factorUpDown.TabIndex = 2;
        this.factorUpDown.ValueChanged += new System.EventHandler(this.Control_EventTriggered);
        this.factorUseUpDown.AutoSize = true;
        this.factorUseUpDown.Location = new Point( 355, 12);
        this.factorUseUpDown.Name = "useUpDown";
        this.factorUseUpDown.Size = new Size(15, 14);
        this.factorUseUpDown.TabIndex = 3;
        this.factorUseUpDown.UseVisualStyleBackColor = true;
        this.factorUseUpDown.CheckedChanged += new System.EventHandler(this.Control_EventTriggered);
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.factorUseUpDown);
        this.Controls.Add(this.factorUpDown);
        this.Controls.Add(this.factorLabel);
        this.Name = "PointCategoryControl";
        this.Size = new Size(377, 40);
        ((System.ComponentModel.ISupportInitialize)(this.factorUpDown)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    public void AddValueChanged(EventHandler e)
    {
        valueChanged += e;
    }
    public void RemoveValueChanged(EventHandler e)
    {
        valueChanged -= e;
    }
    public void SetTooltip(ToolTip t)
    {
        t.SetToolTip(factorUpDown, GetItem().Description());
        t.SetToolTip(factorUseUpDown, "Select to use this category");
    }
    public bool IsDirty()
    {
        return Touched;
    }
    private void Touch( bool b)
    {
        Touched = b;
    }
    public DisplayOptions GetItem()
    {
        return PointCategory;
    }
    public void SetItem( DisplayOptions c )
    {
        PointCategory = c;
    }
    public int GetValue()
    {
        return (int)factorUpDown.Value;
    }
    public bool IsEnabled()
    {
        return factorUseUpDown.Checked;
    }
    private void DisplayValues()
    {
        this.factorLabel.Text = this.GetItem().CategoryName();
        this.factorUpDown.Value = (int)Factors.GetContext().Factors()[GetItem().CategoryId()].FactorValue();
        this.factorUseUpDown.Checked = Factors.GetContext().Factors()[GetItem().CategoryId()].IsUsed();
    }
    protected void OnValueChanged( object sender, EventArgs e )
    {
        if (this.valueChanged != null)
        {
            this.valueChanged(sender, e);
        }
    }
    private void Control_EventTriggered(object o, EventArgs e)
    {
        this.Touch(true);
        this.OnValueChanged(o, e);
    }
}
