/// <summary>
/// Lets the user pick a mail provider, enter an email address and password, test sending, and save
/// the result into the presenter's SMTP options. The constructor and LoadSettings fill the controls
/// from the settings. The provider combo's change handler shows or hides the server-settings button
/// and Gmail hint, and opens the server dialog when Custom is picked. OnBeforeLoad writes the form
/// back into the settings, and the password goes to SecretStore under the user name. The flags
/// isLoading and isReverting stop that handler from reacting to selections the form makes itself.
/// previousProvider is what a cancelled server dialog restores.
/// </summary>
internal sealed class AccountSettingsForm : TooltipBaseForm
{
    private SmtpOptions serverOptions;
    private bool isLoading;
    private bool isReverting;
    private MailProvider previousProvider;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label emailLabel;
    private System.Windows.Forms.Label passwordLabel;
    private System.Windows.Forms.TextBox emailTextBox;
    private System.Windows.Forms.TextBox passwordTextBox;
    private System.Windows.Forms.Label infoLabel;
    private System.Windows.Forms.Label descriptionLabel;
    private System.Windows.Forms.Button testButton;
    private System.Windows.Forms.Label missingEmailLabel;
    private System.Windows.Forms.GroupBox accountGroupBox;
    private System.Windows.Forms.ComboBox providerComboBox;
    private System.Windows.Forms.Label providerLabel;
    private System.Windows.Forms.Button serverSettingsButton;
    private System.Windows.Forms.Label gmailHintLabel;
    private System.Windows.Forms.LinkLabel gmailHelpLinkLabel;
    public AccountSettingsForm() : base(true)
    {
        this.InitializeComponent();
        this.serverOptions = this.GetPresenter().GetSettings().GetSmtpOptions();
        this.previousProvider = this.GetPresenter().GetSettings().GetSmtpOptions().GetProvider();
        this.LoadSettings();
        // The help link's target is a resource string followed by the parent culture's name, so a
        // current culture of "de-DE" appends "de".
        System.Windows.Forms.LinkLabel.LinkCollection links = this.gmailHelpLinkLabel.Links;
        System.Windows.Forms.LinkLabel.Link link = new System.Windows.Forms.LinkLabel.Link();
        link.LinkData = ResourceStrings.Get(2000321395) + AppConfig.GetCurrentCulture().Parent.Name;
        links.Add(link);
        this.gmailHelpLinkLabel.LinkClicked += OnHelpLinkClicked;
    }

    private void LoadSettings()
    {
        // Stays true while the combo is filled and selected, so the change handler returns early
        // instead of opening the server dialog during load.
        this.isLoading = true;
        SmtpOptions options = this.GetPresenter().GetSettings().GetSmtpOptions();
        // Gmail is added first, so index 0 below selects Gmail when no user name is stored.
        this.providerComboBox.Items.Add(new SelectableItem<MailProvider>(MailProvider.Gmail, ResourceStrings.Get(2000321164)));
        this.providerComboBox.Items.Add(new SelectableItem<MailProvider>(MailProvider.Live, ResourceStrings.Get(2000321208)));
        this.providerComboBox.Items.Add(new SelectableItem<MailProvider>(MailProvider.Yahoo, ResourceStrings.Get(2000321239)));
        this.providerComboBox.Items.Add(new SelectableItem<MailProvider>(MailProvider.Custom, ResourceStrings.Get(2000321219)));
        string userName = options.GetUserName();
        if (!string.IsNullOrEmpty(userName))
        {
            this.emailTextBox.Text = userName;
            ComboHelper.SelectValue<MailProvider>(this.providerComboBox, options.GetProvider());
        }
        else
        {
            this.providerComboBox.SelectedIndex = 0;
        }

        if (!string.IsNullOrEmpty(options.GetUserName()))
        {
            // The password is looked up in SecretStore by user name, so it is only loaded when a
            // user name exists.
            this.passwordTextBox.Text = SecretStore.LoadValue(options.GetUserName());
        }

        // The server-settings button is shown only when the saved provider is Custom.
        this.serverSettingsButton.Visible = options.GetProvider() == MailProvider.Custom;
        this.isLoading = false;
        // Runs after isLoading is cleared, because the handler skipped the hint update while
        // loading.
        this.UpdateGmailHint();
    }

