using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;

internal sealed class AboutForm : ValidatingUserControl
{
    private IContainer components;
    private TableLayoutPanel tableLayoutPanel;
    private PictureBox logoPictureBox;
    private Label productLabel;
    private Label versionLabel;
    private Label copyrightLabel;
    private LinkLabel supportLinkLabel;
    private TextBox descriptionTextBox;
    private LinkLabel websiteLinkLabel;
    private FlowLayoutPanel badgePanel;
    private PictureBox badgePictureBox;

    public AboutForm()
    {
        this.InitializeComponent();
        // The OK button is also the form's cancel button, so pressing Escape clicks it. The cancel
        // and help buttons are hidden further down, which leaves OK as the only button.
        base.GetHostForm().CancelButton = (IButtonControl)base.GetOkButton();
        base.GetHostForm().ShowIcon = false;
        base.GetHostForm().StartPosition = FormStartPosition.CenterParent;
        base.GetHostForm().SetDialogMode(true);
        base.SetHostText(string.Format(Strings.Get(607451238), Strings.Get(607515234)));
        base.SetPadding(default(Padding));
        this.productLabel.Text = this.GetProduct();
        // The support handler below reads versionLabel.Text when it is clicked, so it gets this
        // whole formatted string rather than the bare version number.
        this.versionLabel.Text = string.Format(Strings.Get(607451286), Strings.Get(607506726), this.GetVersion());
        this.copyrightLabel.Text = this.GetCopyright();
        this.websiteLinkLabel.Text = string.Format(Strings.Get(607451312), Strings.Get(607515234));
        // The link area is sized from the text just assigned, so every character is clickable. If
        // the text changes later, this area is not updated.
        this.websiteLinkLabel.LinkArea = new LinkArea(0, this.websiteLinkLabel.Text.Length);
        this.websiteLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnWebsiteLinkClicked);
        Button cancelButton = base.GetCancelButton();
        Button helpButton = base.GetHelpButton();
        helpButton.Visible = false;
        cancelButton.Visible = false;
        // Wired to Click rather than LinkClicked, so any click on the label fires it. A failure to
        // start the process is only logged.
        this.supportLinkLabel.Click += delegate(object sender, EventArgs e)
        {
            try
            {
                string str = string.Format(Strings.Get(607451744), new object[] { Strings.Get(607487632), Strings.Get(607515234), this.versionLabel.Text, Strings.Get(607451823) });
                Process.Start(str);
            }
            catch (Exception exception1)
            {
                Exception ex = exception1;
                ErrorLogger.LogError(ex);
            }
        };
        string text = Strings.Get(607451358) + this.GetDescription();
        this.descriptionTextBox.Text = text;
        base.GetHostForm().HelpButton = false;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.tableLayoutPanel = new TableLayoutPanel();
        this.websiteLinkLabel = new LinkLabel();
        this.logoPictureBox = new PictureBox();
        this.productLabel = new Label();
        this.versionLabel = new Label();
        this.copyrightLabel = new Label();
        this.supportLinkLabel = new LinkLabel();
        this.descriptionTextBox = new TextBox();
        this.badgePanel = new FlowLayoutPanel();
        this.badgePictureBox = new PictureBox();
        this.tableLayoutPanel.SuspendLayout();
        ((ISupportInitialize)this.logoPictureBox).BeginInit();
        this.badgePanel.SuspendLayout();
        ((ISupportInitialize)this.badgePictureBox).BeginInit();
        base.SuspendLayout();
        //
        // tableLayoutPanel
        //
        this.tableLayoutPanel.BackColor = Color.Transparent;
        this.tableLayoutPanel.ColumnCount = 2;
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40f));
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60f));
        this.tableLayoutPanel.Controls.Add(this.websiteLinkLabel, 1, 4);
        this.tableLayoutPanel.Controls.Add(this.logoPictureBox, 0, 0);
        this.tableLayoutPanel.Controls.Add(this.productLabel, 1, 0);
        this.tableLayoutPanel.Controls.Add(this.versionLabel, 1, 1);
        this.tableLayoutPanel.Controls.Add(this.copyrightLabel, 1, 2);
        this.tableLayoutPanel.Controls.Add(this.supportLinkLabel, 1, 3);
        this.tableLayoutPanel.Controls.Add(this.descriptionTextBox, 1, 6);
        this.tableLayoutPanel.Controls.Add(this.badgePanel, 1, 5);
        this.tableLayoutPanel.Location = new Point(9, 9);
        this.tableLayoutPanel.Name = Strings.Get(607451947);
        this.tableLayoutPanel.RowCount = 7;
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10f));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10f));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10f));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10f));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10f));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 12f));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 38f));
        this.tableLayoutPanel.Size = new Size(0x200, 0x124);
        this.tableLayoutPanel.TabIndex = 0;
        //
        // websiteLinkLabel
        //
        this.websiteLinkLabel.Dock = DockStyle.Fill;
        this.websiteLinkLabel.Location = new Point(210, 116);
        this.websiteLinkLabel.Margin = new Padding(6, 0, 3, 0);
        this.websiteLinkLabel.MaximumSize = new Size(0, 40);
        this.websiteLinkLabel.Name = Strings.Get(607451996);
        this.websiteLinkLabel.Size = new Size(0x12b, 0x1d);
        this.websiteLinkLabel.TabIndex = 0x19;
        this.websiteLinkLabel.TabStop = true;
        this.websiteLinkLabel.Text = Strings.Get(607451974);
        this.websiteLinkLabel.TextAlign = ContentAlignment.MiddleLeft;
        //
        // logoPictureBox
        //
        this.logoPictureBox.BackColor = Color.Transparent;
        this.logoPictureBox.Dock = DockStyle.Fill;
        this.logoPictureBox.Image = Resources2.LoadBitmap03();
        this.logoPictureBox.Location = new Point(3, 3);
        this.logoPictureBox.Name = Strings.Get(607452009);
        this.tableLayoutPanel.SetRowSpan(this.logoPictureBox, 7);
        this.logoPictureBox.Size = new Size(0xc6, 0x11e);
        this.logoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
        this.logoPictureBox.TabIndex = 12;
        this.logoPictureBox.TabStop = false;
        //
        // productLabel
        //
        this.productLabel.Dock = DockStyle.Fill;
        this.productLabel.Location = new Point(210, 0);
        this.productLabel.Margin = new Padding(6, 0, 3, 0);
        this.productLabel.MaximumSize = new Size(0, 0x11);
        this.productLabel.Name = Strings.Get(607452060);
        this.productLabel.Size = new Size(0x12b, 0x11);
        this.productLabel.TabIndex = 0x13;
        this.productLabel.Text = Strings.Get(607452037);
        this.productLabel.TextAlign = ContentAlignment.MiddleLeft;
        //
        // versionLabel
        //
        this.versionLabel.Dock = DockStyle.Fill;
        this.versionLabel.Location = new Point(210, 0x1d);
        this.versionLabel.Margin = new Padding(6, 0, 3, 0);
        this.versionLabel.MaximumSize = new Size(0, 0x11);
        this.versionLabel.Name = Strings.Get(607452074);
        this.versionLabel.Size = new Size(0x12b, 0x11);
        this.versionLabel.TabIndex = 0;
        this.versionLabel.Text = Strings.Get(607512949);
        this.versionLabel.TextAlign = ContentAlignment.MiddleLeft;
        //
        // copyrightLabel
        //
        this.copyrightLabel.Dock = DockStyle.Fill;
        this.copyrightLabel.Location = new Point(210, 0x3a);
        this.copyrightLabel.Margin = new Padding(6, 0, 3, 0);
        this.copyrightLabel.MaximumSize = new Size(0, 0x11);
        this.copyrightLabel.Name = Strings.Get(607452127);
        this.copyrightLabel.Size = new Size(0x12b, 0x11);
        this.copyrightLabel.TabIndex = 0x15;
        this.copyrightLabel.Text = Strings.Get(607452098);
        this.copyrightLabel.TextAlign = ContentAlignment.MiddleLeft;
        //
        // supportLinkLabel
        //
        this.supportLinkLabel.Dock = DockStyle.Fill;
        this.supportLinkLabel.Location = new Point(210, 0x57);
        this.supportLinkLabel.Margin = new Padding(6, 0, 3, 0);
        this.supportLinkLabel.MaximumSize = new Size(0, 0x11);
        this.supportLinkLabel.Name = Strings.Get(607452146);
        this.supportLinkLabel.Size = new Size(0x12b, 0x11);
        this.supportLinkLabel.TabIndex = 0x16;
        this.supportLinkLabel.TabStop = true;
        this.supportLinkLabel.Text = Strings.Get(607452134);
        this.supportLinkLabel.TextAlign = ContentAlignment.MiddleLeft;
        //
        // descriptionTextBox
        //
        this.descriptionTextBox.Dock = DockStyle.Fill;
        this.descriptionTextBox.Location = new Point(210, 183);
        this.descriptionTextBox.Margin = new Padding(6, 3, 3, 3);
        this.descriptionTextBox.Multiline = true;
        this.descriptionTextBox.Name = Strings.Get(607451706);
        this.descriptionTextBox.ReadOnly = true;
        this.descriptionTextBox.ScrollBars = ScrollBars.Both;
        this.descriptionTextBox.Size = new Size(0x12b, 0x6a);
        this.descriptionTextBox.TabIndex = 0x17;
        this.descriptionTextBox.TabStop = false;
        this.descriptionTextBox.Text = Strings.Get(607504187);
        //
        // badgePanel
        //
        this.badgePanel.Controls.Add(this.badgePictureBox);
        this.badgePanel.Location = new Point(204, 148);
        this.badgePanel.Margin = new Padding(0, 3, 0, 0);
        this.badgePanel.Name = Strings.Get(607451681);
        this.badgePanel.Size = new Size(200, 32);
        this.badgePanel.TabIndex = 0x1a;
        //
        // badgePictureBox
        //
        this.badgePictureBox.Cursor = Cursors.Hand;
        this.badgePictureBox.Image = Resources2.LoadBitmap34();
        this.badgePictureBox.Location = new Point(3, 3);
        this.badgePictureBox.Name = Strings.Get(607466090);
        this.badgePictureBox.Size = new Size(0x4e, 0x16);
        this.badgePictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
        this.badgePictureBox.TabIndex = 0;
        this.badgePictureBox.TabStop = false;
        this.badgePictureBox.Click += delegate(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Strings.Get(607464680));
            }
            catch (Exception exception1)
            {
                Exception ex = exception1;
                ErrorLogger.LogError(ex);
            }
        };
        //
        // AboutForm
        //
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanel);
        this.Name = Strings.Get(607451735);
        this.Padding = new Padding(0, 0, 15, 0);
        this.Size = new Size(0x21b, 0x130);
        this.tableLayoutPanel.ResumeLayout(false);
        this.tableLayoutPanel.PerformLayout();
        ((ISupportInitialize)this.logoPictureBox).EndInit();
        this.badgePanel.ResumeLayout(false);
        this.badgePanel.PerformLayout();
        ((ISupportInitialize)this.badgePictureBox).EndInit();
        base.ResumeLayout(false);
    }

    private void OnWebsiteLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(Strings.Get(607451712));
        }
        catch (Exception exception1)
        {
            Exception ex = exception1;
            ErrorLogger.LogError(ex);
        }
    }

    /// <summary>
    /// Falls back to the assembly's file name without extension when there is no title attribute or
    /// its title is null or empty. For example, a CodeBase ending in Tool.exe gives Tool.
    /// </summary>
    public string GetTitle()
    {
        object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
        if (customAttributes.Length > 0)
        {
            AssemblyTitleAttribute attribute = (AssemblyTitleAttribute)customAttributes[0];
            if (!string.IsNullOrEmpty(attribute.Title))
            {
                return attribute.Title;
            }
        }
        return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
    }

    public string GetVersion()
    {
        return Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }

    public string GetDescription()
    {
        object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
        if (customAttributes.Length == 0)
        {
            return string.Empty;
        }
        return ((AssemblyDescriptionAttribute)customAttributes[0]).Description;
    }

    public string GetProduct()
    {
        object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
        if (customAttributes.Length == 0)
        {
            return string.Empty;
        }
        return ((AssemblyProductAttribute)customAttributes[0]).Product;
    }

    public string GetCopyright()
    {
        object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
        if (customAttributes.Length == 0)
        {
            return string.Empty;
        }
        return ((AssemblyCopyrightAttribute)customAttributes[0]).Copyright;
    }

    public string GetCompany()
    {
        object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
        if (customAttributes.Length == 0)
        {
            return string.Empty;
        }
        return ((AssemblyCompanyAttribute)customAttributes[0]).Company;
    }
}
