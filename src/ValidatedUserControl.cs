/// <summary>
/// Serves as a base page shown inside a RosterDialog that it creates for itself. The constructor
/// puts the control in the dialog's banner and routes the dialog's closing and saved events to
/// overridable hooks. On Load, SetupControls walks the child controls: editable inputs get a focus
/// highlight and Validating handlers that put each validator's message into the shared
/// ErrorProvider, and existing tooltips are copied into the HelpProvider. Messages for the user go
/// to the dialog's error, warning, info and hint rows through thin wrappers. Derived pages supply
/// rules by overriding ValidateControlCore, and fill the collections that IsFormValid,
/// ApplyValidation and ApplyToolTips read.
/// </summary>
internal class ValidatedUserControl : System.Windows.Forms.UserControl, IFormHost
{
    private System.Windows.Forms.HelpProvider helpProvider;
    private System.Windows.Forms.ErrorProvider errorProvider;  // Tracks Validation errors of any controls.
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Created in the constructor and never replaced, so every wrapper below calls GetWindow()
    /// without a null check.
    /// </summary>
    private RosterDialog window;
    private System.Windows.Forms.Control activeControl;
    private System.Windows.Forms.ToolTip toolTip;
    private Document2 configuration;
    private RosterGroup theme;
    /// <summary>
    /// Keys are controls; values are text keys that ApplyToolTips resolves through LocalizedText.
    /// </summary>
    private System.Collections.Generic.Dictionary<System.Windows.Forms.Control, string> tooltipTexts;
    private System.Windows.Forms.Padding contentPadding;
    /// <summary>
    /// Derived pages fill this through GetValidatedControls; IsFormValid checks these controls and
    /// ApplyValidation clears their errors.
    /// </summary>
    private System.Collections.Generic.List<System.Windows.Forms.Control> validatedControls;

    public ValidatedUserControl()
    {
        // The document may be null, and then the theme is left null.
        this.SetConfiguration(MainForm.GetCurrentDocument());
        if (this.GetConfiguration() != null)
        {
            this.SetTheme(this.GetConfiguration().GetCurrentGroup());
        }

        //Set up the dialog's tooltip owner         
        this.helpProvider = new System.Windows.Forms.HelpProvider();
        // The tooltip and error provider are created in this container, so disposing it also
        // disposes them; the help provider sits outside it and is disposed on its own.
        this.components = new System.ComponentModel.Container();
        this.SetToolTip2(new System.Windows.Forms.ToolTip(this.components));
        this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);

        // The dialog holds this control as its banner content, and its closing and saved events
        // reach OnWindowClosing and OnWindowSaved.
        this.SetWindow(new RosterDialog());
        this.GetWindow().AddToBanner(this); //body
        this.GetWindow().AddClosingRequestedHandler(new System.Windows.Forms.FormClosingEventHandler(this.HandleClosingRequested));
        this.GetWindow().AddSavedHandler(new System.EventHandler(this.HandleSaved));

