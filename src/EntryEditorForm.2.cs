/*
 * Edits the date, name and description of one attachment, or of a new one when none is passed in.
 * Input changes enable the OK and help buttons only while the name is non-empty. Field validation
 * rejects an empty name or a name already used on the same date. Every save goes through
 * CommitChanges, which builds a DateEditCommand and runs it on the shared command history.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class EntryEditorForm : ValidatingUserControl
{
    private Attachment2 attachment;
    private IContainer components;
    private TextBox nameTextBox;
    private TextBox descriptionTextBox;
    private DateTimePicker datePicker;
    private Label dateLabel;
    private Label nameLabel;
    private Label descriptionLabel;

    /// <summary>
    /// Null means a new entry and leaves the fields as initialised; otherwise the fields are filled
    /// from the attachment. The max lengths repeat the designer values.
    /// </summary>
    public EntryEditorForm(Attachment2 attachment) : this()
    {
        this.descriptionTextBox.MaxLength = 200;
        this.nameTextBox.MaxLength = 30;
        this.attachment = attachment;
        if (this.attachment != null)
        {
            base.SetHostText(Strings.Get(607453054));
            this.datePicker.Value = this.attachment.GetDate();
            this.descriptionTextBox.Text = this.attachment.GetDescription();
            this.nameTextBox.Text = this.attachment.GetName();
        }
    }



    /// <summary>
    /// Commits when the form is valid, then disables the buttons. For a new entry it also clears
    /// the fields so another entry can be typed before the host is reopened.
    /// </summary>
    protected override void OnInitialized()
    {
        if(CommitChanges()){
            base.GetHelpButton().Enabled = false;
            base.GetOkButton().Enabled = false;
            if (this.attachment == null)
            {
                this.descriptionTextBox.Text = string.Empty;
                this.nameTextBox.Text = string.Empty;
                base.SetHostMessage(Strings.Get(607453082));
            }
            else
            {
                base.SetHostMessage(Strings.Get(607453113));
            }
            this.ReopenHost();
        }
    }

    /// <summary>
    /// Only an OK close saves. If validation fails, the close is cancelled so the dialog stays
    /// open.
    /// </summary>
    protected override void OnHostClosing(FormClosingEventArgs e)
    {
        if (base.GetDialogResult() == DialogResult.OK)
        {
            e.Cancel = !this.CommitChanges();
        }
    }

    private bool CommitChanges()
    {
        if (!base.IsFormValid())
        {
            return false;
        }
        string text = this.nameTextBox.Text.Trim();
        string text2 = this.descriptionTextBox.Text.Trim();
        // Only the date part is kept, so the picker's time of day never reaches the command.
        DateTime date = this.datePicker.Value.Date;
        DateEditCommand value = new DateEditCommand(text, text2, date, this.attachment, base.GetSession());
        CommandHistory.GetInstance().ExecuteCommand(value);
        return true;
    }

    private void OnInputChanged(object sender, EventArgs e)
    {
        bool flag = !ControlExtensions.IsTextEmpty(this.nameTextBox);
        base.GetHelpButton().Enabled = flag;
        base.GetOkButton().Enabled = flag;
    }

    /// <summary>
    /// Only the name box is checked. The typed name is trimmed and lower-cased, then compared with
    /// the lower-cased names of active attachments on the same date, skipping the one being edited.
    /// Typing " Lunch " on a day that already has "lunch" fails, but re-saving that same attachment
    /// passes.
    /// </summary>
    protected override bool ValidateField(Control control, out string message)
    {
        string str = string.Empty;
        string text = this.nameTextBox.Text.Trim().ToLower();
        if (control == this.nameTextBox && text == string.Empty)
        {
            str = Strings.Get(607514306);
        }
        else if (control == this.nameTextBox)
        {
            foreach (Attachment2 other in base.GetSession().GetActiveAttachments())
            {
                if (other.GetDate().Date == this.datePicker.Value.Date && other.GetName().ToLower() == text && other != this.attachment)
                {
                    str = Strings.Get(607514364);
                    break;
                }
            }
        }
        if (str != string.Empty)
        {
            message = MessageFormatter.FormatStringMessage(str);
            return false;
        }
        message = string.Empty;
        return true;
    }


    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.nameTextBox = new TextBox();
        this.descriptionTextBox = new TextBox();
        this.datePicker = new DateTimePicker();
        this.dateLabel = new Label();
        this.nameLabel = new Label();
        this.descriptionLabel = new Label();
        base.SuspendLayout();
        //
        // nameTextBox
        //
        this.nameTextBox.Location = new Point(122, 40);
        this.nameTextBox.MaxLength = 30;
        this.nameTextBox.Name = Strings.Get(607453151);
        this.nameTextBox.Size = new Size(200, 20);
        this.nameTextBox.TabIndex = 1;
        this.nameTextBox.TextChanged += new EventHandler(this.OnInputChanged);
        //
        // descriptionTextBox
        //
        this.descriptionTextBox.Location = new Point(18, 90);
        this.descriptionTextBox.MaxLength = 0xc8;
        this.descriptionTextBox.Multiline = true;
        this.descriptionTextBox.Name = Strings.Get(607453123);
        this.descriptionTextBox.Size = new Size(0x130, 0x71);
        this.descriptionTextBox.TabIndex = 2;
        this.descriptionTextBox.TextChanged += new EventHandler(this.OnInputChanged);
        //
        // datePicker
        //
        this.datePicker.Location = new Point(122, 10);
        this.datePicker.Name = Strings.Get(607453161);
        this.datePicker.Size = new Size(200, 20);
        this.datePicker.TabIndex = 0;
        this.datePicker.ValueChanged += new EventHandler(this.OnInputChanged);
        //
        // dateLabel
        //
        this.dateLabel.AutoSize = true;
        this.dateLabel.BackColor = Color.Transparent;
        this.dateLabel.Location = new Point(15, 14);
        this.dateLabel.Name = Strings.Get(607476523);
        this.dateLabel.Size = new Size(30, 13);
        this.dateLabel.TabIndex = 6;
        this.dateLabel.Text = Strings.Get(607515176);
        //
        // nameLabel
        //
        this.nameLabel.AutoSize = true;
        this.nameLabel.BackColor = Color.Transparent;
        this.nameLabel.Location = new Point(15, 0x2b);
        this.nameLabel.Name = Strings.Get(607474566);
        this.nameLabel.Size = new Size(0x1f, 13);
        this.nameLabel.TabIndex = 7;
        this.nameLabel.Text = Strings.Get(607452702);
        //
        // descriptionLabel
        //
        this.descriptionLabel.AutoSize = true;
        this.descriptionLabel.BackColor = Color.Transparent;
        this.descriptionLabel.Location = new Point(15, 0x45);
        this.descriptionLabel.Name = Strings.Get(607476556);
        this.descriptionLabel.Size = new Size(60, 13);
        this.descriptionLabel.TabIndex = 8;
        this.descriptionLabel.Text = Strings.Get(607504187);
        //
        // EntryEditorForm
        //
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(this.descriptionLabel);
        base.Controls.Add(this.nameLabel);
        base.Controls.Add(this.dateLabel);
        base.Controls.Add(this.datePicker);
        base.Controls.Add(this.descriptionTextBox);
        base.Controls.Add(this.nameTextBox);
        base.Name = Strings.Get(607452681);
        base.Size = new Size(0x145, 0xce);
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
