/*
 * Shows the file at AppConfig.databasePath in a read-only text box, followed by the user ID from
 * settings, and lets the user delete that file. The constructor hides the cancel and help buttons
 * and loads the text. Clearing deletes the file and reloads the view, which then shows the empty
 * message.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shows the log file and allows it to be cleared
/// </summary>
internal sealed class LogViewerForm : ValidatedUserControl
{
    #region Private Members

    private System.ComponentModel.IContainer components;
    private Label descriptionLabel;
    private TextBox logTextBox;
    private Button clearButton;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public LogViewerForm()
    {
        // Must run before LoadLog, which writes into logTextBox.
        InitializeComponent();
        GetCancelButton().Visible = false;
        GetHelpButton().Visible = false;
        LoadLog();
        // Escape then activates the OK button, since the cancel button is hidden.
        GetWindow().CancelButton = GetOkButton();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Reads the log file into the text box
    /// </summary>
    private void LoadLog()
    {
        // A missing file is reported as empty, and the user ID line is not shown in that case.
        if (!File.Exists(AppConfig.databasePath))
        {
            logTextBox.Text = FormatMessage("The log file is empty.", new string[0]);
            return;
        }

        try
        {
            using (StreamReader reader = new StreamReader(AppConfig.databasePath))
            {
                StringBuilder builder = new StringBuilder();
                while (!reader.EndOfStream)
                {
                    builder.AppendLine(reader.ReadLine());
                }
                // The user ID is appended after the file contents, so it appears even when the
                // file has no lines.
                builder.AppendLine("User ID: " + SOLMERENRoster.Properties.Settings.Default.UserID);
                logTextBox.Text = builder.ToString();
            }
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
            MessageDialogs.ShowErrorFormatted("The log file could not be read.", new string[0]);
        }
    }

    /// <summary>
    /// Deletes the log file and reloads the view
    /// </summary>
    private void clearButton_Click(object sender, EventArgs e)
    {
        try
        {
            if (File.Exists(AppConfig.databasePath))
            {
                File.Delete(AppConfig.databasePath);
            }
            // Reloading after the delete shows the empty-file message, because the file no longer
            // exists.
            LoadLog();
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
            MessageDialogs.ShowErrorFormatted("The log file could not be read.", new string[0]);
        }
    }

    /// <summary>
    /// Ctrl+A selects all text
    /// </summary>
    private void logTextBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Control && e.KeyCode == Keys.A)
        {
            logTextBox.SelectAll();
            // Suppressing the key press stops the text box from also handling Ctrl+A after the
            // selection.
            e.SuppressKeyPress = true;
            e.Handled = true;
        }
    }

    #endregion

    #region Component Designer generated code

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogViewerForm));
        this.descriptionLabel = new System.Windows.Forms.Label();
        this.logTextBox = new System.Windows.Forms.TextBox();
        this.clearButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // descriptionLabel
        // 
        this.descriptionLabel.BackColor = System.Drawing.Color.Transparent;
        resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
        this.descriptionLabel.Name = "descriptionLabel";
        // 
        // logTextBox
        // 
        this.logTextBox.BackColor = System.Drawing.Color.White;
        resources.ApplyResources(this.logTextBox, "logTextBox");
        this.logTextBox.Name = "logTextBox";
        this.logTextBox.ReadOnly = true;
        this.logTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.logTextBox_KeyDown);
        // 
        // clearButton
        // 
        resources.ApplyResources(this.clearButton, "clearButton");
        this.clearButton.Name = "clearButton";
        this.clearButton.UseVisualStyleBackColor = true;
        this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
        // 
        // LogViewerForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.clearButton);
        this.Controls.Add(this.logTextBox);
        this.Controls.Add(this.descriptionLabel);
        this.Name = "LogViewerForm";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
