using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SOLMERENRoster.Properties;

internal sealed class SettingsPanel3 : TooltipUserControl
{
    private IContainer components;
    private Label maxRecentFilesLabel;
    private NumericUpDown maxRecentFilesUpDown;
    private GroupBox recentFilesGroupBox;
    private GroupBox historyGroupBox;
    private NumericUpDown maxCommandsUpDown;
    private Label maxCommandsLabel;
    private CheckBox checkForLatestVersionCheckBox;
    private Panel contentPanel;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        maxRecentFilesLabel = new Label();
        maxRecentFilesUpDown = new NumericUpDown();
        recentFilesGroupBox = new GroupBox();
        historyGroupBox = new GroupBox();
        maxCommandsUpDown = new NumericUpDown();
        maxCommandsLabel = new Label();
        checkForLatestVersionCheckBox = new CheckBox();
        contentPanel = new Panel();
        ((ISupportInitialize)maxRecentFilesUpDown).BeginInit();
        recentFilesGroupBox.SuspendLayout();
        historyGroupBox.SuspendLayout();
        ((ISupportInitialize)maxCommandsUpDown).BeginInit();
        contentPanel.SuspendLayout();
        SuspendLayout();
        maxRecentFilesLabel.AutoSize = true;
        maxRecentFilesLabel.Location = new Point(59, 24);
        maxRecentFilesLabel.Name = "__n30393128d1e8bc480dafa16321e3a083";
        maxRecentFilesLabel.Size = new Size(200, 13);
        maxRecentFilesLabel.TabIndex = 1;
        maxRecentFilesLabel.Text = "_n976215dad56611ee2088db321d51f6a1";
        maxRecentFilesUpDown.Location = new Point(12, 22);
        maxRecentFilesUpDown.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
        maxRecentFilesUpDown.Name = "__n4b4d353511a40b4ee80419b6b95b8c1b";
        maxRecentFilesUpDown.Size = new Size(41, 20);
        maxRecentFilesUpDown.TabIndex = 2;
        HelpTooltip.SetToolTip(maxRecentFilesUpDown, "__n40d8a134cc7c02010e1f2df44f52b041");
        recentFilesGroupBox.Controls.Add(maxRecentFilesUpDown);
        recentFilesGroupBox.Controls.Add(maxRecentFilesLabel);
        recentFilesGroupBox.Location = new Point(16, 14);
        recentFilesGroupBox.Name = "__n39849e8ac578cc6cd7247a1509725a53";
        recentFilesGroupBox.Size = new Size(334, 62);
        recentFilesGroupBox.TabIndex = 0;
        recentFilesGroupBox.TabStop = false;
        recentFilesGroupBox.Text = "__ndc294e433fbbb5fc7b5156470c718d40";
        historyGroupBox.Controls.Add(maxCommandsUpDown);
        historyGroupBox.Controls.Add(maxCommandsLabel);
        historyGroupBox.Location = new Point(16, 91);
        historyGroupBox.Name = "__n088597cb5c39d5133f59300530a8ab62";
        historyGroupBox.Size = new Size(334, 62);
        historyGroupBox.TabIndex = 1;
        historyGroupBox.TabStop = false;
        historyGroupBox.Text = "__n3056fdf520b9c0577045b9ab3f14cf10";
        maxCommandsUpDown.Location = new Point(12, 22);
        maxCommandsUpDown.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
        maxCommandsUpDown.Name = "__n33746768c0787a32b3f3c5d2d469a9f9";
        maxCommandsUpDown.Size = new Size(41, 20);
        maxCommandsUpDown.TabIndex = 2;
        HelpTooltip.SetToolTip(maxCommandsUpDown, "__nd3bea7be5f88ebbce5c22abd1f87b325");
        maxCommandsLabel.AutoSize = true;
        maxCommandsLabel.Location = new Point(59, 24);
        maxCommandsLabel.Name = "__n19cd9deae3d4708022c944121d9b0aa8";
        maxCommandsLabel.Size = new Size(145, 13);
        maxCommandsLabel.TabIndex = 1;
        maxCommandsLabel.Text = "__ne49610c047b0ab51e59138fa77b0a104";
        checkForLatestVersionCheckBox.AutoSize = true;
        checkForLatestVersionCheckBox.Location = new Point(16, 172);
        checkForLatestVersionCheckBox.Name = "__ne46f228b86f553c4fb977df6541a9bde";
        checkForLatestVersionCheckBox.Size = new Size(182, 17);
        checkForLatestVersionCheckBox.TabIndex = 4;
        checkForLatestVersionCheckBox.Text = "__ne612fbd44276e1bd21d183435939af79";
        HelpTooltip.SetToolTip(checkForLatestVersionCheckBox, "__n0d82f56c23a4ecd02939f37c8b16b437");
        checkForLatestVersionCheckBox.UseVisualStyleBackColor = true;
        contentPanel.AutoScroll = true;
        contentPanel.Controls.Add(recentFilesGroupBox);
        contentPanel.Controls.Add(historyGroupBox);
        contentPanel.Controls.Add(checkForLatestVersionCheckBox);
        contentPanel.Location = new Point(3, 3);
        contentPanel.MaximumSize = new Size(400, 350);
        contentPanel.Name = "__n575ecaf61209964fed8e84865d9427cc";
        contentPanel.Size = new Size(390, 204);
        contentPanel.TabIndex = 5;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(contentPanel);
        Name = "__n3c1f065e90366729ca63dcf65a0c3942";
        Size = new Size(430, 368);
        ((ISupportInitialize)maxRecentFilesUpDown).EndInit();
        recentFilesGroupBox.ResumeLayout(false);
        recentFilesGroupBox.PerformLayout();
        historyGroupBox.ResumeLayout(false);
        historyGroupBox.PerformLayout();
        ((ISupportInitialize)maxCommandsUpDown).EndInit();
        contentPanel.ResumeLayout(false);
        contentPanel.PerformLayout();
        ResumeLayout(false);
    }

    public override void OnInitialized()
    {
        Settings.Default.MaxNbRecentFiles = (int)maxRecentFilesUpDown.Value;
        Settings.Default.MaxNbCommands = (int)maxCommandsUpDown.Value;
        Settings.Default.CheckForLatestVersion = checkForLatestVersionCheckBox.Checked;
        AppLifecycle.TrimRecentDocuments();
        CommandHistory.GetInstance().TrimHistory();
    }

    public override void OnRecordsChanged()
    {
        LoadSettings();
    }

    private void LoadSettings()
    {
        maxRecentFilesUpDown.Value = Settings.Default.MaxNbRecentFiles;
        maxCommandsUpDown.Value = Settings.Default.MaxNbCommands;
        checkForLatestVersionCheckBox.Checked = Settings.Default.CheckForLatestVersion;
    }
}
