/*
 * A form control that edits a ListEntry's name, description, active flag and swatch colour. The
 * entry constructor fills the controls from the entry. When the form closes with OK, SaveEntry
 * validates the form. If the form is valid, it runs an EditEntryCommand through the CommandHistory
 * instance; if not, it cancels the close. ValidateControlCore supplies a message for each control.
 * It reports a blank name or description, or a name or description that another active entry
 * already uses, compared without case after trimming.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class EntryEditDialog : ValidatedUserControl
{
    private IContainer components;

    private Label nameLabel;

    private TextBox nameBox;

    private TextBox descriptionBox;

    private Label descriptionLabel;

    private CheckBox activeBox;

    private Label colorSample;

    private Label colorLabel;

    /// <summary>
    /// Set only by the entry constructor, so it is null after the parameterless one. The duplicate
    /// checks compare against it so that an entry may keep its own name.
    /// </summary>
    private ListEntry entry;

    /// <summary>
    /// Adds a new entry.
    /// </summary>
    public EntryEditDialog()
    {
        this.InitializeComponent();
    }

    public EntryEditDialog(ListEntry entry)
        : this()
    {
        base.MasterFormTitle = this.FormatMessage(ResourceStrings.grv(2000400318), new string[0]);
        this.entry = entry;
        this.nameBox.Text = entry.GetPrimaryText();
        this.descriptionBox.Text = entry.GetSecondaryText();
        this.activeBox.Checked = entry.IsActive();
        // The colour sample's back colour holds the chosen colour, and SaveEntry reads it back
        // from there.
        this.colorSample.BackColor = entry.GetSwatchColor();
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryEditDialog));
        this.nameLabel = new System.Windows.Forms.Label();
        this.nameBox = new System.Windows.Forms.TextBox();
        this.descriptionBox = new System.Windows.Forms.TextBox();
        this.descriptionLabel = new System.Windows.Forms.Label();
        this.activeBox = new System.Windows.Forms.CheckBox();
        this.colorSample = new System.Windows.Forms.Label();
        this.colorLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // TypeNameLabel
        // 
        resources.ApplyResources(this.nameLabel, "TypeNameLabel");
        this.nameLabel.BackColor = System.Drawing.Color.Transparent;
        this.nameLabel.Name = "TypeNameLabel";
        // 
        // TypeNameBox
        // 
        resources.ApplyResources(this.nameBox, "TypeNameBox");
        this.nameBox.Name = "TypeNameBox";
        // 
        // TypeDescriptionBox
        // 
        resources.ApplyResources(this.descriptionBox, "TypeDescriptionBox");
        this.descriptionBox.Name = "TypeDescriptionBox";
        // 
        // TypeDescriptionLabel
        // 
        resources.ApplyResources(this.descriptionLabel, "TypeDescriptionLabel");
        this.descriptionLabel.BackColor = System.Drawing.Color.Transparent;
        this.descriptionLabel.Name = "TypeDescriptionLabel";
        // 
        // HasTimes
        // 
        resources.ApplyResources(this.activeBox, "HasTimes");
        this.activeBox.Name = "HasTimes";
        this.activeBox.UseVisualStyleBackColor = true;
        // 
        // AddOrEditRosterTypeForm_ColorSample
        // 
        resources.ApplyResources(this.colorSample, "AddOrEditRosterTypeForm_ColorSample");
        this.colorSample.BackColor = System.Drawing.Color.Black;
        this.colorSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.colorSample.Name = "AddOrEditRosterTypeForm_ColorSample";
        this.colorSample.Click += new System.EventHandler((object sender, System.EventArgs args) =>
        {
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
            try
            {
                colorDialog.CustomColors = SettingsManager.GetCustomColours();
                if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SettingsManager.SetCustomColours(colorDialog.CustomColors);
                    this.colorSample.BackColor = colorDialog.Color;
                }
            }
            finally
            {
                if (colorDialog != null)
                {
                    colorDialog.Dispose();
                }
            }
        });
        // 
        // Label2
        // 
        resources.ApplyResources(this.colorLabel, "Label2");
        this.colorLabel.BackColor = System.Drawing.Color.Transparent;
        this.colorLabel.Name = "Label2";
        // 
        // EntryEditDialog
        // 
        resources.ApplyResources(this, "ui_AddOrEditRosterType");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.colorSample);
        this.Controls.Add(this.colorLabel);
        this.Controls.Add(this.activeBox);
        this.Controls.Add(this.descriptionBox);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.nameBox);
        this.Controls.Add(this.nameLabel);
        this.Name = ResourceStrings.grv(2000400134);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    protected override void OnWindowClosing(System.Windows.Forms.FormClosingEventArgs args)
    {
        base.OnWindowClosing(args);
        // Only an OK result triggers a save; failed validation sets Cancel so the form stays open.
        if (this.GetDialogResult() == System.Windows.Forms.DialogResult.OK)
        {
            args.Cancel = !this.SaveEntry();
        }
    }
    private bool SaveEntry()
    {
        if (!this.IsFormValid())
        {
            return false;
        }
        // Both texts are trimmed before they reach the command, which matches the trimmed
        // comparison in MatchesName and MatchesDescription.
        EditEntryCommand item = new EditEntryCommand(this.nameBox.Text.Trim(), this.descriptionBox.Text.Trim(), this.activeBox.Checked, this.colorSample.BackColor, this.entry, this.GetConfiguration());
        CommandHistory.GetInstance().Execute(item);
        return true;
    }
    protected override bool ValidateControlCore(System.Windows.Forms.Control control, out string message)
    {
        message = string.Empty;
        // A name flagged by IsBlank gets its own message and returns at once, so no duplicate check
        // runs for it.
        if (control == this.nameBox && ComboHelper.IsBlank(this.nameBox))
        {
            message = LocalizedText.GetText(ResourceStrings.grv(2000396545), new string[0]);
            return message == string.Empty;
        }
        // A blank description sets its message, and the else skips the duplicate checks.
        if (control == this.descriptionBox && ComboHelper.IsBlank(this.descriptionBox))
        {
            message = LocalizedText.GetText(ResourceStrings.grv(2000396595), new string[0]);
        }
        else if (message == string.Empty)
        {
            // A match that is the edited entry itself is not a clash, and the description check
            // runs only when no name clash is found.
            ListEntry existing = this.GetConfiguration().GetActiveListEntries().FirstOrDefault(this.MatchesName);
            if (existing != null && existing != this.entry)
            {
                message = this.FormatText(ResourceStrings.grv(2000396605),
                    new string[] { this.FormatMessage(ResourceStrings.grv(2000400163), new string[0]) });
            }
            else
            {
                existing = this.GetConfiguration().GetActiveListEntries().FirstOrDefault(this.MatchesDescription);
                if (existing != null && existing != this.entry)
                {
                    message = this.FormatText(ResourceStrings.grv(2000337411),
                        new string[] { this.FormatMessage(ResourceStrings.grv(2000400163), new string[0]) });
                }
            }
        }
        return message == string.Empty;
    }
    private bool MatchesName(ListEntry candidate)
    {
        // Both sides are lower-cased and the box text is trimmed, so "Day " in the box matches an
        // entry named "day".
        return candidate.GetPrimaryText().ToLower() == this.nameBox.Text.Trim().ToLower();
    }
    private bool MatchesDescription(ListEntry candidate)
    {
        return candidate.GetSecondaryText().ToLower() == this.descriptionBox.Text.Trim().ToLower();
    }
}
