using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SOLMERENRoster.Properties;

/// <summary>
/// Displays and edits the details of the selected record.
/// </summary>
sealed partial class RecordEditForm : TextFormatPanel, IFormHost
{
    /// <summary>
    /// True while the first name is being copied into the account name field.
    /// </summary>
    bool m_CopyingFirstName;

    /// <summary>
    /// Whether the account name follows the first name automatically.
    /// </summary>
    bool m_UpdatingAccountNameAutomatically = true;

    bool m_CurrencySymbolAdded;

    /// <summary>
    /// List of all controls that are required.
    /// </summary>
    IEnumerable<Control> m_RequiredControls;

    Controller m_Controller;

    ReportFilter m_LoadedRecord;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public RecordEditForm() 
    {
        InitializeComponent();
        m_FirstNameColumn.MaxLength = 30;
        m_LastNameColumn.MaxLength = 30;
        m_AccountNameColumn.MaxLength = 30;
        m_NotesColumn.MaxLength = 1000;
        m_JoinDateColumn.CustomFormat = DateTimeExtensions.GetDateFormat(DateFormat.LongDate);
        RequiredControls = new Control[] { m_FirstNameColumn, m_LastNameColumn, m_AccountNameColumn, m_PhoneColumn };
        m_AccountBalanceColumn.Maximum = 100000;
        m_AccountInClassBalanceColumn.Maximum = 100000;
        m_PhoneColumn.MaxLength = 255;
        m_KeyFobColumn.MaxLength = 20;
        m_PermissionColumn.MaxLength = 200;
        // Both balance rows show the same currency symbol from the settings.
        m_ClassCurrencyLabel.Text = m_DatabaseCurrencyLabel.Text = Settings.Default.CurrencySymbol;
        m_FirstNameColumn.TextChanged += (s, e) =>
            {
                // Set before assigning so the TextChanged this raises on the account name reaches
                // FormattedName_Changed with the flag on and does not stop the automatic
                // following.
                m_CopyingFirstName = true;
                if (m_UpdatingAccountNameAutomatically)
                    m_AccountNameColumn.Text = m_FirstNameColumn.Text;
                m_CopyingFirstName = false;
        };
        // Added after InitializeComponent, so the designer's ControlValueChanged handler on the
        // same event runs first.
        m_AccountNameColumn.TextChanged += FormattedName_Changed;
    }

    /// <summary>
    /// All of the controls that require input before the entry can be completed.
    /// </summary>
    IEnumerable<Control> RequiredControls
    {
        get{return m_RequiredControls;}
        set{m_RequiredControls = value;}
    }

    /// <summary>
    /// Access to the current record.
    /// </summary>
    /// <returns>The current record.</returns>
    ReportFilter CurrentName()
    {
        return GetController().GetCurrentRecord();
    }

    /// <summary>
    /// Returns the current document.
    /// </summary>
    /// <returns></returns>
    Document2 CurrentDocument()
    {
        return GetController().GetDocument();
    }

    /// <summary>
    /// Return whether the current record is a new one.
    /// </summary>
    /// <returns>Whether the current record is new.</returns>
    bool IsNewName()
    {
        // A null current record means the panel is entering a new entry.
        return CurrentName() == null;
    }

    public Controller GetController()
    {
        return m_Controller;
    }

    public void SetController(Controller controller)
    {
        m_Controller = controller;
    }

    /// <summary>
    /// The record that was added by the last save of a new entry.
    /// </summary>
    public ReportFilter GetLoadedRecord()
    {
        return m_LoadedRecord;
    }

    void SetLoadedRecord(ReportFilter record)
    {
        m_LoadedRecord = record;
    }

    /// <summary>
    /// Returns whether the first, last and account name fields are all empty.
    /// </summary>
    public bool HasRequiredFields()
    {
        return ComboHelper.IsEmpty(m_FirstNameColumn) && ComboHelper.IsEmpty(m_LastNameColumn) && ComboHelper.IsEmpty(m_AccountNameColumn);
    }

