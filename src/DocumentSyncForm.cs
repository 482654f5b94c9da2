/*
 * Drives a multi-step wizard: it checks whether a document is registered with a remote service and
 * registers it under a new schedule name if not. It then loads which roster groups are already
 * selected, requests existing data for the checked groups and sends that data back. The current
 * step lives in the static myMode and the connection details in the static PageParameters, so
 * progress carries over to later instances of the control. EnablePageAfterUnlocked dispatches on
 * myMode to start a step, and each step shows the spinner and sends an XmlRequestBuilder request.
 * A callback then handles the reply: it runs OKToContinue, advances myMode and calls
 * SetLayoutByMode. The reset button and ResetStep return the wizard to the first step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

sealed class DocumentSyncForm : ValidatedUserControl
{
    /// <summary>
    /// Declaration order matters here: SetLayoutByMode and the Shown handler compare steps with
    /// &lt; and &gt;, so a new step must be placed where those comparisons still hold.
    /// </summary>
    enum SyncStep : int
    {
        CheckDocumentRegistered,
        Register,
        GettingListOfSchedules,
        GettingExistingDataForSync,
        Synchronise,
        Finished
    }

    private System.ComponentModel.IContainer components;
    private TableLayoutPanel gtbSelector;
    private Label lblDocRefTitle;
    private Label lblCompanyIDTitle;
    private Label lblPasswordTitle;
    private TextBox dtbCompanyID;
    private TextBox dtbDocRef;
    private TextBox dtbPassword;
    private FlowLayoutPanel ScrollControls;
    private Panel pnlDetails;
    private Label lblNewScheduleName;
    private TextBox dtbScheduleName;
    private Panel pnlSchedules;
    private CheckedListBox dlgPersonnel;
    private GroupBox grpStatus;
    private Label lblScheduleNameTitle;
    private Label lblStoreIDTitle;
    private Label lblStoreNameTitle;
    private Label lblStoreName;
    private Label lblStoreID;
    private Label lblScheduleName;
    private Button btnReset;
    private PictureBox picSpinner;
    private Label lblPleaseWait;
    private Panel panelAsync;

    /// <summary>
    /// Static, so a new instance starts at whatever step the previous one reached.
    /// </summary>
    static SyncStep myMode = SyncStep.CheckDocumentRegistered;

    /// <summary>
    /// Holds the document reference, company ID, derived key values and schedule title. Null means
    /// these are rebuilt from the text boxes on the next first-step request.
    /// </summary>
    static ShiftLabels PageParameters;

    /// <summary>
    /// Set from the server reply in SetCheckBoxesFromDialog and stays 0 until then.
    /// </summary>
    int maxSchedulesAllowed = 0;

    public DocumentSyncForm()
    {
        InitializeComponent();

        MasterFormTitle = FormatMessage(ResourceStrings.Get(2000389112), new string[0]);

        GetWindow().AcceptButton = GetHelpButton();

        GetHelpButton().Text = FormatMessage(ResourceStrings.Get(2000397223), new string[0]);

        GetOkButton().Visible = false;

        // which mode are we at?

        if (myMode == SyncStep.Register)
        {
            // A registration left half-done is not resumed: the wizard restarts from the check,
            // and the saved parameters are dropped.
            myMode = SyncStep.CheckDocumentRegistered;
            PageParameters = null;
        }

        SetLayoutByMode();

        #region Get List of Groups

        dlgPersonnel.Enabled = false;

        var personnel = GetConfiguration().GetGroups();

        // Template groups are left out, so only non-template groups can be checked and sent.
        foreach (RosterGroup p in personnel.Where(g => !g.IsTemplate()))
        {
            dlgPersonnel.Items.Add(new SelectableItem<RosterGroup>(p, p.GetName()));
        }

        #endregion

        var allTextBoxes = GetValidatedControls();

        // Only these four text boxes are added to the validated controls handled by
        // ValidateControlCore.
        allTextBoxes.AddRange(new Control[] { dtbDocRef, dtbCompanyID, dtbPassword, dtbScheduleName });

        GetWindow().Shown += delegate
        {
            // Any saved step after Register, including Synchronise and Finished, refills the
            // status labels from the saved parameters. It then restarts at fetching the schedule
            // list as soon as the window appears.
            if (myMode > SyncStep.Register)
            {
                lblStoreName.Text = PageParameters.GetName();
                lblStoreID.Text = PageParameters.GetDescription();
                lblScheduleName.Text = PageParameters.GetNotes();

                myMode = SyncStep.GettingListOfSchedules;

                StartStepTwoGetListOfSchedules();
            }
        };
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.gtbSelector = new TableLayoutPanel();
        this.dtbCompanyID = new TextBox();
        this.dtbDocRef = new TextBox();
        this.lblDocRefTitle = new Label();
        this.lblCompanyIDTitle = new Label();
        this.lblPasswordTitle = new Label();
        this.dtbPassword = new TextBox();
        this.ScrollControls = new FlowLayoutPanel();
        this.grpStatus = new GroupBox();
        this.btnReset = new Button();
        this.lblScheduleName = new Label();
        this.lblStoreID = new Label();
        this.lblStoreName = new Label();
        this.lblScheduleNameTitle = new Label();
        this.lblStoreIDTitle = new Label();
        this.lblStoreNameTitle = new Label();
        this.panelAsync = new Panel();
        this.picSpinner = new PictureBox();
        this.lblPleaseWait = new Label();
        this.pnlDetails = new Panel();
        this.lblNewScheduleName = new Label();
        this.dtbScheduleName = new TextBox();
        this.pnlSchedules = new Panel();
        this.dlgPersonnel = new CheckedListBox();
        this.gtbSelector.SuspendLayout();
        this.ScrollControls.SuspendLayout();
        this.grpStatus.SuspendLayout();
        this.panelAsync.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picSpinner)).BeginInit();
        this.pnlDetails.SuspendLayout();
        this.pnlSchedules.SuspendLayout();
        this.SuspendLayout();
        // 
        // gtbSelector
        // 
        this.gtbSelector.ColumnCount = 2;
        this.gtbSelector.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
        this.gtbSelector.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.gtbSelector.Controls.Add(this.dtbCompanyID, 1, 1);
        this.gtbSelector.Controls.Add(this.dtbDocRef, 1, 0);
        this.gtbSelector.Controls.Add(this.lblDocRefTitle, 0, 0);
        this.gtbSelector.Controls.Add(this.lblCompanyIDTitle, 0, 1);
        this.gtbSelector.Controls.Add(this.lblPasswordTitle, 0, 2);
        this.gtbSelector.Controls.Add(this.dtbPassword, 1, 2);
        this.gtbSelector.Location = new System.Drawing.Point(3, 155);
        this.gtbSelector.Name = ResourceStrings.Get(2000389098);
        this.gtbSelector.RowCount = 4;
        this.gtbSelector.RowStyles.Add(new RowStyle());
        this.gtbSelector.RowStyles.Add(new RowStyle());
        this.gtbSelector.RowStyles.Add(new RowStyle());
        this.gtbSelector.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        this.gtbSelector.Size = new System.Drawing.Size(229, 81);
        this.gtbSelector.TabIndex = 0;
        // 
        // dtbCompanyID
        // 
        this.dtbCompanyID.Location = new System.Drawing.Point(103, 29);
        this.dtbCompanyID.MaxLength = 20;
        this.dtbCompanyID.Name = ResourceStrings.Get(2000388895);
        this.dtbCompanyID.Size = new System.Drawing.Size(94, 20);
        this.dtbCompanyID.TabIndex = 1;
        // 
        // dtbDocRef
        // 
        this.dtbDocRef.Location = new System.Drawing.Point(103, 3);
        this.dtbDocRef.MaxLength = 10;
        this.dtbDocRef.Name = ResourceStrings.Get(2000388878);
        this.dtbDocRef.Size = new System.Drawing.Size(94, 20);
        this.dtbDocRef.TabIndex = 0;
        // 
        // lblDocRefTitle
        // 
        this.lblDocRefTitle.AutoSize = true;
        this.lblDocRefTitle.BackColor = System.Drawing.Color.Transparent;
        this.lblDocRefTitle.Location = new System.Drawing.Point(3, 0);
        this.lblDocRefTitle.Name = ResourceStrings.Get(2000292361);
        this.lblDocRefTitle.Size = new System.Drawing.Size(47, 13);
        this.lblDocRefTitle.TabIndex = 26;
        this.lblDocRefTitle.Text = ResourceStrings.Get(2000388924);
        // 
        // lblCompanyIDTitle
        // 
        this.lblCompanyIDTitle.AutoSize = true;
        this.lblCompanyIDTitle.BackColor = System.Drawing.Color.Transparent;
        this.lblCompanyIDTitle.Location = new System.Drawing.Point(3, 26);
        this.lblCompanyIDTitle.Name = ResourceStrings.Get(2000292410);
        this.lblCompanyIDTitle.Size = new System.Drawing.Size(33, 13);
        this.lblCompanyIDTitle.TabIndex = 27;
        this.lblCompanyIDTitle.Text = ResourceStrings.Get(2000293252);
        // 
        // lblPasswordTitle
        // 
        this.lblPasswordTitle.AutoSize = true;
        this.lblPasswordTitle.BackColor = System.Drawing.Color.Transparent;
        this.lblPasswordTitle.Location = new System.Drawing.Point(3, 52);
        this.lblPasswordTitle.Name = ResourceStrings.Get(2000322068);
        this.lblPasswordTitle.Size = new System.Drawing.Size(53, 13);
        this.lblPasswordTitle.TabIndex = 28;
        this.lblPasswordTitle.Text = ResourceStrings.Get(2000388908);
        // 
        // dtbPassword
        // 
        this.dtbPassword.Location = new System.Drawing.Point(103, 55);
        this.dtbPassword.MaxLength = 20;
        this.dtbPassword.Name = ResourceStrings.Get(2000321106);
        this.dtbPassword.PasswordChar = '*';
        this.dtbPassword.Size = new System.Drawing.Size(94, 20);
        this.dtbPassword.TabIndex = 2;
        // 
        // ScrollControls
        // 
        this.ScrollControls.AutoSize = true;
        this.ScrollControls.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.ScrollControls.Controls.Add(this.grpStatus);
        this.ScrollControls.Controls.Add(this.panelAsync);
        this.ScrollControls.Controls.Add(this.gtbSelector);
        this.ScrollControls.Controls.Add(this.pnlDetails);
        this.ScrollControls.Controls.Add(this.pnlSchedules);
        this.ScrollControls.FlowDirection = FlowDirection.TopDown;
        this.ScrollControls.Location = new System.Drawing.Point(3, 13);
        this.ScrollControls.Name = ResourceStrings.Get(2000292121);
        this.ScrollControls.Size = new System.Drawing.Size(327, 428);
        this.ScrollControls.TabIndex = 0;
        // 
        // grpStatus
        // 
        this.grpStatus.Controls.Add(this.btnReset);
        this.grpStatus.Controls.Add(this.lblScheduleName);
        this.grpStatus.Controls.Add(this.lblStoreID);
        this.grpStatus.Controls.Add(this.lblStoreName);
        this.grpStatus.Controls.Add(this.lblScheduleNameTitle);
        this.grpStatus.Controls.Add(this.lblStoreIDTitle);
        this.grpStatus.Controls.Add(this.lblStoreNameTitle);
        this.grpStatus.Location = new System.Drawing.Point(3, 3);
        this.grpStatus.Name = ResourceStrings.Get(2000388959);
        this.grpStatus.Size = new System.Drawing.Size(308, 100);
        this.grpStatus.TabIndex = 2;
        this.grpStatus.TabStop = false;
        this.grpStatus.Text = ResourceStrings.Get(2000388985);
        // 
        // btnReset
        // 
        this.btnReset.Location = new System.Drawing.Point(175, 21);
        this.btnReset.Name = ResourceStrings.Get(2000388762);
        this.btnReset.Size = new System.Drawing.Size(128, 23);
        this.btnReset.TabIndex = 35;
        this.btnReset.Text = ResourceStrings.Get(2000388785);
        this.btnReset.UseVisualStyleBackColor = true;
        this.btnReset.Visible = false;
        this.btnReset.Click += new EventHandler(this.btnReset_Click);
        // 
        // lblScheduleName
        // 
        this.lblScheduleName.AutoSize = true;
        this.lblScheduleName.BackColor = System.Drawing.Color.Transparent;
        this.lblScheduleName.Location = new System.Drawing.Point(100, 74);
        this.lblScheduleName.Name = ResourceStrings.Get(2000388783);
        this.lblScheduleName.Size = new System.Drawing.Size(0, 13);
        this.lblScheduleName.TabIndex = 34;
        // 
        // lblStoreID
        // 
        this.lblStoreID.AutoSize = true;
        this.lblStoreID.BackColor = System.Drawing.Color.Transparent;
        this.lblStoreID.Location = new System.Drawing.Point(100, 51);
        this.lblStoreID.Name = ResourceStrings.Get(2000388828);
        this.lblStoreID.Size = new System.Drawing.Size(0, 13);
        this.lblStoreID.TabIndex = 33;
        // 
        // lblStoreName
        // 
        this.lblStoreName.AutoSize = true;
        this.lblStoreName.BackColor = System.Drawing.Color.Transparent;
        this.lblStoreName.Location = new System.Drawing.Point(100, 26);
        this.lblStoreName.Name = ResourceStrings.Get(2000388815);
        this.lblStoreName.Size = new System.Drawing.Size(0, 13);
        this.lblStoreName.TabIndex = 32;
        // 
        // lblScheduleNameTitle
        // 
        this.lblScheduleNameTitle.AutoSize = true;
        this.lblScheduleNameTitle.BackColor = System.Drawing.Color.Transparent;
        this.lblScheduleNameTitle.Location = new System.Drawing.Point(9, 74);
        this.lblScheduleNameTitle.Name = ResourceStrings.Get(2000322430);
        this.lblScheduleNameTitle.Size = new System.Drawing.Size(59, 13);
        this.lblScheduleNameTitle.TabIndex = 31;
        this.lblScheduleNameTitle.Text = ResourceStrings.Get(2000388861);
        // 
        // lblStoreIDTitle
        // 
        this.lblStoreIDTitle.AutoSize = true;
        this.lblStoreIDTitle.BackColor = System.Drawing.Color.Transparent;
        this.lblStoreIDTitle.Location = new System.Drawing.Point(9, 51);
        this.lblStoreIDTitle.Name = ResourceStrings.Get(2000322411);
        this.lblStoreIDTitle.Size = new System.Drawing.Size(33, 13);
        this.lblStoreIDTitle.TabIndex = 30;
        this.lblStoreIDTitle.Text = ResourceStrings.Get(2000293252);
        // 
        // lblStoreNameTitle
        // 
        this.lblStoreNameTitle.AutoSize = true;
        this.lblStoreNameTitle.BackColor = System.Drawing.Color.Transparent;
        this.lblStoreNameTitle.Location = new System.Drawing.Point(9, 26);
        this.lblStoreNameTitle.Name = ResourceStrings.Get(2000322495);
        this.lblStoreNameTitle.Size = new System.Drawing.Size(47, 13);
        this.lblStoreNameTitle.TabIndex = 29;
        this.lblStoreNameTitle.Text = ResourceStrings.Get(2000388924);
        // 
        // panelAsync
        // 
        this.panelAsync.Controls.Add(this.picSpinner);
        this.panelAsync.Controls.Add(this.lblPleaseWait);
        this.panelAsync.Location = new System.Drawing.Point(3, 109);
        this.panelAsync.Name = ResourceStrings.Get(2000388845);
        this.panelAsync.Size = new System.Drawing.Size(200, 40);
        this.panelAsync.TabIndex = 3;
        this.panelAsync.Visible = false;
        // 
        // picSpinner
        // 
        this.picSpinner.Image = ImageResources.ResourceBitmap05();
        this.picSpinner.Location = new System.Drawing.Point(141, 4);
        this.picSpinner.Name = ResourceStrings.Get(2000388622);
        this.picSpinner.Size = new System.Drawing.Size(38, 36);
        this.picSpinner.TabIndex = 37;
        this.picSpinner.TabStop = false;
        // 
        // lblPleaseWait
        // 
        this.lblPleaseWait.AutoSize = true;
        this.lblPleaseWait.Location = new System.Drawing.Point(9, 13);
        this.lblPleaseWait.Name = ResourceStrings.Get(2000388670);
        this.lblPleaseWait.Size = new System.Drawing.Size(116, 13);
        this.lblPleaseWait.TabIndex = 36;
        this.lblPleaseWait.Text = ResourceStrings.Get(2000388652);
        // 
        // pnlDetails
        // 
        this.pnlDetails.Controls.Add(this.lblNewScheduleName);
        this.pnlDetails.Controls.Add(this.dtbScheduleName);
        this.pnlDetails.Location = new System.Drawing.Point(3, 242);
        this.pnlDetails.Name = ResourceStrings.Get(2000388687);
        this.pnlDetails.Size = new System.Drawing.Size(321, 39);
        this.pnlDetails.TabIndex = 0;
        // 
        // lblNewScheduleName
        // 
        this.lblNewScheduleName.AutoSize = true;
        this.lblNewScheduleName.BackColor = System.Drawing.Color.Transparent;
        this.lblNewScheduleName.Location = new System.Drawing.Point(3, 8);
        this.lblNewScheduleName.Name = ResourceStrings.Get(2000322553);
        this.lblNewScheduleName.Size = new System.Drawing.Size(87, 13);
        this.lblNewScheduleName.TabIndex = 30;
        this.lblNewScheduleName.Text = ResourceStrings.Get(2000388705);
        // 
        // dtbScheduleName
        // 
        this.dtbScheduleName.Location = new System.Drawing.Point(103, 5);
        this.dtbScheduleName.MaxLength = 30;
        this.dtbScheduleName.Name = ResourceStrings.Get(2000388501);
        this.dtbScheduleName.Size = new System.Drawing.Size(189, 20);
        this.dtbScheduleName.TabIndex = 31;
        // 
        // pnlSchedules
        // 
        this.pnlSchedules.Controls.Add(this.dlgPersonnel);
        this.pnlSchedules.Location = new System.Drawing.Point(3, 287);
        this.pnlSchedules.Name = ResourceStrings.Get(2000388495);
        this.pnlSchedules.Size = new System.Drawing.Size(292, 138);
        this.pnlSchedules.TabIndex = 1;
        // 
        // dlgPersonnel
        // 
        this.dlgPersonnel.CheckOnClick = true;
        this.dlgPersonnel.FormattingEnabled = true;
        this.dlgPersonnel.Location = new System.Drawing.Point(6, 12);
        this.dlgPersonnel.Name = ResourceStrings.Get(2000388518);
        this.dlgPersonnel.Size = new System.Drawing.Size(146, 109);
        this.dlgPersonnel.TabIndex = 0;
        // 
        // DocumentSyncForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.ScrollControls);
        this.Name = ResourceStrings.Get(2000388571);
        this.Padding = new Padding(0, 0, 15, 0);
        this.Size = new System.Drawing.Size(348, 444);
        this.gtbSelector.ResumeLayout(false);
        this.gtbSelector.PerformLayout();
        this.ScrollControls.ResumeLayout(false);
        this.grpStatus.ResumeLayout(false);
        this.grpStatus.PerformLayout();
        this.panelAsync.ResumeLayout(false);
        this.panelAsync.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picSpinner)).EndInit();
        this.pnlDetails.ResumeLayout(false);
        this.pnlDetails.PerformLayout();
        this.pnlSchedules.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Clears the shared state without an instance; unlike the reset button, it touches no
    /// controls.
    /// </summary>
    public static void ResetStep()
    {
        myMode = SyncStep.CheckDocumentRegistered;
        PageParameters = null;
    }

    protected override void EnablePageAfterUnlocked()
    {
        base.EnablePageAfterUnlocked();

        GetWindow().HideAllMessages();

        // Each case starts the asynchronous request for the current step. Synchronise and Finished
        // reach the default case and throw, with the mode appended to the message.
        switch (myMode)
        {
            case SyncStep.CheckDocumentRegistered:
                StartStepOneCheckDocumentRegistered();
                break;
            case SyncStep.Register:
                StartStepOneRegister();
                break;
            case SyncStep.GettingListOfSchedules:
                StartStepTwoGetListOfSchedules();
                break;
            case SyncStep.GettingExistingDataForSync:
                StartStepThreeGetExistingDataForSync();
                break;
            default:
                throw new Exception(ResourceStrings.Get(2000388594) + myMode);
        }
    }

    protected override bool ValidateControlCore(Control ctrl, out string reason)
    {
        string message = string.Empty;
        string insertText = null;

        // In the first step only the three login boxes are checked, and in Register only the
        // schedule name. In any later step every control passes.
        if (myMode == SyncStep.CheckDocumentRegistered)
        {
            if (ctrl == dtbCompanyID && ComboHelper.IsMissing(dtbCompanyID))
            {
                message = ResourceStrings.Get(2000388583);
            }
            else if (ctrl == dtbDocRef && ComboHelper.IsMissing(dtbDocRef))
            {
                message = ResourceStrings.Get(2000389112);
            }
            else if (ctrl == dtbPassword && ComboHelper.IsMissing(dtbPassword))
            {
                message = ResourceStrings.Get(2000388369);
            }
        }
        else if (myMode == SyncStep.Register && ctrl == dtbScheduleName && ComboHelper.IsMissing(dtbScheduleName))
        {
            message = ResourceStrings.Get(2000388355);
        }

        if (message != string.Empty)
        {
            // insertText is always null here, so the message gets a single null argument.
            reason = LocalizedText.GetText(message, new string[] { insertText });

            return false;
        }

        reason = string.Empty;

        return true;
    }

    void btnReset_Click(object sender, EventArgs e)
    {
        // Clearing PageParameters makes GetLocalParameters re-read the boxes on the next check.
        PageParameters = null;
        myMode = SyncStep.CheckDocumentRegistered;

        var controls = new List<Control>();

        controls.Add(dtbDocRef);
        controls.Add(dtbCompanyID);
        controls.Add(dtbPassword);
        controls.Add(dtbScheduleName);

        foreach (Control ctrl in controls)
        {
            ctrl.Text = string.Empty;
        }

        GetWindow().HideAllMessages();

        SetLayoutByMode();
    }

    void GetLocalParameters()
    {
        // The last 24 characters of the text returned by TextCleaner.Clean are stored as the room,
        // and the encrypted result as the category. If that text is shorter than 24 characters,
        // Substring throws ArgumentOutOfRangeException.
        var password = TextCleaner.Clean(dtbPassword.Text, ResourceStrings.Get(2000388365));
        var iv = password.Substring(password.Length - 24);
        var key = SecretStore.Encrypt(password, iv, ResourceStrings.Get(2000331220));

        var parameters = new ShiftLabels();

        parameters.SetName(dtbDocRef.Text);
        parameters.SetDescription(dtbCompanyID.Text);
        parameters.SetCategory(key);
        parameters.SetRoom(iv);

        PageParameters = parameters;
    }

    bool OKToContinue(ValidationReport message)
    {
        // A reply whose context is not a ReportSettings counts as success. A ReportSettings
        // context always means failure, and an error is shown.
        ReportSettings result = message.GetContext() as ReportSettings;

        if (result == null)
        {
            return true;
        }

        string errorMessage = string.Empty;

        // A non-empty footer is shown as it is. Otherwise the title is matched against known
        // status values, and any other value gets a generic message.
        if (!string.IsNullOrEmpty(result.GetFooter()))
        {
            errorMessage = result.GetFooter();
        }
        else
        {
            string status = result.GetTitle();

            if (status == ResourceStrings.Get(2000388437))
            {
                errorMessage = LocalizedText.GetText(ResourceStrings.Get(2000388231), new string[0]);
            }
            else if (status == ResourceStrings.Get(2000388464))
            {
                errorMessage = LocalizedText.GetText(ResourceStrings.Get(2000388273), new string[]
                {
                    result.GetAttributes()[ResourceStrings.Get(2000354348)],
                    ResourceStrings.Get(2000336770)
                });
            }
            else if (status == ResourceStrings.Get(2000388448))
            {
                errorMessage = LocalizedText.GetText(ResourceStrings.Get(2000388259), new string[0]);
            }
            else if (status == ResourceStrings.Get(2000293296))
            {
                errorMessage = LocalizedText.GetText(ResourceStrings.Get(2000388269), new string[]
                {
                    ResourceStrings.Get(2000336770),
                    ResourceStrings.Get(2000339015)
                });
            }
            else
            {
                errorMessage = LocalizedText.GetText(ResourceStrings.Get(2000388319), new string[]
                {
                    ResourceStrings.Get(2000336770),
                    ResourceStrings.Get(2000339015)
                });
            }
        }

        GetWindow().ShowErrorMessage(errorMessage);

        return false;
    }

    #region Mode 1 - Check the Document is registered

    void StartStepOneCheckDocumentRegistered()
    {
        // Parameters are built once and then reused, so a retry rebuilds them only because the
        // failure paths set them to null.
        if (PageParameters == null)
        {
            GetLocalParameters();
        }

        // Show a spinner while the request runs

        panelAsync.Show();

        var checker = new XmlRequestBuilder();
        checker.SendSettings(PageParameters, GetConfiguration().GetDeviceId().ToString(), delegate(ValidationReport result)
        {
            // Remove the spinner

            panelAsync.Hide();

            // On failure the parameters are dropped so the next attempt re-reads the text boxes,
            // and myMode stays at the first step.
            if (!OKToContinue(result))
            {
                PageParameters = null;
                return;
            }

            lblStoreName.Text = PageParameters.GetName();
            lblStoreID.Text = PageParameters.GetDescription();

            ReportOptions2 options = result.GetContext() as ReportOptions2;

            // There are three outcomes. An enabled flag shows an error, clears the parameters and
            // stays on the first step. A visible flag supplies the schedule title, which is kept
            // in the notes, and the list is fetched immediately. Otherwise the user must name a
            // new schedule in Register mode.
            if (options.GetIsEnabled())
            {
                GetWindow().ShowFormattedError(ResourceStrings.Get(2000388347));
                PageParameters = null;
            }
            else if (options.GetIsVisible())
            {
                lblScheduleName.Text = options.GetTitle();
                PageParameters.SetNotes(options.GetTitle());
                myMode = SyncStep.GettingListOfSchedules;

                StartStepTwoGetListOfSchedules();
            }
            else
            {
                lblScheduleName.Text = string.Empty;
                myMode = SyncStep.Register;
            }

            SetLayoutByMode();

            // The schedule-name box is visible only in Register mode, so focus moves there only
            // when a name is needed.
            if (dtbScheduleName.Visible) dtbScheduleName.Focus();
        });
    }

    #endregion

    #region Mode 2 - Register the schedule and offer the existing Schedule(s)

    void StartStepOneRegister()
    {
        // Nothing is sent unless validation passes; in this mode ValidateControlCore only rejects
        // an empty schedule name.
        if (IsFormValid())
        {
            panelAsync.Show();

            var register = new XmlRequestBuilder();
            register.SendNamedSetting(PageParameters, GetConfiguration().GetDeviceId().ToString(), dtbScheduleName.Text, OnRegistered);
        }
    }

    void OnRegistered(ValidationReport result)
    {
        panelAsync.Hide();

        if (OKToContinue(result))
        {
            TextPair2 registration = result.GetContext() as TextPair2;

            lblScheduleName.Text = registration.GetFirst();

            // Set before the list arrives. SetCheckBoxesFromDialog moves on to the next step once
            // it succeeds.
            myMode = SyncStep.GettingListOfSchedules;

            SetLayoutByMode();

            StartStepTwoGetListOfSchedules();
        }
    }

    void StartStepTwoGetListOfSchedules()
    {
        panelAsync.Show();

        var register = new XmlRequestBuilder();
        register.SendConfig(PageParameters, GetConfiguration().GetDeviceId().ToString(), SetCheckBoxesFromDialog);
    }

    void SetCheckBoxesFromDialog(ValidationReport message)
    {
        panelAsync.Hide();

        if (OKToContinue(message))
        {
            SelectionState dialog = (SelectionState)message.GetContext();

            dlgPersonnel.Enabled = true;

            // Each group is ticked when its ID, as a string, appears in the server's selected
            // items, and every other group is unticked. For example, a group with ID 7 is ticked
            // if "7" is in the list.
            for (int i = 0; i < dlgPersonnel.Items.Count; i++)
            {
                SelectableItem<RosterGroup> currentSelection = dlgPersonnel.Items[i] as SelectableItem<RosterGroup>;

                bool checked_or_ticked = dialog.GetSelectedItems().Contains(currentSelection.GetValue().GetId().ToString());

                dlgPersonnel.SetItemChecked(i, checked_or_ticked);
            }

            // The server's selected index becomes the limit on how many groups may be checked in
            // step three.
            maxSchedulesAllowed = dialog.GetSelectedIndex();

            myMode = SyncStep.GettingExistingDataForSync;

            SetLayoutByMode();
        }
    }

    #endregion

    #region Mode 3 - Get existing data for the chosen schedules

    void StartStepThreeGetExistingDataForSync()
    {
        string message;

        // Example: with a limit of 2 and three groups checked, an error naming 2 is shown and no
        // request is sent. Checking no groups passes and sends an empty list.
        if (dlgPersonnel.CheckedItems.Count > maxSchedulesAllowed)
        {
            string text = ResourceStrings.Get(2000388297);

            message = LocalizedText.GetText(text, new string[] { maxSchedulesAllowed.ToString() });

            GetWindow().ShowErrorMessage(message);

            return;
        }

        panelAsync.Show();

        var sync = new XmlRequestBuilder();

        List<String> selectedGroupIDs = new List<string>();

        foreach (Object checkedGroup in dlgPersonnel.CheckedItems)
        {
            // IDs are sent as strings, the same form SetCheckBoxesFromDialog compares against.
            selectedGroupIDs.Add((checkedGroup as SelectableItem<RosterGroup>).GetValue().GetId().ToString());
        }

        sync.SendListRequest(PageParameters, GetConfiguration(), selectedGroupIDs, SendRequestForExistingData);
    }

    void SendRequestForExistingData(ValidationReport result)
    {
        panelAsync.Hide();

        if (OKToContinue(result))
        {
            // The mode moves to Synchronise before the document is sent, so
            // EnablePageAfterUnlocked would throw rather than start another step while this send
            // is outstanding.
            myMode = SyncStep.Synchronise;

            // The reply's context must be an XmlDocument, which is passed straight to
            // SendDocument.
            var exportData = (XmlDocument)result.GetContext();

            var stream = new XmlRequestBuilder();

            stream.SendDocument(PageParameters, exportData, OnSynchComplete);

            SetLayoutByMode();
        }
    }

    #endregion

    #region Mode 4

    void OnSynchComplete(ValidationReport result)
    {
        panelAsync.Hide();

        if (OKToContinue(result))
        {
            GetWindow().HideAllMessages();

            GetWindow().ShowInfoMessage(LocalizedText.GetTextUnflagged(ResourceStrings.Get(2000388583), new string[0]));

            // Finished hides the help button in SetLayoutByMode.
            myMode = SyncStep.Finished;

            SetLayoutByMode();
        }
        else
        {
            // A failed send returns to the data-fetch step, so the next unlock re-runs step three
            // with the same checked groups.
            myMode = SyncStep.GettingExistingDataForSync;
        }
    }

    #endregion

    #region Layout & Visibility

    void SetLayoutByMode()
    {
        ScrollControls.SuspendLayout();

        // Every child, including the spinner panel, is hidden first; then only the panels for the
        // current step are shown.
        foreach (Control ctrl in ScrollControls.Controls)
        {
            ctrl.Visible = false;
        }

        gtbSelector.Visible = myMode == SyncStep.CheckDocumentRegistered;
        pnlDetails.Visible = myMode == SyncStep.Register;
        // Example: in GettingListOfSchedules and every later step, the status box and group list
        // are shown while the login grid and name panel stay hidden.
        pnlSchedules.Visible = myMode > SyncStep.Register;
        grpStatus.Visible = myMode > SyncStep.Register;

        ScrollControls.ResumeLayout(true);

        // Only the step that starts the data fetch gets a different help-button caption.
        if (myMode == SyncStep.GettingExistingDataForSync)
        {
            GetHelpButton().Text = FormatMessage(ResourceStrings.Get(2000388583), new string[0]);
        }
        else
        {
            GetHelpButton().Text = FormatMessage(ResourceStrings.Get(2000397223), new string[0]);
        }

        // From Finished onward the help button is hidden and the cancel button gets a new caption.
        GetHelpButton().Visible = myMode < SyncStep.Finished;

        if (!GetHelpButton().Visible)
        {
            GetCancelButton().Text = FormatMessage(ResourceStrings.Get(2000393398), new string[0]);
        }
    }

    #endregion
}