    public override sealed void OnBeforeLoad()
    {
        // Clears the secret stored under the old user name first, so a changed or removed address
        // leaves no old password behind.
        SecretStore.SaveValue(this.GetPresenter().GetSettings().GetSmtpOptions().GetUserName(), string.Empty);
        if (!ComboHelper.IsEmpty(this.emailTextBox))
        {
            this.GetPresenter().GetSettings().GetSmtpOptions().SetUserName(this.GetEmail());
            // An empty password is not saved, so the entry cleared above stays empty.
            if (!string.IsNullOrEmpty(this.passwordTextBox.Text))
            {
                SecretStore.SaveValue(this.GetPresenter().GetSettings().GetSmtpOptions().GetUserName(), this.passwordTextBox.Text);
            }
        }
        else
        {
            this.GetPresenter().GetSettings().GetSmtpOptions().SetUserName(string.Empty);
        }

        this.GetPresenter().GetSettings().GetSmtpOptions().SetProvider(ComboHelper.GetSelectedValue<MailProvider>(this.providerComboBox));
        if (this.GetPresenter().GetSettings().GetSmtpOptions().GetProvider() != MailProvider.Custom)
        {
            // For any provider but Custom, a new SmtpOptions replaces the edited server values, so
            // host, port and SSL come from its defaults.
            this.serverOptions = new SmtpOptions();
        }

        this.GetPresenter().GetSettings().GetSmtpOptions().SetHost(this.serverOptions.GetHost());
        this.GetPresenter().GetSettings().GetSmtpOptions().SetPort(this.serverOptions.GetPort());
        this.GetPresenter().GetSettings().GetSmtpOptions().SetEnableSsl(this.serverOptions.GetEnableSsl());
    }

    private void OnTestClick(object sender, System.EventArgs e)
    {
        // Only the email box is validated, using TryGetControlError; an invalid address stops the
        // test.
        if (!ControlValidation.ValidateControls(this, new System.Windows.Forms.Control[]
        {
            this.emailTextBox
        }))
        {
            return;
        }

        string subject = LocalizedText.GetTextUnflagged(ResourceStrings.Get(2000321228), new string[]
        {
            ResourceStrings.Get(2000336770)
        });
        string body = LocalizedText.GetTextUnflagged(ResourceStrings.Get(2000321278), new string[]
        {
            ResourceStrings.Get(2000336770)
        });
        // The test uses a separate options object built from the current controls, so the saved
        // settings stay unchanged.
        SmtpOptions newOptions = new SmtpOptions();
        newOptions.SetProvider((this.providerComboBox.SelectedItem as SelectableItem<MailProvider>).GetValue());
        newOptions.SetUserName(this.GetEmail());
        newOptions.SetHost(this.serverOptions.GetHost());
        newOptions.SetPort(this.serverOptions.GetPort());
        newOptions.SetEnableSsl(this.serverOptions.GetEnableSsl());
        SmtpOptions testOptions = newOptions;
        if (this.passwordTextBox.Text != string.Empty)
        {
            testOptions.SetPassword(this.passwordTextBox.Text);
        }

        // Marked enabled so the send dialog treats these test options as active, whatever the
        // saved setting is.
        testOptions.SetIsEnabled(true);
        EmailDispatcher.ShowSendDialog(testOptions, subject, body.Replace(ResourceStrings.Get(2000331959), ResourceStrings.Get(2000291009)), body, this.GetEmail(), null, null, null);
    }

    private void OnCredentialsChanged(object sender, System.EventArgs e)
    {
        this.testButton.Enabled = !string.IsNullOrEmpty(this.emailTextBox.Text.Trim());
        // The warning shows only when a password is typed but the trimmed email is empty, for
        // example email "  " with password "x".
        this.missingEmailLabel.Visible = (!this.testButton.Enabled && !string.IsNullOrEmpty(this.passwordTextBox.Text.Trim()));
    }

    private string GetEmail()
    {
        return this.emailTextBox.Text.Trim();
    }

    public override bool TryGetError(out string error)
    {
        // Only the email box is checked for errors.
        return this.TryGetControlError(this.emailTextBox, out error);
    }
    public override bool TryGetControlError(System.Windows.Forms.Control control, out string error)
    {
        error = string.Empty;
        string email = this.emailTextBox.Text.Trim();
        if (control == this.emailTextBox)
        {
            // An empty email gives no error, so the account may be left unset.
            if (!ComboHelper.IsEmpty(this.emailTextBox))
            {
                if (!EmailValidation.IsValidEmail(email))
                {
                    error = LocalizedText.GetText(ResourceStrings.Get(2000321256), new string[0]);
                }
                else
                {
                    SelectableItem<MailProvider> selectedItem = this.providerComboBox.SelectedItem as SelectableItem<MailProvider>;
                    // For a named provider the address must belong to it, for example a Live
                    // address while Gmail is selected sets the error. Custom skips this check.
                    if (selectedItem.GetValue() != MailProvider.Custom && EmailValidation.GetMailProvider(email) != selectedItem.GetValue())
                    {
                        error = LocalizedText.GetText(ResourceStrings.Get(2000321050),
                            new string[]
                            {
                                selectedItem.Description
                            });
                    }
                }
            }
        }
        // Success means no error text was set.
        return error == string.Empty;
    }