    /// <summary>
    /// Fill the controls from the current record, or clear them for a new one.
    /// </summary>
    public void LoadFromRecord()
    {
        // Must run before SelectedIndex is set below. Setting the index on an empty payment-mode
        // list throws ArgumentOutOfRangeException.
        InitialiseCurrencyList();
        // Cleared on every load, so GetLoadedRecord reports only a record added since this load.
        SetLoadedRecord(null);
        ComboHelper.FindParent<ValidatedUserControl>(this).ClearErrors(RequiredControls);
        if (IsNewName())
        {
            ClearFields();
            return;
        }
        m_FirstNameColumn.Text = CurrentName().GetTitle();
        m_LastNameColumn.Text = CurrentName().GetLastName();
        m_AccountNameColumn.Text = CurrentName().GetOwnerName();
        m_PhoneColumn.Text = CurrentName().GetEmail();
        m_PermissionColumn.Text = CurrentName().GetPermission();
        m_KeyFobColumn.Text = CurrentName().GetKeyFob();
        m_NotesColumn.Text = CurrentName().GetNote();
        if (CurrentName().GetIsEnabled())
            m_ProRateRadio.Checked = true;
        else
            m_ExactRadio.Checked = true;
        // The stored value is used as an index and must be less than the number of mode names.
        m_ModeOfPaymentComboBox.SelectedIndex = CurrentName().GetPageSize();
        m_Archived.Checked = CurrentName().IsFullTime();
        if (CurrentName().GetSalary().HasValue)
        {
            m_AccountBalanceRadioButton.Checked = true;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside the control's Minimum
            // and Maximum (Maximum 100000).
            m_AccountBalanceColumn.Value = CurrentName().GetSalary().Value;
            // Only the selected balance keeps an amount. The other is zeroed, matching TrySave,
            // which sends null for it.
            m_AccountInClassBalanceColumn.Value = 0;
        }
        else
        {
            m_AccountInClassBalanceRadio.Checked = true;
            // A record with no salary must have an hourly rate, or Value throws
            // InvalidOperationException.
            m_AccountInClassBalanceColumn.Value = CurrentName().GetHourlyRate().Value;
            m_AccountBalanceColumn.Value = 0;
        }
        // The currency list is filled only the first time. Later loads just select the record's
        // entry among the existing items.
        if (m_CurrencyList.Items.Count == 0)
            ComboHelper.Fill<ColoredSlot>(m_CurrencyList, CurrentDocument().GetSlots(), CurrentName().GetKind(), false);
        else
            ComboHelper.Select<ColoredSlot>(m_CurrencyList, CurrentName().GetKind());
        if (m_PhotoViewer.Image != null)
        {
            // Disposed before being replaced so the previous photo's resources are released.
            m_PhotoViewer.Image.Dispose();
            m_PhotoViewer.Image = null;
        }
        // The clear button is enabled only when the record has a stored photo.
        m_ClearPhotoButton.Enabled = CurrentName().GetPhoto() != null;
        if (CurrentName().GetPhoto() != null)
            m_PhotoViewer.Image = ImageUtils.LoadImage(CurrentName().GetPhoto());
        m_JoinDateColumn.Checked = CurrentName().GetJoinDate().HasValue;
        // DateTimePicker.Value cannot be null. With no date, the old value is kept and only the
        // unchecked box marks the date as absent.
        m_JoinDateColumn.Value = CurrentName().GetJoinDate() ?? m_JoinDateColumn.Value;
    }

    /// <summary>
    /// Reset the controls to the defaults of a new entry.
    /// </summary>
    void ClearFields()
    {
        m_NotesColumn.Text = string.Empty;
        m_KeyFobColumn.Text = string.Empty;
        m_PermissionColumn.Text = string.Empty;
        m_FirstNameColumn.Text = m_LastNameColumn.Text = m_AccountNameColumn.Text = m_PhoneColumn.Text = string.Empty;
        m_ProRateRadio.Checked = true;
        m_ModeOfPaymentComboBox.SelectedIndex = 0;
        m_Archived.Checked = true;
        m_AccountInClassBalanceColumn.Value = 0;
        m_AccountBalanceColumn.Value = 0;
        m_AccountInClassBalanceRadio.Checked = true;
        if (m_CurrencyList.Items.Count == 0)
            ComboHelper.Fill<ColoredSlot>(m_CurrencyList, CurrentDocument().GetSlots(), null, false);
        // Needs at least one slot in the list, or setting index 0 throws.
        m_CurrencyList.SelectedIndex = 0;
        if (m_PhotoViewer.Image != null)
        {
            m_PhotoViewer.Image.Dispose();
            m_PhotoViewer.Image = null;
        }
        m_ClearPhotoButton.Enabled = false;
        m_JoinDateColumn.Checked = false;
    }

