/*
 * Edits an Account's name, code, active flag and colour inside the host dialog that
 * ValidatingUserControl provides. The constructor copies the account's values into the controls.
 * When the dialog closes with OK, the fields are validated; if they pass, the trimmed values go as
 * a RecordEdit through CommandHistory, and otherwise the close is cancelled. Validation rejects an
 * empty name or code, and any name or code that another account returned by GetActiveCategories
 * already uses, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class EmployeeEditor : ValidatingUserControl
{
    private System.ComponentModel.IContainer components;
    private Label nameLabel;
    private TextBox nameTextBox;
    private TextBox codeTextBox;
    private Label codeLabel;
    private CheckBox activeCheckBox;
    private Label colourSwatch;
    private Label colourLabel;
    private Account account;

    /// <summary>
    /// The account must not be null, because its values are read straight away. It is kept so that
    /// TrySave and the duplicate checks can tell it apart from other accounts.
    /// </summary>
    public EmployeeEditor(Account account): this()
    {
        this.SetHostText(Strings.atg(607445852));
        this.account = account;
        this.nameTextBox.Text = account.har();
        this.codeTextBox.Text = (this.account.hat());
        this.activeCheckBox.Checked = account.htq();
        this.colourSwatch.BackColor = account.hto();
    }

    protected override void Dispose(bool disposing)
    {

            if (disposing && this.components != null)
            this.components.Dispose();
            base.Dispose(disposing);

    }

    /// <summary>
    /// The swatch's BackColor is the colour value itself. Clicking it opens a ColorDialog, only OK
    /// replaces the colour, and TrySave reads it back from BackColor.
    /// </summary>
    void InitializeComponent()
    {
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.codeTextBox = new System.Windows.Forms.TextBox();
            this.codeLabel = new System.Windows.Forms.Label();
            this.activeCheckBox = new System.Windows.Forms.CheckBox();
            this.colourSwatch = new System.Windows.Forms.Label();
            this.colourLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.nameLabel.AutoSize = true;
            this.nameLabel.BackColor = System.Drawing.Color.Transparent;
            this.nameLabel.Location = new System.Drawing.Point(15, 13);
            this.nameLabel.Name = Strings.atg(607476523);
            this.nameLabel.Size = new System.Drawing.Size(39, 13);
            this.nameLabel.TabIndex = 3;
            this.nameLabel.Text = Strings.atg(607453870);
            this.nameTextBox.Location = new System.Drawing.Point(116, 10);
            this.nameTextBox.MaxLength = 20;
            this.nameTextBox.Name = Strings.atg(607445875);
            this.nameTextBox.Size = new System.Drawing.Size(100, 20);
            this.nameTextBox.TabIndex = 0;
            this.codeTextBox.Location = new System.Drawing.Point(116, 51);
            this.codeTextBox.MaxLength = 7;
            this.codeTextBox.Name = Strings.atg(607445860);
            this.codeTextBox.Size = new System.Drawing.Size(55, 20);
            this.codeTextBox.TabIndex = 1;
            this.codeLabel.AutoSize = true;
            this.codeLabel.BackColor = System.Drawing.Color.Transparent;
            this.codeLabel.Location = new System.Drawing.Point(16, 54);
            this.codeLabel.Name = Strings.atg(607474566);
            this.codeLabel.Size = new System.Drawing.Size(70, 13);
            this.codeLabel.TabIndex = 5;
            this.codeLabel.Text = Strings.atg(607448808);
            this.activeCheckBox.AutoSize = true;
            this.activeCheckBox.Location = new System.Drawing.Point(18, 117);
            this.activeCheckBox.Name = Strings.atg(607445891);
            this.activeCheckBox.Size = new System.Drawing.Size(82, 17);
            this.activeCheckBox.TabIndex = 6;
            this.activeCheckBox.Text = Strings.atg(607445949);
            this.activeCheckBox.UseVisualStyleBackColor = true;
            this.colourSwatch.BackColor = System.Drawing.Color.Black;
            this.colourSwatch.BorderStyle = BorderStyle.FixedSingle;
            this.colourSwatch.Location = new Point(116, 87);
            this.colourSwatch.Margin = new Padding(20, 0, 3, 0);
            this.colourSwatch.Name = Strings.atg(607445459);
            this.colourSwatch.Size = new System.Drawing.Size(22, 15);
            this.colourSwatch.TabIndex = 11;
            this.colourSwatch.Click += new System.EventHandler((object sender, System.EventArgs args) =>
            {
                using (var colorDialog = new ColorDialog())
                    if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        this.colourSwatch.BackColor = colorDialog.Color;
                    }
            });
            this.colourLabel.AutoSize = true;
            this.colourLabel.BackColor = System.Drawing.Color.Transparent;
            this.colourLabel.Location = new Point(17, 87);
            this.colourLabel.Margin = new Padding(20, 0, 3, 0);
            this.colourLabel.Name = Strings.atg(607475229);
            this.colourLabel.Size = new System.Drawing.Size(37, 13);
            this.colourLabel.TabIndex = 10;
            this.colourLabel.Text = Strings.atg(607505382);
            this.colourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add((Control)this.colourSwatch);
            this.Controls.Add((Control)this.colourLabel);
            this.Controls.Add((Control)this.activeCheckBox);
            this.Controls.Add((Control)this.codeTextBox);
            this.Controls.Add((Control)this.codeLabel);
            this.Controls.Add((Control)this.nameTextBox);
            this.Controls.Add((Control)this.nameLabel);
            this.Name = Strings.atg(607445923);
            Padding padding = new Padding(0, 0, 15, 0);
            this.Padding = padding;
            Size size = new System.Drawing.Size(234, 137);
            this.Size = size;
            this.ResumeLayout(false);
            this.PerformLayout();
    }

    protected override void OnHostClosing(FormClosingEventArgs args)
    {

            base.OnHostClosing(args);
            // Any other result closes without saving. A failed save sets Cancel, so the dialog
            // stays open with the entered values.
            if (this.GetDialogResult() != DialogResult.OK)
        return;
            args.Cancel = !this.TrySave();


    }

    bool TrySave()
    {
            if (!this.IsFormValid())
        return false;
            RecordEdit edit = new RecordEdit(this.nameTextBox.Text.Trim(), this.codeTextBox.Text.Trim(), this.activeCheckBox.Checked, this.colourSwatch.BackColor, this.account, this.GetSession());
            CommandHistory.GetInstance().ExecuteCommand(edit);
            return true;
    }

    protected override bool ValidateField(Control control, out string message)
    {

            message = string.Empty;
            if ((object)control == (object)this.nameTextBox)
            {
                    if (ControlExtensions.IsTextEmpty(this.nameTextBox))
                message = MessageFormatter.FormatStringMessage(Strings.atg(607511221));
            }
            // Duplicate checks run whenever no emptiness message was set, so validating either
            // text box checks both name and code. A duplicate name stops the code check.
            if ((object)control == (object)this.codeTextBox && ControlExtensions.IsTextEmpty(this.codeTextBox))
            message = MessageFormatter.FormatStringMessage(Strings.atg(607511207));
            else if (message == string.Empty)
            {
                    // Stored values are lowercased but not trimmed, while input is both trimmed
                    // and lowercased: " smith " matches a stored "Smith".
                    Account existing = Enumerable.FirstOrDefault<Account>((IEnumerable<Account>)this.GetSession().GetActiveCategories(), (Func<Account, bool>)(item => item.har().ToLower() == this.nameTextBox.Text.Trim().ToLower()));
                    // Reference comparison skips the edited account, so keeping its own name or
                    // code is not flagged.
                    if (existing != null && (object)existing != (object)this.account)
                    {
                            string format = Strings.atg(607511249);
                    string[] strArray = new string[1];
                    int index = 0;
                    string str = Strings.atg(607445966);
                    strArray[index] = str;
                    message = MessageFormatter.FormatWithArgs(format, strArray);
                    }
                    else
                    {
                            Account existingCode = Enumerable.FirstOrDefault<Account>((IEnumerable<Account>)this.GetSession().GetActiveCategories(), (Func<Account, bool>)(item => item.hat().ToLower() == this.codeTextBox.Text.Trim().ToLower()));
                            if (existingCode != null && (object)existingCode != (object)this.account)
                            {
                                    string format = Strings.atg(607511235);
                            string[] strArray = new string[1];
                            int index = 0;
                            string str = Strings.atg(607445966);
                            strArray[index] = str;
                            message = MessageFormatter.FormatWithArgs(format, strArray);
                            }
                    }
            }
            return message == string.Empty;

    }
}
