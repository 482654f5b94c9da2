/*
 * Shows a message page in an embedded WebBrowser, with an optional link, a subject label and a
 * "don't show again" checkbox, all set up in the constructor from an ExportOptions instance. Once
 * the page has finished loading, every later navigation inside the browser is cancelled. Absolute
 * http, https or mailto targets are handed to Process.Start instead. When the window closes, the
 * options' retry-count value is added to the MessageIDs setting if the checkbox is ticked or the
 * options are locked, and the panel's child controls, including the browser, are disposed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

[Mapping(DiagnosticLevel.None, "", false)]
internal sealed class BrowserForm : ValidatedUserControl
{
    /// <summary>
    /// Only the FormClosing handler reads this field, and that handler runs after the constructor
    /// has assigned it.
    /// </summary>
    private ExportOptions options;
    private System.ComponentModel.IContainer components;
    private Label messageLabel;
    private CheckBox dontShowAgainCheckBox;
    private FlowLayoutPanel contentPanel;
    private LinkLabel linkLabel;

    public BrowserForm(ExportOptions options)
    {
        InitializeComponent();

        GetWindow().ShowInTaskbar = true;
        // The handler reads the checkbox state as it is at close time, not as it was when the form
        // opened.
        GetWindow().FormClosing += (sender, e) =>
        {
            if (dontShowAgainCheckBox.Checked || this.options.GetIsLocked())
            {
                SOLMERENRoster.Properties.Settings.Default.MessageIDs.Add(this.options.GetRetryCount().ToString());
            }

            ComboHelper.DisposeControls(contentPanel.Controls);
        };

        // Both title variants take the same insert and differ only in the format resource that
        // GetIsEnabled selects.
        if (options.GetIsEnabled())
        {
            MasterFormTitle = FormatMessage(ResourceStrings.GetString(2000403421), new string[] { ResourceStrings.GetString(2000336770) });
        }
        else
        {
            MasterFormTitle = FormatMessage(ResourceStrings.GetString(2000403407), new string[] { ResourceStrings.GetString(2000336770) });
        }

        this.options = options;

        // If creating the browser or parsing the owner URI throws, the error is logged and the two
        // hide lines are skipped, so the labels stay visible unless later code hides them.
        try
        {
            WebBrowser browser = new WebBrowser();
            browser.Size = new Size(500, 300);
            contentPanel.Controls.Add(browser);
            // The designer adds linkLabel, messageLabel and dontShowAgainCheckBox at indices 0 to
            // 2, so index 2 puts the browser after both labels and pushes the checkbox to the end
            // of the flow.
            contentPanel.Controls.SetChildIndex(browser, 2);
            browser.Url = new Uri(options.GetOwner());
            // The Navigating handler is attached only after a load completes, so the initial
            // navigation to Url is not cancelled.
            browser.DocumentCompleted += (sender, e) =>
            {
                browser.Navigating += OnBrowserNavigating;
            };
            linkLabel.Visible = false;
            messageLabel.Visible = false;
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
        }

        if (options.GetIsEnabled())
        {
            linkLabel.Text = FormatMessage(ResourceStrings.GetString(2000403449), new string[]
            {
                ResourceStrings.GetString(2000336770),
                options.GetTitle(),
                ResourceStrings.GetString(2000311436)
            });
            // The link area starts where the link text was inserted into the formatted label text.
            linkLabel.LinkArea = new LinkArea { Start = linkLabel.Text.IndexOf(ResourceStrings.GetString(2000311436)), Length = 25 };
            linkLabel.LinkClicked += OnLinkClicked;
        }
        else
        {
            linkLabel.Visible = false;
        }

        // A null or empty subject hides the label instead of showing blank text.
        if (string.IsNullOrEmpty(options.GetSubject()))
        {
            messageLabel.Visible = false;
        }
        else
        {
            messageLabel.Text = options.GetSubject();
        }

        dontShowAgainCheckBox.Visible = !options.GetIsShared();
        GetHelpButton().Visible = GetCancelButton().Visible = false;
    }

    private void OnBrowserNavigating(object sender, WebBrowserNavigatingEventArgs e)
    {
        // Every navigation is cancelled. A null URL, a relative URL or any other scheme is simply
        // dropped.
        e.Cancel = true;
        Uri url = e.Url;
        if (url != null && url.IsAbsoluteUri &&
            (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps || url.Scheme == Uri.UriSchemeMailto))
        {
            OpenUrl(url.AbsoluteUri);
        }
    }

    /// <summary>
    /// Failures to start the target are logged and swallowed, so a bad link does not propagate out
    /// of an event handler.
    /// </summary>
    private static void OpenUrl(string url)
    {
        try
        {
            Process.Start(url);
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
        }
    }

    private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // The whole link area opens the same resource URL, whichever part of it is clicked.
        OpenUrl(ResourceStrings.GetString(2000311436));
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
    /// The layout is suspended until every control is configured. The order of the contentPanel
    /// Controls.Add calls sets the child indices that the constructor's SetChildIndex relies on.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserForm));
        this.messageLabel = new System.Windows.Forms.Label();
        this.dontShowAgainCheckBox = new System.Windows.Forms.CheckBox();
        this.contentPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.linkLabel = new System.Windows.Forms.LinkLabel();
        this.contentPanel.SuspendLayout();
        this.SuspendLayout();
        //
        // messageLabel
        //
        resources.ApplyResources(this.messageLabel, ResourceStrings.GetString(2000311976));
        this.messageLabel.Name = ResourceStrings.GetString(2000311976);
        //
        // dontShowAgainCheckBox
        //
        resources.ApplyResources(this.dontShowAgainCheckBox, ResourceStrings.GetString(2000403435));
        this.dontShowAgainCheckBox.Name = ResourceStrings.GetString(2000403435);
        this.dontShowAgainCheckBox.UseVisualStyleBackColor = true;
        //
        // contentPanel
        //
        resources.ApplyResources(this.contentPanel, ResourceStrings.GetString(2000292121));
        this.contentPanel.BackColor = System.Drawing.Color.Transparent;
        this.contentPanel.Controls.Add(this.linkLabel);
        this.contentPanel.Controls.Add(this.messageLabel);
        this.contentPanel.Controls.Add(this.dontShowAgainCheckBox);
        this.contentPanel.Name = ResourceStrings.GetString(2000292121);
        //
        // linkLabel
        //
        resources.ApplyResources(this.linkLabel, ResourceStrings.GetString(2000403206));
        this.linkLabel.Name = ResourceStrings.GetString(2000403206);
        this.linkLabel.TabStop = true;
        //
        // BrowserForm
        //
        resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.contentPanel);
        this.MinimumSize = new System.Drawing.Size(460, 60);
        this.Name = ResourceStrings.GetString(2000403258);
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
