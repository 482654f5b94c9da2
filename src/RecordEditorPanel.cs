/*
 * Hosts the WinForms editor for one staff record: name and link name, employment status, shift,
 * payment cycle, pay rate, contact details and photo. The controller passed to SetController
 * supplies the record being edited (null for a new one) and the catalog, and hears of every edit
 * through SetChange. LoadFromRecord fills the controls from that record or resets them.
 * ValidateControl checks single fields. TrySave validates the listed controls, reads the fields
 * back and queues an add or update command in the given ChangeLog. The names of the text boxes
 * differ from what they hold: _txtLinkName holds the first name and _txtFirstName holds the link
 * name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed class RecordEditorPanel : UserControl, IRecordEditor
{
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Runs after InitializeComponent, so the MaxLength values set here replace the designer's
    /// values: email 50 becomes 255, address 50 becomes 20, suburb 50 becomes 200, and the phone
    /// box goes from no limit to 1000.
    /// </summary>
    public RecordEditorPanel()
    {
        this.InitializeComponent();
        _txtFirstName.MaxLength = _txtLastName.MaxLength = _txtLinkName.MaxLength = 30;
        _txtMobile.MaxLength = 1000;

        // Only these four boxes go through ValidateControl during TrySave and have their errors
        // cleared in LoadFromRecord.
        this.SetValidatedControls(new Control[]
        {
            _txtLinkName,
            _txtLastName,
            _txtFirstName,
            _txtEmail
        });

        _numRatePerHour.Maximum = _numRatePerShift.Maximum = 100000;

        _txtEmail.MaxLength = 255;
        _txtAddress.MaxLength = 20;
        _txtSuburb.MaxLength = 200;

        // Replaces the "$" placed by the designer with the currency symbol from the application
        // settings.
        _lblCurrencySymbol3.Text = _lblCurrencySymbol2.Text = SOLMERENRoster.Properties.Settings.Default.CurrencySymbol;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout and wires every editable control to TabbedDialog_ControlChanged, so any
    /// edit marks the record as modified. The Choose handler loads a thumbnail sized to the photo
    /// box and disposes the previous image before replacing it. An unreadable file shows a warning
    /// and leaves the photo unchanged.
    /// </summary>
    private void InitializeComponent()
    {
        this._grpBoxPayRate = new System.Windows.Forms.GroupBox();
        this._cmbPaymentPeriod = new System.Windows.Forms.ComboBox();
        this._lblCurrencySymbol2 = new System.Windows.Forms.Label();
        this._lblCurrencySymbol3 = new System.Windows.Forms.Label();
        this._btnRefeshShifts = new System.Windows.Forms.Button();
        this._numRatePerHour = new System.Windows.Forms.NumericUpDown();
        this._numRatePerShift = new System.Windows.Forms.NumericUpDown();
        this._chkNotifyNewShift = new System.Windows.Forms.CheckBox();
        this._radRateShift = new System.Windows.Forms.RadioButton();
        this._lblPerPayCyclePerShift = new System.Windows.Forms.Label();
        this._lblPerPayCyclePerHour = new System.Windows.Forms.Label();
        this._radRateHour = new System.Windows.Forms.RadioButton();
        this._cmbShift = new System.Windows.Forms.ComboBox();
        this._lblPaymentPeriod = new System.Windows.Forms.Label();
        this._lblShift = new System.Windows.Forms.Label();
        this._grpBoxPersonalDetails = new System.Windows.Forms.GroupBox();
        this.pictureBox2 = new System.Windows.Forms.PictureBox();
        this.pictureBox1 = new System.Windows.Forms.PictureBox();
        this._radProbation = new System.Windows.Forms.RadioButton();
        this._radPermanent = new System.Windows.Forms.RadioButton();
        this._txtFirstName = new System.Windows.Forms.TextBox();
        this._txtLastName = new System.Windows.Forms.TextBox();
        this._txtLinkName = new System.Windows.Forms.TextBox();
        this._lblFirstName = new System.Windows.Forms.Label();
        this._lblLastName = new System.Windows.Forms.Label();
        this._lblLinkName = new System.Windows.Forms.Label();
        this._lblLIN = new System.Windows.Forms.Label();
        this._txtEmail = new System.Windows.Forms.TextBox();
        this._lblEmail = new System.Windows.Forms.Label();
        this._grpBoxContactDetails = new System.Windows.Forms.GroupBox();
        this._txtSuburb = new System.Windows.Forms.TextBox();
        this._lblSuburb = new System.Windows.Forms.Label();
        this._txtAddress = new System.Windows.Forms.TextBox();
        this._lblAddress = new System.Windows.Forms.Label();
        this._btnChooseImage = new System.Windows.Forms.Button();
        this._picPhoto = new System.Windows.Forms.PictureBox();
        this._lblChoosePhoto = new System.Windows.Forms.Label();
        this._btnRemovePhoto = new System.Windows.Forms.Button();
        this._txtMobile = new System.Windows.Forms.TextBox();
        this._lblMobile = new System.Windows.Forms.Label();
        this._grpBoxPayRate.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this._numRatePerHour)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._numRatePerShift)).BeginInit();
        this._grpBoxPersonalDetails.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
        this._grpBoxContactDetails.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this._picPhoto)).BeginInit();
        this.SuspendLayout();
        //
        // _grpBoxPayRate
        //
        this._grpBoxPayRate.Controls.Add(this._cmbPaymentPeriod);
        this._grpBoxPayRate.Controls.Add(this._lblCurrencySymbol2);
        this._grpBoxPayRate.Controls.Add(this._lblCurrencySymbol3);
        this._grpBoxPayRate.Controls.Add(this._btnRefeshShifts);
        this._grpBoxPayRate.Controls.Add(this._numRatePerHour);
        this._grpBoxPayRate.Controls.Add(this._numRatePerShift);
        this._grpBoxPayRate.Controls.Add(this._chkNotifyNewShift);
        this._grpBoxPayRate.Controls.Add(this._radRateShift);
        this._grpBoxPayRate.Controls.Add(this._lblPerPayCyclePerShift);
        this._grpBoxPayRate.Controls.Add(this._lblPerPayCyclePerHour);
        this._grpBoxPayRate.Controls.Add(this._radRateHour);
        this._grpBoxPayRate.Controls.Add(this._cmbShift);
        this._grpBoxPayRate.Controls.Add(this._lblPaymentPeriod);
        this._grpBoxPayRate.Controls.Add(this._lblShift);
        this._grpBoxPayRate.Location = new System.Drawing.Point(360, 166);
        this._grpBoxPayRate.Name = "_grpBoxPayRate";
        this._grpBoxPayRate.Size = new System.Drawing.Size(247, 182);
        this._grpBoxPayRate.TabIndex = 4;
        this._grpBoxPayRate.TabStop = false;
        this._grpBoxPayRate.Text = "Pay Rate";
        //
        // _cmbPaymentPeriod
        //
        this._cmbPaymentPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this._cmbPaymentPeriod.FormattingEnabled = true;
        this._cmbPaymentPeriod.Location = new System.Drawing.Point(112, 58);
        this._cmbPaymentPeriod.Name = "_cmbPaymentPeriod";
        this._cmbPaymentPeriod.Size = new System.Drawing.Size(94, 21);
        this._cmbPaymentPeriod.TabIndex = 2;
        this._cmbPaymentPeriod.SelectedIndexChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        //
        // _lblCurrencySymbol2
        //
        this._lblCurrencySymbol2.Location = new System.Drawing.Point(76, 127);
        this._lblCurrencySymbol2.Name = "_lblCurrencySymbol2";
        this._lblCurrencySymbol2.Size = new System.Drawing.Size(32, 18);
        this._lblCurrencySymbol2.TabIndex = 30;
        this._lblCurrencySymbol2.Text = "$";
        this._lblCurrencySymbol2.TextAlign = System.Drawing.ContentAlignment.TopRight;
        //
        // _lblCurrencySymbol3
        //
        this._lblCurrencySymbol3.Location = new System.Drawing.Point(76, 94);
        this._lblCurrencySymbol3.Name = "_lblCurrencySymbol3";
        this._lblCurrencySymbol3.Size = new System.Drawing.Size(32, 18);
        this._lblCurrencySymbol3.TabIndex = 29;
        this._lblCurrencySymbol3.Text = "$";
        this._lblCurrencySymbol3.TextAlign = System.Drawing.ContentAlignment.TopRight;
        //
        // _btnRefeshShifts
        //
        this._btnRefeshShifts.Image = Resources2.LoadBitmap05();
        this._btnRefeshShifts.Location = new System.Drawing.Point(71, 21);
        this._btnRefeshShifts.Name = "_btnRefeshShifts";
        this._btnRefeshShifts.Size = new System.Drawing.Size(35, 23);
        this._btnRefeshShifts.TabIndex = 0;
        this._btnRefeshShifts.UseVisualStyleBackColor = true;
        this._btnRefeshShifts.Click += new System.EventHandler(this._btnRefeshShifts_Click);
        //
        // _numRatePerHour
        //
        this._numRatePerHour.DecimalPlaces = 2;
        this._numRatePerHour.Location = new System.Drawing.Point(112, 125);
        this._numRatePerHour.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
        this._numRatePerHour.Name = "_numRatePerHour";
        this._numRatePerHour.Size = new System.Drawing.Size(74, 20);
        this._numRatePerHour.TabIndex = 6;
        this._numRatePerHour.ValueChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        this._numRatePerHour.KeyDown += new System.Windows.Forms.KeyEventHandler(this._Generic_KeyDown);
        //
        // _numRatePerShift
        //
        this._numRatePerShift.DecimalPlaces = 2;
        this._numRatePerShift.Location = new System.Drawing.Point(112, 91);
        this._numRatePerShift.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
        this._numRatePerShift.Name = "_numRatePerShift";
        this._numRatePerShift.Size = new System.Drawing.Size(74, 20);
        this._numRatePerShift.TabIndex = 4;
        this._numRatePerShift.ValueChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        this._numRatePerShift.KeyDown += new System.Windows.Forms.KeyEventHandler(this._Generic_KeyDown);
        //
        // _chkNotifyNewShift
        //
        this._chkNotifyNewShift.AutoSize = true;
        this._chkNotifyNewShift.Location = new System.Drawing.Point(19, 152);
        this._chkNotifyNewShift.Name = "_chkNotifyNewShift";
        this._chkNotifyNewShift.Size = new System.Drawing.Size(65, 17);
        this._chkNotifyNewShift.TabIndex = 7;
        this._chkNotifyNewShift.Text = "Notify...";
        this._chkNotifyNewShift.UseVisualStyleBackColor = true;
        this._chkNotifyNewShift.CheckedChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        //
        // _radRateShift
        //
        this._radRateShift.AutoSize = true;
        this._radRateShift.Location = new System.Drawing.Point(19, 125);
        this._radRateShift.Name = "_radRateShift";
        this._radRateShift.Size = new System.Drawing.Size(54, 17);
        this._radRateShift.TabIndex = 5;
        this._radRateShift.Text = "Hourly";
        this._radRateShift.UseVisualStyleBackColor = true;
        this._radRateShift.CheckedChanged += new System.EventHandler(this._radRate_CheckedChanged);
        //
        // _lblPerPayCyclePerShift
        //
        this._lblPerPayCyclePerShift.AutoSize = true;
        this._lblPerPayCyclePerShift.Location = new System.Drawing.Point(192, 127);
        this._lblPerPayCyclePerShift.Name = "_lblPerPayCyclePerShift";
        this._lblPerPayCyclePerShift.Size = new System.Drawing.Size(46, 13);
        this._lblPerPayCyclePerShift.TabIndex = 27;
        this._lblPerPayCyclePerShift.Text = "Per Hour";
        //
        // _lblPerPayCyclePerHour
        //
        this._lblPerPayCyclePerHour.AutoSize = true;
        this._lblPerPayCyclePerHour.Location = new System.Drawing.Point(192, 94);
        this._lblPerPayCyclePerHour.Name = "_lblPerPayCyclePerHour";
        this._lblPerPayCyclePerHour.Size = new System.Drawing.Size(46, 13);
        this._lblPerPayCyclePerHour.TabIndex = 28;
        this._lblPerPayCyclePerHour.Text = "Per Hour";
        //
        // _radRateHour
        //
        this._radRateHour.AutoSize = true;
        this._radRateHour.Location = new System.Drawing.Point(19, 91);
        this._radRateHour.Name = "_radRateHour";
        this._radRateHour.Size = new System.Drawing.Size(54, 17);
        this._radRateHour.TabIndex = 3;
        this._radRateHour.Text = "Shifts";
        this._radRateHour.UseVisualStyleBackColor = true;
        this._radRateHour.CheckedChanged += new System.EventHandler(this._radRate_CheckedChanged);
        //
        // _cmbShift
        //
        this._cmbShift.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this._cmbShift.FormattingEnabled = true;
        this._cmbShift.Location = new System.Drawing.Point(112, 21);
        this._cmbShift.Name = "_cmbShift";
        this._cmbShift.Size = new System.Drawing.Size(94, 21);
        this._cmbShift.TabIndex = 1;
        this._cmbShift.SelectedIndexChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        //
        // _lblPaymentPeriod
        //
        this._lblPaymentPeriod.AutoSize = true;
        this._lblPaymentPeriod.Location = new System.Drawing.Point(15, 24);
        this._lblPaymentPeriod.Name = "_lblPaymentPeriod";
        this._lblPaymentPeriod.Size = new System.Drawing.Size(44, 13);
        this._lblPaymentPeriod.TabIndex = 6;
        this._lblPaymentPeriod.Text = "Cycle :";
        //
        // _lblShift
        //
        this._lblShift.AutoSize = true;
        this._lblShift.Location = new System.Drawing.Point(15, 61);
        this._lblShift.Name = "_lblShift";
        this._lblShift.Size = new System.Drawing.Size(51, 13);
        this._lblShift.TabIndex = 8;
        this._lblShift.Text = "Employed :";
        //
        // _grpBoxPersonalDetails
        //
        this._grpBoxPersonalDetails.Controls.Add(this.pictureBox2);
        this._grpBoxPersonalDetails.Controls.Add(this.pictureBox1);
        this._grpBoxPersonalDetails.Controls.Add(this._radProbation);
        this._grpBoxPersonalDetails.Controls.Add(this._radPermanent);
        this._grpBoxPersonalDetails.Controls.Add(this._txtFirstName);
        this._grpBoxPersonalDetails.Controls.Add(this._txtLastName);
        this._grpBoxPersonalDetails.Controls.Add(this._txtLinkName);
        this._grpBoxPersonalDetails.Controls.Add(this._lblFirstName);
        this._grpBoxPersonalDetails.Controls.Add(this._lblLastName);
        this._grpBoxPersonalDetails.Controls.Add(this._lblLinkName);
        this._grpBoxPersonalDetails.Controls.Add(this._lblLIN);
        this._grpBoxPersonalDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._grpBoxPersonalDetails.Location = new System.Drawing.Point(16, 7);
        this._grpBoxPersonalDetails.Name = "_grpBoxPersonalDetails";
        this._grpBoxPersonalDetails.Size = new System.Drawing.Size(321, 143);
        this._grpBoxPersonalDetails.TabIndex = 0;
        this._grpBoxPersonalDetails.TabStop = false;
        this._grpBoxPersonalDetails.Text = "Name";
        //
        // pictureBox2
        //
        this.pictureBox2.Image = Resources2.LoadBitmap67();
        this.pictureBox2.Location = new System.Drawing.Point(227, 114);
        this.pictureBox2.Name = "pictureBox2";
        this.pictureBox2.Size = new System.Drawing.Size(16, 16);
        this.pictureBox2.TabIndex = 40;
        this.pictureBox2.TabStop = false;
        //
        // pictureBox1
        //
        this.pictureBox1.Image = Resources2.LoadBitmap64();
        this.pictureBox1.Location = new System.Drawing.Point(154, 114);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new System.Drawing.Size(16, 16);
        this.pictureBox1.TabIndex = 39;
        this.pictureBox1.TabStop = false;
        //
        // _radProbation
        //
        this._radProbation.AutoSize = true;
        this._radProbation.Location = new System.Drawing.Point(190, 112);
        this._radProbation.Name = "_radProbation";
        this._radProbation.Size = new System.Drawing.Size(31, 17);
        this._radProbation.TabIndex = 5;
        this._radProbation.TabStop = true;
        this._radProbation.Text = "P";
        this._radProbation.UseVisualStyleBackColor = true;
        this._radProbation.CheckedChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        //
        // _radPermanent
        //
        this._radPermanent.AutoSize = true;
        this._radPermanent.Location = new System.Drawing.Point(119, 114);
        this._radPermanent.Name = "_radPermanent";
        this._radPermanent.Size = new System.Drawing.Size(34, 17);
        this._radPermanent.TabIndex = 4;
        this._radPermanent.TabStop = true;
        this._radPermanent.Text = "P";
        this._radPermanent.UseVisualStyleBackColor = true;
        this._radPermanent.CheckedChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        //
        // _txtFirstName
        //
        this._txtFirstName.Location = new System.Drawing.Point(119, 84);
        this._txtFirstName.MaxLength = 30;
        this._txtFirstName.Name = "_txtFirstName";
        this._txtFirstName.Size = new System.Drawing.Size(179, 20);
        this._txtFirstName.TabIndex = 2;
        this._txtFirstName.TextChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        //
        // _txtLastName
        //
        this._txtLastName.Location = new System.Drawing.Point(119, 51);
        this._txtLastName.MaxLength = 30;
        this._txtLastName.Name = "_txtLastName";
        this._txtLastName.Size = new System.Drawing.Size(179, 20);
        this._txtLastName.TabIndex = 1;
        this._txtLastName.TextChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        //
        // _txtLinkName
        //
        this._txtLinkName.Location = new System.Drawing.Point(119, 18);
        this._txtLinkName.MaxLength = 30;
        this._txtLinkName.Name = "_txtLinkName";
        this._txtLinkName.Size = new System.Drawing.Size(179, 20);
        this._txtLinkName.TabIndex = 0;
        this._txtLinkName.TextChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        //
        // _lblFirstName
        //
        this._lblFirstName.AutoSize = true;
        this._lblFirstName.Location = new System.Drawing.Point(17, 21);
        this._lblFirstName.Name = "_lblFirstName";
        this._lblFirstName.Size = new System.Drawing.Size(61, 13);
        this._lblFirstName.TabIndex = 0;
        this._lblFirstName.Text = "Link Name :";
        //
        // _lblLastName
        //
        this._lblLastName.AutoSize = true;
        this._lblLastName.Location = new System.Drawing.Point(17, 54);
        this._lblLastName.Name = "_lblLastName";
        this._lblLastName.Size = new System.Drawing.Size(62, 13);
        this._lblLastName.TabIndex = 2;
        this._lblLastName.Text = "Last Name :";
        //
        // _lblLinkName
        //
        this._lblLinkName.AutoSize = true;
        this._lblLinkName.Location = new System.Drawing.Point(17, 116);
        this._lblLinkName.Name = "_lblLinkName";
        this._lblLinkName.Size = new System.Drawing.Size(25, 13);
        this._lblLinkName.TabIndex = 10;
        this._lblLinkName.Text = "LIN";
        //
        // _lblLIN
        //
        this._lblLIN.AutoSize = true;
        this._lblLIN.Location = new System.Drawing.Point(17, 87);
        this._lblLIN.Name = "_lblLIN";
        this._lblLIN.Size = new System.Drawing.Size(76, 13);
        this._lblLIN.TabIndex = 4;
        this._lblLIN.Text = "First Name :";
        //
        // _txtEmail
        //
        this._txtEmail.Location = new System.Drawing.Point(119, 23);
        this._txtEmail.MaxLength = 50;
        this._txtEmail.Name = "_txtEmail";
        this._txtEmail.Size = new System.Drawing.Size(179, 20);
        this._txtEmail.TabIndex = 3;
        this._txtEmail.TextChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        //
        // _lblEmail
        //
        this._lblEmail.AutoSize = true;
        this._lblEmail.Location = new System.Drawing.Point(17, 26);
        this._lblEmail.Name = "_lblEmail";
        this._lblEmail.Size = new System.Drawing.Size(32, 13);
        this._lblEmail.TabIndex = 12;
        this._lblEmail.Text = "Email";
        //
        // _grpBoxContactDetails
        //
        this._grpBoxContactDetails.Controls.Add(this._txtSuburb);
        this._grpBoxContactDetails.Controls.Add(this._lblSuburb);
        this._grpBoxContactDetails.Controls.Add(this._lblAddress);
        this._grpBoxContactDetails.Controls.Add(this._txtAddress);
        this._grpBoxContactDetails.Controls.Add(this._lblEmail);
        this._grpBoxContactDetails.Controls.Add(this._txtEmail);
        this._grpBoxContactDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._grpBoxContactDetails.Location = new System.Drawing.Point(16, 166);
        this._grpBoxContactDetails.Name = "_grpBoxContactDetails";
        this._grpBoxContactDetails.Size = new System.Drawing.Size(321, 182);
        this._grpBoxContactDetails.TabIndex = 1;
        this._grpBoxContactDetails.TabStop = false;
        this._grpBoxContactDetails.Text = "Contact Details";
        //
        // _txtSuburb
        //
        this._txtSuburb.AcceptsReturn = true;
        this._txtSuburb.Location = new System.Drawing.Point(119, 99);
        this._txtSuburb.MaxLength = 50;
        this._txtSuburb.Multiline = true;
        this._txtSuburb.Name = "_txtSuburb";
        this._txtSuburb.Size = new System.Drawing.Size(179, 75);
        this._txtSuburb.TabIndex = 16;
        this._txtSuburb.TextChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        //
        // _lblSuburb
        //
        this._lblSuburb.AutoSize = true;
        this._lblSuburb.Location = new System.Drawing.Point(17, 102);
        this._lblSuburb.Name = "_lblSuburb";
        this._lblSuburb.Size = new System.Drawing.Size(45, 13);
        this._lblSuburb.TabIndex = 15;
        this._lblSuburb.Text = "Suburb";
        //
        // _txtAddress
        //
        this._txtAddress.Location = new System.Drawing.Point(119, 58);
        this._txtAddress.MaxLength = 50;
        this._txtAddress.Name = "_txtAddress";
        this._txtAddress.Size = new System.Drawing.Size(179, 20);
        this._txtAddress.TabIndex = 13;
        this._txtAddress.TextChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        //
        // _lblAddress
        //
        this._lblAddress.AutoSize = true;
        this._lblAddress.Location = new System.Drawing.Point(17, 61);
        this._lblAddress.Name = "_lblAddress";
        this._lblAddress.Size = new System.Drawing.Size(78, 13);
        this._lblAddress.TabIndex = 14;
        this._lblAddress.Text = "Address";
        //
        // _btnChooseImage
        //
        this._btnChooseImage.Image = Resources2.LoadBitmap57();
        this._btnChooseImage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this._btnChooseImage.Location = new System.Drawing.Point(490, 10);
        this._btnChooseImage.Name = "_btnChooseImage";
        this._btnChooseImage.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this._btnChooseImage.Size = new System.Drawing.Size(108, 25);
        this._btnChooseImage.TabIndex = 2;
        this._btnChooseImage.Text = "Choose...";
        this._btnChooseImage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this._btnChooseImage.UseVisualStyleBackColor = true;
        this._btnChooseImage.Click += new System.EventHandler(delegate(object sender, EventArgs e)
        {
            System.Drawing.Image _image;
            using (OpenFileDialog _fileDialog = new OpenFileDialog())
            {
                _fileDialog.Multiselect = false;
                _fileDialog.SupportMultiDottedExtensions = true;
                _fileDialog.Filter = "Image - JPG, GIF or PNG|*.jpg;*.gif;*.bmp;*.png|All Files|*.*";
                _fileDialog.Title = "Choose Image";

                if (_fileDialog.ShowDialog() == DialogResult.OK)
                {
                    Application.DoEvents();

                    _image = ImageHelper.LoadThumbnail(_fileDialog.FileName, _picPhoto.Width, _picPhoto.Height);

                    if (_image != null)
                    {
                        if (_picPhoto.Image != null) _picPhoto.Image.Dispose();
                        _picPhoto.Image = _image;

                        this.GetController().SetChange(ChangeKind.Modified, ChangeFlags.None);

                        this._btnRemovePhoto.Enabled = true;
                    }
                    else
                        MessageDialogs.ShowFormattedWarning("The selected image is invalid.", new string[0]);
                }
            }
        });
        //
        // _picPhoto
        //
        this._picPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this._picPhoto.Location = new System.Drawing.Point(360, 10);
        this._picPhoto.Name = "_picPhoto";
        this._picPhoto.Size = new System.Drawing.Size(120, 140);
        this._picPhoto.TabIndex = 42;
        this._picPhoto.TabStop = false;
        //
        // _lblChoosePhoto
        //
        this._lblChoosePhoto.AutoSize = true;
        this._lblChoosePhoto.Location = new System.Drawing.Point(499, 38);
        this._lblChoosePhoto.Name = "_lblChoosePhoto";
        this._lblChoosePhoto.Size = new System.Drawing.Size(74, 13);
        this._lblChoosePhoto.TabIndex = 44;
        this._lblChoosePhoto.Text = "Choose Photo";
        //
        // _btnRemovePhoto
        //
        this._btnRemovePhoto.Image = Resources2.LoadBitmap30();
        this._btnRemovePhoto.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this._btnRemovePhoto.Location = new System.Drawing.Point(490, 66);
        this._btnRemovePhoto.Name = "_btnRemovePhoto";
        this._btnRemovePhoto.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this._btnRemovePhoto.Size = new System.Drawing.Size(108, 25);
        this._btnRemovePhoto.TabIndex = 3;
        this._btnRemovePhoto.Text = "Remove";
        this._btnRemovePhoto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this._btnRemovePhoto.UseVisualStyleBackColor = true;
        this._btnRemovePhoto.Click += new System.EventHandler(delegate(object sender, EventArgs e)
        {
            this._picPhoto.Image = null;

            this.GetController().SetChange(ChangeKind.Modified, ChangeFlags.None);

            this._btnRemovePhoto.Enabled = false;
        });
        //
        // _txtMobile
        //
        this._txtMobile.AcceptsReturn = true;
        this._txtMobile.Location = new System.Drawing.Point(135, 354);
        this._txtMobile.Multiline = true;
        this._txtMobile.Name = "_txtMobile";
        this._txtMobile.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this._txtMobile.Size = new System.Drawing.Size(472, 69);
        this._txtMobile.TabIndex = 45;
        this._txtMobile.TextChanged += new System.EventHandler(this.TabbedDialog_ControlChanged);
        //
        // _lblMobile
        //
        this._lblMobile.AutoSize = true;
        this._lblMobile.Location = new System.Drawing.Point(33, 366);
        this._lblMobile.Name = "_lblMobile";
        this._lblMobile.Size = new System.Drawing.Size(35, 13);
        this._lblMobile.TabIndex = 17;
        this._lblMobile.Text = "Phone";
        //
        // UCStaff
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoScroll = true;
        this.BackColor = System.Drawing.Color.Transparent;
        this.Controls.Add(this._lblMobile);
        this.Controls.Add(this._txtMobile);
        this.Controls.Add(this._btnRemovePhoto);
        this.Controls.Add(this._lblChoosePhoto);
        this.Controls.Add(this._btnChooseImage);
        this.Controls.Add(this._picPhoto);
        this.Controls.Add(this._grpBoxContactDetails);
        this.Controls.Add(this._grpBoxPersonalDetails);
        this.Controls.Add(this._grpBoxPayRate);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Name = "UCStaff";
        this.Size = new System.Drawing.Size(636, 426);
        this._grpBoxPayRate.ResumeLayout(false);
        this._grpBoxPayRate.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this._numRatePerHour)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._numRatePerShift)).EndInit();
        this._grpBoxPersonalDetails.ResumeLayout(false);
        this._grpBoxPersonalDetails.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        this._grpBoxContactDetails.ResumeLayout(false);
        this._grpBoxContactDetails.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this._picPhoto)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
 
    private System.Windows.Forms.GroupBox _grpBoxPayRate;
    private System.Windows.Forms.CheckBox _chkNotifyNewShift;
    private System.Windows.Forms.RadioButton _radRateShift;
    private System.Windows.Forms.Label _lblPerPayCyclePerShift;
    private System.Windows.Forms.Label _lblPerPayCyclePerHour;
    private System.Windows.Forms.RadioButton _radRateHour;
    private System.Windows.Forms.TextBox _txtEmail;
    private System.Windows.Forms.Label _lblEmail;
    private System.Windows.Forms.GroupBox _grpBoxContactDetails;
    private System.Windows.Forms.ComboBox _cmbShift;
    private System.Windows.Forms.Label _lblPaymentPeriod;
    private System.Windows.Forms.Label _lblShift;
    private System.Windows.Forms.GroupBox _grpBoxPersonalDetails;
    private System.Windows.Forms.RadioButton _radProbation;
    private System.Windows.Forms.RadioButton _radPermanent;
    private System.Windows.Forms.TextBox _txtFirstName;
    private System.Windows.Forms.TextBox _txtLastName;
    private System.Windows.Forms.TextBox _txtLinkName;
    private System.Windows.Forms.Label _lblFirstName;
    private System.Windows.Forms.Label _lblLastName;
    private System.Windows.Forms.Label _lblLinkName;
    private System.Windows.Forms.Label _lblLIN;
    private System.Windows.Forms.NumericUpDown _numRatePerShift;
    private System.Windows.Forms.NumericUpDown _numRatePerHour;
    private System.Windows.Forms.PictureBox _picPhoto;
    private System.Windows.Forms.TextBox _txtSuburb;
    private System.Windows.Forms.Label _lblSuburb;
    private System.Windows.Forms.PictureBox pictureBox2;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.TextBox _txtAddress;
    private System.Windows.Forms.Label _lblAddress;
    private System.Windows.Forms.Button _btnRefeshShifts;
    private System.Windows.Forms.Button _btnChooseImage;
    private System.Windows.Forms.Label _lblChoosePhoto;
    private System.Windows.Forms.Button _btnRemovePhoto;
    private System.Windows.Forms.Label _lblCurrencySymbol3;
    private System.Windows.Forms.Label _lblCurrencySymbol2;
    private System.Windows.Forms.TextBox _txtMobile;
    private System.Windows.Forms.Label _lblMobile;
    private System.Windows.Forms.ComboBox _cmbPaymentPeriod;

    private IEnumerable<Control> _validatedControls;

    private IEnumerable<Control> GetValidatedControls()
    {
        return this._validatedControls;
    }

    private void SetValidatedControls(IEnumerable<Control> controls)
    {
        this._validatedControls = controls;
    }

    /// <summary>
    /// Returns null when the controller is creating a new record. IsNewRecord and every branch
    /// between "new" and "update" depend on that null.
    /// </summary>
    private CatalogItem2 EditedRecord {
        get {
            return this.GetController().Schedule();
        }
    }

    private EntityCatalog GetCatalog()
    {
        return this.GetController().GetCatalog();
    }

    private bool IsNewRecord
    {
        get {
            return this.EditedRecord == null;
        }
    }

    /// <summary>
    /// Must be set before LoadFromRecord, TrySave or any change handler runs, because they all call
    /// GetController() without a null check.
    /// </summary>
    private IRecordController _controller;

    public IRecordController GetController() 
    { 
        return this._controller; 
    }

    public void SetController(IRecordController controller) 
    { 
        this._controller = controller; 
    }

    /// <summary>
    /// Cleared on every load and set to the newly created record only after TrySave adds one, so
    /// callers can read back what a save produced.
    /// </summary>
    private CatalogItem2 _currentRecord;
    public CatalogItem2 GetCurrentRecord() 
    { 
        return this._currentRecord; 
    }

    private void SetCurrentRecord(CatalogItem2 value) 
    {
        this._currentRecord = value;
    }

    public bool HasRequiredFields() 
    {
        return ControlExtensions.IsTextEmpty(this._txtLinkName) && ControlExtensions.IsTextEmpty(this._txtLastName) && ControlExtensions.IsTextEmpty(this._txtFirstName);
    }

    /// <summary>
    /// Payment periods are loaded first so that the SelectedIndex assignments below refer to
    /// existing items. Each Text, Checked or Value assignment also raises the change handlers,
    /// which report Modified to the controller.
    /// </summary>
    public void LoadFromRecord()
    {
        this.LoadPaymentPeriods();

        this.SetCurrentRecord(null);
        ControlExtensions.FindAncestor<ValidatingUserControl>(this).ClearControlErrors(this.GetValidatedControls());

        if (this.IsNewRecord)
        {
            this.ClearFields();
        }
        else
        {
            this._txtLinkName.Text = this.EditedRecord.GetFirstName();
            this._txtLastName.Text = this.EditedRecord.GetLastName();
            this._txtFirstName.Text = this.EditedRecord.GetLinkName();
            this._txtEmail.Text = this.EditedRecord.GetEmail();
            this._txtSuburb.Text = this.EditedRecord.GetSuburb();
            this._txtAddress.Text = this.EditedRecord.GetAddress();
            this._txtMobile.Text = this.EditedRecord.GetContactNumber();

            if (this.EditedRecord.IsPermanent())
                this._radPermanent.Checked = true;
            else
                this._radProbation.Checked = true;

            // The stored payment period is used directly as the combo index, which works because
            // LoadPaymentPeriods adds the periods in index order.
            this._cmbPaymentPeriod.SelectedIndex  = this.EditedRecord.GetPaymentPeriod();
            this._chkNotifyNewShift.Checked  =  this.EditedRecord.GetNotifyNewShift();

            // A record with an hourly rate selects the "Hourly" radio button (_radRateShift), and
            // _radRate_CheckedChanged then enables only the per-hour box. Otherwise the record
            // must have a per-shift rate, because .Value on a null rate throws. Both rates must
            // lie within 0..100000 or NumericUpDown rejects them.
            decimal? _hourly = this.EditedRecord.GetRatePerHour();
            if (_hourly.HasValue) 
            { 
                this._radRateShift.Checked = true;
                this._numRatePerHour.Value = this.EditedRecord.GetRatePerHour().Value;
                this._numRatePerShift.Value = 0;
            } 
            else 
            { 
                this._radRateHour.Checked = true;
                this._numRatePerShift.Value = this.EditedRecord.GetRatePerShift().Value;
                this._numRatePerHour.Value = 0;
            }

            // The shift list is bound only the first time. Later loads just select the record's
            // shift in the existing items.
            if (this._cmbShift.Items.Count == 0)
                ControlExtensions.BindComboBoxEntities<Tier>(this._cmbShift, this.GetCatalog().GetActiveTags(), this.EditedRecord.GetShift(), false);
            else
                ControlExtensions.SelectItemByValue<Tier>(this._cmbShift, this.EditedRecord.GetShift());

            // The old photo is disposed before the next one is decoded so that its image resources
            // are released when the form switches records.
            if (this._picPhoto.Image != null) 
            {
                this._picPhoto.Image.Dispose(); 
                this._picPhoto.Image = null;
            }
          
            this._btnRemovePhoto.Enabled = this.EditedRecord.GetPhoto() != null;

            if (this.EditedRecord.GetPhoto() != null)
                this._picPhoto.Image = ImageHelper.BytesToImage(this.EditedRecord.GetPhoto());
        }
    }

    /// <summary>
    /// Resets the controls for a new record: status permanent, the first payment period,
    /// notification on, both rates 0 with per-shift chosen, and no photo.
    /// </summary>
    private void ClearFields() 
    {
        string _defText = String.Empty;
        
        this._txtFirstName.Text = this._txtLastName.Text = this._txtLinkName.Text = this._txtAddress.Text = this._txtMobile.Text = _defText;
        this._txtSuburb.Text = this._txtEmail.Text = _defText;

        this._radPermanent.Checked = true;
        this._cmbPaymentPeriod.SelectedIndex  = 0;
        this._chkNotifyNewShift.Checked = true;            
        
        this._numRatePerShift.Value = this._numRatePerHour.Value =  0;
        this._radRateHour.Checked = true;

        if (this._cmbShift.Items.Count == 0) 
        {
            ControlExtensions.BindComboBoxEntities<Tier>(this._cmbShift, this.GetCatalog().GetActiveTags(), null, false);
        }

        // The first shift is selected when at least one active shift exists.
        if (this._cmbShift.Items.Count > 0)
            this._cmbShift.SelectedIndex = 0;

        // clear photo
        if (this._picPhoto.Image != null)
        {
            this._picPhoto.Image.Dispose(); 
            this._picPhoto.Image = null;
        }

        this._btnRemovePhoto.Enabled = false;
    }

    /// <summary>
    /// Ignores shift selection changes caused by _btnRefeshShifts_Click rebinding the list, so
    /// refreshing the shift list does not by itself mark the record modified.
    /// </summary>
    private void TabbedDialog_ControlChanged(object sender, EventArgs e)
    {
        if (sender == this._cmbShift)
        {
            if (this._rebindingShifts)
            {
                return;
            }

        }

        this.GetController().SetChange(ChangeKind.Modified, ChangeFlags.None);
    }

    /// <summary>
    /// New records are validated with user notification, and existing ones without it. If
    /// validation fails, nothing is read back and false is returned.
    /// </summary>
    public bool TrySave(ChangeLog changeLog)
    {
        if (this.IsNewRecord)
        {
            if (!ControlValidation.ValidateControlsAndNotify(this, this.GetValidatedControls()))
            {
                return false;
            }
        }
        else
        {
            if (!ControlValidation.ValidateControls(this, this.GetValidatedControls()))
            {
                return false;
            }
        }

        decimal? _hourlyRate = null, _hshiftRate = null;

        string _firstName = this._txtLinkName.Text.Trim();
        string _lastName = this._txtLastName.Text.Trim();
        string _lin = this._txtFirstName.Text.Trim();
        string _email = this._txtEmail.Text.Trim();

        // _lin comes from _txtFirstName, the box that holds the link name, so NameChanged is
        // raised for any new record or a changed link name.
        if (this.IsNewRecord || this.EditedRecord.GetLinkName() != _lin) // name has changed so data needs saving
        {
            this.GetController().SetChange(ChangeKind.None, ChangeFlags.NameChanged);
        }

        // Exactly one of the two rates is passed on. For example, with "Hourly" checked and 25.50
        // entered, the hourly rate is 25.50 and the shift rate stays null.
        if (this._radRateShift.Checked)
        {
            _hourlyRate = this._numRatePerHour.Value;
        }
        else
        {
            _hshiftRate = this._numRatePerShift.Value;
        }

        if (!this.IsNewRecord)
        {
            // Reference comparison: ShiftChanged is flagged whenever the selected Tier object is
            // not the same instance the record holds.
            if ((object)ControlExtensions.GetSelectedValue<Tier>(this._cmbShift) != (object)this.EditedRecord.GetShift())
            {
                this.GetController().SetChange(ChangeKind.None, ChangeFlags.ShiftChanged);
            }
        }

        StaffRoster _rosterEntry = null;

        // The roster entry is looked up only under an EmployeePropertiesForm controller. First
        // throws if the owner has no entry for the edited record. For a new record, the predicate
        // compares entries against null.
        if (this.GetController() is EmployeePropertiesForm)
        {
            _rosterEntry = System.Linq.Enumerable.First<StaffRoster>(this.GetController().Owner().GetRosterEntries(), this.IsEditedRecordEntry);
        }

        if (this.IsNewRecord)
        {
            ItemAction _action = new ItemAction(_firstName, _lastName, _lin, ControlExtensions.GetSelectedValue<Tier>(this._cmbShift), this._cmbPaymentPeriod.SelectedIndex, this._chkNotifyNewShift.Checked, this._radPermanent.Checked, _hourlyRate, _hshiftRate, this._txtAddress.Text.Trim(), this._txtSuburb.Text.Trim(), _email, ImageHelper.ImageToPng(this._picPhoto.Image), this._txtMobile.Text, this.GetCatalog());

            changeLog.ProcessAddCommand(_action);
            // The group of the new item becomes the current record, which callers can read through
            // GetCurrentRecord.
            this.SetCurrentRecord(_action.Group());
        }
        else
        {
            ItemUpdateCommand _update = new ItemUpdateCommand(this.EditedRecord, _rosterEntry, _firstName, _lastName, _lin, ControlExtensions.GetSelectedValue<Tier>(this._cmbShift), this._cmbPaymentPeriod.SelectedIndex, this._chkNotifyNewShift.Checked, this._radPermanent.Checked, _hourlyRate, _hshiftRate, this._txtAddress.Text.Trim(), this._txtSuburb.Text.Trim(), _email, ImageHelper.ImageToPng(this._picPhoto.Image), this._txtMobile.Text, this.GetCatalog());
            changeLog.ProcessAddCommand(_update);
        }

        return true;
    }

    /// <summary>
    /// The blank-name check runs first for the three name boxes. The email and link-name checks run
    /// only when it found nothing, and at most one message is produced. An empty email passes.
    /// </summary>
    public bool ValidateControl(Control ctrl, out string errMsg) 
    {
        string[] _args = new string[0];

        errMsg = string.Empty;

        string fieldHeader = string.Empty;

        if (ctrl == this._txtLinkName || ctrl == this._txtLastName | ctrl == this._txtFirstName)
        {
            if (ControlExtensions.IsTextEmpty(ctrl as TextBox))
                fieldHeader = "Name cannot be blank.";
        }

        if (fieldHeader == string.Empty)
        {
            if (ctrl == this._txtEmail)
            {
                if (!ControlExtensions.IsTextEmpty(_txtEmail) && !AddressHelper.IsConformingEmailAddress(this._txtEmail.Text.Trim()))
                {
                    fieldHeader = "The email address is invalid.";
                }
            } 
            else if (ctrl == this._txtFirstName)
            {
                // Matching ignores case and trims the typed text. The edited record matching
                // itself is not a conflict, so an existing record can keep its own link name.
                CatalogItem2 match = System.Linq.Enumerable.FirstOrDefault<CatalogItem2>(this.GetCatalog().GetActiveNotes(), this.IsSameLinkName);

                if (match != null && (object)match != (object)this.EditedRecord)
                {
                    if (this.IsNewRecord)
                    {
                        fieldHeader = "The link name must be unique.";
                        // The arguments identify the clashing record for MessageFormatter.
                        _args = new string[] { match.GetLinkName(), match.GetFirstName(), match.GetLastName() };
                    }
                    else 
                    {
                        fieldHeader = "This name is already in use.";
                    }
                }
            }
        }

        if (fieldHeader != string.Empty)
        {
            errMsg = MessageFormatter.FormatWithArgs(fieldHeader, _args);
        }

        // Returns true exactly when no message was built.
        return (errMsg == string.Empty);
    }

    public void ShowStatusMessage(string message)
    {
        // A new record reports in the footer of the hosting MainDialog, while an existing record
        // shows a warning dialog.
        if (this.IsNewRecord)
        {
            MainDialog _dialog = ControlExtensions.FindAncestor<MainDialog>(this).GetHost();
            _dialog.SetFooter(message);
        }
        else
        {
            MessageDialogs.ShowWarningMessage(message);
        }
    }

    /// <summary>
    /// Only a new record reopens the enclosing MainDialog. For an existing record this does
    /// nothing.
    /// </summary>
    public void RefreshDetails()
    {
        if (this.IsNewRecord)
        {
            ControlExtensions.FindAncestor<MainDialog>(this).Reopen();
        }

    }

    public void AddTooltips(Dictionary<Control, string> tooltips)
    {
        tooltips.Add(this._txtLinkName, "Enter the name.");
        tooltips.Add(this._txtLastName, "Enter the last name.");
        tooltips.Add(this._txtFirstName, "The link name must be unique.");
        tooltips.Add(this._radPermanent, "Employment status.");
        tooltips.Add(this._radProbation, "Employment status.");
        tooltips.Add(this._btnRefeshShifts, "Edit the list of shifts.");
        tooltips.Add(this._cmbShift, "Shift.");
        tooltips.Add(this._cmbPaymentPeriod, "Payment cycle.");
        tooltips.Add(this._radRateShift, "Pay rate.");
        tooltips.Add(this._radRateHour, "Pay rate.");
        tooltips.Add(this._numRatePerHour, "Pay rate.");
        tooltips.Add(this._numRatePerShift, "Pay rate.");
        tooltips.Add(this._chkNotifyNewShift, "Notify of new shifts.");
        tooltips.Add(this._txtEmail, "Email address.");
        tooltips.Add(this._txtAddress, "Address.");
        tooltips.Add(this._txtSuburb, "Suburb.");
        tooltips.Add(this._txtMobile, "Phone.");
    }

    /// <summary>
    /// After the shift editor closes with OK, the combo is rebound from the catalog's active tags
    /// and the previous selection is kept. _rebindingShifts suppresses the change notifications
    /// fired during the rebind.
    /// </summary>
    private void _btnRefeshShifts_Click(object sender, EventArgs e)
    {
        using (EntryEditForm _editForm = new EntryEditForm())
        {
            if (_editForm.ShowHostDialog() == DialogResult.OK)
            {
                Tier _selected = ControlExtensions.GetSelectedValue<Tier>(this._cmbShift);

                this._rebindingShifts = true;
                ControlExtensions.BindComboBoxEntities<Tier>(this._cmbShift, this.GetCatalog().GetActiveTags(), _selected, false);
                this._rebindingShifts = false;
            }
        }
    }

    /// <summary>
    /// Runs once per panel. Each item's value is its index, and its label is "index - name", for
    /// example "2 - Monthly", or just "2" when the name is empty.
    /// </summary>
    private void LoadPaymentPeriods()
    {
        if (!this._paymentPeriodsLoaded)
        {
            int k = 0;

            while (k < this.GetCatalog().GetContext().GetPaymentPeriods().Count) 
            {
                string _name = this.GetCatalog().GetContext().GetPaymentPeriods()[k];

                string _lbl = StringExtensions.IsEmpty(_name) ? k.ToString() : k.ToString() + " - " + _name;

                this._cmbPaymentPeriod.Items.Add(new ComboItem<int>(k, _lbl));
                k ++;
            }

            this._paymentPeriodsLoaded = true;
        }
    }

    /// <summary>
    /// Reference equality ties a roster entry to the record being edited.
    /// </summary>
    private bool IsEditedRecordEntry(StaffRoster entry)
    {
        return (object)entry.GetEmployee() == (object)this.EditedRecord;
    }

    /// <summary>
    /// The stored link name is lowercased but not trimmed, while the typed text is both trimmed and
    /// lowercased.
    /// </summary>
    private bool IsSameLinkName(CatalogItem2 item)
    {
        return item.GetLinkName().ToLower() == this._txtFirstName.Text.Trim().ToLower();
    }

    private bool _rebindingShifts;

    private bool _paymentPeriodsLoaded;

    /// <summary>
    /// Shared by both rate radio buttons, so a switch fires it twice: once for the button being
    /// unchecked and once for the button being checked. Enabling depends only on _radRateHour, so
    /// the result is the same either way.
    /// </summary>
    private void _radRate_CheckedChanged(object sender, EventArgs e)
    {
        this.GetController().SetChange(ChangeKind.Modified, ChangeFlags.None);

        if (this._radRateHour.Checked)
        {
            this._numRatePerHour.Enabled = false;
            this._numRatePerShift.Enabled = true;
        }
        else
        {
            this._numRatePerHour.Enabled = true;
            this._numRatePerShift.Enabled = false;
        }
    }
 
    /// <summary>
    /// Marks the record modified on any key except Tab, so typing in a rate box counts as an edit
    /// before the typed text is committed to Value.
    /// </summary>
    private void _Generic_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Tab)
        {
            TabbedDialog_ControlChanged(sender, EventArgs.Empty);
        }
    }
}
