/*
 * Hosts a ScheduleView in a panel and sets up its host window. The apply button saves the view's
 * model, and it is inserted as the first button of that window. When the dialog closes with OK and
 * the remember box is checked, the view's model is stored as the page setup settings. With
 * reportChecker true, the apply button is clicked automatically once the window is shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal sealed class ChoiceDialog : ValidatedUserControl
{
    private IContainer components;
    private CheckBox rememberCheckBox;
    private Button applyButton;
    private FlowLayoutPanel layoutPanel;
    private Panel contentPanel;
    private ScheduleView view;

    public ChoiceDialog(ViewKind lvReportType, ReportRequest perm, bool reportChecker)
    {
        this.InitializeComponent();
        this.view = new ScheduleView(this.GetTheme(), lvReportType, perm);
        // The panel takes the view's size before the view is added, so the layout panel reserves
        // that size; Dock Fill then keeps the view filling the panel.
        this.contentPanel.Size = this.view.Size;
        this.contentPanel.Controls.Add(this.view);
        this.view.BackColor = System.Drawing.Color.Transparent;
        this.view.Dock = DockStyle.Fill;
        this.view.SetToolTip(this.GetToolTip2());
        this.applyButton.Click += delegate (object eventSender, EventArgs eventArgs)
        {
            this.view.SaveModel();
        };
        this.GetHelpButton().Visible = false;
        this.GetWindow().InsertButton(this.applyButton, 0);
        HiddenLayout.Place(this);
        // Handler subscription happens only here, so OnWindowShown's automatic click never runs
        // when reportChecker is false.
        if (reportChecker)
        {
            this.GetWindow().Shown += new EventHandler(this.OnWindowShown);
        }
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
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ChoiceDialog));
        this.rememberCheckBox = new CheckBox();
        this.applyButton = new Button();
        this.contentPanel = new Panel();
        this.layoutPanel = new FlowLayoutPanel();

        this.layoutPanel.SuspendLayout();
        base.SuspendLayout();

        componentResourceManager.ApplyResources(this.rememberCheckBox, ResourceStrings.grv(2000403348));
        this.rememberCheckBox.BackColor = System.Drawing.Color.Transparent;
        this.rememberCheckBox.Name = ResourceStrings.grv(2000403348);
        this.rememberCheckBox.UseVisualStyleBackColor = false;

        componentResourceManager.ApplyResources(this.applyButton, ResourceStrings.grv(2000403336));
        this.applyButton.Name = ResourceStrings.grv(2000403336);
        this.applyButton.UseVisualStyleBackColor = true;

        componentResourceManager.ApplyResources(this.contentPanel, ResourceStrings.grv(2000320731));
        this.contentPanel.BackColor = System.Drawing.Color.Transparent;
        this.contentPanel.Name = ResourceStrings.grv(2000320731);

        componentResourceManager.ApplyResources(this.layoutPanel, ResourceStrings.grv(2000292121));
        this.layoutPanel.Controls.Add(this.contentPanel);
        this.layoutPanel.Controls.Add(this.rememberCheckBox);
        this.layoutPanel.Controls.Add(this.applyButton);
        this.layoutPanel.Name = ResourceStrings.grv(2000292121);

        componentResourceManager.ApplyResources(this, ResourceStrings.grv(2000292391));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.layoutPanel);
        this.Name = ResourceStrings.grv(2000403389);

        this.layoutPanel.ResumeLayout(false);
        this.layoutPanel.PerformLayout();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    public ReportRequest GetResult()
    {
        return this.view.GetModel();
    }

    protected override void OnWindowClosing(FormClosingEventArgs e)
    {
        base.OnWindowClosing(e);
        // The base handler runs first. A result other than OK, or an unchecked box, leaves the
        // stored settings unchanged.
        if (this.GetDialogResult() == DialogResult.OK)
        {
            if (this.rememberCheckBox.Checked)
            {
                this.GetConfiguration().GetSettings().SetPageSetup(this.view.GetModel());
            }
        }
    }

    private void OnWindowShown(object sender, EventArgs e)
    {
        this.applyButton.PerformClick();
    }
}
