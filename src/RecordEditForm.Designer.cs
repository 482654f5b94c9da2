using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Designer code for the RecordEditForm user control.
/// </summary>
sealed partial class RecordEditForm 
{
    System.ComponentModel.IContainer components;

    /// <summary>
    /// True while the currency list is being reloaded.
    /// </summary>
    bool m_IsLoadingCurreny = false;
    GroupBox m_PayModeGroup;
    CheckBox m_Archived;
    RadioButton m_AccountInClassBalanceRadio;
    RadioButton m_AccountBalanceRadioButton;
    Label m_DatabaseCurrencyLabel;
    Label m_ClassCurrencyLabel;
    ComboBox m_CurrencyList;
    Label m_CurrencyListLabel;
    Label m_ModeOfPaymentLabel;
    GroupBox m_PRtGroup;
    RadioButton m_ExactRadio;
    RadioButton m_ProRateRadio;
    TextBox m_AccountNameColumn;
    TextBox m_LastNameColumn;
    TextBox m_FirstNameColumn;
    Label m_AccountNameColumnLabel;
    Label m_LastNameLabel;
    Label m_FirstNameLabel;
    Label m_ProRateLabel;
    PictureBox m_ExactIcon;
    PictureBox m_ProRateIcon;
    PictureBox m_PhotoViewer;
    GroupBox m_NoteAbount;
    Label m_NotesColumnLabel;
    TextBox m_KeyFobColumn;
    TextBox m_PermissionColumn;
    TextBox m_NotesColumn;
    Label m_PermissionLabel;
    Button m_OpenPhotoButton;
    Label m_PhotoViewerCaption;
    Button m_ClearPhotoButton;
    Button m_ChangeCurrencyButton;
    Label m_KeyFobColumnLabel;
    Label m_PhoneColumnLabel;
    TextBox m_PhoneColumn;
    ComboBox m_ModeOfPaymentComboBox;
    Label m_DateOfBirthColumn;
    DateTimePicker m_JoinDateColumn;
    TableLayoutPanel m_AccundBalanceTable;
    Label m_AmountInClassAccountColumn;
    Label m_AmountInMemberAccountColumn;
    NumericUpDown m_AccountInClassBalanceColumn;
    NumericUpDown m_AccountBalanceColumn;

