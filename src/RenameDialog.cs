using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Dialog for entering a new name for a group.
/// </summary>
internal sealed class RenameDialog : ValidatedUserControl {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components;

    private TextBox txtNewName;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:RenameDialog" /> class.
    /// </summary>
    public RenameDialog() {
        InitializeComponent();

        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
    }

    #region "Windows Form Designer generated code"

    #region "Dispose"

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">if set to <c>true</c> [disposing].</param>
    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (!ReferenceEquals(components, null)) {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    #endregion

    #region "Windows Designer Code"

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenameDialog));
        this.txtNewName = new System.Windows.Forms.TextBox();
        this.SuspendLayout();
        // 
        // txtNewName
        // 
        resources.ApplyResources(this.txtNewName, "txtNewName");
        this.txtNewName.Name = "txtNewName";
        this.txtNewName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
        // 
        // SiteNameForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.txtNewName);
        this.Name = "SiteNameForm";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    #endregion

    #region "Event Handling"

    /// <summary>
    /// Checks the new name for duplicates and applies it when the dialog is confirmed.
    /// </summary>
    /// <param name="e">A <see cref="T:System.Windows.Forms.FormClosingEventArgs" /> that contains the event data.</param>
    protected override void OnWindowClosing(FormClosingEventArgs e) {
        // The duplicate check and the rename run only when the dialog closes with OK; any other
        // result changes nothing.
        base.OnWindowClosing(e);
        if (GetDialogResult() == DialogResult.OK) {
            RosterGroup[] groups = GetTheme().GetHost().GetGroups();
            // Names are compared lower-cased with the new name trimmed, so one that differs from
            // an existing group only in case or surrounding spaces is refused.
            if (groups.Any(a => a.GetName().ToLower() == txtNewName.Text.Trim().ToLower())) {
                // Cancelling the close keeps the dialog open for another name; the return skips
                // the rename.
                e.Cancel = true;
                GetWindow().ShowErrorMessage("A group with this name already exists.");
                return;
            }
            // The text is stored as typed, including any surrounding spaces the checks ignored.
            GetTheme().SetName(txtNewName.Text);
            GetTheme().SetModified(true);
            GetTheme().SetIsExpanded(true);
        }
    }

    /// <summary>
    /// Handles the TextChanged event of the txtName control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
    private void txtName_TextChanged(object sender, EventArgs e) {
        // OK is disabled while the trimmed text equals the current name exactly, so an unchanged
        // name cannot be confirmed.
        if (ComboHelper.IsBlank(txtNewName) || (txtNewName.Text.Trim() == GetTheme().GetName())) {
            GetOkButton().Enabled = false;
        } else {
            GetOkButton().Enabled = true;
        }
    }
    #endregion
}
