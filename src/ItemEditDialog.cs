/*
 * Edits a Category inside a validating control. The constructor copies the category's har, hat,
 * diz and djb values into the code, description, colour and note fields. Closing the host with OK
 * validates the fields, then runs an ItemEditCommand through the CommandHistory singleton.
 */
using System;
using System.Linq;
using System.Windows.Forms;

[ChoiceItem(Severity.Info, "", false)]
internal sealed partial class ItemEditDialog : ValidatingUserControl
{
    private Category category;
    private System.ComponentModel.IContainer components;
    private Label labelCode;
    private TextBox tbxCode;
    private TextBox tbxDesc;
    private Label labelDesc;
    private Label panelColor;
    private Label labelColor;
    private TextBox tbxNote;
    private Label labelNote;

    public ItemEditDialog(Category editedCategory) : this()
    {
        SetHostText(Strings.atg(607445990));
        category = editedCategory;
        tbxCode.Text = editedCategory.har();
        tbxDesc.Text = editedCategory.hat();
        panelColor.BackColor = editedCategory.diz();
        tbxNote.Text = editedCategory.djb();
    }

    protected override void OnHostClosing(FormClosingEventArgs e)
    {
        base.OnHostClosing(e);
        // Only an OK close saves. If SaveChanges returns false, the close is cancelled and the
        // dialog stays open for correction.
        if (GetDialogResult() == DialogResult.OK)
        {
            e.Cancel = !SaveChanges();
        }
    }

    private bool SaveChanges()
    {
        if (!IsFormValid())
        {
            return false;
        }

        // The texts are trimmed before they are passed on, and the colour is read from the swatch
        // label's BackColor.
        ItemEditCommand command = new ItemEditCommand(tbxCode.Text.Trim(), tbxDesc.Text.Trim(), tbxNote.Text.Trim(), panelColor.BackColor, category, GetSession());
        CommandHistory.GetInstance().ExecuteCommand(command);
        return true;
    }
    
    protected override bool ValidateField(Control control, out string message)
    {
        message = string.Empty;
        if (control == tbxCode)
        {
            if (ControlExtensions.IsTextEmpty(tbxCode))
            {
                message = MessageFormatter.FormatStringMessage(Strings.atg(607511221));
            }
        }

        if (control == tbxDesc)
        {
            if (ControlExtensions.IsTextEmpty(tbxDesc))
            {
                message = MessageFormatter.FormatStringMessage(Strings.atg(607511207));
            }
        }

        // Once neither field is empty, the uniqueness check runs whichever control is being
        // validated. Both sides are lowercased, so changing code "AB" to "ab" matches the edited
        // category itself and passes. Another active template coded "Ab" gives an error. The
        // description is checked only when the code has no clash.
        if (message == string.Empty)
        {
            Category existing = GetSession().GetActiveTemplates().FirstOrDefault(c => c.har().ToLower() == tbxCode.Text.Trim().ToLower());
            if (existing != null && existing != category)
            {
                message = MessageFormatter.FormatWithArgs(Strings.atg(607511249), new string[] { Strings.atg(607479121) });
            }
            else
            {
                existing = GetSession().GetActiveTemplates().FirstOrDefault(c => c.hat().ToLower() == tbxDesc.Text.Trim().ToLower());
                if (existing != null && existing != category)
                {
                    message = MessageFormatter.FormatWithArgs(Strings.atg(607511235), new string[] { Strings.atg(607479121) });
                }
            }
        }
        return message == string.Empty;
    }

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

    /// <summary>
    /// The colour swatch and its label start hidden. Clicking the swatch opens a ColorDialog, and
    /// its colour replaces BackColor only on OK. The code box accepts at most 20 characters and the
    /// description box at most 7.
    /// </summary>
    private void InitializeComponent()
    {
        labelCode = new Label();
        tbxCode = new TextBox();
        tbxDesc = new TextBox();
        labelDesc = new Label();
        panelColor = new Label();
        labelColor = new Label();
        tbxNote = new TextBox();
        labelNote = new Label();
        this.SuspendLayout();
        labelCode.AutoSize = true;
        labelCode.BackColor = System.Drawing.Color.Transparent;
        labelCode.Location = new System.Drawing.Point(15, 13);
        labelCode.Name = Strings.atg(607476523);
        labelCode.Size = new System.Drawing.Size(39, 13);
        labelCode.TabIndex = 3;
        labelCode.Text = Strings.atg(607453870);
        tbxCode.Location = new System.Drawing.Point(116, 10);
        tbxCode.MaxLength = 20;
        tbxCode.Name = Strings.atg(607453811);
        tbxCode.Size = new System.Drawing.Size(100, 20);
        tbxCode.TabIndex = 0;
        tbxDesc.Location = new System.Drawing.Point(116, 51);
        tbxDesc.MaxLength = 7;
        tbxDesc.Name = Strings.atg(607445511);
        tbxDesc.Size = new System.Drawing.Size(55, 20);
        tbxDesc.TabIndex = 1;
        labelDesc.AutoSize = true;
        labelDesc.BackColor = System.Drawing.Color.Transparent;
        labelDesc.Location = new System.Drawing.Point(16, 54);
        labelDesc.Name = Strings.atg(607474566);
        labelDesc.Size = new System.Drawing.Size(70, 13);
        labelDesc.TabIndex = 5;
        labelDesc.Text = Strings.atg(607448808);
        panelColor.BackColor = System.Drawing.Color.Black;
        panelColor.BorderStyle = BorderStyle.FixedSingle;
        panelColor.Location = new System.Drawing.Point(116, 164);
        panelColor.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
        panelColor.Name = Strings.atg(607445459);
        panelColor.Size = new System.Drawing.Size(22, 15);
        panelColor.TabIndex = 11;
        panelColor.Visible = false;
        panelColor.Click += (sender, args) =>
        {
            using (ColorDialog cld = new ColorDialog())
            {
                DialogResult result = cld.ShowDialog();

                if (result == DialogResult.OK)
                {
                    panelColor.BackColor = cld.Color;
                }
            }
        };
        labelColor.AutoSize = true;
        labelColor.BackColor = System.Drawing.Color.Transparent;
        labelColor.Location = new System.Drawing.Point(15, 164);
        labelColor.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
        labelColor.Name = Strings.atg(607475229);
        labelColor.Size = new System.Drawing.Size(37, 13);
        labelColor.TabIndex = 10;
        labelColor.Text = Strings.atg(607505382);
        labelColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        labelColor.Visible = false;
        tbxNote.AcceptsReturn = true;
        tbxNote.Location = new System.Drawing.Point(116, 87);
        tbxNote.Multiline = true;
        tbxNote.Name = Strings.atg(607468963);
        tbxNote.Size = new System.Drawing.Size(190, 63);
        tbxNote.TabIndex = 12;
        labelNote.BackColor = System.Drawing.Color.Transparent;
        labelNote.Location = new System.Drawing.Point(16, 90);
        labelNote.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
        labelNote.Name = Strings.atg(607476556);
        labelNote.Size = new System.Drawing.Size(94, 50);
        labelNote.TabIndex = 13;
        labelNote.Text = Strings.atg(607445545);
        labelNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(labelNote);
        this.Controls.Add(tbxNote);
        this.Controls.Add(panelColor);
        this.Controls.Add(labelColor);
        this.Controls.Add(tbxDesc);
        this.Controls.Add(labelDesc);
        this.Controls.Add(tbxCode);
        this.Controls.Add(labelCode);
        this.Name = Strings.atg(607445577);
        this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
        this.Size = new System.Drawing.Size(324, 179);
        ResumeLayout(false);
        PerformLayout();

    }
}