    /// <summary>
    /// Component initializer.
    /// </summary>
    void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordEditForm));
        m_PayModeGroup = new GroupBox();
        m_DateOfBirthColumn = new Label();
        m_JoinDateColumn = new DateTimePicker();
        m_AccundBalanceTable = new TableLayoutPanel();
        m_AccountInClassBalanceRadio = new RadioButton();
        m_DatabaseCurrencyLabel = new Label();
        m_AccountBalanceColumn = new NumericUpDown();
        m_AccountBalanceRadioButton = new RadioButton();
        m_AccountInClassBalanceColumn = new NumericUpDown();
        m_ClassCurrencyLabel = new Label();
        m_AmountInClassAccountColumn = new Label();
        m_AmountInMemberAccountColumn = new Label();
        m_ModeOfPaymentComboBox = new ComboBox();
        m_ChangeCurrencyButton = new Button();
        m_Archived = new CheckBox();
        m_CurrencyList = new ComboBox();
        m_CurrencyListLabel = new Label();
        m_ModeOfPaymentLabel = new Label();
        m_PRtGroup = new GroupBox();
        m_ExactIcon = new PictureBox();
        m_ProRateIcon = new PictureBox();
        m_ExactRadio = new RadioButton();
        m_ProRateRadio = new RadioButton();
        m_AccountNameColumn = new TextBox();
        m_LastNameColumn = new TextBox();
        m_FirstNameColumn = new TextBox();
        m_AccountNameColumnLabel = new Label();
        m_LastNameLabel = new Label();
        m_FirstNameLabel = new Label();
        m_ProRateLabel = new Label();
        m_PhoneColumn = new TextBox();
        m_PhoneColumnLabel = new Label();
        m_NoteAbount = new GroupBox();
        m_PermissionColumn = new TextBox();
        m_PermissionLabel = new Label();
        m_KeyFobColumnLabel = new Label();
        m_KeyFobColumn = new TextBox();
        m_OpenPhotoButton = new Button();
        m_PhotoViewer = new PictureBox();
        m_PhotoViewerCaption = new Label();
        m_ClearPhotoButton = new Button();
        m_NotesColumn = new TextBox();
        m_NotesColumnLabel = new Label();
        m_PayModeGroup.SuspendLayout();
        m_AccundBalanceTable.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)m_AccountBalanceColumn).BeginInit();
        ((System.ComponentModel.ISupportInitialize)m_AccountInClassBalanceColumn).BeginInit();
        m_PRtGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)m_ExactIcon).BeginInit();
        ((System.ComponentModel.ISupportInitialize)m_ProRateIcon).BeginInit();
        m_NoteAbount.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)m_PhotoViewer).BeginInit();
        SuspendLayout();
        m_PayModeGroup.Controls.Add(m_DateOfBirthColumn);
        m_PayModeGroup.Controls.Add(m_JoinDateColumn);
        m_PayModeGroup.Controls.Add(m_AccundBalanceTable);
        m_PayModeGroup.Controls.Add(m_ModeOfPaymentComboBox);
        m_PayModeGroup.Controls.Add(m_ChangeCurrencyButton);
        m_PayModeGroup.Controls.Add(m_Archived);
        m_PayModeGroup.Controls.Add(m_CurrencyList);
        m_PayModeGroup.Controls.Add(m_CurrencyListLabel);
        m_PayModeGroup.Controls.Add(m_ModeOfPaymentLabel);
        resources.ApplyResources(m_PayModeGroup, "m_PayModeGroup");
        m_PayModeGroup.Name = "m_PayModeGroup";
        m_PayModeGroup.TabStop = false;
        resources.ApplyResources(m_DateOfBirthColumn, "m_DateOfBirthColumn");
        m_DateOfBirthColumn.Name = "m_DateOfBirthColumn";
        m_JoinDateColumn.Format = DateTimePickerFormat.Custom;
        resources.ApplyResources(m_JoinDateColumn, "m_JoinDateColumn");
        m_JoinDateColumn.MaxDate = new DateTime(2050, 12, 31, 0, 0, 0, 0);
        m_JoinDateColumn.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
        m_JoinDateColumn.Name = "m_JoinDateColumn";
        m_JoinDateColumn.ShowCheckBox = true;
        m_JoinDateColumn.ValueChanged += ControlValueChanged;
        resources.ApplyResources(m_AccundBalanceTable, "m_AccundBalanceTable");
        m_AccundBalanceTable.Controls.Add(m_AccountInClassBalanceRadio, 0, 0);
        m_AccundBalanceTable.Controls.Add(m_DatabaseCurrencyLabel, 1, 1);
        m_AccundBalanceTable.Controls.Add(m_AccountBalanceColumn, 2, 1);
        m_AccundBalanceTable.Controls.Add(m_AccountBalanceRadioButton, 0, 1);
        m_AccundBalanceTable.Controls.Add(m_AccountInClassBalanceColumn, 2, 0);
        m_AccundBalanceTable.Controls.Add(m_ClassCurrencyLabel, 1, 0);
        m_AccundBalanceTable.Controls.Add(m_AmountInClassAccountColumn, 3, 0);
        m_AccundBalanceTable.Controls.Add(m_AmountInMemberAccountColumn, 3, 1);
        m_AccundBalanceTable.Name = "m_AccundBalanceTable";
        resources.ApplyResources(m_AccountInClassBalanceRadio, "m_AccountInClassBalanceRadio");
        m_AccountInClassBalanceRadio.Name = "m_AccountInClassBalanceRadio";
        m_AccountInClassBalanceRadio.UseVisualStyleBackColor = true;
        m_AccountInClassBalanceRadio.CheckedChanged += PayModeChanged;
        resources.ApplyResources(m_DatabaseCurrencyLabel, "m_DatabaseCurrencyLabel");
        m_DatabaseCurrencyLabel.Name = "m_DatabaseCurrencyLabel";
        resources.ApplyResources(m_AccountBalanceColumn, "m_AccountBalanceColumn");
        m_AccountBalanceColumn.DecimalPlaces = 2;
        NumericUpDown m_BalanceInitialiser = m_AccountBalanceColumn;
        int[] BalanceColumnMaxSetting = new int[] { 100000, 0, 0, 0 };
        m_BalanceInitialiser.Maximum = new Decimal(BalanceColumnMaxSetting);
        m_AccountBalanceColumn.Name = "m_AccountBalanceColumn";
        m_AccountBalanceColumn.ValueChanged += ControlValueChanged;
        m_AccountBalanceColumn.KeyDown += KickedKeyDown;
        resources.ApplyResources(m_AccountBalanceRadioButton, "m_AccountBalanceRadioButton");
        m_AccountBalanceRadioButton.Name = "m_AccountBalanceRadioButton";
        m_AccountBalanceRadioButton.UseVisualStyleBackColor = true;
        m_AccountBalanceRadioButton.CheckedChanged += PayModeChanged;
        resources.ApplyResources(m_AccountInClassBalanceColumn, "m_AccountInClassBalanceColumn");
        m_AccountInClassBalanceColumn.DecimalPlaces = 2;
        NumericUpDown m_BalanceClassInitialiser = m_AccountInClassBalanceColumn;
        int[] BalanceColumnMaxSetting2 = new int[] { 100000, 0, 0, 0 };
        m_BalanceClassInitialiser.Maximum = new Decimal(BalanceColumnMaxSetting2);
        m_AccountInClassBalanceColumn.Name = "m_AccountInClassBalanceColumn";
        m_AccountInClassBalanceColumn.ValueChanged += ControlValueChanged;
        m_AccountInClassBalanceColumn.KeyDown += KickedKeyDown;
        resources.ApplyResources(m_ClassCurrencyLabel, "m_ClassCurrencyLabel");
        m_ClassCurrencyLabel.Name = "m_ClassCurrencyLabel";
        resources.ApplyResources(m_AmountInClassAccountColumn, "m_AmountInClassAccountColumn");
        m_AmountInClassAccountColumn.Name = "m_AmountInClassAccountColumn";
        resources.ApplyResources(m_AmountInMemberAccountColumn, "m_AmountInMemberAccountColumn");
        m_AmountInMemberAccountColumn.Name = "m_AmountInMemberAccountColumn";
        m_ModeOfPaymentComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        m_ModeOfPaymentComboBox.FormattingEnabled = true;
        resources.ApplyResources(m_ModeOfPaymentComboBox, "m_ModeOfPaymentComboBox");
        m_ModeOfPaymentComboBox.Name = "m_ModeOfPaymentComboBox";
        m_ModeOfPaymentComboBox.SelectedIndexChanged += ControlValueChanged;
        m_ChangeCurrencyButton.Image = ImageResources.ResourceBitmap04();
        resources.ApplyResources(m_ChangeCurrencyButton, "m_ChangeCurrencyButton");
        m_ChangeCurrencyButton.Name = "m_ChangeCurrencyButton";
        m_ChangeCurrencyButton.UseVisualStyleBackColor = true;
        m_ChangeCurrencyButton.Click += OpenNewCurrencyEditor;
        resources.ApplyResources(m_Archived, "m_Archived");
        m_Archived.Name = "m_Archived";
        m_Archived.UseVisualStyleBackColor = true;
        m_Archived.CheckedChanged += ControlValueChanged;
        m_CurrencyList.DropDownStyle = ComboBoxStyle.DropDownList;
        m_CurrencyList.FormattingEnabled = true;
        resources.ApplyResources(m_CurrencyList, "m_CurrencyList");
        m_CurrencyList.Name = "m_CurrencyList";
        m_CurrencyList.SelectedIndexChanged += ControlValueChanged;
        resources.ApplyResources(m_CurrencyListLabel, "m_CurrencyListLabel");
        m_CurrencyListLabel.Name = "m_CurrencyListLabel";
        resources.ApplyResources(m_ModeOfPaymentLabel, "m_ModeOfPaymentLabel");
        m_ModeOfPaymentLabel.Name = "m_ModeOfPaymentLabel";
        m_PRtGroup.Controls.Add(m_ExactIcon);
        m_PRtGroup.Controls.Add(m_ProRateIcon);
        m_PRtGroup.Controls.Add(m_ExactRadio);
        m_PRtGroup.Controls.Add(m_ProRateRadio);
        m_PRtGroup.Controls.Add(m_AccountNameColumn);
        m_PRtGroup.Controls.Add(m_LastNameColumn);
        m_PRtGroup.Controls.Add(m_FirstNameColumn);
        m_PRtGroup.Controls.Add(m_AccountNameColumnLabel);
        m_PRtGroup.Controls.Add(m_LastNameLabel);
        m_PRtGroup.Controls.Add(m_FirstNameLabel);
        m_PRtGroup.Controls.Add(m_ProRateLabel);
        resources.ApplyResources(m_PRtGroup, "m_PRtGroup");
        m_PRtGroup.Name = "m_PRtGroup";
        m_PRtGroup.TabStop = false;
        m_ExactIcon.Image = ImageResources.ResourceBitmap75();
        resources.ApplyResources(m_ExactIcon, "m_ExactIcon");
        m_ExactIcon.Name = "m_ExactIcon";
        m_ExactIcon.TabStop = false;
        m_ProRateIcon.Image = ImageResources.ResourceBitmap72();
        resources.ApplyResources(m_ProRateIcon, "m_ProRateIcon");
        m_ProRateIcon.Name = "m_ProRateIcon";
        m_ProRateIcon.TabStop = false;
        resources.ApplyResources(m_ExactRadio, "m_ExactRadio");
        m_ExactRadio.Name = "m_ExactRadio";
        m_ExactRadio.TabStop = true;
        m_ExactRadio.UseVisualStyleBackColor = true;
        m_ExactRadio.CheckedChanged += ControlValueChanged;
        resources.ApplyResources(m_ProRateRadio, "m_ProRateRadio");
        m_ProRateRadio.Name = "m_ProRateRadio";
        m_ProRateRadio.TabStop = true;
        m_ProRateRadio.UseVisualStyleBackColor = true;
        m_ProRateRadio.CheckedChanged += ControlValueChanged;
        resources.ApplyResources(m_AccountNameColumn, "m_FormattedNameColumn");
        m_AccountNameColumn.Name = "m_FormattedNameColumn";
        m_AccountNameColumn.TextChanged += ControlValueChanged;
        resources.ApplyResources(m_LastNameColumn, "m_LastNameColumn");
        m_LastNameColumn.Name = "m_LastNameColumn";
        m_LastNameColumn.TextChanged += ControlValueChanged;
        resources.ApplyResources(m_FirstNameColumn, "m_FirstNameColumn");
        m_FirstNameColumn.Name = "m_FirstNameColumn";
        m_FirstNameColumn.TextChanged += ControlValueChanged;
        resources.ApplyResources(m_AccountNameColumnLabel, "m_FormattedNameColumnLabel");
        m_AccountNameColumnLabel.Name = "m_FormattedNameColumnLabel";
        resources.ApplyResources(m_LastNameLabel, "m_LastNameLabel");
        m_LastNameLabel.Name = "m_LastNameLabel";
        resources.ApplyResources(m_FirstNameLabel, "m_FirstNameLabel");
        m_FirstNameLabel.Name = "m_FirstNameLabel";
        resources.ApplyResources(m_ProRateLabel, "m_ProRateLabel");
        m_ProRateLabel.Name = "m_ProRateLabel";
        resources.ApplyResources(m_PhoneColumn, "m_PhoneColumn");
        m_PhoneColumn.Name = "m_PhoneColumn";
        m_PhoneColumn.TextChanged += ControlValueChanged;
        resources.ApplyResources(m_PhoneColumnLabel, "m_PhoneColumnLabel");
        m_PhoneColumnLabel.Name = "m_PhoneColumnLabel";
        m_NoteAbount.Controls.Add(m_PermissionColumn);
        m_NoteAbount.Controls.Add(m_PermissionLabel);
        m_NoteAbount.Controls.Add(m_KeyFobColumnLabel);
        m_NoteAbount.Controls.Add(m_KeyFobColumn);
        m_NoteAbount.Controls.Add(m_PhoneColumnLabel);
        m_NoteAbount.Controls.Add(m_PhoneColumn);
        resources.ApplyResources(m_NoteAbount, "m_NoteAbount");
        m_NoteAbount.Name = "m_NoteAbount";
        m_NoteAbount.TabStop = false;
        m_PermissionColumn.AcceptsReturn = true;
        resources.ApplyResources(m_PermissionColumn, "m_PermissionColumn");
        m_PermissionColumn.Name = "m_PermissionColumn";
        m_PermissionColumn.TextChanged += ControlValueChanged;
        resources.ApplyResources(m_PermissionLabel, "m_PermissionLabel");
        m_PermissionLabel.Name = "m_PermissionLabel";
        resources.ApplyResources(m_KeyFobColumnLabel, "m_KeyFobColumnLabel");
        m_KeyFobColumnLabel.Name = "m_KeyFobColumnLabel";
        resources.ApplyResources(m_KeyFobColumn, "m_KeyFobColumn");
        m_KeyFobColumn.Name = "m_KeyFobColumn";
        m_KeyFobColumn.TextChanged += ControlValueChanged;
        m_OpenPhotoButton.Image = ImageResources.ResourceBitmap61();
        resources.ApplyResources(m_OpenPhotoButton, "m_PhotoRemoveButton");
        m_OpenPhotoButton.Name = "m_PhotoRemoveButton";
        m_OpenPhotoButton.UseVisualStyleBackColor = true;
        m_OpenPhotoButton.Click += OpenFileClick;
        m_PhotoViewer.BorderStyle = BorderStyle.FixedSingle;
        resources.ApplyResources(m_PhotoViewer, "m_PhotoViewer");
        m_PhotoViewer.Name = "m_PhotoViewer";
        m_PhotoViewer.TabStop = false;
        resources.ApplyResources(m_PhotoViewerCaption, "m_PhotoViewerCaption");
        m_PhotoViewerCaption.Name = "m_PhotoViewerCaption";
        m_ClearPhotoButton.Image = ImageResources.ResourceBitmap31();
        resources.ApplyResources(m_ClearPhotoButton, "m_ClearPhotoButtonEnable");
        m_ClearPhotoButton.Name = "m_ClearPhotoButtonEnable";
        m_ClearPhotoButton.UseVisualStyleBackColor = true;
        m_ClearPhotoButton.Click += ClearPhotoClick;
        m_NotesColumn.AcceptsReturn = true;
        resources.ApplyResources(m_NotesColumn, "m_NotesColumn");
        m_NotesColumn.Name = "m_NotesColumn";
        m_NotesColumn.TextChanged += ControlValueChanged;
        resources.ApplyResources(m_NotesColumnLabel, "m_NotesColumnLabel");
        m_NotesColumnLabel.Name = "m_NotesColumnLabel";
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.Transparent;
        Controls.Add(m_NotesColumnLabel);
        Controls.Add(m_NotesColumn);
        Controls.Add(m_ClearPhotoButton);
        Controls.Add(m_PhotoViewerCaption);
        Controls.Add(m_OpenPhotoButton);
        Controls.Add(m_PhotoViewer);
        Controls.Add(m_NoteAbount);
        Controls.Add(m_PRtGroup);
        Controls.Add(m_PayModeGroup);
        Name = "RecordEditForm";
        m_PayModeGroup.ResumeLayout(false);
        m_PayModeGroup.PerformLayout();
        m_AccundBalanceTable.ResumeLayout(false);
        m_AccundBalanceTable.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)m_AccountBalanceColumn).EndInit();
        ((System.ComponentModel.ISupportInitialize)m_AccountInClassBalanceColumn).EndInit();
        m_PRtGroup.ResumeLayout(false);
        m_PRtGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)m_ExactIcon).EndInit();
        ((System.ComponentModel.ISupportInitialize)m_ProRateIcon).EndInit();
        m_NoteAbount.ResumeLayout(false);
        m_NoteAbount.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)m_PhotoViewer).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Let the user edit the currencies and reload the list, keeping the selection.
    /// </summary>
    void OpenNewCurrencyEditor(Object sender, EventArgs e)
    {
        using (var dialog = new ItemEditDialog())
        {
            if (dialog.ShowWindowDialog() == DialogResult.OK)
            {
                var selected = ComboHelper.GetSelected<ColoredSlot>(m_CurrencyList);
                m_IsLoadingCurreny = true;
                ComboHelper.Fill<ColoredSlot>(m_CurrencyList, CurrentDocument().GetSlots(), selected, false);
                m_IsLoadingCurreny = false;
            }
        }
    }

    /// <summary>
    /// Mark any edit as a change, except while the currency list is being reloaded.
    /// </summary>
    void ControlValueChanged(Object sender, EventArgs e)
    {
        if (sender == m_CurrencyList && m_IsLoadingCurreny)
        {
            return;
        }
        GetController().MarkChanged(ChangeKind.Field, ButtonState.None);
    }

}
