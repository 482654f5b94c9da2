/*
 * Shows three clickable colour swatches in a group box, each tied to one application colour
 * setting: AppBackColour1, AppBackColour2 or AppMiddleColour. Clicking a swatch opens a colour
 * picker, writes the choice straight into the settings and asks the data source to redraw. The
 * fields back1, back2 and back3 hold copies of the three settings, taken on initialization and
 * each time the swatches are repainted. OnDataBound writes those copies back, so picks made after
 * the last copy are replaced by the copied values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ColourSettingsPanel : TooltipUserControl {

    private System.ComponentModel.IContainer components;

    private Label backColour1Label;
    private Label backColour2Label;
    private Label backColour3Label;
    private Label backColour1Swatch;
    private GroupBox groupBox1;
    private Label backColour4Label;
    private Label backColour4Swatch;
    /// <summary>
    /// Copies of the three settings, taken by UpdateSettingCopies and restored by OnDataBound;
    /// back3 mirrors AppMiddleColour.
    /// </summary>
    private Color back1;
    private Color back2;
    private Color back3;

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        backColour1Label = new Label();
        backColour2Label = new Label();
        backColour3Label = new Label();
        backColour1Swatch = new Label();
        groupBox1 = new GroupBox();
        backColour4Label = new Label();
        backColour4Swatch = new Label();
        groupBox1.SuspendLayout();
        SuspendLayout();
        backColour1Label.AutoSize = true;
        backColour1Label.BackColor = Color.Transparent;
        backColour1Label.Location = new Point(9, 51);
        backColour1Label.Name = Libraries.Back1NameOnDiag;
        backColour1Label.Size = new Size(113, 13);
        backColour1Label.TabIndex = 21;
        backColour1Label.Text = Libraries.Back1NameOnDiag;
        backColour2Label.BackColor = Color.Transparent;
        backColour2Label.BorderStyle = BorderStyle.FixedSingle;
        backColour2Label.Location = new Point(183, 50);
        backColour2Label.Name = "splitterLocationSwatch";
        backColour2Label.Size = new Size(36, 13);
        backColour2Label.TabIndex = 20;
        HelpTooltip.SetToolTip(backColour2Label, Libraries.SetSplitterLine);
        backColour2Label.Click += BColour_Click;
        backColour3Label.BackColor = Color.Transparent;
        backColour3Label.BorderStyle = BorderStyle.FixedSingle;
        backColour3Label.Location = new Point(183, 23);
        backColour3Label.Name = "backColour1Swatch";
        backColour3Label.Size = new Size(36, 13);
        backColour3Label.TabIndex = 19;
        HelpTooltip.SetToolTip(backColour3Label, Libraries.SetJourneyColour);
        backColour3Label.Click += BColour_Click;
        backColour1Swatch.AutoSize = true;
        backColour1Swatch.BackColor = Color.Transparent;
        backColour1Swatch.Location = new Point(9, 24);
        backColour1Swatch.Name = "label2";
        backColour1Swatch.Size = new Size(113, 13);
        backColour1Swatch.TabIndex = 18;
        backColour1Swatch.Text = Libraries.Back2NameOnDiag;
        groupBox1.Controls.Add(backColour4Label);
        groupBox1.Controls.Add(backColour4Swatch);
        groupBox1.Controls.Add(backColour1Label);
        groupBox1.Controls.Add(backColour1Swatch);
        groupBox1.Controls.Add(backColour3Label);
        groupBox1.Controls.Add(backColour2Label);
        groupBox1.Location = new Point(20, 15);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new Size(380, 109);
        groupBox1.TabIndex = 32;
        groupBox1.TabStop = false;
        groupBox1.Text = Libraries.JourneyDiagramTheme;
        backColour4Label.AutoSize = true;
        backColour4Label.BackColor = Color.Transparent;
        backColour4Label.Location = new Point(9, 76);
        backColour4Label.Name = Libraries.Back3NameOnDiag;
        backColour4Label.Size = new Size(62, 13);
        backColour4Label.TabIndex = 23;
        backColour4Label.Text = Libraries.Back3NameOnDiag;
        backColour4Swatch.BackColor = Color.Transparent;
        backColour4Swatch.BorderStyle = BorderStyle.FixedSingle;
        backColour4Swatch.Location = new Point(183, 75);
        backColour4Swatch.Name = "backColour2Swatch";
        backColour4Swatch.Size = new Size(36, 13);
        backColour4Swatch.TabIndex = 22;
        HelpTooltip.SetToolTip(backColour4Swatch, Libraries.SetBackDriv);
        backColour4Swatch.Click += BColour_Click;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(groupBox1);
        Name = "Diagram_ThemeModify";
        Size = new Size(442, 297);
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        ResumeLayout(false);
    }

    private void UpdateSettingCopies() {
        back1 = SOLMERENRoster.Properties.Settings.Default.AppBackColour1;
        back2 = SOLMERENRoster.Properties.Settings.Default.AppBackColour2;
        back3 = SOLMERENRoster.Properties.Settings.Default.AppMiddleColour;
    }

    /// <summary>
    /// Repaints the swatches from the current settings, then retakes the copies so that a later
    /// OnDataBound restores these same values.
    /// </summary>
    private void UpdateColourSwatches() {
        backColour3Label.BackColor = SOLMERENRoster.Properties.Settings.Default.AppBackColour1;
        backColour2Label.BackColor = SOLMERENRoster.Properties.Settings.Default.AppBackColour2;
        backColour4Swatch.BackColor = SOLMERENRoster.Properties.Settings.Default.AppMiddleColour;
        UpdateSettingCopies();
    }

    public override void OnDataBound() {
        SOLMERENRoster.Properties.Settings.Default.AppBackColour1 = back1;
        SOLMERENRoster.Properties.Settings.Default.AppBackColour2 = back2;
        SOLMERENRoster.Properties.Settings.Default.AppMiddleColour = back3;

        // Redraws after the restore so the display matches the settings just written.
        GetDataSource().UpdateDisp();
    }

    public override void OnRecordsChanged() {
        UpdateColourSwatches();
    }

    public override void OnInitialized() {
        UpdateSettingCopies();
    }

    /// Swatch click handler
    private void BColour_Click(object sender, EventArgs e) {
        bool changesMade = false;

        ColorDialog colourDial = new ColorDialog();
        try {
            if (colourDial.ShowDialog() == DialogResult.OK) {
                // sender is compared by reference to choose the setting: backColour3Label maps to
                // AppBackColour1, backColour2Label to AppBackColour2 and backColour4Swatch to
                // AppMiddleColour.
                if (sender == backColour3Label) {
                    SOLMERENRoster.Properties.Settings.Default.AppBackColour1 = colourDial.Color;
                    changesMade = true;
                } else if (sender == backColour2Label) {
                    SOLMERENRoster.Properties.Settings.Default.AppBackColour2 = colourDial.Color;
                    changesMade = true;
                } else if (sender == backColour4Swatch) {
                    SOLMERENRoster.Properties.Settings.Default.AppMiddleColour = colourDial.Color;
                    changesMade = true;
                }

                // Set the swatch
                Label swatch = (Label)sender;
                swatch.BackColor = colourDial.Color;

                // Update things right away.
                if (changesMade) {
                    GetDataSource().UpdateDisp();
                }
            }
        } finally {
            ((IDisposable)colourDial).Dispose();
        }
    }
}
