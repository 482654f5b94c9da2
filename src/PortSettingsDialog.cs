/*
 * Edits an AccountSettings object inside a validating host. The constructor copies the object's
 * name, positive number and flag into the inputs, registers the two text boxes for validation, and
 * gives all three inputs help text. ValidateField supplies the per-control check for the inherited
 * validation. When the host closes with OK, OnHostClosing either writes the inputs back and marks
 * the settings as Custom, or cancels the close if the form is invalid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class PortSettingsDialog : ValidatingUserControl
{
    // The property to change.
    private AccountSettings _shift;

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Label lblName;

    private System.Windows.Forms.CheckBox chkIs24Hour;

    private System.Windows.Forms.TextBox txtName;

    private System.Windows.Forms.TextBox txtStartHour;

    private System.Windows.Forms.Label lblStartHour;

    public PortSettingsDialog(AccountSettings shift)
    {
        InitializeComponent();

        GetHelpButton().Visible = false;
        SetHostText(Strings.atg(607448275));

        _shift = shift;

        // A zero or negative value leaves the box empty, so the user must type one before OK is
        // accepted.
        if (_shift.cam() > 0)
        {
            txtStartHour.Text = _shift.cam().ToString();
        }

        txtName.Text = _shift.cak();

        chkIs24Hour.Checked = _shift.cai();

        // Only these two text boxes are validated; the check box has no check.
        this.GetControls().Add(txtName);
        this.GetControls().Add(txtStartHour);

        this.GetHelpStrings().Add(txtName, Strings.atg(607509233));
        this.GetHelpStrings().Add(txtStartHour, Strings.atg(607509219));
        this.GetHelpStrings().Add(chkIs24Hour, Strings.atg(607509789));
    }

    /// <summary>
    /// When the editor is closed, mark if the user has its own definition.
    /// </summary>
    protected override void OnHostClosing(FormClosingEventArgs e)
    {
        base.OnHostClosing(e);
        // Any other dialog result closes without writing back, and the settings object stays
        // unchanged.
        if (this.GetDialogResult() == DialogResult.OK)
        {
            if (this.IsFormValid())
            {
                this._shift.cad(ProviderKind.Custom);
                // This line runs only when the form is valid, and ValidateField accepts only
                // integers from 1 to 65536 for this box.
                this._shift.can(Convert.ToInt32(txtStartHour.Text));
                this._shift.cal(txtName.Text);
                this._shift.caj(chkIs24Hour.Checked);
            }
            else
            {
                // Cancelling keeps the editor open so the user can correct the input.
                e.Cancel = true;
            }
        }
    }

    protected override bool ValidateField(Control ctlInput, out string strError)
    {
        string errorMessage = string.Empty;

        // The empty test comes first for both boxes; because && binds tighter than ||, each pair
        // ties one control to its own empty test.
        if (ctlInput == txtStartHour && ControlExtensions.IsTextEmpty(txtStartHour) || ctlInput == txtName && ControlExtensions.IsTextEmpty(txtName))
        {
            errorMessage = Strings.atg(607511177);
        }
        else if (ctlInput == txtStartHour)
        {
            int p = 0;

            // The accepted range is 1 to 65536 inclusive: 0, -5 or 70000 fail (MaxLength 5 still
            // allows typing 99999), and non-numeric text fails TryParse.
            if (!int.TryParse(txtStartHour.Text, out p) || (p <= 0 || p > 65536))
            {
                errorMessage = Strings.atg(607511227);
            }
        }

        if (errorMessage != string.Empty)
        {
            // The raw message is formatted before it is returned through the out parameter.
            strError = MessageFormatter.FormatStringMessage(errorMessage);
            return false;
        }

        strError = string.Empty;
        return true;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.lblName = new System.Windows.Forms.Label();
        this.chkIs24Hour = new System.Windows.Forms.CheckBox();
        this.txtName = new System.Windows.Forms.TextBox();
        this.txtStartHour = new System.Windows.Forms.TextBox();
        this.lblStartHour = new System.Windows.Forms.Label();
        this.SuspendLayout();
        //
        //lblName
        //
        this.lblName.AutoSize = true;
        this.lblName.BackColor = Color.Transparent;
        this.lblName.Location = new Point(13, 11);
        this.lblName.Name = Strings.atg(607476523);
        this.lblName.Size = new Size(142, 13);
        this.lblName.TabIndex = 0;
        this.lblName.Text = Strings.atg(607448311);
        //
        //chkIs24Hour
        //
        this.chkIs24Hour.AutoSize = true;
        this.chkIs24Hour.BackColor = Color.Transparent;
        this.chkIs24Hour.Location = new Point(168, 74);
        this.chkIs24Hour.Name = Strings.atg(607448853);
        this.chkIs24Hour.Size = new Size(68, 17);
        this.chkIs24Hour.TabIndex = 2;
        this.chkIs24Hour.Text = Strings.atg(607448837);
        this.chkIs24Hour.UseVisualStyleBackColor = false;
        //
        //txtName
        //
        this.txtName.Location = new Point(16, 36);
        this.txtName.MaxLength = 100;
        this.txtName.Name = Strings.atg(607448887);
        this.txtName.Size = new Size(223, 20);
        this.txtName.TabIndex = 0;
        //
        //txtStartHour
        //
        this.txtStartHour.Location = new Point(79, 72);
        this.txtStartHour.MaxLength = 5;
        this.txtStartHour.Name = Strings.atg(607448871);
        this.txtStartHour.Size = new Size(63, 20);
        this.txtStartHour.TabIndex = 1;
        //
        //lblStartHour
        //
        this.lblStartHour.AutoSize = true;
        this.lblStartHour.BackColor = Color.Transparent;
        this.lblStartHour.Location = new Point(13, 75);
        this.lblStartHour.Name = Strings.atg(607474566);
        this.lblStartHour.Size = new Size(60, 13);
        this.lblStartHour.TabIndex = 3;
        this.lblStartHour.Text = Strings.atg(607448913);
        //
        //PortSettingsDialog
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.txtStartHour);
        this.Controls.Add(this.lblStartHour);
        this.Controls.Add(this.txtName);
        this.Controls.Add(this.chkIs24Hour);
        this.Controls.Add(this.lblName);
        this.Name = Strings.atg(607448903);
        this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
        this.Size = new Size(257, 95);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion Component Designer generated code
}
