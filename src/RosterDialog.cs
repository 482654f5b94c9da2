/*
 * Hosts an item view inside a dialog that has a gradient background, a rounded banner panel, a row
 * of buttons and four stacked status panels. The constructor builds the designer layout, then
 * creates the status panels in the fixed order Error, Warning, Information, Hint; every show and
 * hide method relies on that order by index. Callers subscribe to save and closing notifications
 * through lock-free add and remove methods, and the form forwards its save click and its
 * FormClosing event to them. On Shown, the AppState flags and the item view's MappingAttribute
 * entries decide which buttons appear and what the accept button says, and choiceClicked records
 * the chosen step in AppState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using SOLMERENRoster.Properties;

internal sealed class RosterDialog : Form
{
    #region Fields

    /// <summary>
    /// Invocation lists filled by the Add/Remove handler methods below; saveClicked and
    /// formClosingClicked invoke them.
    /// </summary>
    EventHandler saved;
    FormClosingEventHandler formClosing;
    /// <summary>
    /// Start values only: OnPaintBackground overwrites both colours from settings on every paint.
    /// </summary>
    Color colour1, colour2;
    int gradientAngle;

    private IContainer components;
    private FlowLayoutPanel flowLayoutPanel;
    private System.Windows.Forms.Panel messagesPanel;
    private Button okButton;
    private Button saveButton;
    private Button cancelButton;
    private TableLayoutPanel tableLayoutPanel;
    private RoundedPanel selectPanel;
    private Button yesButton;
    private Button noButton;
    private System.Windows.Forms.Panel buttonsPanel;

    /// <summary>
    /// Indexed 0 to 3 as Error, Warning, Information, Hint; the Show/Hide methods hard-code these
    /// positions.
    /// </summary>
    StatusPanel[] iconMessage = null;

    #endregion


    #region  Constructors

    public RosterDialog()
    {
        colour1 = Color.SteelBlue;
        colour2 = Color.White;
        gradientAngle = 45;

        Load += formLoad;


        InitializeComponent();

        #region Add to FlowLayoutPanel:

        // WrapContents = True by default...
        this.flowLayoutPanel.WrapContents = false;


        // Array order must be: Error, Warning, Information and Hint...
        saveButton.Visible = true;
        // Created even at design time, so the Show/Hide methods never meet null entries; only
        // adding them to the table is skipped in the designer.
        this.iconMessage = new StatusPanel[] {
            new StatusPanel(MessageKind.Error),
            new StatusPanel(MessageKind.Warning),
            new StatusPanel(MessageKind.Information),
            new StatusPanel(MessageKind.Hint)
        };


        // Controls must be added only to the array order (above)...
        //
        if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
        {
            // Each panel goes into column 0 at a row equal to its array index, stacking Error
            // above Warning above Information above Hint.
            this.tableLayoutPanel.Controls.Add(iconMessage[0], 0, 0);
            this.tableLayoutPanel.Controls.Add(iconMessage[1], 0, 1);
            this.tableLayoutPanel.Controls.Add(iconMessage[2], 0, 2);
            this.tableLayoutPanel.Controls.Add(iconMessage[3], 0, 3);
        }
        #endregion


        // Events...
        Shown += new EventHandler(shown);
        // Settings.Default outlives this form, so Dispose must remove this subscription or the
        // settings object would keep the form reachable.
        Settings.Default.PropertyChanged += new PropertyChangedEventHandler(propertyChanged);
        // Double buffering with all painting in WM_PAINT keeps the full-form gradient from
        // flickering on resize.
        SetStyle(ControlStyles.UserPaint
            | ControlStyles.AllPaintingInWmPaint
            | ControlStyles.DoubleBuffer, true);
    }

    #endregion


    #region Events

    /// <summary>
    /// Lock-free add: reads the current list, builds a combined copy, and swaps it in only if no
    /// other thread replaced the field meanwhile; otherwise it retries with the newer list.
    /// </summary>
    public void AddSavedHandler(EventHandler savedHandler)
    {
        EventHandler handler = this.saved;
        EventHandler compareHandler;

        do
        {
            compareHandler = handler;
            EventHandler newHandler = (EventHandler)Delegate.Combine(compareHandler, savedHandler);
            handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.saved,
                                                                                 newHandler,
                                                                                 compareHandler);
        } while (handler != compareHandler);
    }

    /// <summary>
    /// Same retry loop as AddSavedHandler but with Delegate.Remove; removing a handler that is not
    /// in the list leaves the list unchanged.
    /// </summary>
    public void RemoveSavedHandler(EventHandler savedHandler)
    {
        EventHandler handler = this.saved;
        EventHandler compareHandler;

        do
        {
            compareHandler = handler;
            EventHandler newHandler = (EventHandler)Delegate.Remove(compareHandler, savedHandler);
            handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.saved,
                                                                                 newHandler,
                                                                                 compareHandler);
        } while (handler != compareHandler);
    }

    /// <summary>
    /// Mirrors AddSavedHandler for the closing handlers that formClosingClicked invokes.
    /// </summary>
    public void AddClosingRequestedHandler(FormClosingEventHandler formClosing)
    {
        FormClosingEventHandler handler = this.formClosing;
        FormClosingEventHandler compareHandler;

        do
        {
            compareHandler = handler;
            FormClosingEventHandler newHandler = (FormClosingEventHandler)Delegate.Combine(compareHandler, formClosing);
            handler = System.Threading.Interlocked.CompareExchange<FormClosingEventHandler>(ref this.formClosing,
                                                                                            newHandler,
                                                                                            compareHandler);
        } while (handler != compareHandler);
    }

    public void RemoveClosingRequestedHandler(FormClosingEventHandler formClosing)
    {
        FormClosingEventHandler handler = this.formClosing;
        FormClosingEventHandler compareHandler;

        do
        {
            compareHandler = handler;
            FormClosingEventHandler newHandler = (FormClosingEventHandler)Delegate.Remove(compareHandler, formClosing);
            handler = System.Threading.Interlocked.CompareExchange<FormClosingEventHandler>(ref this.formClosing,
                                                                                            newHandler,
                                                                                            compareHandler);
        } while (handler != compareHandler);
    }

    #endregion


    #region Public Methods

    /// <summary>
    /// Shows an error message, or a warning box when the form is not auto-sized.
    /// </summary>
    /// <param name="message">The wording of the message to be shown.</param>
    public void ShowErrorMessage(string message)
    {
        // Error text goes to a status panel only when the form is auto-sized; otherwise it becomes
        // a modal warning box, not an error box.
        if (AutoSize)
        {
            iconMessage[0].SetText(message);
            iconMessage[0].Visible = true;
        }
        else
            MessageDialogs.ShowWarning(message);
    }

    public void ShowFormattedError(string textKey)
    {
        // Looks the text up by key with no format arguments, then follows the same AutoSize rule
        // as ShowErrorMessage.
        ShowErrorMessage(LocalizedText.GetText(textKey, new string[0]));
    }

    /// <summary>
    /// Shows a warning message, or a warning box when the form is not auto-sized.
    /// </summary>
    /// <param name="message">The wording of the message to be shown.</param>
    public void ShowWarningMessage(string message)
    {
        if (AutoSize)
        {
            iconMessage[1].SetText(message);
            iconMessage[1].Visible = true;
        }
        else
            MessageDialogs.ShowWarning(message);
    }

    /// <summary>
    /// Returns the form so calls can be chained; HideWarningMessage returns nothing.
    /// </summary>
    public RosterDialog HideErrorMessage()
    {
        iconMessage[0].Visible = false;
        return this;
    }

    public void HideWarningMessage()
    {
        iconMessage[1].Visible = false;
    }

    /// <summary>
    /// Shows an information message.
    /// </summary>
    /// <param name="message">The wording of the message to be shown.</param>
    public void ShowInfoMessage(string message)
    {
        iconMessage[2].SetText(message);
        iconMessage[2].Visible = true;
    }

    public void ShowHintMessage(string message)
    {
        iconMessage[3].SetText(message);
        iconMessage[3].Visible = true;
    }

    public RosterDialog HideInfoMessage()
    {
        iconMessage[2].Visible = false;
        return this;
    }

    public RosterDialog HideHintMessage()
    {
        iconMessage[3].Visible = false;
        return this;
    }

    public void HideAllMessages()
    {
        iconMessage[0].Visible = false;
        iconMessage[1].Visible = false;
        iconMessage[2].Visible = false;
        iconMessage[3].Visible = false;
    }

    public void ClearStatus()
    {
        HideAllMessages();
    }

    /// <summary>
    /// A kind outside the four listed cases shows nothing.
    /// </summary>
    public void ShowMessage(MessageKind kind, string message)
    {
        switch (kind)
        {
            case MessageKind.Error:
                ShowErrorMessage(message);
                break;

            case MessageKind.Warning:
                ShowWarningMessage(message);
                break;

            case MessageKind.Information:
                ShowInfoMessage(message);
                break;

            case MessageKind.Hint:
                ShowHintMessage(message);
                break;
        }
    }

    /// <summary>
    /// Any key passed here is shown as an error.
    /// </summary>
    public void ShowMessage(string textKey)
    {
        ShowFormattedError(textKey);
    }

    public void AddToBanner(Control control)
    {
        selectPanel.Controls.Add(control);
    }

    public void InsertButton(Button button, int index)
    {
        // Add appends at the end, then SetChildIndex moves the button; the flow panel lays out in
        // child order, so index 0 puts it before okButton.
        flowLayoutPanel.Controls.Add(button);
        flowLayoutPanel.Controls.SetChildIndex(button, index);
    }

    public void AddButton(Button button, int index)
    {
        InsertButton(button, index);
    }

    public void SetMinimumSize(Size size)
    {
        // Also hides the banner panel, and SetPreferredSize inherits that side effect.
        selectPanel.Visible = false;
        MinimumSize = size;
    }

    public void SetPreferredSize(Size size)
    {
        SetMinimumSize(size);
    }

    /// <summary>
    /// A fixed-size window cannot be resized by the user; otherwise it gets a sizable border.
    /// </summary>
    public void SetFixedSize(bool value)
    {
        FormBorderStyle = value ? FormBorderStyle.FixedDialog : FormBorderStyle.Sizable;
    }

    /// <summary>
    /// Lays the window out again after its content showed or hid parts.
    /// </summary>
    public void RefreshLayout()
    {
        PerformLayout();
    }

    public bool IsFooterVisible()
    {
        return messagesPanel.Visible;
    }

    public void SetFooterVisible(bool value)
    {
        if (value == false)
        {
            messagesPanel.Hide();
        }

        messagesPanel.Visible = value;
    }

    public Button GetCloseButton()
    {
        return this.cancelButton;
    }

    public Button GetOkButton()
    {
        return this.okButton;
    }

    public Button GetSaveButton()
    {
        return this.saveButton;
    }

    /// <summary>
    /// Returns null when the banner has no child; a first child that is not a ValidatedUserControl
    /// makes the cast throw InvalidCastException.
    /// </summary>
    public ValidatedUserControl GetItemView()
    {
        if (this.selectPanel.HasChildren)
            return (ValidatedUserControl)this.selectPanel.Controls[0];

        return null;
    }

    public bool IsBannerEmpty()
    {
        // Answers from the banner's borderless setting, not from whether it holds a child, so
        // ApplyBannerBackground(true) makes it count as empty.
        return this.selectPanel.IsBorderless();
    }

    public void ApplyBannerBackground(bool value)
    {
        // True gives a transparent, borderless banner; false gives the warm gray fill with a
        // border.
        if (value)
            this.selectPanel.BackColor = Color.Transparent;
        else
            this.selectPanel.BackColor = Color.FromArgb(0xF4, 0xF3, 0xEE);
        
        this.selectPanel.SetBorderless(value);
    }

    #endregion


    #region Overrides

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        base.OnPaintBackground(e);

        // A zero-sized rectangle would make the LinearGradientBrush constructor fail, so painting
        // is skipped while the form has no area.
        if (Width > 0 && Height > 0)
        {
            Graphics g = e.Graphics;
            // Reread on every paint, so changed settings show at the next repaint without further
            // wiring.
            colour1 = Settings.Default.AppBackColour1;
            colour2 = Settings.Default.AppBackColour2;

            using (Brush mainBackBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, Width, Height),
                colour1, colour2, gradientAngle))
            {
                g.FillRectangle(mainBackBrush, new Rectangle(0, 0, Width, Height));
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        // A new delegate compares equal to the subscribed one because both have the same target
        // and method, so this removal works.
        Settings.Default.PropertyChanged -= new PropertyChangedEventHandler(propertyChanged);

        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    #endregion


    #region Event Procedures

    void saveClicked(object sender, EventArgs e)
    {
        if (saved != null)
            saved(sender, e);
    }

    /// <summary>
    /// Subscribers run first; if any cancelled the close while AppState is active, the pending step
    /// is reset to None so the cancelled step is not carried out.
    /// </summary>
    void formClosingClicked(object sender, FormClosingEventArgs e)
    {
        if (formClosing != null)
            formClosing(sender, e);

        if (e.Cancel && AppState.GetIsActive())
            AppState.SetPendingStep(AppState.AppCommand.None);
    }


    void propertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Reacts only to this one setting, and only while the form is shown with a height,
        // recolouring both the banner and the item view with the middle colour.
        if (e.PropertyName == "LookupEditOnlyOnEmptyTextBox" && Visible && this.Height > 0)
        {
            if (!IsBannerEmpty())
            {
                ValidatedUserControl itemView = GetItemView();
                Color middleColour = Settings.Default.AppMiddleColour;

                selectPanel.BackColor = middleColour;
                itemView.BackColor = middleColour;
            }
        }

    }

    void choiceClicked(object sender, EventArgs e)
    {
        // The handler runs after the button has set its designer DialogResult of OK, so setting
        // Cancel here replaces it before closing.
        if (sender == noButton)
        {
            AppState.SetPendingStep(AppState.AppCommand.Cancel);
            DialogResult = DialogResult.Cancel;
            Close();
            return;
        }

        if (sender == yesButton)
        {
            // A finished flow records Finish; otherwise it records Next. The OK button is then
            // clicked in code so the OK path runs.
            if (AppState.IsFinished())
                AppState.SetPendingStep(AppState.AppCommand.Finish);
            else
                AppState.SetPendingStep(AppState.AppCommand.Next);

            okButton.PerformClick();
        }
    }

    void shown(object sender, EventArgs e)
    {
        // Set-up initial state of messages panel button(s)...
        if (!AppState.GetIsActive())
        {
            yesButton.Visible = noButton.Visible = false;
        }
        else
        {
            // First picks the earliest mapping whose Target equals the current state or that is
            // not primary; it throws InvalidOperationException if none qualifies.
            MappingAttribute[] mappings = AttributeExtensions.GetAttributes<MappingAttribute>(GetItemView());
            MappingAttribute mapping = mappings.First(
                m => m.Target == AppState.GetState() || !m.IsPrimary);

            if (mapping.IsPrimary)
            {
                okButton.Visible = false;
                cancelButton.Visible = false;

                // Compares the state's underlying integer: a state value of 4 or more shows the No
                // button, and 3 or less hides it.
                noButton.Visible = ((int)AppState.GetState() > 3);
                AcceptButton = yesButton;

                // OkCancel labels the accept button Ok; OkCancelVerify labels it Next and focuses
                // it; other states keep the resource text.
                if (AppState.GetState() == DiagnosticLevel.OkCancel)
                    yesButton.Text = LocalizedText.LookupTextOther("Ok", new string[0]);
                else if (AppState.GetState() == DiagnosticLevel.OkCancelVerify)
                {
                    yesButton.Text = LocalizedText.LookupTextOther("Next", new string[0]);
                    yesButton.Focus();
                }

            }
            else
                yesButton.Visible = noButton.Visible = false;



            // A mapping label becomes a hint in the fourth status panel, even when the buttons
            // were hidden.
            if (!string.IsNullOrEmpty(mapping.Label))
                ShowMessage(MessageKind.Hint, LocalizedText.GetTextUnflagged(mapping.Label, new string[0]));
        }

        // Focus goes to the item view first, then to its active control if it has one, so the
        // caret lands inside the view.
        GetItemView().ApplyToolTips();
        GetItemView().Focus();

        if (GetItemView().GetActiveControl() != null)
            GetItemView().GetActiveControl().Focus();
    }

    void formLoad(object sender, EventArgs e)
    {
        selectPanel.BackColor = Settings.Default.AppMiddleColour;

        if (!IsBannerEmpty())
            selectPanel.Padding = new Padding(5, 10, 5, 10);

        if (!IsFooterVisible())
        {
            // Padding is a struct, so it is copied, changed and assigned back; changing
            // buttonsPanel.Padding.Bottom directly would not compile.
            Padding padding = buttonsPanel.Padding;
            padding.Bottom = 5;
            buttonsPanel.Padding = padding;
        }
    }
    #endregion


    #region Methods

    /// <summary>
    /// Builds the controls, applies localized resources by key, and wires clicks. The save button
    /// takes its resources and name under the key helpButton, so its resource entries must use that
    /// key. Layout stays suspended until every control is configured.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(RosterDialog));
        this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.okButton = new System.Windows.Forms.Button();
        this.saveButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.noButton = new System.Windows.Forms.Button();
        this.yesButton = new System.Windows.Forms.Button();
        this.messagesPanel = new System.Windows.Forms.Panel();
        this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.buttonsPanel = new System.Windows.Forms.Panel();
        this.selectPanel = new RoundedPanel();
        this.flowLayoutPanel.SuspendLayout();
        this.messagesPanel.SuspendLayout();
        this.buttonsPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // flowLayoutPanel
        // 
        resources.ApplyResources(this.flowLayoutPanel, "flowLayoutPanel");
        this.flowLayoutPanel.CausesValidation = false;
        this.flowLayoutPanel.Controls.Add(this.okButton);
        this.flowLayoutPanel.Controls.Add(this.saveButton);
        this.flowLayoutPanel.Controls.Add(this.cancelButton);
        this.flowLayoutPanel.Controls.Add(this.noButton);
        this.flowLayoutPanel.Controls.Add(this.yesButton);
        this.flowLayoutPanel.Name = "flowLayoutPanel";
        // 
        // okButton
        // 
        resources.ApplyResources(this.okButton, "okButton");
        this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okButton.Name = "okButton";
        this.okButton.UseVisualStyleBackColor = true;
        // 
        // saveButton
        // 
        resources.ApplyResources(this.saveButton, "helpButton");
        this.saveButton.Name = "helpButton";
        this.saveButton.UseVisualStyleBackColor = true;
        this.saveButton.Click += new System.EventHandler(this.saveClicked);
        // 
        // cancelButton
        // 
        resources.ApplyResources(this.cancelButton, "cancelButton");
        this.cancelButton.CausesValidation = false;
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.UseVisualStyleBackColor = true;
        // 
        // noButton
        // 
        resources.ApplyResources(this.noButton, "noButton");
        this.noButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.noButton.Name = "noButton";
        this.noButton.UseVisualStyleBackColor = true;
        this.noButton.Click += new System.EventHandler(this.choiceClicked);
        // 
        // yesButton
        // 
        resources.ApplyResources(this.yesButton, "yesButton");
        this.yesButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.yesButton.Name = "yesButton";
        this.yesButton.UseVisualStyleBackColor = true;
        this.yesButton.Click += new System.EventHandler(this.choiceClicked);
        // 
        // messagesPanel
        // 
        resources.ApplyResources(this.messagesPanel, "messagesPanel");
        this.messagesPanel.BackColor = System.Drawing.Color.Transparent;
        this.messagesPanel.CausesValidation = false;
        this.messagesPanel.Controls.Add(this.flowLayoutPanel);
        this.messagesPanel.Name = "messagesPanel";
        // 
        // tableLayoutPanel
        // 
        resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
        this.tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
        this.tableLayoutPanel.Name = "tableLayoutPanel";
        // 
        // buttonsPanel
        // 
        resources.ApplyResources(this.buttonsPanel, "buttonsPanel");
        this.buttonsPanel.BackColor = System.Drawing.Color.Transparent;
        this.buttonsPanel.Controls.Add(this.selectPanel);
        this.buttonsPanel.Name = "buttonsPanel";
        // 
        // selectPanel
        // 
        resources.ApplyResources(this.selectPanel, "selectPanel");
        this.selectPanel.BackColor = System.Drawing.Color.Transparent;
        this.selectPanel.SetCornerRadius(32);
        this.selectPanel.SetBorderless(false);
        this.selectPanel.Name = "selectPanel";
        // 
        // RosterDialog
        // 
        this.AcceptButton = this.okButton;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.Controls.Add(this.buttonsPanel);
        this.Controls.Add(this.tableLayoutPanel);
        this.Controls.Add(this.messagesPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ContentHostForm";
        this.ShowInTaskbar = false;
        this.FormClosing += new FormClosingEventHandler(formClosingClicked);
        this.flowLayoutPanel.ResumeLayout(false);
        this.messagesPanel.ResumeLayout(false);
        this.messagesPanel.PerformLayout();
        this.buttonsPanel.ResumeLayout(false);
        this.buttonsPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
}
