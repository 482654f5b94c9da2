/*
 * Edits a label style's name, short name, colour and description, either for a new style or,
 * through the second constructor, for an existing one whose values fill the fields. When the
 * window closes with OK, the inputs are validated and then sent as a RosterEditCommand through
 * CommandHistory. If saving fails, the close is cancelled and the form stays open.
 */
using System;
using System.Linq;
using System.Windows.Forms;

[Mapping(DiagnosticLevel.None, "", false)]
internal sealed partial class ContactEditForm : ValidatedUserControl
{
    /// <summary>
    /// Null in add mode; in edit mode it is passed to the command and lets the style being edited
    /// match itself in the duplicate checks.
    /// </summary>
    private LabelStyle _template;

    // --- add
    public ContactEditForm()
    {
        InitializeComponent();
    }

    // --- edit
    public ContactEditForm(LabelStyle template) : this()
    {
        MasterFormTitle = FormatMessage(ResourceStrings.GetString(2000400223));

        _template = template;
        textBoxName.Text = template.GetPrimaryText();
        textBoxShortName.Text = template.GetSecondaryText();
        // The label's background doubles as the stored colour: the click handler in
        // InitializeComponent replaces it with the picked colour, and TrySave reads it back.
        labelColour.BackColor = template.GetColor();
        textBoxDescription.Text = template.GetText();
    }

    protected override void OnWindowClosing(FormClosingEventArgs f)
    {
        base.OnWindowClosing(f);

        if (GetDialogResult() != DialogResult.OK) return;
        // Cancel becomes true when validation fails, so the user can correct the fields without
        // losing them.
        f.Cancel = !TrySave();
    }

    private bool TrySave()
    {
        if (!IsFormValid()) return false;

        // Text values are trimmed before saving, matching the trimmed comparison used in the
        // duplicate checks.
        var optionSave = new RosterEditCommand(textBoxName.Text.Trim(), textBoxShortName.Text.Trim(), textBoxDescription.Text.Trim(),
                                labelColour.BackColor, _template, GetConfiguration());
        CommandHistory.GetInstance().Execute(optionSave);

        return true;
    }

    /// <summary>
    /// The blank check applies only to the control that raised validation. The final else-if branch
    /// runs whenever that check passes, because err is still empty. Name uniqueness is checked
    /// first, and short name only if the name is unique. The method returns true only when err
    /// stays empty.
    /// </summary>
    protected override bool ValidateControlCore(Control sender, out string err)
    {
        LabelStyle tpl;
        err = string.Empty;

        if (sender == textBoxName && ComboHelper.IsBlank(textBoxName))
        {
            err = FormatText(ResourceStrings.GetString(2000396545));
        }
        else if (sender == textBoxShortName && ComboHelper.IsBlank(textBoxShortName))
        {
            err = FormatText(ResourceStrings.GetString(2000396595));
        }
        else if (err == string.Empty)
        {
            // Matching ignores case and surrounding spaces: an existing "Home" matches the typed "
            // home ". In add mode _template is null, so any match is an error.
            tpl = GetConfiguration().GetLabelStyles().FirstOrDefault(a => a.GetPrimaryText().ToLower() == textBoxName.Text.Trim().ToLower());

            if (tpl != null && tpl != _template)
            {
                err = FormatText(ResourceStrings.GetString(2000396605));
            }
            else
            {
                tpl = GetConfiguration().GetLabelStyles().FirstOrDefault(a => a.GetSecondaryText().ToLower() == textBoxShortName.Text.Trim().ToLower());

                if (tpl != null && tpl != _template)
                {
                    err = FormatText(ResourceStrings.GetString(2000337411));
                }
            }
        }

        return err == string.Empty;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactEditForm));
        this.labelTitleName = new System.Windows.Forms.Label();
        this.textBoxName = new System.Windows.Forms.TextBox();
        this.textBoxShortName = new System.Windows.Forms.TextBox();
        this.labelTitleShortName = new System.Windows.Forms.Label();
        this.labelColour = new System.Windows.Forms.Label();
        this.labelTitleColour = new System.Windows.Forms.Label();
        this.textBoxDescription = new System.Windows.Forms.TextBox();
        this.labelTitleDescription = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // labelTitleName
        // 
        resources.ApplyResources(this.labelTitleName, "labelTitleName");
        this.labelTitleName.BackColor = System.Drawing.Color.Transparent;
        this.labelTitleName.Name = "labelTitleName";
        // 
        // textBoxName
        // 
        resources.ApplyResources(this.textBoxName, "textBoxName");
        this.textBoxName.Name = "textBoxName";
        // 
        // textBoxShortName
        // 
        resources.ApplyResources(this.textBoxShortName, "textBoxShortName");
        this.textBoxShortName.Name = "textBoxShortName";
        // 
        // labelTitleShortName
        // 
        resources.ApplyResources(this.labelTitleShortName, "labelTitleShortName");
        this.labelTitleShortName.BackColor = System.Drawing.Color.Transparent;
        this.labelTitleShortName.Name = "labelTitleShortName";
        // 
        // labelColour
        // 
        resources.ApplyResources(this.labelColour, "labelColour");
        this.labelColour.BackColor = System.Drawing.Color.Black;
        this.labelColour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.labelColour.Name = "labelColour";
        this.labelColour.Click += new EventHandler((S, a) =>
        {
            using (var colorDialog = new ColorDialog
            {
                CustomColors = SettingsManager.GetCustomColours()
            })
            {
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    SettingsManager.SetCustomColours(colorDialog.CustomColors);
                    labelColour.BackColor = colorDialog.Color;
                }
            }
        });
        // 
        // labelTitleColour
        // 
        resources.ApplyResources(this.labelTitleColour, "labelTitleColour");
        this.labelTitleColour.BackColor = System.Drawing.Color.Transparent;
        this.labelTitleColour.Name = "labelTitleColour";
        // 
        // textBoxDescription
        // 
        this.textBoxDescription.AcceptsReturn = true;
        resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
        this.textBoxDescription.Name = "textBoxDescription";
        // 
        // labelTitleDescription
        // 
        resources.ApplyResources(this.labelTitleDescription, "labelTitleDescription");
        this.labelTitleDescription.BackColor = System.Drawing.Color.Transparent;
        this.labelTitleDescription.Name = "labelTitleDescription";
        // 
        // ContactEditForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.labelTitleDescription);
        this.Controls.Add(this.textBoxDescription);
        this.Controls.Add(this.labelColour);
        this.Controls.Add(this.labelTitleColour);
        this.Controls.Add(this.textBoxShortName);
        this.Controls.Add(this.labelTitleShortName);
        this.Controls.Add(this.textBoxName);
        this.Controls.Add(this.labelTitleName);
        this.Name = "ContactEditForm";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label labelTitleName;
    private System.Windows.Forms.TextBox textBoxName;
    private System.Windows.Forms.TextBox textBoxShortName;
    private System.Windows.Forms.Label labelTitleShortName;
    private System.Windows.Forms.Label labelColour;
    private System.Windows.Forms.Label labelTitleColour;
    private System.Windows.Forms.TextBox textBoxDescription;
    private System.Windows.Forms.Label labelTitleDescription;
}
