/*
 * Collects export choices (output format, summary or detail, view, folder scope, target file,
 * sheet name, overwrite or append) and runs the export on a background worker. The constructor
 * sets defaults, and the CheckedChanged and TextChanged handlers keep dependent controls
 * consistent as the user changes choices. OnInitialized first checks the input through
 * CanStartExport, which may delete an existing target file. It then builds an ExportSettings on
 * the UI thread and hands it to RunExport on the worker. RunExport reads the radio buttons back
 * through Invoke and reports every outcome on the UI thread, and OnExportCompleted then restores
 * the controls. The exportSettings field is the shared state: the options dialog replaces it, and
 * BuildExportSettings fills it in.
 */
using System;
using System.IO;
using System.Windows.Forms;
internal sealed class ExportOptionsPanel : ValidatingUserControl
{
    private System.ComponentModel.IContainer components;
    private TextBox filePathTextBox;
    private Button browseButton;
    private Label sheetNameLabel;
    private TextBox sheetNameTextBox;
    private GroupBox viewGroupBox;
    private RadioButton postListRadioButton;
    private RadioButton employeesRadioButton;
    private Label filePathLabel;
    private RadioButton overwriteRadioButton;
    private RadioButton appendRadioButton;
    private GroupBox formatGroupBox;
    private RadioButton excelRadioButton;
    private RadioButton pdfRadioButton;
    private RadioButton htmlRadioButton;
    private Button optionsButton;
    private PictureBox pdfPictureBox;
    private PictureBox excelPictureBox;
    private PictureBox htmlPictureBox;
    private GroupBox excelOptionsGroupBox;
    private RadioButton shiftsRadioButton;
    private RadioButton currentFolderRadioButton;
    private GroupBox folderScopeGroupBox;
    private RadioButton selectedFoldersRadioButton;
    private Panel folderListPanel;
    private CheckedListBox folderListBox;
    private GroupBox exportTypeGroupBox;
    private RadioButton detailRadioButton;
    private RadioButton summaryRadioButton;
    private GroupBox detailOptionsGroupBox;
    private CheckBox detailOptionCheckBox;
    /// <summary>
    /// Starts as the session's settings and is replaced only when the options dialog returns OK.
    /// BuildExportSettings writes into this same instance when it is non-null.
    /// </summary>
    private ExportSettings exportSettings;
    /// <summary>
    /// Cached delegate for GetFolderName. It is created the first time any instance is constructed
    /// and reused afterwards.
    /// </summary>
    private static Func<Folder, string> folderNameSelector;

    /// <summary>
    /// Constructs a new instance of <see cref="ExportOptionsPanel"/>.
    /// </summary>
    public ExportOptionsPanel()
    {
        this.InitializeComponent();
        // The control returned by GetHelpButton becomes the host's default button. It is
        // relabelled below while the OK button is hidden, and OnInitialized and OnExportCompleted
        // disable and re-enable it.
        this.GetHostForm().AcceptButton = (IButtonControl)this.GetHelpButton();
        this.SetHostText(Strings.atg(607443004));
        this.exportSettings = this.GetSession().chr().byd();
        // The default sheet name is the context name with whitespace removed, cut to the same
        // 21-character limit. A 30-character name keeps its first 21 characters; a 10-character
        // name is kept whole, so Substring never runs past the end.
        this.sheetNameTextBox.MaxLength = 21;
        string text = StringHelper.RemoveWhitespace(this.GetContext().Name());
        int length = text.Length;
        if (length > 21)
        {
            length = 21;
        }
        this.sheetNameTextBox.Text = text.Substring(0, length);
        // Only these two text boxes produce messages in ValidateField.
        this.GetControls().Add(this.filePathTextBox);
        this.GetControls().Add(this.sheetNameTextBox);
        // Checking a format fires OnFormatChanged. The file path is still empty here, so that
        // handler only shows or hides the Excel options group. Without StringHelper.IsLoaded, PDF
        // becomes the default and Excel cannot be chosen.
        if (StringHelper.IsLoaded())
        {
            this.excelRadioButton.Checked = true;
        }
        else
        {
            this.pdfRadioButton.Checked = true;
            this.excelRadioButton.Enabled = false;
        }
        this.excelRadioButton.Checked = StringHelper.IsLoaded();
        // The path is empty at this point, so the overwrite and append buttons are hidden and
        // overwrite is forced.
        this.UpdateTargetFileOptions();
        this.GetOkButton().Visible = false;
        this.GetHelpButton().Text = Strings.atg(607462133);
        this.optionsButton.Anchor = AnchorStyles.None;
        this.GetHostForm().hcr(this.optionsButton, 0);
        // Fills the checked list with the session's cgs() folders, using GetFolderName for each
        // item's text.
        ControlExtensions.BindListBoxItems<Folder>(this.folderListBox, this.GetSession().cgs(), ExportOptionsPanel.folderNameSelector ?? (ExportOptionsPanel.folderNameSelector = new Func<Folder, string>(ExportOptionsPanel.GetFolderName)), null, false);
        // Puts the detail options group at the same position as the view group;
        // OnExportTypeChanged shows exactly one of the two.
        this.detailOptionsGroupBox.Location = new System.Drawing.Point(206, 59);
        // No export-type button is checked by the designer, so this fires OnExportTypeChanged. The
        // view group appears, detail options are hidden, and HTML is enabled.
        this.summaryRadioButton.Checked = true;
        this.GetHelpStrings().Add(this.summaryRadioButton, Strings.atg(607511625));
        this.GetHelpStrings().Add(this.detailRadioButton, Strings.atg(607511675));
        this.GetHelpStrings().Add(this.folderListBox, Strings.atg(607511669));
        this.GetHelpStrings().Add(this.excelRadioButton, Strings.atg(607511655));
        this.GetHelpStrings().Add(this.pdfRadioButton, Strings.atg(607511655));
        this.GetHelpStrings().Add(this.htmlRadioButton, Strings.atg(607511655));
        this.GetHelpStrings().Add(this.employeesRadioButton, Strings.atg(607511697));
        this.GetHelpStrings().Add(this.postListRadioButton, Strings.atg(607511697));
        this.GetHelpStrings().Add(this.shiftsRadioButton, Strings.atg(607511697));
        this.GetHelpStrings().Add(this.currentFolderRadioButton, Strings.atg(607511683));
        this.GetHelpStrings().Add(this.selectedFoldersRadioButton, Strings.atg(607511741));
        this.GetHelpStrings().Add(this.filePathTextBox, Strings.atg(607511727));
        this.GetHelpStrings().Add(this.overwriteRadioButton, Strings.atg(607511769));
        this.GetHelpStrings().Add(this.appendRadioButton, Strings.atg(607513714));
        this.GetHelpStrings().Add(this.detailOptionCheckBox, Strings.atg(607511755));
        this.GetHelpStrings().Add(this.sheetNameTextBox, Strings.atg(607511749));
    }

