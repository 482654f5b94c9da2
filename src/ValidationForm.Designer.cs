using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class ValidationForm
{
    System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label LblFile;
    private System.Windows.Forms.TextBox LblFileName;
    private System.Windows.Forms.Button BrowseButton;
    private System.Windows.Forms.Panel PnlErrors;
    private System.Windows.Forms.RichTextBox RtxbErrors;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValidationForm));
        this.LblFile = new System.Windows.Forms.Label();
        this.LblFileName = new System.Windows.Forms.TextBox();
        this.BrowseButton = new System.Windows.Forms.Button();
        this.PnlErrors = new System.Windows.Forms.Panel();
        this.RtxbErrors = new System.Windows.Forms.RichTextBox();
        this.PnlErrors.SuspendLayout();
        this.SuspendLayout();

        resources.ApplyResources(this.LblFile, ResourceStrings.GetString(2000292361));
        this.LblFile.Name = ResourceStrings.GetString(2000292361);
        resources.ApplyResources(this.LblFileName, ResourceStrings.GetString(2000393496));
        this.LblFileName.Name = ResourceStrings.GetString(2000393496);
        this.LblFileName.ReadOnly = true;
        resources.ApplyResources(this.BrowseButton, ResourceStrings.GetString(2000312961));
        this.BrowseButton.Name = ResourceStrings.GetString(2000312961);
        this.BrowseButton.UseVisualStyleBackColor = true;

        this.BrowseButton.Click += new System.EventHandler(this.SearchForInvalidRows);
        this.PnlErrors.Controls.Add(this.RtxbErrors);
        resources.ApplyResources(this.PnlErrors, ResourceStrings.GetString(2000393522));
        this.PnlErrors.Name = ResourceStrings.GetString(2000393522);
        resources.ApplyResources(this.RtxbErrors, ResourceStrings.GetString(2000393304));
        this.RtxbErrors.Name = ResourceStrings.GetString(2000393304);
        resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.PnlErrors);
        this.Controls.Add(this.BrowseButton);
        this.Controls.Add(this.LblFileName);
        this.Controls.Add(this.LblFile);
        this.Name = ResourceStrings.GetString(2000393289);
        this.PnlErrors.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
