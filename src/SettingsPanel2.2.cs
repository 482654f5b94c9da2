/*
 * A settings panel whose checkbox shows whether the selected group has a password. Checking it
 * opens a PasswordPromptDialog in Create mode and stores the new password. Unchecking clears the
 * password, with a Remove-mode prompt only when one exists, and a cancelled prompt flips the box
 * back. The button opens the dialog in Change mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class SettingsPanel2 : TooltipUserControl
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox checkBoxDatabaseName;
    private System.Windows.Forms.Button buttonChangeDatabaseFile;
    private System.Windows.Forms.Label labelExportFilePath;
    private AutoSizeLabel dataLabel1;
    private AutoSizeLabel dataLabel2;
    /// <summary>
    /// Starts true so that setting Checked during initialization does not run the CheckedChanged
    /// handler and open a dialog. The handler also sets it around its own revert of the box.
    /// </summary>
    private bool ignoreValueChanged = true;

    public SettingsPanel2() : base(true)
    {
        InitializeComponent();
        // Must follow InitializeComponent, since it sets the checkbox and button created there and
        // ends by arming the handler.
        InitializeCheckbox();
    }

    private void InitializeCheckbox()
    {
        if (!string.IsNullOrEmpty(GetSelectedGroup().GetPassword()))
        {
            checkBoxDatabaseName.Checked = true;
            buttonChangeDatabaseFile.Enabled = true;
        }
        else
        {
            checkBoxDatabaseName.Checked = false;
            buttonChangeDatabaseFile.Enabled = false;
        }
        ignoreValueChanged = false;
    }

    public override void OnInitialized()
    {

    }

    public override void OnDataBound()
    {

    }

    private void buttonChangeDatabaseFile_Click(object sender, EventArgs e)
    {
        PasswordPromptDialog sensitiveFolderDialog = new PasswordPromptDialog(OperationMode.Change,
                                                                              GetSelectedGroup().GetPassword());
        
        try
        {
            if ((sensitiveFolderDialog.ShowHostDialog() == System.Windows.Forms.DialogResult.OK))
            {
                // Only an OK result stores the new password; the dialog is disposed in finally
                // either way.
                GetSelectedGroup().SetPassword(sensitiveFolderDialog.GetNewPassword());
                MessageDialogs.ShowFormattedInfo("Βάση θα εξάγεται με το όνομα {}", new string[0]);
            }
        }
        finally
        {
            sensitiveFolderDialog.Dispose();
        }

    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.dataLabel1 = new AutoSizeLabel();
        this.dataLabel2 = new AutoSizeLabel();
        this.labelExportFilePath = new System.Windows.Forms.Label();
        this.buttonChangeDatabaseFile = new System.Windows.Forms.Button();
        this.checkBoxDatabaseName = new System.Windows.Forms.CheckBox();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.dataLabel2);
        this.groupBox1.Controls.Add(this.dataLabel1);
        this.groupBox1.Controls.Add(this.labelExportFilePath);
        this.groupBox1.Controls.Add(this.buttonChangeDatabaseFile);
        this.groupBox1.Controls.Add(this.checkBoxDatabaseName);
        this.groupBox1.Location = new System.Drawing.Point(20, 15);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(380, 224);
        this.groupBox1.TabIndex = 2;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Βάση Δεδομένων";
        // 
        // dataLabel1
        // 
        this.dataLabel1.Location = new System.Drawing.Point(6, 113);
        this.dataLabel1.Name = "dataLabel1";
        this.dataLabel1.Size = new System.Drawing.Size(354, 26);
        this.dataLabel1.TabIndex = 6;
        this.dataLabel1.Text = "Η βάση θα εξάγεται με το όνομα \"solmeren_roster.db\" και θα βρίσκεται στο directory το" +
"υ προγράμματος.";
        // 
        // dataLabel2
        // 
        this.dataLabel2.Location = new System.Drawing.Point(6, 147);
        this.dataLabel2.Name = "dataLabel2";
        this.dataLabel2.Size = new System.Drawing.Size(329, 26);
        this.dataLabel2.TabIndex = 7;
        this.dataLabel2.Text = "Εάν έχετε ευαίσθητα δεδομένα μπορείτε να επιλέξετε ένα αρχείο στο οποίο θα εξάγετ" +
"αι η βάση.";
        // 
        // labelExportFilePath
        // 
        this.labelExportFilePath.AutoSize = true;
        this.labelExportFilePath.Location = new System.Drawing.Point(6, 190);
        this.labelExportFilePath.Name = "labelExportFilePath";
        this.labelExportFilePath.Size = new System.Drawing.Size(329, 13);
        this.labelExportFilePath.TabIndex = 5;
        this.labelExportFilePath.Text = "Μπορείτε να επιλέξετε το αρχείο εξαγωγής της βάσης δεδομένων.";
        // 
        // buttonChangeDatabaseFile
        // 
        this.buttonChangeDatabaseFile.Location = new System.Drawing.Point(249, 67);
        this.buttonChangeDatabaseFile.Name = "buttonChangeDatabaseFile";
        this.buttonChangeDatabaseFile.Size = new System.Drawing.Size(118, 23);
        this.buttonChangeDatabaseFile.TabIndex = 3;
        this.buttonChangeDatabaseFile.Text = "Επιλογή Αρχείου";
        this.buttonChangeDatabaseFile.UseVisualStyleBackColor = true;
        this.buttonChangeDatabaseFile.Click += new System.EventHandler(this.buttonChangeDatabaseFile_Click);
        // 
        // checkBoxDatabaseName
        // 
        this.checkBoxDatabaseName.AutoSize = true;
        this.checkBoxDatabaseName.Location = new System.Drawing.Point(22, 34);
        this.checkBoxDatabaseName.Name = "checkBoxDatabaseName";
        this.checkBoxDatabaseName.Size = new System.Drawing.Size(275, 17);
        this.checkBoxDatabaseName.TabIndex = 4;
        this.checkBoxDatabaseName.Text = "Να γίνεται εξαγωγή της βάσης στο solmeren_roster.db";
        this.HelpTooltip.SetToolTip(this.checkBoxDatabaseName, "Ενεργοποίηση ή απενεργοποίηση της επιλογής");
        this.checkBoxDatabaseName.UseVisualStyleBackColor = true;
        this.checkBoxDatabaseName.CheckedChanged += new System.EventHandler((o, e) =>
        {
            if (ignoreValueChanged)
                return;

            OperationMode mode = checkBoxDatabaseName.Checked ? OperationMode.Create : OperationMode.Remove;
            bool clearPassword = false;

            if (mode == OperationMode.Remove && string.IsNullOrEmpty(GetSelectedGroup().GetPassword()))
            {
                clearPassword = true;
            }
            else
            {
                PasswordPromptDialog passwordDialog = new PasswordPromptDialog(mode, GetSelectedGroup().GetPassword());
                try
                {
                    if (passwordDialog.ShowHostDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if (mode == OperationMode.Create)
                        {
                            MessageDialogs.ShowFormattedInfo("Η ρύθμιση αποθηκεύτηκε", new string[0]);
                            buttonChangeDatabaseFile.Enabled = true;
                            GetSelectedGroup().SetPassword(passwordDialog.GetNewPassword());
                        }
                        else
                        {
                            clearPassword = true;
                        }
                    }
                    else
                    {
                        ignoreValueChanged = true;
                        checkBoxDatabaseName.Checked = !checkBoxDatabaseName.Checked;
                        ignoreValueChanged = false;
                    }
                }
                finally
                {
                    passwordDialog.Dispose();
                }
            }

            if (clearPassword)
            {
                MessageDialogs.ShowFormattedInfo("Η βάση θα εξάγεται με ασφάλεια στο default αρχείο", new string[0]);
                buttonChangeDatabaseFile.Enabled = false;
                GetSelectedGroup().SetPassword(null);
            }
        });
        // 
        // ExportDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.groupBox1);
        this.Name = "ExportDialog";
        this.Size = new System.Drawing.Size(446, 308);
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion
}
