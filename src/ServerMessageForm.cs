/*
 * Shows a message from the server inside a host form. The caption depends on gsk(), and an
 * embedded WebBrowser loads the page at gsu(). Whether the update link, the message label and the
 * don't-show checkbox appear depends on the info. Navigation inside the loaded page is cancelled,
 * and http, https and mailto targets are opened externally instead. When the form closes, the id
 * from gsq() is saved to user settings if the box is ticked or gss() is set. The panel's controls
 * are then cleared and disposed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ServerMessageForm : ValidatingUserControl
{
	private ServerInfo serverInfo;
	private System.ComponentModel.IContainer components;
	private Label messageLabel;
	private CheckBox dontShowAgainCheckBox;
	private FlowLayoutPanel flowPanel;
	private LinkLabel updateLink;

	public ServerMessageForm(ServerInfo info)
	{
		InitializeComponent();
		GetHostForm().ShowInTaskbar = true;
		GetHostForm().FormClosing += new FormClosingEventHandler(OnHostFormClosing);
		if (info.gsk())
			SetHostText(string.Format(Strings.atg(607450417), Strings.atg(607515234)));
		else
			SetHostText(string.Format(Strings.atg(607450455), Strings.atg(607515234)));
		serverInfo = info;
		// If building or loading the browser throws, the error is logged and the link and label
		// keep their visibility, so the text content below is shown instead.
		try
		{
			WebBrowser browser = new WebBrowser();
			browser.Size = new Size(500, 300);
			flowPanel.Controls.Add(browser);
			// Index 2 places the browser after updateLink and messageLabel and before the
			// checkbox.
			flowPanel.Controls.SetChildIndex(browser, 2);
			browser.Url = new Uri(info.gsu());
			// The handler is attached only after a document completes, so the initial load of
			// gsu() is not cancelled.
			browser.DocumentCompleted += (sender, e) => { browser.Navigating += new WebBrowserNavigatingEventHandler(OnBrowserNavigating); };
			updateLink.Visible = false;
			messageLabel.Visible = false;
		}
		catch (Exception ex)
		{
			ErrorLogger.LogError(ex);
		}
		if (info.gsk())
		{
			updateLink.Text = string.Format(Strings.atg(607450495), Strings.atg(607515234), info.gsm(), Strings.atg(607451712));
			// The clickable span starts where that text occurs in the formatted message.
			updateLink.LinkArea = new LinkArea(updateLink.Text.IndexOf(Strings.atg(607451712)), 25);
			updateLink.LinkClicked += new LinkLabelLinkClickedEventHandler((sender, e) => { OpenUrl(Strings.atg(607451712)); });
		}
		else
			updateLink.Visible = false;
		if (string.IsNullOrEmpty(info.gso()))
			messageLabel.Visible = false;
		else
			messageLabel.Text = info.gso();
		// The checkbox is hidden when gsw() is true.
		dontShowAgainCheckBox.Visible = !info.gsw();
		GetHelpButton().Visible = GetCancelButton().Visible = false;
	}

	private void OnBrowserNavigating(object sender, WebBrowserNavigatingEventArgs e)
	{
		// Every in-browser navigation is cancelled, and schemes other than http, https and mailto
		// are simply dropped.
		e.Cancel = true;
		if (e.Url.Scheme == Uri.UriSchemeHttp || e.Url.Scheme == Uri.UriSchemeHttps || e.Url.Scheme == Uri.UriSchemeMailto)
			OpenUrl(e.Url.AbsoluteUri);
	}

	private static void OpenUrl(string url)
	{
		// Launch failures are logged and not rethrown, so a bad link cannot end the dialog.
		try
		{
			Process.Start(url);
		}
		catch (Exception ex)
		{
			ErrorLogger.LogError(ex);
		}
	}

	private void OnHostFormClosing(object sender, FormClosingEventArgs e)
	{
		if (dontShowAgainCheckBox.Checked || serverInfo.gss())
			SOLMERENRoster.Properties.Settings.Default.LastServerMessageId = serverInfo.gsq();
		// This disposes everything in the panel, including the WebBrowser added in the
		// constructor.
		ControlExtensions.ClearAndDisposeControls(flowPanel.Controls);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		messageLabel = new Label();
		dontShowAgainCheckBox = new CheckBox();
		flowPanel = new FlowLayoutPanel();
		updateLink = new LinkLabel();
		flowPanel.SuspendLayout();
		SuspendLayout();
		messageLabel.AutoSize = true;
		messageLabel.Location = new Point(23, 48);
		messageLabel.Margin = new Padding(3, 15, 3, 0);
		messageLabel.Name = Strings.atg(607464149);
		messageLabel.Size = new Size(49, 13);
		messageLabel.TabIndex = 0;
		messageLabel.Text = Strings.atg(607450587);
		dontShowAgainCheckBox.AutoSize = true;
		dontShowAgainCheckBox.Location = new Point(23, 81);
		dontShowAgainCheckBox.Margin = new Padding(3, 20, 3, 3);
		dontShowAgainCheckBox.Name = Strings.atg(607450581);
		dontShowAgainCheckBox.Size = new Size(186, 17);
		dontShowAgainCheckBox.TabIndex = 1;
		dontShowAgainCheckBox.Text = Strings.atg(607450610);
		dontShowAgainCheckBox.UseVisualStyleBackColor = true;
		flowPanel.AutoSize = true;
		flowPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		flowPanel.BackColor = Color.Transparent;
		flowPanel.Controls.Add(updateLink);
		flowPanel.Controls.Add(messageLabel);
		flowPanel.Controls.Add(dontShowAgainCheckBox);
		flowPanel.Dock = DockStyle.Fill;
		flowPanel.FlowDirection = FlowDirection.TopDown;
		flowPanel.Location = new Point(0, 0);
		flowPanel.Name = Strings.atg(607449832);
		flowPanel.Padding = new Padding(20, 0, 0, 0);
		flowPanel.Size = new Size(445, 101);
		flowPanel.TabIndex = 2;
		flowPanel.WrapContents = false;
		updateLink.AutoSize = true;
		updateLink.Location = new Point(23, 20);
		updateLink.Margin = new Padding(3, 20, 3, 0);
		updateLink.Name = Strings.atg(607450122);
		updateLink.Size = new Size(55, 13);
		updateLink.TabIndex = 2;
		updateLink.TabStop = true;
		updateLink.Text = Strings.atg(607450174);
		AutoScaleDimensions = new SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(flowPanel);
		MinimumSize = new Size(460, 60);
		Name = Strings.atg(607450157);
		Padding = new Padding(0, 0, 15, 0);
		Size = new Size(460, 101);
		flowPanel.ResumeLayout(false);
		flowPanel.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
