/*
 * Settings page that shows and edits whether auto save runs, how many minutes apart, and into
 * which folder, backed by the application's stored settings. The constructor builds the controls
 * and then fills them from the stored settings, and OnBeforeSave fills them again the same way.
 * OnBeforeLoad writes the controls back to the settings and passes the enabled flag and interval
 * on to AutoSaveService. The folder box is read-only, so it changes only through the browse
 * dialog.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Resources;

/// <summary>
/// Settings page for the auto save settings
/// </summary>
sealed class AutoSaveOptionsForm : TooltipBaseForm
{
    //The contents of this form are created by the Microsoft Windows Forms Designer
    #region Windows Forms Designer generated code

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button buttonBrowse;
    private System.Windows.Forms.TextBox textBoxFolder;
    private System.Windows.Forms.Label labelAutoSaveLocation;
    private System.Windows.Forms.NumericUpDown numericUpDownAutoSaveTime;
    private System.Windows.Forms.CheckBox checkBoxAutoSave;
    private System.Windows.Forms.Label label1;
    #endregion

    #region Settings page control functions

    /// <summary>
    /// Set up the settings page
    /// </summary>
    private void InitialisePage()
    {
        checkBoxAutoSave.Checked = SOLMERENRoster.Properties.Settings.Default.AutoSaveEnabled;
        // The minutes box can only be edited while auto save is on, and the click handler keeps
        // this link as the user toggles the check box.
        numericUpDownAutoSaveTime.Enabled = checkBoxAutoSave.Checked;
        // The designer limits the box to 1 through 60, so a stored frequency outside that range
        // makes this assignment throw.
        numericUpDownAutoSaveTime.Value = SOLMERENRoster.Properties.Settings.Default.AutoSaveFrequency;
        textBoxFolder.Text = SOLMERENRoster.Properties.Settings.Default.AutoSaveFolder;
    }

    /// <summary>
    /// Save the settings to the default settings object 
    /// </summary>
    public override void OnBeforeLoad()
    {
        SOLMERENRoster.Properties.Settings.Default.AutoSaveFrequency = (int)numericUpDownAutoSaveTime.Value;
        SOLMERENRoster.Properties.Settings.Default.AutoSaveEnabled = checkBoxAutoSave.Checked;

        if (checkBoxAutoSave.Checked)
        {
            AutoSaveService.SetEnabled(true);
            // The service takes milliseconds, so a frequency of 5 minutes becomes 5 * 1000 * 60 =
            // 300000.
            AutoSaveService.SetInterval(SOLMERENRoster.Properties.Settings.Default.AutoSaveFrequency * 1000 * 60);
        }
        else
        {
            // When auto save is off, no interval is passed on, and only the frequency setting
            // keeps the chosen minutes.
            AutoSaveService.SetEnabled(false);
        }
        SOLMERENRoster.Properties.Settings.Default.AutoSaveFolder = textBoxFolder.Text;
    }
    #endregion

    #region Base class overrides
    /// <summary>
    /// The controls are filled again from the stored settings, as the constructor first fills them.
    /// </summary>
    public override void OnBeforeSave()
    {
        //set up the page
        InitialisePage();
    }
    #endregion

    #region Event handlers
    private void checkBoxAutoSave_Click(object sender, EventArgs e)
    {
        numericUpDownAutoSaveTime.Enabled = checkBoxAutoSave.Checked;
    }
    #endregion

    #region Constructor and dispose functions
    /// <summary>
    /// Create a new instance of the AutoSaveOptionsForm class
    /// </summary>
    public AutoSaveOptionsForm()
        : base(true)
    {
        InitializeComponent();
        InitialisePage();
    }

    /// <summary>
    /// Clean up any resources being used
    /// </summary>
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
    #endregion

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoSaveOptionsForm));
        this.buttonBrowse = new System.Windows.Forms.Button();
        this.textBoxFolder = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.numericUpDownAutoSaveTime = new System.Windows.Forms.NumericUpDown();
        this.checkBoxAutoSave = new System.Windows.Forms.CheckBox();
        this.labelAutoSaveLocation = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAutoSaveTime)).BeginInit();
        this.SuspendLayout();
        // 
        // buttonBrowse
        // 
        resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
        this.buttonBrowse.Name = "buttonBrowse";
        this.toolTip.SetToolTip(this.buttonBrowse, resources.GetString("buttonBrowse.ToolTip"));
        this.buttonBrowse.UseVisualStyleBackColor = true;
        this.buttonBrowse.Click += new System.EventHandler(delegate(object sender, EventArgs e)
{
    FolderBrowserDialog dialog = new FolderBrowserDialog();

    try
    {
        dialog.Description = FormatLabel("FolderBrowseDescription", new string[0]);
        dialog.ShowNewFolderButton = true;
        dialog.SelectedPath = SOLMERENRoster.Properties.Settings.Default.AutoSaveFolder;

        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            textBoxFolder.Text = dialog.SelectedPath;
        }
    }
    finally { dialog.Dispose(); }
});
        // 
        // textBoxFolder
        // 
        resources.ApplyResources(this.textBoxFolder, "textBoxFolder");
        this.textBoxFolder.Name = "textBoxFolder";
        this.textBoxFolder.ReadOnly = true;
        this.toolTip.SetToolTip(this.textBoxFolder, resources.GetString("textBoxFolder.ToolTip"));
        // 
        // label1
        // 
        resources.ApplyResources(this.label1, "label1");
        this.label1.BackColor = System.Drawing.Color.Transparent;
        this.label1.Name = "label1";
        this.toolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
        // 
        // numericUpDownAutoSaveTime
        // 
        resources.ApplyResources(this.numericUpDownAutoSaveTime, "numericUpDownAutoSaveTime");
        this.numericUpDownAutoSaveTime.Maximum = new decimal(new int[] {
        60,
        0,
        0,
        0});
        this.numericUpDownAutoSaveTime.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.numericUpDownAutoSaveTime.Name = "numericUpDownAutoSaveTime";
        this.toolTip.SetToolTip(this.numericUpDownAutoSaveTime, resources.GetString("numericUpDownAutoSaveTime.ToolTip"));
        this.numericUpDownAutoSaveTime.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});
        // 
        // checkBoxAutoSave
        // 
        resources.ApplyResources(this.checkBoxAutoSave, "checkBoxAutoSave");
        this.checkBoxAutoSave.BackColor = System.Drawing.Color.Transparent;
        this.checkBoxAutoSave.Checked = true;
        this.checkBoxAutoSave.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxAutoSave.Name = "checkBoxAutoSave";
        this.toolTip.SetToolTip(this.checkBoxAutoSave, resources.GetString("checkBoxAutoSave.ToolTip"));
        this.checkBoxAutoSave.UseVisualStyleBackColor = false;
        this.checkBoxAutoSave.Click += new System.EventHandler(this.checkBoxAutoSave_Click);
        // 
        // labelAutoSaveLocation
        // 
        resources.ApplyResources(this.labelAutoSaveLocation, "labelAutoSaveLocation");
        this.labelAutoSaveLocation.BackColor = System.Drawing.Color.Transparent;
        this.labelAutoSaveLocation.Name = "labelAutoSaveLocation";
        this.toolTip.SetToolTip(this.labelAutoSaveLocation, resources.GetString("labelAutoSaveLocation.ToolTip"));
        // 
        // AutoSaveOptionsForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.labelAutoSaveLocation);
        this.Controls.Add(this.buttonBrowse);
        this.Controls.Add(this.textBoxFolder);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.numericUpDownAutoSaveTime);
        this.Controls.Add(this.checkBoxAutoSave);
        this.Name = "BackupSettings";
        this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAutoSaveTime)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