    /// <summary>
    /// Validate the input and pass an add or edit command for the current entry to the source.
    /// </summary>
    public bool TrySave(ItemSource source)
    {
        // A new entry goes through ApplyControls and an existing one through ValidateControls. If
        // either fails, no command is added and the loaded record is left as it was.
        if (IsNewName())
        {
            if (!ControlValidation.ApplyControls(this, RequiredControls))
                return false;
        }
        else if (!ControlValidation.ValidateControls(this, RequiredControls))
            return false;
        decimal? amountInAccount = null;
        decimal? ammountInClassAccount = null;
        string firstName = m_FirstNameColumn.Text.Trim();
        string lastName = m_LastNameColumn.Text.Trim();
        string accountName = m_AccountNameColumn.Text.Trim();
        string email = m_PhoneColumn.Text.Trim();
        // This comparison is case-sensitive but validation is not. Changing "Sam" to "sam" marks
        // an owner-name change and raises no clash.
        if (IsNewName() || CurrentName().GetOwnerName() != accountName)
            GetController().MarkChanged(ChangeKind.Record, ButtonState.OwnerName);
        // Exactly one of the two amounts is non-null, chosen by the selected radio button.
        if (m_AccountBalanceRadioButton.Checked)
            amountInAccount = m_AccountBalanceColumn.Value;
        else
            ammountInClassAccount = m_AccountInClassBalanceColumn.Value;
        // A currency change is marked only for an existing record.
        if (!IsNewName() && ComboHelper.GetSelected<ColoredSlot>(m_CurrencyList) != CurrentName().GetKind())
            GetController().MarkChanged(ChangeKind.Record, ButtonState.Slot);

        WorkspaceSession session = null;
        // The First call throws InvalidOperationException when no session's owner is the current
        // record. For a new entry the current record is null, so a session with a null owner is
        // needed.
        if (GetController() is DerivedStore)
            session = GetController().GetWorkspace().GetSessions().First(SessionOwnsCurrentName);

        if (!IsNewName())
        {
            var command = new EditCommand(CurrentName(), session, firstName, lastName, accountName, ComboHelper.GetSelected<ColoredSlot>(m_CurrencyList),
                m_ModeOfPaymentComboBox.SelectedIndex, m_Archived.Checked, m_ProRateRadio.Checked, amountInAccount, ammountInClassAccount,
                m_KeyFobColumn.Text.Trim(), m_PermissionColumn.Text.Trim(), email, ImageUtils.ToPngBytes(m_PhotoViewer.Image), m_NotesColumn.Text,
                m_JoinDateColumn.Checked ? m_JoinDateColumn.Value : (DateTime?)null, CurrentDocument());
            source.AddCommand(command);
        }
        else
        {
            var command = new AddShiftCommand(firstName, lastName, accountName, ComboHelper.GetSelected<ColoredSlot>(m_CurrencyList),
                m_ModeOfPaymentComboBox.SelectedIndex, m_Archived.Checked, m_ProRateRadio.Checked, amountInAccount, ammountInClassAccount,
                m_KeyFobColumn.Text.Trim(), m_PermissionColumn.Text.Trim(), email, ImageUtils.ToPngBytes(m_PhotoViewer.Image), m_NotesColumn.Text,
                m_JoinDateColumn.Checked ? m_JoinDateColumn.Value : (DateTime?)null, CurrentDocument());
            source.AddCommand(command);
            // Kept so the caller can reach the record this save added through GetLoadedRecord.
            SetLoadedRecord(command.GetShiftData());
        }
        return true;
    }

