/*
 * Asks for a temporary password inside a host form. The constructor sets the host to show in the
 * taskbar, stay on top and activate when shown, hides the help button and adds the text box to the
 * base control list. Closing with OK is cancelled while validation fails, and GetPassword returns
 * the text encrypted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class PasswordPromptForm : ValidatingUserControl
{
    private IContainer components = null;
    private Label passwordLabel;
    private TextBox passwordTextBox;
    private Label instructionLabel;

    public PasswordPromptForm()
    {
        this.InitializeComponent();
        this.GetHostForm().ShowInTaskbar = true;
        this.GetHostForm().TopMost = true;
        this.SetHostText("Set New Password");
        this.passwordTextBox.MaxLength = 10;
        this.GetHostForm().Shown += new EventHandler(((object sender, EventArgs args) => { this.BringToFront(); this.GetHostForm().Activate(); }));
        this.GetHelpButton().Visible = false;

        this.GetControls().Add(this.passwordTextBox);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.passwordLabel = new System.Windows.Forms.Label();
        this.passwordTextBox = new System.Windows.Forms.TextBox();
        this.instructionLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // passwordLabel
        // 
        this.passwordLabel.AutoSize = true;
        this.passwordLabel.BackColor = System.Drawing.Color.Transparent;
        this.passwordLabel.Location = new System.Drawing.Point(12, 48);
        this.passwordLabel.Name = "eox";
        this.passwordLabel.Size = new System.Drawing.Size(53, 13);
        this.passwordLabel.TabIndex = 6;
        this.passwordLabel.Text = "Password";
        // 
        // passwordTextBox
        // 
        this.passwordTextBox.Location = new System.Drawing.Point(79, 45);
        this.passwordTextBox.MaxLength = 10;
        this.passwordTextBox.Name = "eoy";
        this.passwordTextBox.PasswordChar = '*';
        this.passwordTextBox.Size = new System.Drawing.Size(164, 20);
        this.passwordTextBox.TabIndex = 0;
        // 
        // instructionLabel
        // 
        this.instructionLabel.AutoSize = true;
        this.instructionLabel.BackColor = System.Drawing.Color.Transparent;
        this.instructionLabel.Location = new System.Drawing.Point(12, 19);
        this.instructionLabel.Name = "label1";
        this.instructionLabel.Size = new System.Drawing.Size(231, 13);
        this.instructionLabel.TabIndex = 10;
        this.instructionLabel.Text = "Set a temporary password for the selected user.";
        // 
        // PasswordPromptForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.instructionLabel);
        this.Controls.Add(this.passwordLabel);
        this.Controls.Add(this.passwordTextBox);
        this.Name = "kz";
        this.Size = new System.Drawing.Size(246, 68);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Only an OK result is checked here, so closing with any other result is not blocked by this
    /// override.
    /// </summary>
    protected override void OnHostClosing(FormClosingEventArgs e)
    {
        base.OnHostClosing(e);

        if (this.GetDialogResult() == DialogResult.OK)
        {
            if (!this.IsFormValid())
            {
                e.Cancel = true;
            }
        }
    }

    /// <summary>
    /// The control argument is ignored and only the password box is checked: empty text yields a
    /// message and false, and any other text passes.
    /// </summary>
    protected override bool ValidateField(Control control, out string message)
    {
        message = string.Empty;

        if (this.passwordTextBox.Text == string.Empty)
        {
            message = MessageFormatter.FormatStringMessage("Password");
        }

        return (message == string.Empty);
    }

    public void ClearPassword()
    {
        this.passwordTextBox.Clear();
        this.passwordTextBox.Focus();
    }

    /// <summary>
    /// The text goes through CryptoHelper.EncryptDefault, so callers never receive the typed text
    /// directly.
    /// </summary>
    public string GetPassword()
    {
        return CryptoHelper.EncryptDefault(this.passwordTextBox.Text);
    }
}
