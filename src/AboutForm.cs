/*
 * Builds an about panel inside a host window, filling its labels from the executing assembly's
 * attributes and from localized resource text, and opening external targets when a link or the
 * badge is clicked. The constructor runs InitializeComponent first, because every later step
 * writes to controls it creates, and only then configures the host window and fills in text.
 * AppConfig's debug mode decides which panels are visible and whether a localized prefix is added
 * to the description. Each click handler wraps Process.Start in a try block and logs failures
 * through ErrorLog so they do not escape the event.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Shows product, version and support information.
/// </summary>
internal sealed class AboutForm : ValidatedUserControl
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
	private FlowLayoutPanel infoPanel;
	private InfoLabel infoValueLabel;
	private InfoLabel infoCaptionLabel;

	public AboutForm()
	{
		InitializeComponent();
		HiddenLayout.Place(this);
		// The OK button is also the cancel button, so pressing Escape closes the window the same
		// way OK does; the real Cancel button is hidden further down.
		GetWindow().CancelButton = GetOkButton();
		GetWindow().ShowIcon = false;
		GetWindow().StartPosition = FormStartPosition.CenterParent;
		GetWindow().SetFixedSize(true);
		MasterFormTitle = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000401510), new string[] { ResourceStrings.GetString(2000336770) });
		SetContentPadding(new Padding());

		productLabel.Text = GetProduct();
		versionLabel.Text = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000401296), new string[] { ResourceStrings.GetString(2000334785), GetVersion() });
		copyrightLabel.Text = GetCopyright();
		websiteLinkLabel.Text = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000401282), new string[] { ResourceStrings.GetString(2000336770) });
		// The link area is set after Text because its length comes from the final localized
		// string; it covers every character, so the whole text is clickable.
		websiteLinkLabel.LinkArea = new LinkArea(0, websiteLinkLabel.Text.Length);
		websiteLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(websiteLinkLabel_LinkClicked);

		GetHelpButton().Visible = false;
		GetCancelButton().Visible = false;

		supportLinkLabel.Click += (sender, e) =>
		{
			try
			{
				// The support target is formatted from a resource template and includes
				// versionLabel's text, so it reads whatever the label shows when the link is
				// clicked.
				string target = string.Format(ResourceStrings.GetString(2000401110),
					ResourceStrings.GetString(2000339015),
					ResourceStrings.GetString(2000336770),
					versionLabel.Text,
					LocalizedText.LookupTextOther(ResourceStrings.GetString(2000401135), new string[0]));
				Process.Start(target);
			}
			catch (Exception ex)
			{
				ErrorLog.LogException(ex);
			}
		};

		string description = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000401292), new string[0]);
		// Outside debug mode a localized prefix is put in front of the description, so the text
		// then starts with that prefix.
		if (!AppConfig.GetDebugMode())
		{
			description = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000401342), new string[] { ResourceStrings.GetString(2000336770) }) + description;
		}

		string credentials;
		CredentialStore.TryLoadCredentials(out credentials);
		if (AppConfig.GetDebugMode())
		{
			infoValueLabel.Text = credentials;
		}
		else
		{
			infoPanel.Visible = false;
		}

		// The support link and badge panel show only outside debug mode, the opposite of the info
		// panel above.
		supportLinkLabel.Visible = badgePanel.Visible = !AppConfig.GetDebugMode();
		descriptionTextBox.Text = description;
		GetWindow().HelpButton = false;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Layout is suspended on the table, both flow panels and this control while children are
	/// added, and resumed at the end so positioning runs once. The logo sits in column 0 and spans
	/// all eight rows (0 to 7), while the other controls fill column 1.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutForm));
		tableLayoutPanel = new TableLayoutPanel();
		websiteLinkLabel = new LinkLabel();
		logoPictureBox = new PictureBox();
		productLabel = new Label();
		versionLabel = new Label();
		copyrightLabel = new Label();
		supportLinkLabel = new LinkLabel();
		descriptionTextBox = new TextBox();
		badgePanel = new FlowLayoutPanel();
		badgePictureBox = new PictureBox();
		infoPanel = new FlowLayoutPanel();
		infoCaptionLabel = new InfoLabel();
		infoValueLabel = new InfoLabel();
		tableLayoutPanel.SuspendLayout();
		((ISupportInitialize)logoPictureBox).BeginInit();
		badgePanel.SuspendLayout();
		((ISupportInitialize)badgePictureBox).BeginInit();
		infoPanel.SuspendLayout();
		SuspendLayout();

		tableLayoutPanel.BackColor = Color.Transparent;
		resources.ApplyResources(tableLayoutPanel, ResourceStrings.GetString(2000401320));
		tableLayoutPanel.Controls.Add(websiteLinkLabel, 1, 4);
		tableLayoutPanel.Controls.Add(logoPictureBox, 0, 0);
		tableLayoutPanel.Controls.Add(productLabel, 1, 0);
		tableLayoutPanel.Controls.Add(versionLabel, 1, 1);
		tableLayoutPanel.Controls.Add(copyrightLabel, 1, 2);
		tableLayoutPanel.Controls.Add(supportLinkLabel, 1, 3);
		tableLayoutPanel.Controls.Add(descriptionTextBox, 1, 7);
		tableLayoutPanel.Controls.Add(badgePanel, 1, 6);
		tableLayoutPanel.Controls.Add(infoPanel, 1, 5);
		tableLayoutPanel.Name = ResourceStrings.GetString(2000401320);

		resources.ApplyResources(websiteLinkLabel, ResourceStrings.GetString(2000401347));
		websiteLinkLabel.Name = ResourceStrings.GetString(2000401347);
		websiteLinkLabel.TabStop = true;

		logoPictureBox.BackColor = Color.Transparent;
		resources.ApplyResources(logoPictureBox, ResourceStrings.GetString(2000401397));
		logoPictureBox.Image = ImageResources.ResourceBitmap02();
		logoPictureBox.Name = ResourceStrings.GetString(2000401397);
		tableLayoutPanel.SetRowSpan(logoPictureBox, 8);
		logoPictureBox.TabStop = false;

		resources.ApplyResources(productLabel, ResourceStrings.GetString(2000401390));
		productLabel.Name = ResourceStrings.GetString(2000401390);

		resources.ApplyResources(versionLabel, ResourceStrings.GetString(2000401153));
		versionLabel.Name = ResourceStrings.GetString(2000401153);

		resources.ApplyResources(copyrightLabel, ResourceStrings.GetString(2000401204));
		copyrightLabel.Name = ResourceStrings.GetString(2000401204);

		resources.ApplyResources(supportLinkLabel, ResourceStrings.GetString(2000401193));
		supportLinkLabel.Name = ResourceStrings.GetString(2000401193);
		supportLinkLabel.TabStop = true;

		resources.ApplyResources(descriptionTextBox, ResourceStrings.GetString(2000401245));
		descriptionTextBox.Name = ResourceStrings.GetString(2000401245);
		descriptionTextBox.ReadOnly = true;
		descriptionTextBox.TabStop = false;

		badgePanel.Controls.Add(badgePictureBox);
		resources.ApplyResources(badgePanel, ResourceStrings.GetString(2000401274));
		badgePanel.Name = ResourceStrings.GetString(2000401274);

		badgePictureBox.Cursor = Cursors.Hand;
		badgePictureBox.Image = ImageResources.ResourceBitmap35();
		resources.ApplyResources(badgePictureBox, ResourceStrings.GetString(2000317290));
		badgePictureBox.Name = ResourceStrings.GetString(2000317290);
		badgePictureBox.TabStop = false;
		badgePictureBox.Click += new EventHandler(badgePictureBox_Click);

		infoPanel.Controls.Add(infoCaptionLabel);
		infoPanel.Controls.Add(infoValueLabel);
		resources.ApplyResources(infoPanel, ResourceStrings.GetString(2000401256));
		infoPanel.Name = ResourceStrings.GetString(2000401256);

		infoCaptionLabel.BackColor = SystemColors.Control;
		infoCaptionLabel.Cursor = Cursors.Default;
		resources.ApplyResources(infoCaptionLabel, ResourceStrings.GetString(2000401049));
		infoCaptionLabel.ForeColor = Color.Black;
		infoCaptionLabel.SetImage(null);
		infoCaptionLabel.SetImageAlign(ContentAlignment.MiddleRight);
		infoCaptionLabel.SetWordWrap(false);
		infoCaptionLabel.Name = ResourceStrings.GetString(2000401049);
		infoCaptionLabel.SetTextAlign(ContentAlignment.TopLeft);

		infoValueLabel.BackColor = SystemColors.Control;
		infoValueLabel.Cursor = Cursors.Default;
		resources.ApplyResources(infoValueLabel, ResourceStrings.GetString(2000401075));
		infoValueLabel.ForeColor = Color.Black;
		infoValueLabel.SetImage(null);
		infoValueLabel.SetImageAlign(ContentAlignment.MiddleRight);
		infoValueLabel.SetWordWrap(false);
		infoValueLabel.Name = ResourceStrings.GetString(2000401075);
		infoValueLabel.SetTextAlign(ContentAlignment.TopLeft);

		resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(tableLayoutPanel);
		Name = ResourceStrings.GetString(2000401063);
		tableLayoutPanel.ResumeLayout(false);
		tableLayoutPanel.PerformLayout();
		((ISupportInitialize)logoPictureBox).EndInit();
		badgePanel.ResumeLayout(false);
		badgePanel.PerformLayout();
		((ISupportInitialize)badgePictureBox).EndInit();
		infoPanel.ResumeLayout(false);
		ResumeLayout(false);
	}

	private void websiteLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			Process.Start(ResourceStrings.GetString(2000311436));
		}
		catch (Exception ex)
		{
			ErrorLog.LogException(ex);
		}
	}

	private void badgePictureBox_Click(object sender, EventArgs e)
	{
		try
		{
			Process.Start(ResourceStrings.GetString(2000311314));
		}
		catch (Exception ex)
		{
			ErrorLog.LogException(ex);
		}
	}

	/// <summary>
	/// Falls back to the file name of the assembly's CodeBase, without extension, when there is no
	/// title attribute or its title is empty.
	/// </summary>
	public string GetTitle()
	{
		object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
		if (attributes.Length > 0)
		{
			AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
			if (!string.IsNullOrEmpty(titleAttribute.Title))
			{
				return titleAttribute.Title;
			}
		}
		return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
	}

	public string GetVersion()
	{
		return Assembly.GetExecutingAssembly().GetName().Version.ToString();
	}

	/// <summary>
	/// GetDescription, GetProduct, GetCopyright and GetCompany each read the first matching
	/// assembly attribute and return an empty string when there is none.
	/// </summary>
	public string GetDescription()
	{
		object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
		if (attributes.Length == 0)
		{
			return string.Empty;
		}
		return ((AssemblyDescriptionAttribute)attributes[0]).Description;
	}

	public string GetProduct()
	{
		object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
		if (attributes.Length == 0)
		{
			return string.Empty;
		}
		return ((AssemblyProductAttribute)attributes[0]).Product;
	}

	public string GetCopyright()
	{
		object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
		if (attributes.Length == 0)
		{
			return string.Empty;
		}
		return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
	}

	public string GetCompany()
	{
		object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
		if (attributes.Length == 0)
		{
			return string.Empty;
		}
		return ((AssemblyCompanyAttribute)attributes[0]).Company;
	}
}