    /// <summary>
    /// Checks the control for valid data; if it is not valid the error message is returned in result.
    /// </summary>
    /// <param name="control">The control to check.</param>
    /// <param name="result">The error message, empty if the control is valid.</param>
    /// <returns>Whether the control is valid.</returns>
    public bool ValidateControl(Control control, out string result)
    {
        //the entries of the param array are replacements in the message string.
        string[] param = new string[] { };
        result = string.Empty;
        string errorString = string.Empty;
        if ((control == m_FirstNameColumn || control == m_LastNameColumn || control == m_AccountNameColumn) && ComboHelper.IsEmpty(control as TextBox))
        {
            errorString = "MustSupplyDataMessage";
        }
        else if (control == m_PhoneColumn && !ComboHelper.IsEmpty(m_PhoneColumn) && !EmailValidation.IsValidEmail(m_PhoneColumn.Text.Trim()))
            errorString = "MustBeValidPhoneMessage";
        else if (control == m_AccountNameColumn)
        {
            // The typed name is trimmed and both sides are lower-cased, so " Sam " clashes with an
            // existing "sam". Only the first match is taken.
            var clash = CurrentDocument().GetReportFilters().FirstOrDefault(record => record.GetOwnerName().ToLower() == m_AccountNameColumn.Text.Trim().ToLower());
            // A match on the record being edited is its own name, not a clash.
            if (clash != null && clash != CurrentName())
            {
                // Only a new entry gets the clashing record's account, first and last names filled
                // into the message.
                if (IsNewName())
                {
                    errorString = "NameInUseMessage";
                    param = new string[] { clash.GetOwnerName(), clash.GetTitle(), clash.GetLastName() };
                }
                else
                {
                    errorString = "CurrentSectionNameInUseMessage";
                }
            }
        }
        // With no error, result stays empty and the method returns true.
        if(errorString != string.Empty)
            result = LocalizedText.GetText(errorString, param);
        return result == string.Empty;
    }

    /// <summary>
    /// Show the specified message, in the dialog for a new entry and as a warning otherwise.
    /// </summary>
    /// <param name="item">The message to display.</param>
    public void ShowValidationError(string item)
    {
        // New entries show the error inside the parent RosterDialog, hiding its info message
        // first. Existing entries get a warning box.
        if (IsNewName())
        {
            ComboHelper.FindParent<RosterDialog>(this).HideInfoMessage().ShowErrorMessage(item);
        }
        else
            MessageDialogs.ShowWarning(item);
    }

    void IFormHost.ShowInfo(string message)
    {
        ShowValidationError(message);
    }

    void IFormHost.ResetState()
    {
        RefreshPreview();
    }

    /// <summary>
    /// Hide the error message of the dialog for a new entry.
    /// </summary>
    public void RefreshPreview()
    {
        // Only the dialog for a new entry shows an inline error to hide.
        if (IsNewName())
        {
            ComboHelper.FindParent<RosterDialog>(this).HideErrorMessage();
        }
    }

    /// <summary>
    /// Stops the account name following the first name once the user edits it, and restarts it when it is emptied.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void FormattedName_Changed(Object sender, EventArgs e)
    {
        // An empty account name turns following back on. Emptying the first name while following
        // empties the account name too, so following stays on.
        if (ComboHelper.IsEmpty(m_AccountNameColumn))
        {
            m_UpdatingAccountNameAutomatically = true;
            return;
        }
        if (!m_CopyingFirstName)
            m_UpdatingAccountNameAutomatically = false;
    }

    /// <summary>
    /// Called when one of the pay mode radio buttons is changed; enables the matching amount.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void PayModeChanged(Object sender, EventArgs e)
    {
        // CheckedChanged fires on both radio buttons when the selection moves, so this runs twice
        // per switch. The last run sees the final state.
        GetController().MarkChanged(ChangeKind.Field, ButtonState.None);
        if (m_AccountInClassBalanceRadio.Checked)
        {
            m_AccountBalanceColumn.Enabled = false;
            m_AccountInClassBalanceColumn.Enabled = true;
        }
        else
        {
            m_AccountBalanceColumn.Enabled = true;
            m_AccountInClassBalanceColumn.Enabled = false;
        }
    }

    /// <summary>
    /// Treat any key except Tab in an amount field as a change.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void KickedKeyDown(Object sender, KeyEventArgs e)
    { 
        // Typing in a NumericUpDown does not update Value until it is committed, so key presses
        // are counted as changes right away.
        if( e.KeyCode != Keys.Tab)
            ControlValueChanged(sender, EventArgs.Empty);
    }

    /// <summary>
    /// Present a file dialog filtered for image files. If the user selects a
    /// file the image is scaled and displayed, and the change is marked.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void OpenFileClick(Object sender, EventArgs e)
    {
        using (OpenFileDialog d = new OpenFileDialog())
        {
            d.Multiselect = false;
            d.SupportMultiDottedExtensions = true;
            d.Filter = FormatLabel("JPEGStyles", new string[0]) + "|*.jpg;*.jpeg";
            d.Title = FormatLabel("OpenPhotoImageMessage", new string[0]);
            if (d.ShowDialog() == DialogResult.OK)
            {
                InputFilters.Initialize();
                var viewer_image = ImageUtils.LoadScaledImage(d.FileName, m_PhotoViewer.Width, m_PhotoViewer.Height);
                // Null means the file could not be loaded as an image. The current photo is kept
                // and a warning is shown.
                if (viewer_image != null)
                {
                    // Dispose the previous image only after the new one has loaded, so a failed
                    // load leaves the photo intact.
                    if (m_PhotoViewer.Image != null)
                        m_PhotoViewer.Image.Dispose();
                    m_PhotoViewer.Image = viewer_image;
                    GetController().MarkChanged(ChangeKind.Field, ButtonState.None);
                    m_ClearPhotoButton.Enabled = true;
                }
                else
                    MessageDialogs.ShowWarningFormatted("FileExistsAndIsPhotoType", new string[0]);
            }
        }
    }