        // *********** Auto-size Form ***********//
        this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        // With GrowAndShrink, the control's size follows its children both up and down.
        this.AutoSize = true;
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Transparent;
        // Stored now but applied to Padding only in SetupControls during Load: 15 pixels on the
        // right.
        this.SetContentPadding(new System.Windows.Forms.Padding(0, 0, 15, 0));
        this.SetValidatedControls(new System.Collections.Generic.List<System.Windows.Forms.Control>());
        this.SetTooltipTexts(new System.Collections.Generic.Dictionary<System.Windows.Forms.Control, string>());
        // Control registration waits for Load because derived constructors run after this one, so
        // their child controls exist only by then.
        this.Load += new System.EventHandler(this.HandleLoad);
    }

    public RosterDialog GetWindow()
    {
        return this.window;
    }

    // Not to be called by derived classes.
    private void SetWindow(RosterDialog dialog)
    {
        this.window = dialog;
    }

    public System.Windows.Forms.Control GetActiveControl()
    {
        return this.activeControl;
    }

    public void SetActiveControl(System.Windows.Forms.Control control)
    {
        this.activeControl = control;
    }

    /// <summary>
    /// Displays the dialog as modal and returns the resulting DialogResult.
    /// </summary>
    public System.Windows.Forms.DialogResult ShowWindowDialog()
    {
        return this.GetWindow().ShowDialog();
    }

    public void CloseWindow()
    {
        this.GetWindow().Close();
    }

    public void SetWindowText(string text)
    {
        // The text is shown through the dialog's ShowFormattedError, not as its title.
        this.GetWindow().ShowFormattedError(text);
    }

    public void ShowErrorMessage(string text)
    {
        this.GetWindow().ShowErrorMessage(text);
    }

    public void LoadWindowData()
    {
        this.GetWindow().HideErrorMessage();
    }

    public virtual bool ValidateControl(System.Windows.Forms.Control control, out string message)
    {
        // This is the public entry point that the Validating handler in RegisterControls calls;
        // the default core accepts every control.
        return this.ValidateControlCore(control, out message);
    }

    public void SetWindowStatus(string text)
    {
        this.GetWindow().ShowWarningMessage(text);
    }

    public void RefreshWindow()
    {
        this.GetWindow().HideWarningMessage();
    }

    public void SetWindowMessage(string text)
    {
        this.GetWindow().ShowInfoMessage(text);
    }

    public void SetWindowMessageText(string s)
    {
        // The key is resolved with no format arguments before it is shown as an info message.
        this.SetWindowMessage(LocalizedText.GetTextUnflagged(s, new string[0]));
    }

    public void SetWindowFooter(string text)
    {
        this.GetWindow().ShowHintMessage(text);
    }

    public bool IsFormValid()
    {
        // The info row is hidden before ControlValidation.ApplyControls checks the registered
        // controls with this page as host.
        this.GetWindow().HideInfoMessage();
        return ControlValidation.ApplyControls(this, this.GetValidatedControls());
    }

    public void AttachValidation(System.Windows.Forms.Control parent, IFormHost validator)
    {
        // Lets a caller wire a subtree to a validator other than this page.
        this.RegisterControls(parent, validator);
    }

    public void ApplyValidation()
    {
        this.ClearErrors(this.GetValidatedControls());
    }

    /// <summary>
    /// Clears error messages for all controls in the specified list.
    /// </summary>
    public void ClearErrors(System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> controls)
    {
        foreach (System.Windows.Forms.Control ctrl in controls)
        {
            // An empty string removes the ErrorProvider icon and message for that control.
            this.errorProvider.SetError(ctrl, string.Empty);
        }
    }

    public void ApplyToolTips()
    {
        foreach (System.Collections.Generic.KeyValuePair<System.Windows.Forms.Control, string> tt in this.GetTooltipTexts())
        {
            // The same resolved text serves as the hover tooltip and as the F1 help string.
            string tc = LocalizedText.LookupTextAlt(tt.Value, new string[0]);

            this.GetToolTip2().SetToolTip(tt.Key, tc);
            this.helpProvider.SetShowHelp(tt.Key, true);
            this.helpProvider.SetHelpString(tt.Key, tc);
        }
    }

    // Tooltip containing all tooltips for this form.
    protected System.Windows.Forms.ToolTip GetToolTip2()
    {
        return this.toolTip;
    }

    private void SetToolTip2(System.Windows.Forms.ToolTip value)
    {
        this.toolTip = value;
    }

    protected Document2 GetConfiguration()
    {
        return this.configuration;
    }

    private void SetConfiguration(Document2 value)
    {
        this.configuration = value;
    }

    protected RosterGroup GetTheme()
    {
        return this.theme;
    }

    protected void SetTheme(RosterGroup value)
    {
        this.theme = value;
    }

    // Controls for which we display tooltips on this form.
    protected System.Collections.Generic.Dictionary<System.Windows.Forms.Control, string> GetTooltipTexts()
    {
        return this.tooltipTexts;
    }

    private void SetTooltipTexts(System.Collections.Generic.Dictionary<System.Windows.Forms.Control, string> value)
    {
        this.tooltipTexts = value;
    }

    protected System.Windows.Forms.Button GetOkButton()
    {
        return this.GetWindow().GetOkButton();
    }

    protected System.Windows.Forms.Button GetCancelButton()
    {
        return this.GetWindow().GetCloseButton();
    }

    protected System.Windows.Forms.Button GetHelpButton()
    {
        return this.GetWindow().GetSaveButton();
    }

    public string GetWindowTitle()
    {
        return this.GetWindow().Text;
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Localizable(true)]
    public string MasterFormTitle
    {
        // Write-only; read the title back with GetWindowTitle.
        set { this.GetWindow().Text = value; }
    }

    protected System.Windows.Forms.Padding GetContentPadding()
    {
        return this.contentPadding;
    }

    protected void SetContentPadding(System.Windows.Forms.Padding value)
    {
        this.contentPadding = value;
    }

    protected System.Collections.Generic.List<System.Windows.Forms.Control> GetValidatedControls()
    {
        return this.validatedControls;
    }

    private void SetValidatedControls(System.Collections.Generic.List<System.Windows.Forms.Control> value)
    {
        this.validatedControls = value;
    }

    protected System.Windows.Forms.DialogResult GetDialogResult()
    {
        return this.GetWindow().DialogResult;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Disposing the container also disposes the tooltip and error provider created in it.
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        this.GetToolTip2().RemoveAll();
        this.GetToolTip2().Dispose();
        // The dialog created in the constructor belongs to this control and is disposed with it,
        // unless the dialog's own disposal is what disposes this control.
        if (!this.GetWindow().Disposing)
            this.GetWindow().Dispose();
        // The help provider was never added to the container, so it is disposed here.
        this.helpProvider.Dispose();
        this.GetValidatedControls().Clear();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Overrides can set e.Cancel to keep the dialog open.
    /// </summary>
    protected virtual void OnWindowClosing(System.Windows.Forms.FormClosingEventArgs e)
    {
    }

    /// <summary>
    /// Runs when the window's third button (Apply, Add, Send...) is clicked. The pages override
    /// this one hook under the names below, each page under one of them.
    /// </summary>
    protected virtual void OnWindowSaved()
    {
        // Every hook runs, in this order; each default is empty, so only the overridden ones act.
        this.OnAccept();
        this.OnAcceptClicked();
        this.ApplyChanges();
        this.EnableDisableControls();
        this.EnablePageAfterUnlocked();
        this.OnDefaultNewEvent();
        this.OnShowing();
        this.OnWindowShown();
        this.ResetForNextUse();
        this.OnApplyClicked();
    }

    protected virtual void OnAccept() { }
    protected virtual void OnAcceptClicked() { }
    protected virtual void ApplyChanges() { }
    protected virtual void EnableDisableControls() { }
    protected virtual void EnablePageAfterUnlocked() { }
    protected virtual void OnDefaultNewEvent() { }
    protected virtual void OnShowing() { }
    protected virtual void OnWindowShown() { }
    protected virtual void ResetForNextUse() { }
    protected virtual void OnApplyClicked() { }

    // A failed check shows in the window's error row, which the next pass hides again.
    void IFormHost.ShowInfo(string message)
    {
        this.ShowErrorMessage(message);
    }

    void IFormHost.ResetState()
    {
        // Clears the error row that ShowInfo filled.
        this.LoadWindowData();
    }

    protected virtual bool ValidateControlCore(System.Windows.Forms.Control control, out string message)
    {
        // An empty message also clears any error icon, because the Validating handler passes it
        // straight to SetError.
        message = string.Empty;
        return true;
    }

    protected string FormatMessage(string key, params string[] args)
    {
        return LocalizedText.LookupTextOther(key, args);
    }

    protected string FormatText(string key, params string[] args)
    {
        return LocalizedText.GetText(key, args);
    }

    private void RegisterControls(System.Windows.Forms.Control parent, IFormHost validator)
    {
        string tip;

        foreach (System.Windows.Forms.Control c in parent.Controls)
        {
            // Only these four input types get the focus highlight and validation; every control
            // still gets the help copy and the recursion below.
            if (c is System.Windows.Forms.TextBox || c is System.Windows.Forms.ComboBox || c is System.Windows.Forms.RichTextBox || c is System.Windows.Forms.NumericUpDown)
            {
                c.Enter += (System.Object sender, System.EventArgs args) =>
                {
                    // A read-only TextBox keeps its color; any other input turns LemonChiffon on
                    // focus, and OnControlLeave sets it back to the system window color.
                    bool readOnlyTextbox = ((sender is System.Windows.Forms.TextBox) &&
                        ((System.Windows.Forms.TextBox)sender).ReadOnly == true);
                    if (!readOnlyTextbox)
                    {
                        ((System.Windows.Forms.Control)sender).BackColor = System.Drawing.Color.LemonChiffon;
                    }
                };

                c.Leave += new System.EventHandler(this.OnControlLeave);

                c.Validating += ((sender, args) =>
                {
                    System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)sender;
                    string emsg;
                    // The bool result is ignored and this handler never sets e.Cancel, so it
                    // doesn't hold focus; the message alone decides whether the icon shows.
                    validator.ValidateControl(ctrl, out emsg);
                    this.errorProvider.SetError(ctrl, emsg);
                });
            }
            // A tooltip set before registration also becomes the F1 help string; tooltips added
            // later by ApplyToolTips get their help string there.
            tip = this.GetToolTip2().GetToolTip(c);
            if (!string.IsNullOrEmpty(tip))
            {
                this.helpProvider.SetShowHelp(c, true);
                this.helpProvider.SetHelpString(c, tip);
            }

            if (c.HasChildren == true)
            {
                // A child that implements IFormHost becomes the validator for its own subtree; for
                // example, a panel implementing it validates the text boxes inside it, while plain
                // containers pass the current validator down.
                this.RegisterControls(c, c is IFormHost ? (IFormHost)c : validator);
            }
        }
    }

    private void OnControlLeave(System.Object sender, System.EventArgs e)
    {
        bool readOnlyTextbox = ((sender is System.Windows.Forms.TextBox) &&
            ((System.Windows.Forms.TextBox)sender).ReadOnly == true);
        if (!readOnlyTextbox)
        {
            ((System.Windows.Forms.Control)sender).BackColor = System.Drawing.SystemColors.Window;
        }
    }

    private void HandleClosingRequested(
        System.Object sender,
        System.Windows.Forms.FormClosingEventArgs e)
    {
        this.OnWindowClosing(e);
    }

    private void HandleSaved(
        System.Object sender,
        System.EventArgs e)
    {
        this.OnWindowSaved();
    }

    private void HandleLoad(System.Object sender, System.EventArgs e)
    {
        this.SetupControls();
    }

    private void SetupControls()
    {
        // Internal Handling
        this.RegisterControls(this, this);
        // With an empty banner the page stays transparent; otherwise it takes the app's middle
        // color setting.
        if (this.GetWindow().IsBannerEmpty() == true)
        {
            this.BackColor = System.Drawing.Color.Transparent;
        }
        else
        {
            this.BackColor = SOLMERENRoster.Properties.Settings.Default.AppMiddleColour;
        }

        this.Padding = this.GetContentPadding();
    }
}
