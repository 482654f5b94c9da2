/*
 * Settings panel for auto-save. LoadSettings copies the stored enabled flag, frequency in minutes
 * and folder from Settings.Default into the controls, and OnRecordsChanged calls it to refresh
 * them. OnInitialized writes the controls back to Settings.Default and starts or stops AutoSave to
 * match. The check box controls whether the frequency box can be edited, both on load and on each
 * click. A separate button opens an AutoSaveDialog modally.
 */
namespace SOLMERENRoster
{
    using SOLMERENRoster.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal sealed class AutoSaveSettingsForm : TooltipUserControl
    {
        private System.ComponentModel.IContainer components;
        private Button browseButton;
        private TextBox folderTextBox;
        private Label folderLabel;
        private NumericUpDown frequencyUpDown;
        private CheckBox enabledCheckBox;
        private Label minutesLabel;
        private System.Windows.Forms.Button dialogButton;
        private void LoadSettings()
        {
            this.enabledCheckBox.Checked = Settings.Default.AutoSaveEnabled;
            // The enabled state follows the freshly loaded check box, so the frequency box starts
            // disabled when auto-save is off.
            this.frequencyUpDown.Enabled = this.enabledCheckBox.Checked;
            // The stored value must lie in the 1 to 60 range set in InitializeComponent, because
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum and Maximum.
            this.frequencyUpDown.Value = Settings.Default.AutoSaveFrequency;
            this.folderTextBox.Text = Settings.Default.AutoSaveFolder;
        }

        private void OnEnabledClick(object sender, EventArgs e)
        {
            this.frequencyUpDown.Enabled = this.enabledCheckBox.Checked;
        }

        public override void OnInitialized()
        {
            Settings.Default.AutoSaveFrequency = (int)this.frequencyUpDown.Value;
            Settings.Default.AutoSaveEnabled = this.enabledCheckBox.Checked;
            if (this.enabledCheckBox.Checked)
            {
                AutoSave.SetEnabled(true);
                // The interval is in milliseconds: minutes times 1000 times 60. For example, 5
                // minutes gives 300000.
                AutoSave.SetInterval((Settings.Default.AutoSaveFrequency * 0x3e8) * 60);
            }
            else
            {
                AutoSave.SetEnabled(false);
            }
            // The folder is stored whether or not auto-save is enabled. Its text only changes
            // through the browse button, because the text box is read-only.
            Settings.Default.AutoSaveFolder = this.folderTextBox.Text;
        }

        public override void OnRecordsChanged()
        {
            this.LoadSettings();
        }

        private void OnDialogButtonClick(object sender, EventArgs e)
        {
            using (AutoSaveDialog dialog = new AutoSaveDialog())
            {
                dialog.ShowHostDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The browse button's handler opens a FolderBrowserDialog at the saved folder. On OK, it
        /// copies the chosen path into the text box, where OnInitialized later picks it up.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AutoSaveSettingsForm));
            this.browseButton = new Button();
            this.folderTextBox = new TextBox();
            this.folderLabel = new Label();
            this.frequencyUpDown = new NumericUpDown();
            this.enabledCheckBox = new CheckBox();
            this.minutesLabel = new Label();
            this.dialogButton = new System.Windows.Forms.Button();
            this.frequencyUpDown.BeginInit();
            base.SuspendLayout();
            this.browseButton.Location = new Point(0x17, 0x87);
            this.browseButton.Name = Strings.Get(607460632);
            this.browseButton.Size = new Size(0x4b, 0x17);
            this.browseButton.TabIndex = 11;
            this.browseButton.Text = Strings.Get(607460616);
            this.HelpTooltip.SetToolTip(this.browseButton, Strings.Get(607460664));
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new EventHandler(delegate (object sender, EventArgs e) {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    dialog.Description = Strings.Get(607460061);
                    dialog.ShowNewFolderButton = true;
                    dialog.SelectedPath = Settings.Default.AutoSaveFolder;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        this.folderTextBox.Text = dialog.SelectedPath;
                    }
                }
            });
            this.folderTextBox.Location = new Point(0x17, 0x60);
            this.folderTextBox.Name = Strings.Get(607460729);
            this.folderTextBox.ReadOnly = true;
            this.folderTextBox.Size = new Size(380, 20);
            this.folderTextBox.TabIndex = 10;
            this.HelpTooltip.SetToolTip(this.folderTextBox, Strings.Get(607460707));
            this.folderLabel.AutoSize = true;
            this.folderLabel.BackColor = Color.Transparent;
            this.folderLabel.Location = new Point(20, 0x44);
            this.folderLabel.Name = Strings.Get(607476523);
            this.folderLabel.Size = new Size(0x102, 13);
            this.folderLabel.TabIndex = 9;
            this.folderLabel.Text = Strings.Get(607460857);
            this.frequencyUpDown.Location = new Point(0xea, 0x20);
            this.frequencyUpDown.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.frequencyUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.frequencyUpDown.Name = Strings.Get(607460411);
            this.frequencyUpDown.Size = new Size(0x2b, 20);
            this.frequencyUpDown.TabIndex = 8;
            this.frequencyUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.enabledCheckBox.AutoSize = true;
            this.enabledCheckBox.BackColor = Color.Transparent;
            this.enabledCheckBox.Checked = true;
            this.enabledCheckBox.CheckState = CheckState.Checked;
            this.enabledCheckBox.Location = new Point(0x17, 0x21);
            this.enabledCheckBox.Name = Strings.Get(607460396);
            this.enabledCheckBox.Size = new Size(0xcd, 0x11);
            this.enabledCheckBox.TabIndex = 7;
            this.enabledCheckBox.Text = Strings.Get(607460434);
            this.HelpTooltip.SetToolTip(this.enabledCheckBox, resources.GetString(Strings.Get(607460462)));
            this.enabledCheckBox.UseVisualStyleBackColor = false;
            this.enabledCheckBox.Click += new EventHandler(this.OnEnabledClick);
            this.minutesLabel.AutoSize = true;
            this.minutesLabel.BackColor = Color.Transparent;
            this.minutesLabel.Location = new Point(0x11b, 0x24);
            this.minutesLabel.Name = Strings.Get(607474566);
            this.minutesLabel.Size = new Size(0x2b, 13);
            this.minutesLabel.TabIndex = 12;
            this.minutesLabel.Text = Strings.Get(607460500);
            this.dialogButton.Location = new Point(0x17, 0xda);
            this.dialogButton.Name = Strings.Get(607460486);
            this.dialogButton.Size = new Size(0x67, 0x17);
            this.dialogButton.TabIndex = 13;
            this.dialogButton.Text = Strings.Get(607460520);
            this.HelpTooltip.SetToolTip(this.dialogButton, Strings.Get(607460560));
            this.dialogButton.UseVisualStyleBackColor = true;
            this.dialogButton.Click += new EventHandler(this.OnDialogButtonClick);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.dialogButton);
            base.Controls.Add(this.minutesLabel);
            base.Controls.Add(this.browseButton);
            base.Controls.Add(this.folderTextBox);
            base.Controls.Add(this.folderLabel);
            base.Controls.Add(this.frequencyUpDown);
            base.Controls.Add(this.enabledCheckBox);
            base.Name = Strings.Get(607461229);
            base.Size = new Size(430, 0x134);
            this.frequencyUpDown.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
