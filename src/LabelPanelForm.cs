/*
 * A user control that shows one transparent label, builds both from resources in
 * InitializeComponent, then passes itself to HiddenLayout.Place; Dispose also releases the
 * designer component container.
 */
using System.Windows.Forms;
using System.ComponentModel;

internal sealed class LabelPanelForm : ValidatedUserControl
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label label;

    public LabelPanelForm()
    {
        InitializeComponent();
        HiddenLayout.Place(this);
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelPanelForm));
        this.label = new System.Windows.Forms.Label();
        this.SuspendLayout();
        //
        // label
        //
        this.label.BackColor = System.Drawing.Color.Transparent;
        resources.ApplyResources(this.label, ResourceStrings.grv(2000311976));
        this.label.Name = ResourceStrings.grv(2000311976);
        //
        // LabelPanelForm
        //
        resources.ApplyResources(this, ResourceStrings.grv(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.label);
        this.MinimumSize = new System.Drawing.Size(240, 25);
        this.Name = ResourceStrings.grv(2000389343);
        this.ResumeLayout(false);
    }
}
