/*
 * Shows one option check box. When the dialog closes with OK, it creates a new Document2 with its
 * headers, title and version already set and keeps it for GetOutput. IsChecked reads the box.
 */
using System.Windows.Forms;

internal sealed class ConfirmationForm : ValidatedUserControl
{
    private System.ComponentModel.IContainer components;

    private CheckBox optionCheckBox;

    private Document2 output;

    public ConfirmationForm()
    {
        InitializeComponent();
        HiddenLayout.Place(this);
    }

    public Document2 GetOutput()
    {
        return output;
    }

    private void SetOutput(Document2 document)
    {
        output = document;
    }

    public bool IsChecked()
    {
        return optionCheckBox.Checked;
    }

    protected override void OnWindowClosing(FormClosingEventArgs e)
    {
        base.OnWindowClosing(e);

        // The output is assigned only on OK, so after a cancel GetOutput returns whatever it held
        // before, or null if the dialog was never confirmed.
        if (GetDialogResult() == DialogResult.OK)
        {
            SetOutput(new Document2(AccountStatus.None, true));

            // Headers are written into the new document's settings before the title and version
            // are applied.
            SheetExporter.WriteHeaders(GetOutput().GetSettings());
            GetOutput().SetTitle(ResourceStrings.GetString(2000305076));
            GetOutput().SetVersion(ResourceStrings.GetString(2000334785));
        }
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

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmationForm));
        this.optionCheckBox = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        resources.ApplyResources(this.optionCheckBox, ResourceStrings.GetString(2000396174));
        this.optionCheckBox.Name = ResourceStrings.GetString(2000396174);
        this.optionCheckBox.UseVisualStyleBackColor = true;
        resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.optionCheckBox);
        this.MinimumSize = new System.Drawing.Size(220, 40);
        this.Name = ResourceStrings.GetString(2000396221);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
