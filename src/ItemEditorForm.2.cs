/*
 * Edits one catalog entry's username and password inside a host dialog. The constructor fills the
 * two text boxes from the entry. When the host closes with OK, OnHostClosing calls
 * CreateClassesFromUserInput, which validates the form and, on success, runs an EntrySaveOperation
 * through the CommandHistory singleton; on failure the close is cancelled. ValidateField rejects
 * empty fields, and any username or password that another session user already has, compared
 * trimmed and case-insensitively.
 */
using System;
using System.Linq;
using System.Windows.Forms;

[ChoiceItem(Severity.None, "", false)]
internal sealed partial class ItemEditorForm : ValidatingUserControl
{
    /// <summary>
    /// The entry being edited. ValidateField lets it keep its own values, and the save operation
    /// receives it.
    /// </summary>
    private CatalogItem user;
    
    /// <summary>
    /// Chains to the parameterless constructor, then stores the entry and copies its values into
    /// the text boxes so the form opens pre-filled.
    /// </summary>
    public ItemEditorForm(CatalogItem user)
        : this()
    {
        string title = "Επεξεργασία καταχώρισης";

        SetHostText(title);

        this.user = user;

        textBoxUsername.Text = user.GetUsername();
        textBoxPassword.Text = user.GetPassword();
    }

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
        this.label1 = new System.Windows.Forms.Label();
        this.textBoxUsername = new System.Windows.Forms.TextBox();
        this.textBoxPassword = new System.Windows.Forms.TextBox();
        this.label7 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.BackColor = System.Drawing.Color.Transparent;
        this.label1.Location = new System.Drawing.Point(15, 13);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(39, 13);
        this.label1.TabIndex = 3;
        this.label1.Text = "Username";
        // 
        // textBoxUsername
        // 
        this.textBoxUsername.Location = new System.Drawing.Point(116, 10);
        this.textBoxUsername.MaxLength = 20;
        this.textBoxUsername.Name = "textBoxUsername";
        this.textBoxUsername.Size = new System.Drawing.Size(100, 20);
        this.textBoxUsername.TabIndex = 0;
        // 
        // textBoxPassword
        // 
        this.textBoxPassword.Location = new System.Drawing.Point(116, 51);
        this.textBoxPassword.MaxLength = 7;
        this.textBoxPassword.Name = "textBoxPassword";
        this.textBoxPassword.Size = new System.Drawing.Size(55, 20);
        this.textBoxPassword.TabIndex = 1;
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.BackColor = System.Drawing.Color.Transparent;
        this.label7.Location = new System.Drawing.Point(16, 54);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(70, 13);
        this.label7.TabIndex = 5;
        this.label7.Text = "Κωδικός";
        // 
        // UserDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.textBoxPassword);
        this.Controls.Add(this.label7);
        this.Controls.Add(this.textBoxUsername);
        this.Controls.Add(this.label1);
        this.Name = "UserDialog";
        this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
        this.Size = new System.Drawing.Size(234, 74);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox textBoxUsername;
    private System.Windows.Forms.TextBox textBoxPassword;
    private System.Windows.Forms.Label label7;

    protected override void OnHostClosing(FormClosingEventArgs e)
    {
        base.OnHostClosing(e);

        // Only an OK result is checked. Setting e.Cancel keeps the host open so invalid input can
        // be corrected; other results close without saving.
        if (GetDialogResult() == System.Windows.Forms.DialogResult.OK)
            e.Cancel = !CreateClassesFromUserInput();
    }

    private bool CreateClassesFromUserInput()
    {
        if (!IsFormValid())
            return false;

        // Both values are trimmed, as in ValidateField, so " bob " is saved as "bob".
        EntrySaveOperation operation = new EntrySaveOperation(textBoxUsername.Text.Trim(), textBoxPassword.Text.Trim(), this.user, GetSession());
        CommandHistory.GetInstance().ExecuteCommand(operation);
        return true;
    }

    //Performs validation for the dialog.
    protected override bool ValidateField(Control source, out string errorMessage)
    {
        errorMessage = string.Empty;

        if (source == textBoxUsername)
        {
            if (ControlExtensions.IsTextEmpty(textBoxUsername))
                errorMessage = MessageFormatter.FormatStringMessage("Παρακαλώ εισάγετε username");
        }
        else if (source == textBoxPassword)
        {
            if (ControlExtensions.IsTextEmpty(textBoxPassword))
                errorMessage = MessageFormatter.FormatStringMessage("Παρακαλώ εισάγετε password");
        }

        //If everything is ok, check for username uniqueness
        if (errorMessage == string.Empty)
        {
            // This check runs whichever control is being validated. Example: an existing user
            // "Bob" matches typed " bob ", but there is no error when that match is the edited
            // entry itself.
            CatalogItem user = GetSession().GetUsers().FirstOrDefault(u => u.GetUsername().ToLower() == textBoxUsername.Text.Trim().ToLower());
            if (user != null && user != this.user)
            {
                errorMessage = MessageFormatter.FormatWithArgs("Ένας άλλος χρήστης εχει χρησιμοποιήσει το {} ως username",
                                                               new string[] { "μέση" });
            }
            else
            {
                // Reached only when the username is free, so at most one of the two duplicate
                // messages is shown.
                user = GetSession().GetUsers().FirstOrDefault(u => u.GetPassword().ToLower() == textBoxPassword.Text.Trim().ToLower());
                if (user != null && user != this.user)
                {
                    errorMessage = MessageFormatter.FormatWithArgs("Ένας άλλος χρήστης εχει χρησιμοποιήσει το {} ως password",
                                                                   new string[] { "μέση" });
                }
            }
        }

        return errorMessage == string.Empty;
    }
}