    /// <summary>
    /// Remove the photo from the display and mark the change.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void ClearPhotoClick(Object sender, EventArgs e)
    {
        m_PhotoViewer.Image = null;
        GetController().MarkChanged(ChangeKind.Field, ButtonState.None);
        m_ClearPhotoButton.Enabled = false;
    }

    /// <summary>
    /// Associate a help text with each control.
    /// </summary>
    /// <param name="errorMessageControlAssociatons">The dictionary the associations are added to.</param>
    public void RegisterHelpTexts(Dictionary<Control, string> errorMessageControlAssociatons)
    {
        // Dictionary.Add throws ArgumentException for a control already present, so call this only
        // once per dictionary.
        errorMessageControlAssociatons.Add(m_FirstNameColumn, "InvalidFirstNameMessage");
        errorMessageControlAssociatons.Add(m_LastNameColumn, "InvalidLastNameMessage");
        errorMessageControlAssociatons.Add(m_AccountNameColumn, "NameInUseMessage");
        errorMessageControlAssociatons.Add(m_ProRateRadio, "InvalidProrateMessage");
        errorMessageControlAssociatons.Add(m_ExactRadio, "InvalidProrateMessage");
        errorMessageControlAssociatons.Add(m_ChangeCurrencyButton, "InvalidCurrencyButtonMessage");
        errorMessageControlAssociatons.Add(m_CurrencyList, "InvalidCurrencyMessage");
        errorMessageControlAssociatons.Add(m_ModeOfPaymentComboBox, "InvalidModeOfPaymentMessage");
        errorMessageControlAssociatons.Add(m_AccountBalanceRadioButton, "InvalidPayModeMessage");
        errorMessageControlAssociatons.Add(m_AccountInClassBalanceRadio, "InvalidPayModeMessage");
        errorMessageControlAssociatons.Add(m_AccountBalanceColumn, "InvalidPayModeMessage");
        errorMessageControlAssociatons.Add(m_AccountInClassBalanceColumn, "InvalidPayModeMessage");
        errorMessageControlAssociatons.Add(m_Archived, "InvalidArchivedMessage");
        errorMessageControlAssociatons.Add(m_PhoneColumn, "PleaseEnterValidPhoneMessage");
        errorMessageControlAssociatons.Add(m_KeyFobColumn, "InvalidKeyFobMessage");
        errorMessageControlAssociatons.Add(m_PermissionColumn, "InvalidPermissionMessage");
        errorMessageControlAssociatons.Add(m_NotesColumn, "InvalidNotesMessage");
    }

    private void InitialiseCurrencyList()
    {
        // The payment-mode items are added only once per panel. Later changes to the mode names
        // are not picked up.
        if (!m_CurrencySymbolAdded)
        {
            for (int i = 0; i < CurrentDocument().GetOptions().GetModeNames().Count; i++)
            {
                string symbol_str = CurrentDocument().GetOptions().GetModeNames()[i];
                // Index 2 with the name "Cash" shows "2-Cash". A blank name shows just "2". The
                // item value is the index, so it matches SelectedIndex.
                string sym_to_add = StringExtensions.IsBlank(symbol_str) ? i.ToString() : i.ToString() + "-" + symbol_str;
                m_ModeOfPaymentComboBox.Items.Add(new SelectableItem<int>(i, sym_to_add));
            }
            m_CurrencySymbolAdded = true;
        }
    }

    /// <summary>
    /// Dispose of managed and unmanaged resources.
    /// </summary>
    /// <param name="disposing">Whether the system is disposing or not.</param>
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

    bool SessionOwnsCurrentName(WorkspaceSession session)
    {
        // Compares references. For a new entry the current record is null.
        return session.GetOwner() == CurrentName();
    }
}
