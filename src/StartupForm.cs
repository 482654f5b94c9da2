/*
 * A startup dialog that sets a formatted title and footer, shows its window in the taskbar and
 * above other windows, relabels the OK button, hides Help and enforces a minimum width.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class StartupForm : ValidatedUserControl
{
    private System.ComponentModel.IContainer components = null;

    public StartupForm()
    {
        InitializeComponent();

        MasterFormTitle = FormatMessage(ResourceStrings.GetString(2000397194), ResourceStrings.GetString(2000336770), ResourceStrings.GetString(2000334785));

        GetWindow().ShowInTaskbar = true;
        GetWindow().TopMost = true;
        SetWindowFooter(LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000397236), ResourceStrings.GetString(2000336770), ResourceStrings.GetString(2000342921)));

        GetOkButton().Text = FormatMessage(ResourceStrings.GetString(2000397223));

        GetHelpButton().Visible = false;

        // A height of 0 leaves the minimum height unconstrained, so only the 450-pixel width is
        // enforced.
        GetWindow().SetMinimumSize(new Size(450, 0));
    }

    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Name = ResourceStrings.GetString(2000397265);
        this.ResumeLayout(false);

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
}