    /// <summary>
    /// Disposes designer components only on an explicit dispose, then defers to the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.filePathTextBox = new TextBox();
        this.browseButton = new Button();
        this.sheetNameLabel = new Label();
        this.sheetNameTextBox = new TextBox();
        this.viewGroupBox = new GroupBox();
        this.shiftsRadioButton = new RadioButton();
        this.employeesRadioButton = new RadioButton();
        this.postListRadioButton = new RadioButton();
        this.filePathLabel = new Label();
        this.overwriteRadioButton = new RadioButton();
        this.appendRadioButton = new RadioButton();
        this.formatGroupBox = new GroupBox();
        this.htmlPictureBox = new PictureBox();
        this.pdfPictureBox = new PictureBox();
        this.excelPictureBox = new PictureBox();
        this.htmlRadioButton = new RadioButton();
        this.pdfRadioButton = new RadioButton();
        this.excelRadioButton = new RadioButton();
        this.optionsButton = new Button();
        this.excelOptionsGroupBox = new GroupBox();
        this.currentFolderRadioButton = new RadioButton();
        this.folderScopeGroupBox = new GroupBox();
        this.selectedFoldersRadioButton = new RadioButton();
        this.folderListPanel = new Panel();
        this.folderListBox = new CheckedListBox();
        this.exportTypeGroupBox = new GroupBox();
        this.detailRadioButton = new RadioButton();
        this.summaryRadioButton = new RadioButton();
        this.detailOptionsGroupBox = new GroupBox();
        this.detailOptionCheckBox = new CheckBox();
        this.viewGroupBox.SuspendLayout();
        this.formatGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.htmlPictureBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.pdfPictureBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.excelPictureBox).BeginInit();
        this.excelOptionsGroupBox.SuspendLayout();
        this.folderScopeGroupBox.SuspendLayout();
        this.folderListPanel.SuspendLayout();
        this.exportTypeGroupBox.SuspendLayout();
        this.detailOptionsGroupBox.SuspendLayout();
        this.SuspendLayout();
        this.filePathTextBox.BackColor = System.Drawing.Color.White;
        this.filePathTextBox.Location = new System.Drawing.Point(124, 224);
        this.filePathTextBox.Name = Strings.atg(607443039);
        this.filePathTextBox.ReadOnly = true;
        this.filePathTextBox.Size = new System.Drawing.Size(213, 20);
        this.filePathTextBox.TabIndex = 3;
        this.filePathTextBox.TabStop = false;
        this.filePathTextBox.TextChanged += delegate(object sender, EventArgs e)
        {
            this.UpdateTargetFileOptions();
        };
        this.browseButton.Location = new System.Drawing.Point(360, 222);
        this.browseButton.Name = Strings.atg(607443022);
        this.browseButton.Size = new System.Drawing.Size(26, 23);
        this.browseButton.TabIndex = 3;
        this.browseButton.Text = Strings.atg(607443063);
        this.browseButton.UseVisualStyleBackColor = true;
        this.browseButton.Click += delegate(object sender, EventArgs e)
        {
            string str = Strings.atg(607444386);
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                if (this.excelRadioButton.Checked)
                {
                    if (StringHelper.GetLoadedValue() >= 12)
                    {
                        saveFileDialog.Filter = Strings.atg(607444446);
                        str = Strings.atg(607444386);
                    }
                    else
                    {
                        saveFileDialog.Filter = Strings.atg(607444465);
                        str = Strings.atg(607443990);
                    }
                    saveFileDialog.Title = Strings.atg(607443971);
                    saveFileDialog.OverwritePrompt = false;
                }
                else if (this.pdfRadioButton.Checked)
                {
                    saveFileDialog.Filter = Strings.atg(607444015);
                    saveFileDialog.Title = Strings.atg(607444046);
                    str = Strings.atg(607444084);
                }
                else if (this.htmlRadioButton.Checked)
                {
                    saveFileDialog.Filter = Strings.atg(607444065);
                    saveFileDialog.Title = Strings.atg(607444101);
                    str = Strings.atg(607444130);
                }
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (System.IO.Path.GetExtension(saveFileDialog.FileName) == str)
                    {
                        this.filePathTextBox.Text = saveFileDialog.FileName;
                        this.ClearControlErrors(new TextBox[] { this.filePathTextBox });
                        this.UpdateTargetFileOptions();
                    }
                    else
                    {
                        string message = Strings.atg(607444190);
                        string[] args = new string[1];
                        args[0] = str;
                        MessageDialogs.ShowFormattedWarning(message, args);
                    }
                }
            }
        };
        this.sheetNameLabel.AutoSize = true;
        this.sheetNameLabel.BackColor = System.Drawing.Color.Transparent;
        this.sheetNameLabel.Location = new System.Drawing.Point(15, 20);
        this.sheetNameLabel.Name = Strings.atg(607476523);
        this.sheetNameLabel.Size = new System.Drawing.Size(96, 13);
        this.sheetNameLabel.TabIndex = 9;
        this.sheetNameLabel.Text = Strings.atg(607443053);
        this.sheetNameTextBox.Location = new System.Drawing.Point(178, 17);
        this.sheetNameTextBox.MaxLength = 21;
        this.sheetNameTextBox.Name = Strings.atg(607443094);
        this.sheetNameTextBox.Size = new System.Drawing.Size(126, 20);
        this.sheetNameTextBox.TabIndex = 0;
        this.viewGroupBox.BackColor = System.Drawing.Color.Transparent;
        this.viewGroupBox.Controls.Add(this.shiftsRadioButton);
        this.viewGroupBox.Controls.Add(this.employeesRadioButton);
        this.viewGroupBox.Controls.Add(this.postListRadioButton);
        this.viewGroupBox.Location = new System.Drawing.Point(206, 59);
        this.viewGroupBox.Name = Strings.atg(607443131);
        this.viewGroupBox.Size = new System.Drawing.Size(180, 93);
        this.viewGroupBox.TabIndex = 1;
        this.viewGroupBox.TabStop = false;
        this.viewGroupBox.Text = Strings.atg(607443112);
        this.shiftsRadioButton.AutoSize = true;
        this.shiftsRadioButton.Location = new System.Drawing.Point(16, 65);
        this.shiftsRadioButton.Name = Strings.atg(607443166);
        this.shiftsRadioButton.Size = new System.Drawing.Size(87, 17);
        this.shiftsRadioButton.TabIndex = 3;
        this.shiftsRadioButton.Text = Strings.atg(607459445);
        this.shiftsRadioButton.UseVisualStyleBackColor = true;
        this.employeesRadioButton.AutoSize = true;
        this.employeesRadioButton.Checked = true;
        this.employeesRadioButton.Location = new System.Drawing.Point(16, 19);
        this.employeesRadioButton.Name = Strings.atg(607443138);
        this.employeesRadioButton.Size = new System.Drawing.Size(96, 17);
        this.employeesRadioButton.TabIndex = 0;
        this.employeesRadioButton.TabStop = true;
        this.employeesRadioButton.Text = Strings.atg(607459353);
        this.employeesRadioButton.UseVisualStyleBackColor = true;
        this.postListRadioButton.AutoSize = true;
        this.postListRadioButton.Location = new System.Drawing.Point(16, 42);
        this.postListRadioButton.Name = Strings.atg(607443188);
        this.postListRadioButton.Size = new System.Drawing.Size(71, 17);
        this.postListRadioButton.TabIndex = 1;
        this.postListRadioButton.Text = Strings.atg(607443737);
        this.postListRadioButton.UseVisualStyleBackColor = true;
        this.filePathLabel.AutoSize = true;
        this.filePathLabel.BackColor = System.Drawing.Color.Transparent;
        this.filePathLabel.Location = new System.Drawing.Point(37, 227);
        this.filePathLabel.Name = Strings.atg(607474566);
        this.filePathLabel.Size = new System.Drawing.Size(81, 13);
        this.filePathLabel.TabIndex = 14;
        this.filePathLabel.Text = Strings.atg(607443720);
        this.overwriteRadioButton.AutoSize = true;
        this.overwriteRadioButton.BackColor = System.Drawing.Color.Transparent;
        this.overwriteRadioButton.Checked = true;
        this.overwriteRadioButton.Location = new System.Drawing.Point(18, 42);
        this.overwriteRadioButton.Name = Strings.atg(607443760);
        this.overwriteRadioButton.Size = new System.Drawing.Size(129, 17);
        this.overwriteRadioButton.TabIndex = 1;
        this.overwriteRadioButton.TabStop = true;
        this.overwriteRadioButton.Text = Strings.atg(607443802);
        this.overwriteRadioButton.UseVisualStyleBackColor = false;
        this.appendRadioButton.AutoSize = true;
        this.appendRadioButton.BackColor = System.Drawing.Color.Transparent;
        this.appendRadioButton.Location = new System.Drawing.Point(178, 42);
        this.appendRadioButton.Name = Strings.atg(607443776);
        this.appendRadioButton.Size = new System.Drawing.Size(135, 17);
        this.appendRadioButton.TabIndex = 2;
        this.appendRadioButton.TabStop = true;
        this.appendRadioButton.Text = Strings.atg(607443830);
        this.appendRadioButton.UseVisualStyleBackColor = false;
        this.formatGroupBox.BackColor = System.Drawing.Color.Transparent;
        this.formatGroupBox.Controls.Add(this.htmlPictureBox);
        this.formatGroupBox.Controls.Add(this.pdfPictureBox);
        this.formatGroupBox.Controls.Add(this.excelPictureBox);
        this.formatGroupBox.Controls.Add(this.htmlRadioButton);
        this.formatGroupBox.Controls.Add(this.pdfRadioButton);
        this.formatGroupBox.Controls.Add(this.excelRadioButton);
        this.formatGroupBox.Location = new System.Drawing.Point(27, 59);
        this.formatGroupBox.Name = Strings.atg(607475158);
        this.formatGroupBox.Size = new System.Drawing.Size(152, 93);
        this.formatGroupBox.TabIndex = 0;
        this.formatGroupBox.TabStop = false;
        this.formatGroupBox.Text = Strings.atg(607443858);
        this.htmlPictureBox.Image = Resources2.LoadBitmap43();
        this.htmlPictureBox.Location = new System.Drawing.Point(77, 66);
        this.htmlPictureBox.Name = Strings.atg(607468233);
        this.htmlPictureBox.Size = new System.Drawing.Size(16, 16);
        this.htmlPictureBox.TabIndex = 5;
        this.htmlPictureBox.TabStop = false;
        this.pdfPictureBox.Image = Resources2.LoadBitmap55();
        this.pdfPictureBox.Location = new System.Drawing.Point(77, 43);
        this.pdfPictureBox.Name = Strings.atg(607466090);
        this.pdfPictureBox.Size = new System.Drawing.Size(16, 16);
        this.pdfPictureBox.TabIndex = 4;
        this.pdfPictureBox.TabStop = false;
        this.excelPictureBox.Image = Resources2.LoadBitmap53();
        this.excelPictureBox.Location = new System.Drawing.Point(77, 19);
        this.excelPictureBox.Name = Strings.atg(607443846);
        this.excelPictureBox.Size = new System.Drawing.Size(16, 16);
        this.excelPictureBox.TabIndex = 3;
        this.excelPictureBox.TabStop = false;
        this.htmlRadioButton.AutoSize = true;
        this.htmlRadioButton.Location = new System.Drawing.Point(14, 65);
        this.htmlRadioButton.Name = Strings.atg(607443895);
        this.htmlRadioButton.Size = new System.Drawing.Size(55, 17);
        this.htmlRadioButton.TabIndex = 2;
        this.htmlRadioButton.Text = Strings.atg(607443873);
        this.htmlRadioButton.UseVisualStyleBackColor = true;
        this.htmlRadioButton.CheckedChanged += new EventHandler(this.OnFormatChanged);
        this.pdfRadioButton.AutoSize = true;
        this.pdfRadioButton.Location = new System.Drawing.Point(14, 42);
        this.pdfRadioButton.Name = Strings.atg(607443934);
        this.pdfRadioButton.Size = new System.Drawing.Size(46, 17);
        this.pdfRadioButton.TabIndex = 1;
        this.pdfRadioButton.Text = Strings.atg(607443913);
        this.pdfRadioButton.UseVisualStyleBackColor = true;
        this.pdfRadioButton.CheckedChanged += new EventHandler(this.OnFormatChanged);
        this.excelRadioButton.AutoSize = true;
        this.excelRadioButton.Location = new System.Drawing.Point(14, 19);
        this.excelRadioButton.Name = Strings.atg(607443911);
        this.excelRadioButton.Size = new System.Drawing.Size(51, 17);
        this.excelRadioButton.TabIndex = 0;
        this.excelRadioButton.Text = Strings.atg(607478416);
        this.excelRadioButton.UseVisualStyleBackColor = true;
        this.excelRadioButton.CheckedChanged += new EventHandler(this.OnFormatChanged);
        this.optionsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.optionsButton.Location = new System.Drawing.Point(296, 394);
        this.optionsButton.Margin = new Padding(3, 3, 10, 3);
        this.optionsButton.Name = Strings.atg(607443952);
        this.optionsButton.Size = new System.Drawing.Size(84, 23);
        this.optionsButton.TabIndex = 17;
        this.optionsButton.Text = Strings.atg(607443942);
        this.optionsButton.UseVisualStyleBackColor = true;
        this.optionsButton.Click += new EventHandler(this.OnOptionsButtonClick);
        this.excelOptionsGroupBox.BackColor = System.Drawing.Color.Transparent;
        this.excelOptionsGroupBox.Controls.Add(this.overwriteRadioButton);
        this.excelOptionsGroupBox.Controls.Add(this.appendRadioButton);
        this.excelOptionsGroupBox.Controls.Add(this.sheetNameLabel);
        this.excelOptionsGroupBox.Controls.Add(this.sheetNameTextBox);
        this.excelOptionsGroupBox.Location = new System.Drawing.Point(27, 253);
        this.excelOptionsGroupBox.Name = Strings.atg(607443476);
        this.excelOptionsGroupBox.Size = new System.Drawing.Size(362, 69);
        this.excelOptionsGroupBox.TabIndex = 5;
        this.excelOptionsGroupBox.TabStop = false;
        this.excelOptionsGroupBox.Text = Strings.atg(607443506);
        this.currentFolderRadioButton.AutoSize = true;
        this.currentFolderRadioButton.Checked = true;
        this.currentFolderRadioButton.Location = new System.Drawing.Point(14, 19);
        this.currentFolderRadioButton.Name = Strings.atg(607443494);
        this.currentFolderRadioButton.Size = new System.Drawing.Size(81, 17);
        this.currentFolderRadioButton.TabIndex = 20;
        this.currentFolderRadioButton.TabStop = true;
        this.currentFolderRadioButton.Text = Strings.atg(607443527);
        this.currentFolderRadioButton.UseVisualStyleBackColor = true;
        this.currentFolderRadioButton.CheckedChanged += new EventHandler(this.OnFolderScopeChanged);
        this.folderScopeGroupBox.Controls.Add(this.selectedFoldersRadioButton);
        this.folderScopeGroupBox.Controls.Add(this.currentFolderRadioButton);
        this.folderScopeGroupBox.Location = new System.Drawing.Point(27, 165);
        this.folderScopeGroupBox.Name = Strings.atg(607467923);
        this.folderScopeGroupBox.Size = new System.Drawing.Size(359, 51);
        this.folderScopeGroupBox.TabIndex = 2;
        this.folderScopeGroupBox.TabStop = false;
        this.folderScopeGroupBox.Text = Strings.atg(607443572);
        this.selectedFoldersRadioButton.AutoSize = true;
        this.selectedFoldersRadioButton.Location = new System.Drawing.Point(139, 19);
        this.selectedFoldersRadioButton.Name = Strings.atg(607443600);
        this.selectedFoldersRadioButton.Size = new System.Drawing.Size(112, 17);
        this.selectedFoldersRadioButton.TabIndex = 21;
        this.selectedFoldersRadioButton.Text = Strings.atg(607443645);
        this.selectedFoldersRadioButton.UseVisualStyleBackColor = true;
        this.selectedFoldersRadioButton.CheckedChanged += new EventHandler(this.OnFolderScopeChanged);
        this.folderListPanel.Controls.Add(this.folderListBox);
        this.folderListPanel.Location = new System.Drawing.Point(398, 5);
        this.folderListPanel.Name = Strings.atg(607443620);
        this.folderListPanel.Size = new System.Drawing.Size(162, 317);
        this.folderListPanel.TabIndex = 3;
        this.folderListPanel.Visible = false;
        this.folderListBox.CheckOnClick = true;
        this.folderListBox.FormattingEnabled = true;
        this.folderListBox.Location = new System.Drawing.Point(3, 5);
        this.folderListBox.Name = Strings.atg(607443657);
        this.folderListBox.Size = new System.Drawing.Size(143, 304);
        this.folderListBox.TabIndex = 0;
        this.exportTypeGroupBox.Controls.Add(this.detailRadioButton);
        this.exportTypeGroupBox.Controls.Add(this.summaryRadioButton);
        this.exportTypeGroupBox.Location = new System.Drawing.Point(27, 5);
        this.exportTypeGroupBox.Name = Strings.atg(607455620);
        this.exportTypeGroupBox.Size = new System.Drawing.Size(359, 46);
        this.exportTypeGroupBox.TabIndex = 19;
        this.exportTypeGroupBox.TabStop = false;
        this.exportTypeGroupBox.Text = Strings.atg(607443708);
        this.detailRadioButton.AutoSize = true;
        this.detailRadioButton.Location = new System.Drawing.Point(145, 16);
        this.detailRadioButton.Name = Strings.atg(607443695);
        this.detailRadioButton.Size = new System.Drawing.Size(209, 17);
        this.detailRadioButton.TabIndex = 1;
        this.detailRadioButton.TabStop = true;
        this.detailRadioButton.Text = Strings.atg(607444252);
        this.detailRadioButton.UseVisualStyleBackColor = true;
        this.detailRadioButton.CheckedChanged += new EventHandler(this.OnExportTypeChanged);
        this.summaryRadioButton.AutoSize = true;
        this.summaryRadioButton.Location = new System.Drawing.Point(14, 16);
        this.summaryRadioButton.Name = Strings.atg(607444271);
        this.summaryRadioButton.Size = new System.Drawing.Size(70, 17);
        this.summaryRadioButton.TabIndex = 0;
        this.summaryRadioButton.TabStop = true;
        this.summaryRadioButton.Text = Strings.atg(607448321);
        this.summaryRadioButton.UseVisualStyleBackColor = true;
        this.summaryRadioButton.CheckedChanged += new EventHandler(this.OnExportTypeChanged);
        this.detailOptionsGroupBox.BackColor = System.Drawing.Color.Transparent;
        this.detailOptionsGroupBox.Controls.Add(this.detailOptionCheckBox);
        this.detailOptionsGroupBox.Location = new System.Drawing.Point(26, 328);
        this.detailOptionsGroupBox.Name = Strings.atg(607444317);
        this.detailOptionsGroupBox.Size = new System.Drawing.Size(155, 44);
        this.detailOptionsGroupBox.TabIndex = 10;
        this.detailOptionsGroupBox.TabStop = false;
        this.detailOptionsGroupBox.Text = Strings.atg(607444293);
        this.detailOptionCheckBox.AutoSize = true;
        this.detailOptionCheckBox.Enabled = false;
        this.detailOptionCheckBox.Location = new System.Drawing.Point(16, 24);
        this.detailOptionCheckBox.Name = Strings.atg(607444379);
        this.detailOptionCheckBox.Size = new System.Drawing.Size(91, 17);
        this.detailOptionCheckBox.TabIndex = 0;
        this.detailOptionCheckBox.Text = Strings.atg(607444366);
        this.detailOptionCheckBox.UseVisualStyleBackColor = true;
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.Controls.Add(this.detailOptionsGroupBox);
        base.Controls.Add(this.exportTypeGroupBox);
        base.Controls.Add(this.folderListPanel);
        base.Controls.Add(this.folderScopeGroupBox);
        base.Controls.Add(this.excelOptionsGroupBox);
        base.Controls.Add(this.optionsButton);
        base.Controls.Add(this.formatGroupBox);
        base.Controls.Add(this.filePathLabel);
        base.Controls.Add(this.viewGroupBox);
        base.Controls.Add(this.browseButton);
        base.Controls.Add(this.filePathTextBox);
        base.Name = Strings.atg(607444403);
        base.Padding = new Padding(0, 0, 15, 0);
        base.Size = new System.Drawing.Size(578, 375);
        this.viewGroupBox.ResumeLayout(false);
        this.viewGroupBox.PerformLayout();
        this.formatGroupBox.ResumeLayout(false);
        this.formatGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.htmlPictureBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.pdfPictureBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.excelPictureBox).EndInit();
        this.excelOptionsGroupBox.ResumeLayout(false);
        this.excelOptionsGroupBox.PerformLayout();
        this.folderScopeGroupBox.ResumeLayout(false);
        this.folderScopeGroupBox.PerformLayout();
        this.folderListPanel.ResumeLayout(false);
        this.exportTypeGroupBox.ResumeLayout(false);
        this.exportTypeGroupBox.PerformLayout();
        this.detailOptionsGroupBox.ResumeLayout(false);
        this.detailOptionsGroupBox.PerformLayout();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    /// <summary>
    /// Starts the export once the base class has initialized. Nothing runs when CanStartExport
    /// refuses.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();
        if (!this.CanStartExport())
        {
            return;
        }
        // The cursor and the two buttons show the busy state until OnExportCompleted resets them.
        base.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        this.GetHelpButton().Enabled = false;
        this.optionsButton.Enabled = false;
        try
        {
            System.ComponentModel.BackgroundWorker backgroundWorker = new System.ComponentModel.BackgroundWorker();
            backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnExportCompleted);
            backgroundWorker.DoWork += delegate(object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                this.RunExport(e.Argument as ExportSettings);
            };
            // BuildExportSettings runs here on the UI thread because it reads controls. Its result
            // becomes e.Argument in DoWork.
            backgroundWorker.RunWorkerAsync(this.BuildExportSettings());
        }
        catch (Exception ex)
        {
            // Only failures in setting up or starting the worker land here. Failures during the
            // export are caught inside RunExport.
            this.ReportExportError(ex);
            base.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// Raised on the UI thread after RunExport returns. It undoes the busy state and refreshes
    /// overwrite/append, since the target file may now exist.
    /// </summary>
    private void OnExportCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
        base.Cursor = System.Windows.Forms.Cursors.Default;
        this.GetHelpButton().Enabled = true;
        this.optionsButton.Enabled = true;
        this.UpdateTargetFileOptions();
    }

    /// <summary>
    /// Returns true when no message was set. An empty file path gets a message naming the current
    /// format. The sheet name is checked only while Excel is selected.
    /// </summary>
    protected override bool ValidateField(Control control, out string message)
    {
        message = string.Empty;
        if (control == this.filePathTextBox && ControlExtensions.IsTextEmpty(this.filePathTextBox))
        {
            string text = Strings.atg(607511625);
            string[] args = new string[1];
            args[0] = this.GetFormatName();
            message = MessageFormatter.FormatWithArgs(text, args);
        }
        if (control == this.sheetNameTextBox && this.excelRadioButton.Checked && !StringHelper.IsNormalized(this.sheetNameTextBox.Text))
        {
            message = MessageFormatter.FormatStringMessage(Strings.atg(607511749));
        }
        return message == string.Empty;
    }

    /// <summary>
    /// Checks run in order, and the first failure shows a message and returns false. The order is
    /// form validation, then at least one checked folder in selected-folders mode, then handling of
    /// any existing target file.
    /// </summary>
    private bool CanStartExport()
    {
        if (!this.IsFormValid())
        {
            return false;
        }
        if (this.selectedFoldersRadioButton.Checked && this.folderListBox.CheckedItems.Count == 0)
        {
            this.GetHostForm().hcg(Strings.atg(607511799));
            return false;
        }
        // The existing file is deleted unless Excel is chosen with append. For example, PDF always
        // deletes, while Excel with append keeps the file for the export to add to.
        if (!this.excelRadioButton.Checked || this.overwriteRadioButton.Checked)
        {
            string text = this.filePathTextBox.Text;
            if (System.IO.File.Exists(text))
            {
                // Paths of 260 or more characters are refused before deletion, and the limit is
                // passed into the warning text.
                if (text.Length >= 260)
                {
                    string message = Strings.atg(607511727);
                    string[] array = new string[]
                    {
                        text,
                        260.ToString()
                    };
                    MessageDialogs.ShowFormattedWarning(message, array);
                    return false;
                }
                try
                {
                    // Deletion happens here, before the worker starts, so the old file is already
                    // gone when the export runs.
                    System.IO.File.Delete(text);
                }
                catch (UnauthorizedAccessException ex)
                {
                    ErrorLogger.LogError(ex);
                    string message = Strings.atg(607511741);
                    string[] args = new string[]
                    {
                        text
                    };
                    MessageDialogs.ShowFormattedWarning(message, args);
                    return false;
                }
                catch (System.IO.IOException ex2)
                {
                    ErrorLogger.LogError(ex2);
                    string message = Strings.atg(607511669);
                    string[] args = new string[]
                    {
                        text
                    };
                    MessageDialogs.ShowFormattedWarning(message, args);
                    return false;
                }
                catch (Exception ex3)
                {
                    ErrorLogger.LogError(ex3);
                    string message = Strings.atg(607511655);
                    string[] args = new string[]
                    {
                        this.GetFormatName()
                    };
                    MessageDialogs.ShowFormattedError(message, args);
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Runs on the worker thread. Every control read and every dialog goes through Invoke, because
    /// WinForms controls belong to the UI thread.
    /// </summary>
    private void RunExport(ExportSettings settings)
    {
        try
        {
            // These defaults stay in effect if no matching radio button is checked.
            ChangeNotifier view = ChangeNotifier.MainPostView;
            ResultLog log = new ResultLog();
            FileFormat format = FileFormat.Excel;
            ExportScope scope = ExportScope.Summary;
            this.Invoke((MethodInvoker)delegate
            {
                if (this.postListRadioButton.Checked)
                {
                    view = ChangeNotifier.PostlistReportAutoView;
                }
                else if (this.shiftsRadioButton.Checked)
                {
                    view = ChangeNotifier.ShiftView2;
                }
                else if (this.employeesRadioButton.Checked)
                {
                    view = ChangeNotifier.EmployeesView;
                }
                if (this.excelRadioButton.Checked)
                {
                    format = FileFormat.Excel;
                }
                else if (this.pdfRadioButton.Checked)
                {
                    format = FileFormat.PDF;
                }
                else if (this.htmlRadioButton.Checked)
                {
                    format = FileFormat.Html;
                }
                scope = this.summaryRadioButton.Checked ? ExportScope.Summary : ExportScope.Detail;
            });
            // The report builder is chosen from scope, format and view.
            IReportBuilder builder = ReportFactory.CreateReport(scope, format, view);
            settings.SetIsVerbose(true);
            log = builder.__n1b61380f5c7827f9017f3cf2(settings);
            // A message built from the result log is shown only when GetIsDirty is false.
            if (!log.GetIsDirty())
            {
                this.Invoke((MethodInvoker)delegate { MessageDialogs.ShowCollectionMessage(log); });
            }
        }
        catch (FileNotFoundException ex)
        {
            this.Invoke((MethodInvoker)delegate
            {
                // A missing file whose name starts with the given prefix gets its own warning. Any
                // other missing file goes through ReportExportError.
                if (ex.FileName.StartsWith(Strings.atg(607444168)))
                {
                    MessageDialogs.ShowFormattedWarning(Strings.atg(607511697), new string[0]);
                }
                else
                {
                    this.ReportExportError(ex);
                }
            });
        }
        catch (System.ComponentModel.Win32Exception ex2)
        {
            this.Invoke((MethodInvoker)delegate
            {
                // Native code 1155 gets a warning naming the format. Other Win32 errors get the
                // generic error.
                if (ex2.NativeErrorCode == 1155)
                {
                    ErrorLogger.LogError(ex2);
                    string message = Strings.atg(607511683);
                    string[] args = new string[]
                    {
                        this.GetFormatName()
                    };
                    MessageDialogs.ShowFormattedWarning(message, args);
                }
                else
                {
                    this.ReportExportError(ex2);
                }
            });
        }
        catch (Exception ex3)
        {
            this.Invoke((MethodInvoker)delegate { this.ReportExportError(ex3); });
        }
    }

    /// <summary>
    /// Logs the exception and shows an error naming the selected format. The callers reach it only
    /// on the UI thread.
    /// </summary>
    private void ReportExportError(Exception exception)
    {
        ErrorLogger.LogError(exception);
        string message = Strings.atg(607511655);
        string[] args = new string[1];
        args[0] = this.GetFormatName();
        MessageDialogs.ShowFormattedError(message, args);
    }

    /// <summary>
    /// Overwrite and append are offered only when the target file exists. Otherwise both are hidden
    /// and overwrite is forced, so CanStartExport takes its delete path. It runs on path changes,
    /// after browsing, at construction and after an export.
    /// </summary>
    private void UpdateTargetFileOptions()
    {
        if (System.IO.File.Exists(this.filePathTextBox.Text))
        {
            this.overwriteRadioButton.Visible = true;
            this.appendRadioButton.Visible = true;
            this.overwriteRadioButton.Enabled = true;
            this.appendRadioButton.Enabled = true;
        }
        else
        {
            this.appendRadioButton.Visible = false;
            this.overwriteRadioButton.Visible = false;
            this.overwriteRadioButton.Checked = true;
            this.overwriteRadioButton.Enabled = true;
            this.appendRadioButton.Enabled = false;
        }
    }

    /// <summary>
    /// Fires for each format button whose state changes. The Excel options are visible only for
    /// Excel.
    /// </summary>
    private void OnFormatChanged(object sender, EventArgs e)
    {
        this.excelOptionsGroupBox.Visible = this.excelRadioButton.Checked;
        this.Invalidate(true);
        // Before a file is chosen there is no extension to rewrite.
        if (string.IsNullOrEmpty(this.filePathTextBox.Text))
        {
            return;
        }
        try
        {
            // Swaps only the extension. For example, a path ending in the PDF extension keeps its
            // folder and base name when HTML is picked. Each rewrite fires TextChanged and so
            // refreshes overwrite/append.
            if (this.pdfRadioButton.Checked)
            {
                this.filePathTextBox.Text = System.IO.Path.ChangeExtension(this.filePathTextBox.Text, Strings.atg(607444195));
            }
            else if (this.htmlRadioButton.Checked)
            {
                this.filePathTextBox.Text = System.IO.Path.ChangeExtension(this.filePathTextBox.Text, Strings.atg(607444761));
            }
            else if (this.excelRadioButton.Checked)
            {
                // The Excel extension depends on GetLoadedValue being below 12, the same split the
                // browse dialog filter uses.
                this.filePathTextBox.Text = System.IO.Path.ChangeExtension(this.filePathTextBox.Text, (StringHelper.GetLoadedValue() < 12) ? Strings.atg(607444758) : Strings.atg(607444748));
            }
        }
        catch (Exception)
        {
            // If ChangeExtension rejects the text, the path is cleared rather than left with the
            // old extension.
            this.filePathTextBox.Text = string.Empty;
        }
    }

    /// <summary>
    /// HTML is the fallback whenever neither Excel nor PDF is checked.
    /// </summary>
    private string GetFormatName()
    {
        if (this.excelRadioButton.Checked)
        {
            return Strings.atg(607478416);
        }
        if (this.pdfRadioButton.Checked)
        {
            return Strings.atg(607443913);
        }
        return Strings.atg(607443873);
    }

    private void OnOptionsButtonClick(object sender, EventArgs e)
    {
        // The dialog gets MainPostView only when employees is checked. Post list and shifts both
        // pass PostlistReportAutoView. Cancelling leaves exportSettings unchanged.
        using (OptionsDialog2 dialog = new OptionsDialog2((this.employeesRadioButton.Checked ? ChangeNotifier.MainPostView : ChangeNotifier.PostlistReportAutoView), this.exportSettings, false))
        {
            if (dialog.ShowHostDialog() == DialogResult.OK)
            {
                this.exportSettings = dialog.GetOptions();
            }
        }
    }

    /// <summary>
    /// Runs on the UI thread before the worker starts. The folders are either the current context
    /// folder alone or every checked list item, unwrapped through hvw.
    /// </summary>
    private ExportSettings BuildExportSettings()
    {
        System.Collections.Generic.List<Folder> list = new System.Collections.Generic.List<Folder>();
        if (this.currentFolderRadioButton.Checked)
        {
            list.Add(this.GetContext());
        }
        else
        {
            foreach (object current in this.folderListBox.CheckedItems)
            {
                list.Add((current as ComboItem<Folder>).hvw());
            }
        }
        // Reuses the stored settings when present, so repeated exports write into the same object.
        ExportSettings result = (this.exportSettings != null) ? this.exportSettings : new ExportSettings();
        // SetTitle gets the file path and SetAuthor gets the sheet name.
        result.SetTitle(this.filePathTextBox.Text);
        result.SetAuthor(this.sheetNameTextBox.Text);
        result.SetItems(list.ToArray());
        result.SetEnabled(this.selectedFoldersRadioButton.Checked);
        // True only when the detail checkbox is both enabled and checked, which
        // OnFolderScopeChanged allows only outside current-folder mode.
        result.SetIsHidden(this.detailOptionCheckBox.Enabled && this.detailOptionCheckBox.Checked);
        return result;
    }

    /// <summary>
    /// Shows the folder list only in selected-folders mode. The host is invalidated because the
    /// panel sits to the right of the other groups.
    /// </summary>
    private void OnFolderScopeChanged(object sender, EventArgs e)
    {
        this.folderListPanel.Visible = this.selectedFoldersRadioButton.Checked;
        this.GetHostForm().Invalidate(true);
        this.detailOptionCheckBox.Enabled = !this.currentFolderRadioButton.Checked;
        // A disabled checkbox is also unchecked, so returning to selected folders starts with the
        // option off.
        if (!this.detailOptionCheckBox.Enabled)
        {
            this.detailOptionCheckBox.Checked = false;
        }
    }

    /// <summary>
    /// Summary shows the view group; detail shows the detail options in the same place. HTML is
    /// allowed only for summary.
    /// </summary>
    private void OnExportTypeChanged(object sender, EventArgs e)
    {
        bool @checked = this.summaryRadioButton.Checked;
        this.viewGroupBox.Visible = @checked;
        this.detailOptionsGroupBox.Visible = !@checked;
        this.htmlRadioButton.Enabled = @checked;
        // Leaving HTML selected under detail would not be allowed, so PDF is checked instead. That
        // fires OnFormatChanged and rewrites the file extension.
        if (this.htmlRadioButton.Checked && !@checked)
        {
            this.pdfRadioButton.Checked = true;
        }
    }

    /// <summary>
    /// Supplies each folder's display text in the checked list.
    /// </summary>
    private static string GetFolderName(Folder folder)
    {
        return folder.Name();
    }
}
