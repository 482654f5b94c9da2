/// <summary>
/// Password entry control with current, new and confirm fields, whose visible panels and labels
/// depend on the OperationMode passed in. Per-field rules run through ValidateField on the three
/// text boxes registered in the constructor. When the host closes with OK, ValidatePasswords also
/// checks the typed current password against the stored value and cancels the close on failure.
/// GetNewPassword gives callers the new password already run through CryptoHelper.EncryptDefault,
/// the same transform used for the stored current value.
/// </summary>
internal sealed class PasswordPromptDialog : ValidatingUserControl
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label confirmPasswordLabel;
    private System.Windows.Forms.Label newPasswordLabel;
    private System.Windows.Forms.TextBox confirmPasswordTextBox;
    private System.Windows.Forms.TextBox newPasswordTextBox;
    private System.Windows.Forms.Label currentPasswordLabel;
    private System.Windows.Forms.TextBox currentPasswordTextBox;
    private System.Windows.Forms.Panel currentPasswordPanel;
    private System.Windows.Forms.Panel newPasswordPanel;
    private OperationMode mode;
    private string currentPasswordHash;

    public PasswordPromptDialog(OperationMode mode, string currentPasswordHash)
    {
        this.InitializeComponent();
        this.SetHostText(Strings.Get(607444684));
        // All three boxes are capped at 10 characters, the same limit InitializeComponent sets.
        this.confirmPasswordTextBox.MaxLength = this.currentPasswordTextBox.MaxLength = this.newPasswordTextBox.MaxLength = 10;
        this.mode = mode;
        this.currentPasswordHash = currentPasswordHash;
        // The combined mode shows only the current-password panel. LocalBackup shows only the
        // new/confirm panel and moves it up into the space the hidden panel leaves. ESentReports
        // keeps both panels but swaps two label texts.
        if (mode == (OperationMode.LocalBackup | OperationMode.ExportToInventoryLevel))
        {
            this.newPasswordPanel.Visible = false;
        }
        else
        {
            if (mode == OperationMode.LocalBackup)
            {
                this.currentPasswordPanel.Visible = false;
                this.newPasswordPanel.Location = new System.Drawing.Point(0, 10);
            }
            else
            {
                if (mode == OperationMode.ESentReports)
                {
                    this.currentPasswordLabel.Text = Strings.Get(607442659);
                    this.newPasswordLabel.Text = Strings.Get(607439120);
                }
            }
        }
        this.FocusFirstField();
        this.GetHelpButton().Visible = false;
        System.Collections.Generic.List<System.Windows.Forms.Control> controls = this.GetControls();
        // These three boxes are added to the base class's control list, which is how ValidateField
        // gets called for each of them.
        System.Windows.Forms.Control[] validatedControls = new System.Windows.Forms.Control[3];
        validatedControls[0] = this.newPasswordTextBox;
        validatedControls[1] = this.confirmPasswordTextBox;
        validatedControls[2] = this.currentPasswordTextBox;
        controls.AddRange(validatedControls);
    }

    protected override void Dispose(bool disposing)
    {
        if ((disposing && (this.components != null)))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.confirmPasswordLabel = new System.Windows.Forms.Label();
        this.newPasswordLabel = new System.Windows.Forms.Label();
        this.confirmPasswordTextBox = new System.Windows.Forms.TextBox();
        this.newPasswordTextBox = new System.Windows.Forms.TextBox();
        this.currentPasswordLabel = new System.Windows.Forms.Label();
        this.currentPasswordTextBox = new System.Windows.Forms.TextBox();
        this.currentPasswordPanel = new System.Windows.Forms.Panel();
        this.newPasswordPanel = new System.Windows.Forms.Panel();
        this.currentPasswordPanel.SuspendLayout();
        this.newPasswordPanel.SuspendLayout();
        this.SuspendLayout();
        this.confirmPasswordLabel.AutoSize = true;
        this.confirmPasswordLabel.BackColor = System.Drawing.Color.Transparent;
        this.confirmPasswordLabel.Location = new System.Drawing.Point(12, 42);
        this.confirmPasswordLabel.Name = Strings.Get(607439109);
        this.confirmPasswordLabel.Size = new System.Drawing.Size(90, 13);
        this.confirmPasswordLabel.TabIndex = 7;
        this.confirmPasswordLabel.Text = Strings.Get(607439148);
        this.newPasswordLabel.AutoSize = true;
        this.newPasswordLabel.BackColor = System.Drawing.Color.Transparent;
        this.newPasswordLabel.Location = new System.Drawing.Point(12, 6);
        this.newPasswordLabel.Name = Strings.Get(607444718);
        this.newPasswordLabel.Size = new System.Drawing.Size(53, 13);
        this.newPasswordLabel.TabIndex = 6;
        this.newPasswordLabel.Text = Strings.Get(607471714);
        this.confirmPasswordTextBox.Location = new System.Drawing.Point(135, 39);
        this.confirmPasswordTextBox.MaxLength = 10;
        this.confirmPasswordTextBox.Name = Strings.Get(607439189);
        this.confirmPasswordTextBox.PasswordChar = '*';
        this.confirmPasswordTextBox.Size = new System.Drawing.Size(100, 20);
        this.confirmPasswordTextBox.TabIndex = 2;
        this.newPasswordTextBox.Location = new System.Drawing.Point(135, 3);
        this.newPasswordTextBox.MaxLength = 10;
        this.newPasswordTextBox.Name = Strings.Get(607471783);
        this.newPasswordTextBox.PasswordChar = '*';
        this.newPasswordTextBox.Size = new System.Drawing.Size(100, 20);
        this.newPasswordTextBox.TabIndex = 1;
        this.currentPasswordLabel.AutoSize = true;
        this.currentPasswordLabel.BackColor = System.Drawing.Color.Transparent;
        this.currentPasswordLabel.Location = new System.Drawing.Point(12, 9);
        this.currentPasswordLabel.Name = Strings.Get(607439228);
        this.currentPasswordLabel.Size = new System.Drawing.Size(90, 13);
        this.currentPasswordLabel.TabIndex = 11;
        this.currentPasswordLabel.Text = Strings.Get(607439259);
        this.currentPasswordTextBox.Location = new System.Drawing.Point(135, 6);
        this.currentPasswordTextBox.MaxLength = 10;
        this.currentPasswordTextBox.Name = Strings.Get(607439244);
        this.currentPasswordTextBox.PasswordChar = '*';
        this.currentPasswordTextBox.Size = new System.Drawing.Size(100, 20);
        this.currentPasswordTextBox.TabIndex = 0;
        this.currentPasswordPanel.BackColor = System.Drawing.Color.Transparent;
        this.currentPasswordPanel.Controls.Add(this.currentPasswordLabel);
        this.currentPasswordPanel.Controls.Add(this.currentPasswordTextBox);
        this.currentPasswordPanel.Location = new System.Drawing.Point(0, 1);
        this.currentPasswordPanel.Name = Strings.Get(607439275);
        this.currentPasswordPanel.Size = new System.Drawing.Size(254, 31);
        this.currentPasswordPanel.TabIndex = 12;
        this.newPasswordPanel.BackColor = System.Drawing.Color.Transparent;
        this.newPasswordPanel.Controls.Add(this.newPasswordLabel);
        this.newPasswordPanel.Controls.Add(this.newPasswordTextBox);
        this.newPasswordPanel.Controls.Add(this.confirmPasswordTextBox);
        this.newPasswordPanel.Controls.Add(this.confirmPasswordLabel);
        this.newPasswordPanel.Location = new System.Drawing.Point(0, 41);
        this.newPasswordPanel.Name = Strings.Get(607439322);
        this.newPasswordPanel.Size = new System.Drawing.Size(254, 64);
        this.newPasswordPanel.TabIndex = 13;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.newPasswordPanel);
        this.Controls.Add(this.currentPasswordPanel);
        this.Name = Strings.Get(607439311);
        this.Size = new System.Drawing.Size(257, 108);
        this.currentPasswordPanel.ResumeLayout(false);
        this.currentPasswordPanel.PerformLayout();
        this.newPasswordPanel.ResumeLayout(false);
        this.newPasswordPanel.PerformLayout();
        this.ResumeLayout(false);
    }

    protected override void OnHostClosing(System.Windows.Forms.FormClosingEventArgs e)
    {
        base.OnHostClosing(e);
        // Only an OK result is validated; any other result closes without checks.
        if (this.GetDialogResult() == System.Windows.Forms.DialogResult.OK)
        {
            if (!this.ValidatePasswords())
            {
                e.Cancel = true;
            }
        }
    }

    /// <summary>
    /// Combines the base per-field result with the current-password check, which is skipped in
    /// LocalBackup mode because that field is hidden there. A wrong current password shows an error
    /// and returns at once, before the clearing step below. Any other failure blanks all three
    /// boxes and refocuses the first visible field.
    /// </summary>
    private bool ValidatePasswords()
    {
        bool isValid = this.IsFormValid();
        if (isValid && ((this.mode != OperationMode.LocalBackup) && (CryptoHelper.EncryptDefault(this.currentPasswordTextBox.Text) != this.currentPasswordHash)))
        {
            this.GetHostForm().ShowError(Strings.Get(607514494));
            isValid = false;
            return false;
        }
        if ((isValid == false))
        {
            this.confirmPasswordTextBox.Text = this.currentPasswordTextBox.Text = this.newPasswordTextBox.Text = string.Empty;
            this.FocusFirstField();
        }
        return isValid;
    }

    protected override bool ValidateField(System.Windows.Forms.Control control, out string message)
    {
        string messageTemplate = string.Empty;
        string[] messageArgs = null;
        message = string.Empty;
        // The combined mode has no new-password fields, so no rule applies and every field passes.
        if (this.mode != (OperationMode.LocalBackup | OperationMode.ExportToInventoryLevel))
        {
            // Rules are tried in order and the first match wins. Empty is tested first, so the
            // length rule only sees non-empty text. For example, "abc" fails with the minimum of 6
            // passed as the message argument.
            if ((control == this.newPasswordTextBox) && (this.newPasswordTextBox.Text == string.Empty))
            {
                messageTemplate = Strings.Get(607514444);
            }
            else if ((control == this.confirmPasswordTextBox) && (this.newPasswordTextBox.Text != this.confirmPasswordTextBox.Text))
            {
                messageTemplate = Strings.Get(607514472);
                messageArgs = new string[2];
                messageArgs[0] = this.newPasswordLabel.Text;
                messageArgs[1] = this.confirmPasswordLabel.Text;
            }
            else if ((control == this.newPasswordTextBox) && (this.newPasswordTextBox.Text.Length < 6))
            {
                messageTemplate = Strings.Get(607512419);
                messageArgs = new string[1];
                messageArgs[0] = 6.ToString();
            }
            else if ((control == this.newPasswordTextBox) && (this.GetNewPassword() == this.currentPasswordHash))
            {
                messageTemplate = Strings.Get(607512477);
            }
        }
        if (messageTemplate != string.Empty)
        {
            message = MessageFormatter.FormatWithArgs(messageTemplate, messageArgs);
            return false;
        }
        return true;
    }

    private void FocusFirstField()
    {
        // Focuses the new-password box in LocalBackup mode, where the current box is hidden, and
        // the current box otherwise.
        if (this.mode == OperationMode.LocalBackup)
        {
            this.newPasswordTextBox.Select();
            this.newPasswordTextBox.Focus();
            return;
        }
        this.currentPasswordTextBox.Select();
        this.currentPasswordTextBox.Focus();
    }

    public string GetNewPassword()
    {
        return CryptoHelper.EncryptDefault(this.newPasswordTextBox.Text);
    }
}
