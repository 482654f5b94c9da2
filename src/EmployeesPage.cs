/*
 * Hosts a SettingsHostPanel for the selected group's selected entry, filling contentPanel, with a
 * Save button that calls the panel's SaveSettings. OnInitialized hands the panel's snapshot to the
 * group's context through bye.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class EmployeesPage: TooltipUserControl
{
    SettingsHostPanel settingsPanel;
    System.ComponentModel.IContainer components;
    Button saveButton;
    Panel contentPanel;

    public EmployeesPage()
        : base(true)
    {
        this.InitializeComponent();
        
            // Built after InitializeComponent, since contentPanel only exists once that has run.
            this.settingsPanel = new SettingsHostPanel(this.GetSelectedGroup().GetSelectedEntry(), ChangeNotifier.EmployeesView, this.GetSelectedGroup().GetContext().byd());
            this.settingsPanel.Dock = DockStyle.Fill;
            this.settingsPanel.BackColor = Color.Transparent;
            this.contentPanel.Controls.Add(this.settingsPanel);
            
                // With no selected entry the button stays disabled, so SaveSettings cannot be
                // reached from it.
                this.saveButton.Enabled = !(this.GetSelectedGroup().GetSelectedEntry() == null);
                this.saveButton.Click += (EventHandler) ((sender, args) =>
                {
                    this.settingsPanel.SaveSettings();
                });
                this.settingsPanel.SetToolTip(this.HelpTooltip);

    }

    public override void OnInitialized()
    {

            this.GetSelectedGroup().GetContext().bye(this.settingsPanel.GetSnapshot());

    }

    protected override void Dispose(bool disposing)
    {

            if (disposing && this.components != null)
            this.components.Dispose();
            base.Dispose(disposing);

    }

    void InitializeComponent()
    {
            this.saveButton = new Button();
            this.contentPanel = new Panel();
            this.SuspendLayout();
            this.saveButton.Location = new Point(341, 248);
            this.saveButton.Name = Strings.atg(607472825);
            this.saveButton.Size = new Size(75, 23);
            this.saveButton.TabIndex = 1;
            this.saveButton.Text = Strings.atg(607472808);
            this.saveButton.UseVisualStyleBackColor = true;
            this.contentPanel.BackColor = Color.Transparent;
            this.contentPanel.Location = new Point(15, 4);
            this.contentPanel.Name = Strings.atg(607472863);
            this.contentPanel.Size = new Size(401, 239);
            this.contentPanel.TabIndex = 0;
            SizeF sizeF = new SizeF(6f, 13f);
            this.AutoScaleDimensions = sizeF;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add((Control)this.contentPanel);
            this.Controls.Add((Control)this.saveButton);
            this.Name = Strings.atg(607472834);
            Size size = new Size(446, 278);
            this.Size = size;
            this.ResumeLayout(false);
    }
}