    private void OnServerSettingsClick(object sender, System.EventArgs e)
    {
        // The dialog edits serverOptions. Cancelling puts the combo back on the provider chosen
        // before Custom.
        using (ServerSettingsForm dialog = new ServerSettingsForm(this.serverOptions))
        {
            if (dialog.ShowWindowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                // With isReverting set, the change handler only hides the server button, so the
                // revert does not reopen this dialog.
                this.isReverting = true;
                ComboHelper.SelectValue<MailProvider>(this.providerComboBox, this.previousProvider);
                this.UpdateGmailHint();
                this.isReverting = false;
            }
        }
    }

    private void UpdateGmailHint()
    {
        bool isGmail = ComboHelper.GetSelectedValue<MailProvider>(this.providerComboBox) == MailProvider.Gmail;
        this.gmailHintLabel.Visible = isGmail;
        this.gmailHelpLinkLabel.Visible = isGmail;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The provider handler wired here saves the new choice in previousProvider after each change
    /// made by the user, and it validates the parent form's children so email errors follow the new
    /// provider.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountSettingsForm));
        this.emailLabel = new System.Windows.Forms.Label();
        this.passwordLabel = new System.Windows.Forms.Label();
        this.emailTextBox = new System.Windows.Forms.TextBox();
        this.passwordTextBox = new System.Windows.Forms.TextBox();
        this.infoLabel = new System.Windows.Forms.Label();
        this.descriptionLabel = new System.Windows.Forms.Label();
        this.testButton = new System.Windows.Forms.Button();
        this.missingEmailLabel = new System.Windows.Forms.Label();
        this.accountGroupBox = new System.Windows.Forms.GroupBox();
        this.serverSettingsButton = new System.Windows.Forms.Button();
        this.providerLabel = new System.Windows.Forms.Label();
        this.providerComboBox = new System.Windows.Forms.ComboBox();
        this.gmailHintLabel = new System.Windows.Forms.Label();
        this.gmailHelpLinkLabel = new System.Windows.Forms.LinkLabel();
        this.accountGroupBox.SuspendLayout();
        base.SuspendLayout();
        resources.ApplyResources(this.emailLabel, ResourceStrings.Get(2000292361));
        this.emailLabel.Name = ResourceStrings.Get(2000292361);
        toolTip.SetToolTip(this.emailLabel, resources.GetString(ResourceStrings.Get(2000321858)));
        resources.ApplyResources(this.passwordLabel, ResourceStrings.Get(2000322553));
        this.passwordLabel.Name = ResourceStrings.Get(2000322553);
        toolTip.SetToolTip(this.passwordLabel, resources.GetString(ResourceStrings.Get(2000321911)));
        resources.ApplyResources(this.emailTextBox, ResourceStrings.Get(2000321028));
        this.emailTextBox.Name = ResourceStrings.Get(2000321028);
        toolTip.SetToolTip(this.emailTextBox, resources.GetString(ResourceStrings.Get(2000321077)));
        this.emailTextBox.TextChanged += new System.EventHandler(OnCredentialsChanged);
        resources.ApplyResources(this.passwordTextBox, ResourceStrings.Get(2000321106));
        this.passwordTextBox.Name = ResourceStrings.Get(2000321106);
        toolTip.SetToolTip(this.passwordTextBox, resources.GetString(ResourceStrings.Get(2000321088)));
        this.passwordTextBox.TextChanged += new System.EventHandler(OnCredentialsChanged);
        resources.ApplyResources(this.infoLabel, ResourceStrings.Get(2000292410));
        this.infoLabel.Name = ResourceStrings.Get(2000292410);
        toolTip.SetToolTip(this.infoLabel, resources.GetString(ResourceStrings.Get(2000321531)));
        resources.ApplyResources(this.descriptionLabel, ResourceStrings.Get(2000322495));
        this.descriptionLabel.Name = ResourceStrings.Get(2000322495);
        toolTip.SetToolTip(this.descriptionLabel, resources.GetString(ResourceStrings.Get(2000321150)));
        resources.ApplyResources(this.testButton, ResourceStrings.Get(2000320915));
        this.testButton.Name = ResourceStrings.Get(2000320915);
        toolTip.SetToolTip(this.testButton, resources.GetString(ResourceStrings.Get(2000320925)));
        this.testButton.UseVisualStyleBackColor = true;
        this.testButton.Click += new System.EventHandler(OnTestClick);
        resources.ApplyResources(this.missingEmailLabel, ResourceStrings.Get(2000320951));
        this.missingEmailLabel.ForeColor = System.Drawing.Color.Red;
        this.missingEmailLabel.Name = ResourceStrings.Get(2000320951);
        toolTip.SetToolTip(this.missingEmailLabel, resources.GetString(ResourceStrings.Get(2000320934)));
        resources.ApplyResources(this.accountGroupBox, ResourceStrings.Get(2000318713));
        this.accountGroupBox.Controls.Add(this.serverSettingsButton);
        this.accountGroupBox.Controls.Add(this.providerLabel);
        this.accountGroupBox.Controls.Add(this.providerComboBox);
        this.accountGroupBox.Controls.Add(this.passwordLabel);
        this.accountGroupBox.Controls.Add(this.emailLabel);
        this.accountGroupBox.Controls.Add(this.testButton);
        this.accountGroupBox.Controls.Add(this.emailTextBox);
        this.accountGroupBox.Controls.Add(this.passwordTextBox);
        this.accountGroupBox.Name = ResourceStrings.Get(2000318713);
        this.accountGroupBox.TabStop = false;
        toolTip.SetToolTip(this.accountGroupBox, resources.GetString(ResourceStrings.Get(2000320985)));
        resources.ApplyResources(this.serverSettingsButton, ResourceStrings.Get(2000321009));
        this.serverSettingsButton.Image = ImageResources.ResourceBitmap60();
        this.serverSettingsButton.Name = ResourceStrings.Get(2000321009);
        toolTip.SetToolTip(this.serverSettingsButton, resources.GetString(ResourceStrings.Get(2000320997)));
        this.serverSettingsButton.UseVisualStyleBackColor = true;
        this.serverSettingsButton.Click += new System.EventHandler(OnServerSettingsClick);
        resources.ApplyResources(this.providerLabel, ResourceStrings.Get(2000322068));
        this.providerLabel.Name = ResourceStrings.Get(2000322068);
        toolTip.SetToolTip(this.providerLabel, resources.GetString(ResourceStrings.Get(2000320769)));
        resources.ApplyResources(this.providerComboBox, ResourceStrings.Get(2000320826));
        this.providerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.providerComboBox.FormattingEnabled = true;
        this.providerComboBox.Name = ResourceStrings.Get(2000320826);
        toolTip.SetToolTip(this.providerComboBox, resources.GetString(ResourceStrings.Get(2000320809)));
        this.providerComboBox.SelectedIndexChanged += new System.EventHandler((object sender, System.EventArgs e) =>
            {
                if (this.isReverting)
                {
                    this.serverSettingsButton.Visible = false;
                    return;
                }

                if (this.isLoading)
                {
                    return;
                }

                MailProvider provider = ComboHelper.GetSelectedValue<MailProvider>(this.providerComboBox);
                this.UpdateGmailHint();
                if (provider == MailProvider.Custom)
                {
                    this.serverSettingsButton.Visible = true;
                    this.serverSettingsButton.PerformClick();
                }
                else
                {
                    this.serverSettingsButton.Visible = false;
                }

                if (this.ParentForm != null)
                {
                    this.ParentForm.ValidateChildren();
                }

                this.previousProvider = ComboHelper.GetSelectedValue<MailProvider>(this.providerComboBox);
            });
        resources.ApplyResources(this.gmailHintLabel, ResourceStrings.Get(2000320836));
        this.gmailHintLabel.ForeColor = System.Drawing.Color.Red;
        this.gmailHintLabel.Name = ResourceStrings.Get(2000320836);
        toolTip.SetToolTip(this.gmailHintLabel, resources.GetString(ResourceStrings.Get(2000320894)));
        resources.ApplyResources(this.gmailHelpLinkLabel, ResourceStrings.Get(2000320664));
        this.gmailHelpLinkLabel.Name = ResourceStrings.Get(2000320664);
        this.gmailHelpLinkLabel.TabStop = true;
        toolTip.SetToolTip(this.gmailHelpLinkLabel, resources.GetString(ResourceStrings.Get(2000320651)));
        resources.ApplyResources(this, ResourceStrings.Get(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.gmailHelpLinkLabel);
        this.Controls.Add(this.gmailHintLabel);
        this.Controls.Add(this.accountGroupBox);
        this.Controls.Add(this.missingEmailLabel);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.infoLabel);
        this.Name = ResourceStrings.Get(2000320674);
        toolTip.SetToolTip(this, resources.GetString(ResourceStrings.Get(2000321674)));
        this.accountGroupBox.ResumeLayout(false);
        this.accountGroupBox.PerformLayout();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    private static void OnHelpLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            // Errors from starting the link target are logged and not rethrown, so a failed launch
            // does not break the form.
            System.Diagnostics.Process.Start(e.Link.LinkData as string);
        }
        catch (System.Exception exception)
        {
            ErrorLog.LogException(exception);
        }
    }
}
