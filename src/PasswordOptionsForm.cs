/*
 * Settings page that turns password protection on or off and changes the password through the
 * presenter of the base form. Each confirmed dialog sets the new password on the presenter at
 * once, so the load hooks have nothing to do. The suppressCheckEvents flag stops changes the code
 * makes to the check box from opening dialogs.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// Settings page for protecting the data with a password
/// </summary>
sealed class PasswordOptionsForm : TooltipBaseForm
{
    //The contents of this form are created by the Microsoft Windows Forms Designer
    #region Windows Forms Designer generated code

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox groupBoxPassword;
    private System.Windows.Forms.CheckBox checkBoxUsePassword;
    private System.Windows.Forms.Button buttonChangePassword;
    private System.Windows.Forms.Label label1;
    private AutoHeightLabel autoHeightLabel1;
    private AutoHeightLabel autoHeightLabel2;
    #endregion

    /// <summary>
    /// Set while the check box is changed by code, so that no dialog is shown
    /// </summary>
    private bool suppressCheckEvents = true;

    #region Constructor and dispose functions
    /// <summary>
    /// Create a new instance of the PasswordOptionsForm class
    /// </summary>
    public PasswordOptionsForm()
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

    #region Settings page control functions

    /// <summary>
    /// Set up the settings page from the current password
    /// </summary>
    private void InitialisePage()
    {
        // A null or empty password counts as no password, which leaves the box unchecked and the
        // change button disabled.
        if (!string.IsNullOrEmpty(GetPresenter().GetPassword()))
        {
            checkBoxUsePassword.Checked = true;
            buttonChangePassword.Enabled = true;
        }
        else
        {
            checkBoxUsePassword.Checked = false;
            buttonChangePassword.Enabled = false;
        }
        // Events are let through only from here on, because the flag starts true so that the
        // Checked assignments above open no dialog.
        suppressCheckEvents = false;
    }
    #endregion

    #region Base class overrides
    /// <summary>
    /// Nothing to write back here, because password changes reach the presenter as soon as a dialog
    /// is confirmed.
    /// </summary>
    public override void OnBeforeLoad()
    {
    }

    public override void OnAfterLoad()
    {
    }
    #endregion

    #region Event handlers
    private void buttonChangePassword_Click(object sender, EventArgs e)
    {
        ChangePasswordForm form = new ChangePasswordForm(PasswordMode.Change, GetPresenter().GetPassword());

        try
        {
            if (form.ShowWindowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only an OK result stores the new password and shows the confirmation, so a
                // cancelled dialog changes nothing.
                GetPresenter().SetNewPassword(form.GetNewPassword());
                MessageDialogs.ShowInformationFormatted(ResourceStrings.grv(2000316010), new string[0]);
            }
        }
        finally { form.Dispose(); }
    }

    private void checkBoxUsePassword_CheckedChanged(object sender, EventArgs e)
    {
        if (suppressCheckEvents)
        {
            return;
        }

        // The box's new state picks the dialog: checking it asks for a new password, and
        // unchecking it asks to remove the current one.
        PasswordMode mode = checkBoxUsePassword.Checked ? PasswordMode.Create : PasswordMode.Remove;
        bool clearPassword = false;

        // Unchecking with no password set has nothing to confirm, so it skips the dialog and
        // clears at once.
        if (mode == PasswordMode.Remove && string.IsNullOrEmpty(GetPresenter().GetPassword()))
        {
            clearPassword = true;
        }
        else
        {
            ChangePasswordForm form = new ChangePasswordForm(mode, GetPresenter().GetPassword());

            try
            {
                if (form.ShowWindowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (mode == PasswordMode.Create)
                    {
                        MessageDialogs.ShowInformationFormatted(ResourceStrings.grv(2000315982), new string[0]);
                        buttonChangePassword.Enabled = true;
                        GetPresenter().SetNewPassword(form.GetNewPassword());
                    }
                    else
                    {
                        clearPassword = true;
                    }
                }
                else
                {
                    //the user cancelled, so put the check box back
                    suppressCheckEvents = true;
                    // Flips the box back to its state before the click. For example, a cancelled
                    // removal leaves the box checked and the password kept.
                    checkBoxUsePassword.Checked = !checkBoxUsePassword.Checked;
                    suppressCheckEvents = false;
                }
            }
            finally { form.Dispose(); }
        }

        if (clearPassword)
        {
            MessageDialogs.ShowInformationFormatted(ResourceStrings.grv(2000316024), new string[0]);
            buttonChangePassword.Enabled = false;
            // Null removes the password, and this runs for a confirmed removal as well as for
            // unchecking with no password set.
            GetPresenter().SetNewPassword(null);
        }
    }
    #endregion

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordOptionsForm));
        this.groupBoxPassword = new System.Windows.Forms.GroupBox();
        this.autoHeightLabel2 = new AutoHeightLabel();
        this.autoHeightLabel1 = new AutoHeightLabel();
        this.label1 = new System.Windows.Forms.Label();
        this.buttonChangePassword = new System.Windows.Forms.Button();
        this.checkBoxUsePassword = new System.Windows.Forms.CheckBox();
        this.groupBoxPassword.SuspendLayout();
        this.SuspendLayout();
        // 
        // groupBoxPassword
        // 
        resources.ApplyResources(this.groupBoxPassword, ResourceStrings.grv(2000318713));
        this.groupBoxPassword.Controls.Add(this.autoHeightLabel2);
        this.groupBoxPassword.Controls.Add(this.autoHeightLabel1);
        this.groupBoxPassword.Controls.Add(this.label1);
        this.groupBoxPassword.Controls.Add(this.buttonChangePassword);
        this.groupBoxPassword.Controls.Add(this.checkBoxUsePassword);
        this.groupBoxPassword.Name = ResourceStrings.grv(2000318713);
        this.groupBoxPassword.TabStop = false;
        this.toolTip.SetToolTip(this.groupBoxPassword, resources.GetString(ResourceStrings.grv(2000320985)));
        // 
        // autoHeightLabel2
        // 
        resources.ApplyResources(this.autoHeightLabel2, ResourceStrings.grv(2000315796));
        this.autoHeightLabel2.Name = ResourceStrings.grv(2000315796);
        this.toolTip.SetToolTip(this.autoHeightLabel2, resources.GetString(ResourceStrings.grv(2000315785)));
        // 
        // autoHeightLabel1
        // 
        resources.ApplyResources(this.autoHeightLabel1, ResourceStrings.grv(2000315818));
        this.autoHeightLabel1.Name = ResourceStrings.grv(2000315818);
        this.toolTip.SetToolTip(this.autoHeightLabel1, resources.GetString(ResourceStrings.grv(2000315871)));
        // 
        // label1
        // 
        resources.ApplyResources(this.label1, ResourceStrings.grv(2000292361));
        this.label1.Name = ResourceStrings.grv(2000292361);
        this.toolTip.SetToolTip(this.label1, resources.GetString(ResourceStrings.grv(2000321858)));
        // 
        // buttonChangePassword
        // 
        resources.ApplyResources(this.buttonChangePassword, ResourceStrings.grv(2000315896));
        this.buttonChangePassword.Name = ResourceStrings.grv(2000315896);
        this.toolTip.SetToolTip(this.buttonChangePassword, resources.GetString(ResourceStrings.grv(2000315664)));
        this.buttonChangePassword.UseVisualStyleBackColor = true;
        this.buttonChangePassword.Click += new System.EventHandler(this.buttonChangePassword_Click);
        // 
        // checkBoxUsePassword
        // 
        resources.ApplyResources(this.checkBoxUsePassword, ResourceStrings.grv(2000315696));
        this.checkBoxUsePassword.Name = ResourceStrings.grv(2000315696);
        this.toolTip.SetToolTip(this.checkBoxUsePassword, resources.GetString(ResourceStrings.grv(2000315689)));
        this.checkBoxUsePassword.UseVisualStyleBackColor = true;
        this.checkBoxUsePassword.CheckedChanged += new System.EventHandler(this.checkBoxUsePassword_CheckedChanged);
        // 
        // PasswordOptionsForm
        // 
        resources.ApplyResources(this, ResourceStrings.grv(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.groupBoxPassword);
        this.Name = ResourceStrings.grv(2000315726);
        this.toolTip.SetToolTip(this, resources.GetString(ResourceStrings.grv(2000321674)));
        this.groupBoxPassword.ResumeLayout(false);
        this.groupBoxPassword.PerformLayout();
        this.ResumeLayout(false);
    }
}
