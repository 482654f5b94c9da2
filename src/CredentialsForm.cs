/*
 * Builds a fixed settings layout inside a user control: a top-down flow panel stacks a system-info
 * group, a hidden overview panel, a three-field login table, a serial entry row and a checked
 * options list.
 */
using System.ComponentModel;
using System.Windows.Forms;

internal sealed class CredentialsForm : ValidatingUserControl
{
	private IContainer components;

	private TableLayoutPanel loginTable;

	private Label vendorIdLabel;

	private Label emailLabel;

	private Label passwordLabel;

	private TextBox txtLoginUserName;

	private TextBox txtLoginPIN;

	private TextBox txtLoginPassword;

	private FlowLayoutPanel flowPanel;

	private Panel serialPanel;

	private Label serialLabel;

	private TextBox txtSerial;

	private Panel optionsPanel;

	private CheckedListBox optionsList;

	private GroupBox systemInfoGroup;

	private Label hardwareIdCaption;

	private Label emailCaption;

	private Label vendorIdCaption;

	private Label lblClientID;

	private Label lblClientVersion;

	private Label lblHardwareKey;

	private Button checkUpdatesButton;

	private PictureBox overviewPicture;

	private Label overviewLabel;

	private Panel overviewPanel;

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Every container suspends layout before its children are configured and resumes at the end,
	/// so positions are computed once instead of after each property change.
	/// </summary>
	private void InitializeComponent()
	{
		this.loginTable = new TableLayoutPanel();
		this.txtLoginUserName = new TextBox();
		this.txtLoginPIN = new TextBox();
		this.vendorIdLabel = new Label();
		this.emailLabel = new Label();
		this.passwordLabel = new Label();
		this.txtLoginPassword = new TextBox();
		this.flowPanel = new FlowLayoutPanel();
		this.systemInfoGroup = new GroupBox();
		this.checkUpdatesButton = new Button();
		this.lblHardwareKey = new Label();
		this.lblClientVersion = new Label();
		this.lblClientID = new Label();
		this.hardwareIdCaption = new Label();
		this.emailCaption = new Label();
		this.vendorIdCaption = new Label();
		this.overviewPanel = new Panel();
		this.overviewPicture = new PictureBox();
		this.overviewLabel = new Label();
		this.serialPanel = new Panel();
		this.serialLabel = new Label();
		this.txtSerial = new TextBox();
		this.optionsPanel = new Panel();
		this.optionsList = new CheckedListBox();
		this.loginTable.SuspendLayout();
		this.flowPanel.SuspendLayout();
		this.systemInfoGroup.SuspendLayout();
		this.overviewPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.overviewPicture).BeginInit();
		this.serialPanel.SuspendLayout();
		this.optionsPanel.SuspendLayout();
		base.SuspendLayout();
		this.loginTable.ColumnCount = 2;
		this.loginTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100f));
		this.loginTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		this.loginTable.Controls.Add(this.txtLoginUserName, 1, 1);
		this.loginTable.Controls.Add(this.txtLoginPIN, 1, 0);
		this.loginTable.Controls.Add(this.vendorIdLabel, 0, 0);
		this.loginTable.Controls.Add(this.emailLabel, 0, 1);
		this.loginTable.Controls.Add(this.passwordLabel, 0, 2);
		this.loginTable.Controls.Add(this.txtLoginPassword, 1, 2);
		this.loginTable.Location = new System.Drawing.Point(3, 155);
		this.loginTable.Name = "tableLayoutPanel1";
		this.loginTable.RowCount = 4;
		this.loginTable.RowStyles.Add(new RowStyle());
		this.loginTable.RowStyles.Add(new RowStyle());
		this.loginTable.RowStyles.Add(new RowStyle());
		this.loginTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		this.loginTable.Size = new System.Drawing.Size(229, 81);
		this.loginTable.TabIndex = 0;
		this.txtLoginUserName.Location = new System.Drawing.Point(103, 29);
		this.txtLoginUserName.MaxLength = 20;
		this.txtLoginUserName.Name = "txtLoginUserName";
		this.txtLoginUserName.Size = new System.Drawing.Size(94, 20);
		this.txtLoginUserName.TabIndex = 1;
		this.txtLoginPIN.Location = new System.Drawing.Point(103, 3);
		this.txtLoginPIN.MaxLength = 10;
		this.txtLoginPIN.Name = "txtLoginPIN";
		this.txtLoginPIN.Size = new System.Drawing.Size(94, 20);
		this.txtLoginPIN.TabIndex = 0;
		this.vendorIdLabel.AutoSize = true;
		this.vendorIdLabel.BackColor = System.Drawing.Color.Transparent;
		this.vendorIdLabel.Location = new System.Drawing.Point(3, 0);
		this.vendorIdLabel.Name = "label1";
		this.vendorIdLabel.Size = new System.Drawing.Size(47, 13);
		this.vendorIdLabel.TabIndex = 26;
		this.vendorIdLabel.Text = "Vendor ID";
		this.emailLabel.AutoSize = true;
		this.emailLabel.BackColor = System.Drawing.Color.Transparent;
		this.emailLabel.Location = new System.Drawing.Point(3, 26);
		this.emailLabel.Name = "label2";
		this.emailLabel.Size = new System.Drawing.Size(33, 13);
		this.emailLabel.TabIndex = 27;
		this.emailLabel.Text = "Email";
		this.passwordLabel.AutoSize = true;
		this.passwordLabel.BackColor = System.Drawing.Color.Transparent;
		this.passwordLabel.Location = new System.Drawing.Point(3, 52);
		this.passwordLabel.Name = "label3";
		this.passwordLabel.Size = new System.Drawing.Size(53, 13);
		this.passwordLabel.TabIndex = 28;
		this.passwordLabel.Text = "Password";
		this.txtLoginPassword.Location = new System.Drawing.Point(103, 55);
		this.txtLoginPassword.MaxLength = 20;
		this.txtLoginPassword.Name = "txtLoginPassword";
		this.txtLoginPassword.PasswordChar = '*';
		this.txtLoginPassword.Size = new System.Drawing.Size(94, 20);
		this.txtLoginPassword.TabIndex = 2;
		this.flowPanel.AutoSize = true;
		this.flowPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.flowPanel.Controls.Add(this.systemInfoGroup);
		this.flowPanel.Controls.Add(this.overviewPanel);
		this.flowPanel.Controls.Add(this.loginTable);
		this.flowPanel.Controls.Add(this.serialPanel);
		this.flowPanel.Controls.Add(this.optionsPanel);
		this.flowPanel.FlowDirection = FlowDirection.TopDown;
		this.flowPanel.Location = new System.Drawing.Point(3, 13);
		this.flowPanel.Name = "flowLayoutPanel2";
		this.flowPanel.Size = new System.Drawing.Size(327, 428);
		this.flowPanel.TabIndex = 0;
		this.systemInfoGroup.Controls.Add(this.checkUpdatesButton);
		this.systemInfoGroup.Controls.Add(this.lblHardwareKey);
		this.systemInfoGroup.Controls.Add(this.lblClientVersion);
		this.systemInfoGroup.Controls.Add(this.lblClientID);
		this.systemInfoGroup.Controls.Add(this.hardwareIdCaption);
		this.systemInfoGroup.Controls.Add(this.emailCaption);
		this.systemInfoGroup.Controls.Add(this.vendorIdCaption);
		this.systemInfoGroup.Location = new System.Drawing.Point(3, 3);
		this.systemInfoGroup.Name = "groupBox1";
		this.systemInfoGroup.Size = new System.Drawing.Size(308, 100);
		this.systemInfoGroup.TabIndex = 2;
		this.systemInfoGroup.TabStop = false;
		this.systemInfoGroup.Text = "System Info";
		this.checkUpdatesButton.Location = new System.Drawing.Point(175, 21);
		this.checkUpdatesButton.Name = "button5";
		this.checkUpdatesButton.Size = new System.Drawing.Size(128, 23);
		this.checkUpdatesButton.TabIndex = 35;
		this.checkUpdatesButton.Text = "Check for updates";
		this.checkUpdatesButton.UseVisualStyleBackColor = true;
		this.checkUpdatesButton.Click += new System.EventHandler((object sender, System.EventArgs args) =>
		{
		});
		this.lblHardwareKey.AutoSize = true;
		this.lblHardwareKey.BackColor = System.Drawing.Color.Transparent;
		this.lblHardwareKey.Location = new System.Drawing.Point(100, 74);
		this.lblHardwareKey.Name = "lblHardwareKey";
		this.lblHardwareKey.Size = new System.Drawing.Size(0, 13);
		this.lblHardwareKey.TabIndex = 34;
		this.lblClientVersion.AutoSize = true;
		this.lblClientVersion.BackColor = System.Drawing.Color.Transparent;
		this.lblClientVersion.Location = new System.Drawing.Point(100, 51);
		this.lblClientVersion.Name = "lblClientVersion";
		this.lblClientVersion.Size = new System.Drawing.Size(0, 13);
		this.lblClientVersion.TabIndex = 33;
		this.lblClientID.AutoSize = true;
		this.lblClientID.BackColor = System.Drawing.Color.Transparent;
		this.lblClientID.Location = new System.Drawing.Point(100, 26);
		this.lblClientID.Name = "lblClientID";
		this.lblClientID.Size = new System.Drawing.Size(0, 13);
		this.lblClientID.TabIndex = 32;
		this.hardwareIdCaption.AutoSize = true;
		this.hardwareIdCaption.BackColor = System.Drawing.Color.Transparent;
		this.hardwareIdCaption.Location = new System.Drawing.Point(9, 74);
		this.hardwareIdCaption.Name = "label10";
		this.hardwareIdCaption.Size = new System.Drawing.Size(59, 13);
		this.hardwareIdCaption.TabIndex = 31;
		this.hardwareIdCaption.Text = "HardwareID";
		this.emailCaption.AutoSize = true;
		this.emailCaption.BackColor = System.Drawing.Color.Transparent;
		this.emailCaption.Location = new System.Drawing.Point(9, 51);
		this.emailCaption.Name = "label8";
		this.emailCaption.Size = new System.Drawing.Size(33, 13);
		this.emailCaption.TabIndex = 30;
		this.emailCaption.Text = "Email";
		this.vendorIdCaption.AutoSize = true;
		this.vendorIdCaption.BackColor = System.Drawing.Color.Transparent;
		this.vendorIdCaption.Location = new System.Drawing.Point(9, 26);
		this.vendorIdCaption.Name = "label6";
		this.vendorIdCaption.Size = new System.Drawing.Size(47, 13);
		this.vendorIdCaption.TabIndex = 29;
		this.vendorIdCaption.Text = "Vendor ID";
		this.overviewPanel.Controls.Add(this.overviewPicture);
		this.overviewPanel.Controls.Add(this.overviewLabel);
		this.overviewPanel.Location = new System.Drawing.Point(3, 109);
		this.overviewPanel.Name = "panel2";
		this.overviewPanel.Size = new System.Drawing.Size(200, 40);
		this.overviewPanel.TabIndex = 3;
		this.overviewPanel.Visible = false;
		this.overviewPicture.Image = Resources2.LoadBitmap06();
		this.overviewPicture.Location = new System.Drawing.Point(141, 4);
		this.overviewPicture.Name = "pictureBox3";
		this.overviewPicture.Size = new System.Drawing.Size(38, 36);
		this.overviewPicture.TabIndex = 37;
		this.overviewPicture.TabStop = false;
		this.overviewLabel.AutoSize = true;
		this.overviewLabel.Location = new System.Drawing.Point(9, 13);
		this.overviewLabel.Name = "label12";
		this.overviewLabel.Size = new System.Drawing.Size(116, 13);
		this.overviewLabel.TabIndex = 36;
		this.overviewLabel.Text = "Instant time overview:";
		this.serialPanel.Controls.Add(this.serialLabel);
		this.serialPanel.Controls.Add(this.txtSerial);
		this.serialPanel.Location = new System.Drawing.Point(3, 242);
		this.serialPanel.Name = "panel1";
		this.serialPanel.Size = new System.Drawing.Size(321, 39);
		this.serialPanel.TabIndex = 0;
		this.serialLabel.AutoSize = true;
		this.serialLabel.BackColor = System.Drawing.Color.Transparent;
		this.serialLabel.Location = new System.Drawing.Point(3, 8);
		this.serialLabel.Name = "label4";
		this.serialLabel.Size = new System.Drawing.Size(87, 13);
		this.serialLabel.TabIndex = 30;
		this.serialLabel.Text = "Serial to activate:";
		this.txtSerial.Location = new System.Drawing.Point(103, 5);
		this.txtSerial.MaxLength = 30;
		this.txtSerial.Name = "txtSerial";
		this.txtSerial.Size = new System.Drawing.Size(189, 20);
		this.txtSerial.TabIndex = 31;
		this.optionsPanel.Controls.Add(this.optionsList);
		this.optionsPanel.Location = new System.Drawing.Point(3, 287);
		this.optionsPanel.Name = "panel3";
		this.optionsPanel.Size = new System.Drawing.Size(292, 138);
		this.optionsPanel.TabIndex = 1;
		this.optionsList.CheckOnClick = true;
		this.optionsList.FormattingEnabled = true;
		this.optionsList.Location = new System.Drawing.Point(6, 12);
		this.optionsList.Name = "clbtns";
		this.optionsList.Size = new System.Drawing.Size(146, 109);
		this.optionsList.TabIndex = 0;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(this.flowPanel);
		base.Name = "AboutControl";
		base.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
		base.Size = new System.Drawing.Size(348, 444);
		this.loginTable.ResumeLayout(false);
		this.loginTable.PerformLayout();
		this.flowPanel.ResumeLayout(false);
		this.systemInfoGroup.ResumeLayout(false);
		this.systemInfoGroup.PerformLayout();
		this.overviewPanel.ResumeLayout(false);
		this.overviewPanel.PerformLayout();
		((System.ComponentModel.ISupportInitialize)this.overviewPicture).EndInit();
		this.serialPanel.ResumeLayout(false);
		this.serialPanel.PerformLayout();
		this.optionsPanel.ResumeLayout(false);
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
