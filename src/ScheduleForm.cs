/*
 * Collects publishing options and sends them either as one email or as a batch to roster groups,
 * depending on whether the email or web radio button is selected. The constructor fills the
 * recipient list from configured filters and the account list from configured groups, and
 * registers the controls that ValidateControlCore checks. OnApplyClicked validates, then calls
 * SendByEmail or SendToGroups; each closes the window only when its send reports success.
 * BuildMessage is shared by the preview button and SendByEmail, and GetSelectedGroups is shared by
 * BuildMessage and SendToGroups. The attachments list and attachmentsPanel change together, while
 * recentItemsForm is created on demand and reset to null when its window closes.
 */
#region Namespace Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

#endregion

/// <summary>
/// Displays a window to enter publish options.
/// </summary>
internal sealed class ScheduleForm : ValidatedUserControl
{
	#region Private Fields

	private IContainer components;
	private TextBox subjectBox;
	private TextBox bodyBox;
	private Label subjectLabel;
	private Label bodyLabel;
	private Button okayButton;
	private GroupBox sendAsFormGroup;
	private RadioButton sendAsPdf8RadioButton;
	private RadioButton sendAsPdf9RadioButton;
	private ListView groupsList;
	private ColumnHeader groupsColumn;
	private CheckBox sendAsFormCheckBox;
	private RichTextBox toBox;
	private Label groupsLabel;
	private CheckBox addAllCheckbox;
	private Label toLabel;
	private Label messageLabel;
	private Label attachmentsLabel;
	private Button addAttachmentButton;
	private FlowLayoutPanel attachmentsPanel;
	private RadioButton sendAsAttachmentRadioButton;
	private CheckBox saveDeliveryInformationCheckbox;
	private CheckedListBox accountList;
	private GroupBox sendOptionGroup;
	private RadioButton otherFormRadioButton;
	private RadioButton currentFormRadioButton;
	private Panel recipientsPanel;
	private Panel emailPanel;
	private Panel webPanel;
	private FlowLayoutPanel contentPanel;
	private FlowLayoutPanel optionsPanel;
	private FlowLayoutPanel mainPanel;
	private RadioButton emailRadioButton;
	private RadioButton webRadioButton;
	/// <summary>
	/// Null while no recent-items window exists; ShowRecentItems creates it, and its FormClosed
	/// handler resets it so the next show builds a new one.
	/// </summary>
	private ItemListForm4 recentItemsForm;

	#endregion Private Fields 

	#region Private Variables

	/// <summary>
	/// Full file paths in the order they were added, with no duplicates; each entry has a matching
	/// label and remove icon in attachmentsPanel.
	/// </summary>
	private List<string> attachments = new List<string>();
	/// <summary>
	/// Built on the first construction and reused by later instances; it orders filters by owner
	/// name using string.CompareTo.
	/// </summary>
	private static Comparison<ReportFilter> filterComparison;

	#endregion Private Variables 

	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="ScheduleForm"/> class.
	/// </summary>
	public ScheduleForm()
	{
		this.InitializeComponent();
		this.groupsList.HeaderStyle = ColumnHeaderStyle.None;
		// Sending as a form needs a theme, since GetSelectedGroups, which BuildMessage calls for a
		// form, reads GetTheme.
		this.sendAsFormCheckBox.Enabled = this.GetTheme() != null;

		List<ReportFilter> departments = this.GetConfiguration().GetFilters().ToList();
		// Sorts the recipient list alphabetically by owner name, so "Sales" and "Accounts" appear
		// as Accounts, then Sales.
		departments.Sort(ScheduleForm.filterComparison ?? (ScheduleForm.filterComparison = delegate(ReportFilter x, ReportFilter y) { return x.GetOwnerName().CompareTo(y.GetOwnerName()); }));
		foreach (ReportFilter department in departments)
		{
			ListViewItem item = new ListViewItem();
			item.Text = department.GetOwnerName();
			item.Tag = department;
			this.groupsList.Items.Add(item);

			// Red marks a filter with no email address; groupsList_ItemCheck refuses to check it
			// and CheckAllGroups skips it.
			if (string.IsNullOrEmpty(department.GetEmail()))
			{
				item.ForeColor = Color.Red;
			}
		}

		// Gives the host window's cancel and help buttons new captions from message keys and hides
		// its OK button, which okayButton replaces.
		this.GetCancelButton().Text = this.FormatMessage("GENERAL_EMAIL_COLON", new string[0]);
		this.GetHelpButton().Text = this.FormatMessage("GENERAL_MESSAGE_COLON", new string[0]);
		this.GetOkButton().Visible = false;

		// Places the preview button at the front of the host window's button row.
		this.GetWindow().InsertButton(this.okayButton, 0);

		// Registers the four controls that ValidateControlCore has checks for.
		this.GetValidatedControls().Add(this.toBox);
		this.GetValidatedControls().Add(this.subjectBox);
		this.GetValidatedControls().Add(this.bodyBox);
		this.GetValidatedControls().Add(this.accountList);

		// Offered only when saved deliveries exist, which is the same condition ShowRecentItems
		// checks.
		this.saveDeliveryInformationCheckbox.Visible = RecentItemsCache.GetRecent().Count > 0;
		// Closing the host window also closes any open recent-items window.
		this.GetWindow().Closed += delegate
		                           {
		                               if (this.recentItemsForm != null)
		                               {
		                                   this.recentItemsForm.CloseWindow();
		                               }
		                           };

		foreach (RosterGroup account in this.GetConfiguration().GetGroups())
		{
			// Each entry wraps its RosterGroup with the group name as display text;
			// GetSelectedGroups unwraps it with GetValue.
			this.accountList.Items.Add(new SelectableItem<RosterGroup>(account, account.GetName()));
		}

		this.GetTooltipTexts().Add(this.addAllCheckbox, "PUBLISH_GROUP_ADD_TOOLTIP");
		this.GetTooltipTexts().Add(this.subjectBox, "PUBLISH_SUBJECT_TOOLTIP");
		this.GetTooltipTexts().Add(this.bodyBox, "PUBLISH_BODY_TOOLTIP");
		this.GetTooltipTexts().Add(this.toBox, "PUBLISH_TO_TOOLTIP");
		this.GetTooltipTexts().Add(this.attachmentsPanel, "PUBLISH_ATTACH_LISTBOX_TOOLTIP");
		this.GetTooltipTexts().Add(this.addAttachmentButton, "PUBLISH_ATTACH_BUTTON_TOOLTIP");
		this.GetTooltipTexts().Add(this.sendAsFormCheckBox, "PUBLISH_SEND_AS_FORM_TOOLTIP");
		this.GetTooltipTexts().Add(this.sendAsPdf8RadioButton, "GENERAL_FORMATS_PDF_FULL_NAME");
		this.GetTooltipTexts().Add(this.sendAsPdf9RadioButton, "GENERAL_FORMATS_PDF_FULL_NAME");
		this.GetTooltipTexts().Add(this.sendAsAttachmentRadioButton, "GENERAL_FORMATS_PDF_FULL_NAME");
		this.GetTooltipTexts().Add(this.currentFormRadioButton, "PUBLISH_CURRENT_FORM_TOOLTIP");
		this.GetTooltipTexts().Add(this.otherFormRadioButton, "PUBLISH_OTHER_FORM_TOOLTIP");
		this.GetTooltipTexts().Add(this.accountList, "PUBLISH_WHICH_FORMS_TOOLTIP");
		this.GetTooltipTexts().Add(this.saveDeliveryInformationCheckbox, "PUBLISH_SAVE_PROFILE_TOOLTIP");
		this.GetTooltipTexts().Add(this.okayButton, "PUBLISH_OK_BUTTON_TOOLTIP");
		this.GetTooltipTexts().Add(this.emailRadioButton, "PUBLISH_EMAIL_RADIO_TOOLTIP");
		this.GetTooltipTexts().Add(this.webRadioButton, "PUBLISH_WEB_RADIO_TOOLTIP");
	}

	#endregion Constructors 

	#region Protected Methods

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (null != this.components)
			{
				this.components.Dispose();
			}
		}

		base.Dispose(disposing);
	}

	#endregion Protected Methods 

	#region Private Methods

	#region ScheduleForm-generated code (do not hand-modify!!!)
	
	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleForm));
		this.subjectBox = new System.Windows.Forms.TextBox();
		this.bodyBox = new System.Windows.Forms.TextBox();
		this.subjectLabel = new System.Windows.Forms.Label();
		this.bodyLabel = new System.Windows.Forms.Label();
		this.okayButton = new System.Windows.Forms.Button();
		this.groupsList = new System.Windows.Forms.ListView();
		this.groupsColumn = new System.Windows.Forms.ColumnHeader();
		this.sendAsFormGroup = new System.Windows.Forms.GroupBox();
		this.sendAsAttachmentRadioButton = new System.Windows.Forms.RadioButton();
		this.sendAsPdf8RadioButton = new System.Windows.Forms.RadioButton();
		this.sendAsPdf9RadioButton = new System.Windows.Forms.RadioButton();
		this.sendAsFormCheckBox = new System.Windows.Forms.CheckBox();
		this.toBox = new System.Windows.Forms.RichTextBox();
		this.groupsLabel = new System.Windows.Forms.Label();
		this.addAllCheckbox = new System.Windows.Forms.CheckBox();
		this.toLabel = new System.Windows.Forms.Label();
		this.messageLabel = new System.Windows.Forms.Label();
		this.attachmentsLabel = new System.Windows.Forms.Label();
		this.addAttachmentButton = new System.Windows.Forms.Button();
		this.attachmentsPanel = new System.Windows.Forms.FlowLayoutPanel();
		this.saveDeliveryInformationCheckbox = new System.Windows.Forms.CheckBox();
		this.accountList = new System.Windows.Forms.CheckedListBox();
		this.sendOptionGroup = new System.Windows.Forms.GroupBox();
		this.otherFormRadioButton = new System.Windows.Forms.RadioButton();
		this.currentFormRadioButton = new System.Windows.Forms.RadioButton();
		this.recipientsPanel = new System.Windows.Forms.Panel();
		this.emailPanel = new System.Windows.Forms.Panel();
		this.webPanel = new System.Windows.Forms.Panel();
		this.contentPanel = new System.Windows.Forms.FlowLayoutPanel();
		this.optionsPanel = new System.Windows.Forms.FlowLayoutPanel();
		this.mainPanel = new System.Windows.Forms.FlowLayoutPanel();
		this.emailRadioButton = new System.Windows.Forms.RadioButton();
		this.webRadioButton = new System.Windows.Forms.RadioButton();
		this.sendAsFormGroup.SuspendLayout();
		this.sendOptionGroup.SuspendLayout();
		this.recipientsPanel.SuspendLayout();
		this.emailPanel.SuspendLayout();
		this.webPanel.SuspendLayout();
		this.contentPanel.SuspendLayout();
		this.optionsPanel.SuspendLayout();
		this.mainPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// subjectBox
		// 
		resources.ApplyResources(this.subjectBox, "subjectBox");
		this.subjectBox.Name = "subjectBox";
		// 
		// bodyBox
		// 
		this.bodyBox.AcceptsReturn = true;
		resources.ApplyResources(this.bodyBox, "bodyBox");
		this.bodyBox.Name = "bodyBox";
		// 
		// subjectLabel
		// 
		resources.ApplyResources(this.subjectLabel, "subjectLabel");
		this.subjectLabel.BackColor = System.Drawing.Color.Transparent;
		this.subjectLabel.Name = "subjectLabel";
		// 
		// bodyLabel
		// 
		resources.ApplyResources(this.bodyLabel, "bodyLabel");
		this.bodyLabel.BackColor = System.Drawing.Color.Transparent;
		this.bodyLabel.Name = "bodyLabel";
		// 
		// okayButton
		// 
		resources.ApplyResources(this.okayButton, "okayButton");
		this.okayButton.Name = "okayButton";
		this.okayButton.UseVisualStyleBackColor = true;
		this.okayButton.Click += new System.EventHandler(this.okayButtonClick);
		// 
		// groupsList
		// 
		resources.ApplyResources(this.groupsList, "groupsList");
		this.groupsList.CheckBoxes = true;
		this.groupsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.groupsColumn});
		this.groupsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.groupsList.Name = "groupsList";
		this.groupsList.TabStop = false;
		this.groupsList.UseCompatibleStateImageBehavior = false;
		this.groupsList.View = System.Windows.Forms.View.Details;
		this.groupsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.groupsList_ItemCheck);
		// 
		// groupsColumn
		// 
		resources.ApplyResources(this.groupsColumn, "hci");
		// 
		// sendAsFormGroup
		// 
		resources.ApplyResources(this.sendAsFormGroup, "sendAsFormGroup");
		this.sendAsFormGroup.BackColor = System.Drawing.Color.Transparent;
		this.sendAsFormGroup.Controls.Add(this.sendAsAttachmentRadioButton);
		this.sendAsFormGroup.Controls.Add(this.sendAsPdf8RadioButton);
		this.sendAsFormGroup.Controls.Add(this.sendAsPdf9RadioButton);
		this.sendAsFormGroup.Name = "sendAsFormGroup";
		this.sendAsFormGroup.TabStop = false;
		// 
		// sendAsAttachmentRadioButton
		// 
		resources.ApplyResources(this.sendAsAttachmentRadioButton, "sendAsAttachmentRadioButton");
		this.sendAsAttachmentRadioButton.Name = "sendAsAttachmentRadioButton";
		this.sendAsAttachmentRadioButton.UseVisualStyleBackColor = true;
		// 
		// sendAsPdf8RadioButton
		// 
		this.sendAsPdf8RadioButton.Checked = true;
		resources.ApplyResources(this.sendAsPdf8RadioButton, "sendAsPdf8RadioButton");
		this.sendAsPdf8RadioButton.Name = "sendAsPdf8RadioButton";
		this.sendAsPdf8RadioButton.TabStop = true;
		this.sendAsPdf8RadioButton.UseVisualStyleBackColor = true;
		// 
		// sendAsPdf9RadioButton
		// 
		resources.ApplyResources(this.sendAsPdf9RadioButton, "sendAsPdf9RadioButton");
		this.sendAsPdf9RadioButton.Name = "sendAsPdf9RadioButton";
		this.sendAsPdf9RadioButton.UseVisualStyleBackColor = true;
		// 
		// sendAsFormCheckBox
		// 
		resources.ApplyResources(this.sendAsFormCheckBox, "sendAsFormCheckBox");
		this.sendAsFormCheckBox.BackColor = System.Drawing.Color.Transparent;
		this.sendAsFormCheckBox.Name = "sendAsFormCheckBox";
		this.sendAsFormCheckBox.UseVisualStyleBackColor = false;
		this.sendAsFormCheckBox.CheckedChanged += new System.EventHandler(delegate(object sender, System.EventArgs e)
		{
			bool isChecked;
			isChecked = this.sendAsFormCheckBox.Checked;
			this.sendAsFormGroup.Visible = isChecked;
			this.sendOptionGroup.Visible = isChecked;
			if (this.sendOptionGroup.Visible)
			{
				if (this.otherFormRadioButton.Checked)
					this.accountList.Visible = true;
			}
			else
				this.accountList.Visible = false;
			GetWindow().Invalidate(true);
		});
		// 
		// toBox
		// 
		resources.ApplyResources(this.toBox, "toBox");
		this.toBox.Name = "toBox";
		// 
		// groupsLabel
		// 
		resources.ApplyResources(this.groupsLabel, "groupsLabel");
		this.groupsLabel.BackColor = System.Drawing.Color.Transparent;
		this.groupsLabel.Name = "groupsLabel";
		// 
		// addAllCheckbox
		// 
		resources.ApplyResources(this.addAllCheckbox, "addAllCheckbox");
		this.addAllCheckbox.BackColor = System.Drawing.Color.Transparent;
		this.addAllCheckbox.Name = "addAllCheckbox";
		this.addAllCheckbox.TabStop = false;
		this.addAllCheckbox.UseVisualStyleBackColor = false;
		this.addAllCheckbox.CheckedChanged += new System.EventHandler(this.addAllCheckbox_CheckedChanged);
		// 
		// toLabel
		// 
		resources.ApplyResources(this.toLabel, "toLabel");
		this.toLabel.BackColor = System.Drawing.Color.Transparent;
		this.toLabel.Name = "toLabel";
		// 
		// messageLabel
		// 
		resources.ApplyResources(this.messageLabel, "messageLabel");
		this.messageLabel.BackColor = System.Drawing.Color.Transparent;
		this.messageLabel.Name = "messageLabel";
		// 
		// attachmentsLabel
		// 
		resources.ApplyResources(this.attachmentsLabel, "attachmentsLabel");
		this.attachmentsLabel.BackColor = System.Drawing.Color.Transparent;
		this.attachmentsLabel.Name = "attachmentsLabel";
		// 
		// addAttachmentButton
		// 
		resources.ApplyResources(this.addAttachmentButton, "hcq");
		this.addAttachmentButton.Image = ImageResources.ResourceBitmap04();
		this.addAttachmentButton.Name = "hcq";
		this.addAttachmentButton.UseVisualStyleBackColor = true;
		this.addAttachmentButton.Click += new System.EventHandler(delegate(object sender, System.EventArgs e)
		{
            OpenFileDialog dialog;
            dialog = new OpenFileDialog();
            try
            {
                if ((dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK))
                {
                    this.AddAttachments(dialog.FileNames);
                }
            }
            finally
            {
                ((System.IDisposable)dialog).Dispose();
            }
        });
		// 
		// attachmentsPanel
		// 
		resources.ApplyResources(this.attachmentsPanel, "hcr");
		this.attachmentsPanel.BackColor = System.Drawing.SystemColors.Window;
		this.attachmentsPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.attachmentsPanel.Name = "hcr";
		// 
		// saveDeliveryInformationCheckbox
		// 
		resources.ApplyResources(this.saveDeliveryInformationCheckbox, "saveDeliveryInformationCheckbox");
		this.saveDeliveryInformationCheckbox.BackColor = System.Drawing.Color.Transparent;
		this.saveDeliveryInformationCheckbox.Name = "saveDeliveryInformationCheckbox";
		this.saveDeliveryInformationCheckbox.TabStop = false;
		this.saveDeliveryInformationCheckbox.UseVisualStyleBackColor = false;
		this.saveDeliveryInformationCheckbox.CheckedChanged += new System.EventHandler(this.saveDeliveryInformationCheckbox_CheckedChanged);
		// 
		// accountList
		// 
		resources.ApplyResources(this.accountList, "accountList");
		this.accountList.CheckOnClick = true;
		this.accountList.FormattingEnabled = true;
		this.accountList.Name = "accountList";
		// 
		// sendOptionGroup
		// 
		resources.ApplyResources(this.sendOptionGroup, "sendOptionGroup");
		this.sendOptionGroup.Controls.Add(this.otherFormRadioButton);
		this.sendOptionGroup.Controls.Add(this.currentFormRadioButton);
		this.sendOptionGroup.Name = "sendOptionGroup";
		this.sendOptionGroup.TabStop = false;
		// 
		// otherFormRadioButton
		// 
		resources.ApplyResources(this.otherFormRadioButton, "otherFormRadioButton");
		this.otherFormRadioButton.Name = "otherFormRadioButton";
		this.otherFormRadioButton.UseVisualStyleBackColor = true;
		this.otherFormRadioButton.CheckedChanged += new System.EventHandler(this.sendOptionsCheckedChanged);
		// 
		// currentFormRadioButton
		// 
		resources.ApplyResources(this.currentFormRadioButton, "currentFormRadioButton");
		this.currentFormRadioButton.Checked = true;
		this.currentFormRadioButton.Name = "currentFormRadioButton";
		this.currentFormRadioButton.TabStop = true;
		this.currentFormRadioButton.UseVisualStyleBackColor = true;
		this.currentFormRadioButton.CheckedChanged += new System.EventHandler(this.sendOptionsCheckedChanged);
		// 
		// recipientsPanel
		// 
		resources.ApplyResources(this.recipientsPanel, "panel1");
		this.recipientsPanel.Controls.Add(this.toLabel);
		this.recipientsPanel.Controls.Add(this.groupsLabel);
		this.recipientsPanel.Controls.Add(this.addAllCheckbox);
		this.recipientsPanel.Controls.Add(this.saveDeliveryInformationCheckbox);
		this.recipientsPanel.Controls.Add(this.groupsList);
		this.recipientsPanel.Name = "panel1";
		// 
		// emailPanel
		// 
		resources.ApplyResources(this.emailPanel, "emailPanel");
		this.emailPanel.Controls.Add(this.messageLabel);
		this.emailPanel.Controls.Add(this.sendAsFormCheckBox);
		this.emailPanel.Controls.Add(this.toBox);
		this.emailPanel.Name = "emailPanel";
		// 
		// webPanel
		// 
		resources.ApplyResources(this.webPanel, "WebPanel");
		this.webPanel.Controls.Add(this.subjectLabel);
		this.webPanel.Controls.Add(this.subjectBox);
		this.webPanel.Controls.Add(this.bodyBox);
		this.webPanel.Controls.Add(this.bodyLabel);
		this.webPanel.Controls.Add(this.attachmentsPanel);
		this.webPanel.Controls.Add(this.attachmentsLabel);
		this.webPanel.Controls.Add(this.addAttachmentButton);
		this.webPanel.Name = "WebPanel";
		// 
		// contentPanel
		// 
		resources.ApplyResources(this.contentPanel, "panel4");
		this.contentPanel.Controls.Add(this.emailPanel);
		this.contentPanel.Controls.Add(this.webPanel);
		this.contentPanel.Name = "panel4";
		// 
		// optionsPanel
		// 
		resources.ApplyResources(this.optionsPanel, "panel5");
		this.optionsPanel.Controls.Add(this.sendAsFormGroup);
		this.optionsPanel.Controls.Add(this.sendOptionGroup);
		this.optionsPanel.Controls.Add(this.accountList);
		this.optionsPanel.Name = "panel5";
		// 
		// mainPanel
		// 
		resources.ApplyResources(this.mainPanel, "mainPanel");
		this.mainPanel.Controls.Add(this.recipientsPanel);
		this.mainPanel.Controls.Add(this.contentPanel);
		this.mainPanel.Controls.Add(this.optionsPanel);
		this.mainPanel.Name = "mainPanel";
		// 
		// emailRadioButton
		// 
		resources.ApplyResources(this.emailRadioButton, "emailRadioButton");
		this.emailRadioButton.Checked = true;
		this.emailRadioButton.Name = "emailRadioButton";
		this.emailRadioButton.TabStop = true;
		this.emailRadioButton.UseVisualStyleBackColor = true;
		this.emailRadioButton.CheckedChanged += new System.EventHandler(this.handleTypeChange);
		// 
		// webRadioButton
		// 
		resources.ApplyResources(this.webRadioButton, "webRadioButton");
		this.webRadioButton.Name = "webRadioButton";
		this.webRadioButton.UseVisualStyleBackColor = true;
		// 
		// ScheduleForm
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.webRadioButton);
		this.Controls.Add(this.emailRadioButton);
		this.Controls.Add(this.mainPanel);
		this.Controls.Add(this.okayButton);
		this.Name = "PublishForm";
		this.sendAsFormGroup.ResumeLayout(false);
		this.sendAsFormGroup.PerformLayout();
		this.sendOptionGroup.ResumeLayout(false);
		this.sendOptionGroup.PerformLayout();
		this.recipientsPanel.ResumeLayout(false);
		this.recipientsPanel.PerformLayout();
		this.emailPanel.ResumeLayout(false);
		this.emailPanel.PerformLayout();
		this.webPanel.ResumeLayout(false);
		this.webPanel.PerformLayout();
		this.contentPanel.ResumeLayout(false);
		this.contentPanel.PerformLayout();
		this.optionsPanel.ResumeLayout(false);
		this.mainPanel.ResumeLayout(false);
		this.mainPanel.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion ScheduleForm-generated code (do not hand-modify!!!)

	/// <summary>
	/// Sends nothing unless validation passes.
	/// </summary>
	protected override void OnApplyClicked()
	{
		if (this.IsFormValid())
		{
			if (this.emailRadioButton.Checked)
			{
				this.SendByEmail();
			}
			else
			{
				this.SendToGroups();
			}
		}
	}

	/// <summary>
	/// Sets at most one error key; an empty errorText means the control is valid, and only toBox,
	/// subjectBox, bodyBox and accountList have checks.
	/// </summary>
	protected override bool ValidateControlCore(Control control, out string errorText)
	{
		string key = string.Empty;
		errorText = string.Empty;

        if (control == this.toBox)
        {
            // In email mode, a recipient must come from at least one checked group or from text in
            // the To box.
            if (this.groupsList.CheckedIndices.Count == 0 && string.IsNullOrEmpty(this.toBox.Text) && this.emailRadioButton.Checked)
            {
                key = "PUBLISH_ERROR_NO_VALID_RECIPIENT";
            }
        }
        // Once the missing-recipient error is set, the rest of the chain is skipped, so that error
        // takes priority over the address-format check.
        if (key != string.Empty)
        {
        }
        else if (control == this.subjectBox && ComboHelper.IsEmpty(this.subjectBox))
        {
            key = "PUBLISH_ERROR_NO_SUBJECT";
        }
        else if (control == this.bodyBox && ComboHelper.IsEmpty(this.bodyBox))
        {
            key = "PUBLISH_ERROR_NO_BODY";
        }
        else if (control == this.toBox && !string.IsNullOrEmpty(this.toBox.Text) && this.emailRadioButton.Checked)
        {
            string[] emailAddresses = this.toBox.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string emailAddress in emailAddresses)
            {
                if (!EmailValidation.IsValidEmail(emailAddress.Trim()))
                {
                    key = "PUBLISH_ERROR_INVALID_EMAIL";
                    break;
                }
            }
        }
        else if (control == this.accountList && this.otherFormRadioButton.Checked && this.accountList.Visible && this.accountList.CheckedIndices.Count == 0)
        {
            key = "PUBLISH_ERROR_NO_SENDERS";
        }

        if (key != string.Empty)
        {
            errorText = this.FormatText(key, new string[0]);
        }

        return errorText == string.Empty;
	}

	/// <summary>
	/// The checkbox opens the recent-items window when checked and closes it when cleared.
	/// </summary>
	private void saveDeliveryInformationCheckbox_CheckedChanged(object sender, EventArgs e)
	{
		if (this.saveDeliveryInformationCheckbox.Checked)
		{
			this.ShowRecentItems();
		}
		else if (this.recentItemsForm != null)
		{
			this.recentItemsForm.CloseWindow();
		}
	}

	private void ShowRecentItems()
	{
		if (RecentItemsCache.GetRecent().Count > 0)
		{
			if (this.recentItemsForm == null)
			{
				this.recentItemsForm = new ItemListForm4();
				this.recentItemsForm.AddSelectionChanged(this.ApplyRecentItem);
				// Closing the window unchecks the box and clears the field, so the state is
				// consistent for the next open.
				this.recentItemsForm.GetWindow().FormClosed += delegate { this.saveDeliveryInformationCheckbox.Checked = false; this.recentItemsForm = null; };
			}

			this.recentItemsForm.GetWindow().Show(this);
		}
	}

	/// <summary>
	/// Refills the form from a saved delivery, reading subject, body and To text from the fields
	/// SendByEmail stored them in. Attachments and the send-as-form choice are reset rather than
	/// restored.
	/// </summary>
	private void ApplyRecentItem(ReportOptions3 info)
	{
		this.subjectBox.Text = info.GetTitle();
		this.bodyBox.Text = info.GetSubtitle();
		this.toBox.Text = info.GetFooter();
		this.attachments.Clear();
		this.sendAsFormCheckBox.Checked = false;
		this.CheckAllGroups(false);
		this.attachmentsPanel.Controls.Clear();

		bool missedDepartment = false;
		foreach (ReportFilter department in info.GetItems())
		{
			bool departmentFound = false;
			foreach (ListViewItem item in this.groupsList.Items)
			{
				// Saved filters are matched to list items with ==. Checking an item still passes
				// through groupsList_ItemCheck, so a filter without an email stays unchecked.
				if (item.Tag as ReportFilter == department)
				{
					item.Checked = true;
					departmentFound = true;
				}
			}

			if (!departmentFound)
			{
				missedDepartment = true;
			}
		}

		string message = string.Empty;

		if (missedDepartment)
		{
			message += (LocalizedText.LookupText("PUBLISH_FORM_OWNERSHIP_ERROR", false, new string[0])) + Environment.NewLine;
		}

		// SendByEmail stored Active as whether attachments were present and Flag as whether
		// sending as a form was checked. Both were reset above, so a status line reports each one.
		if (info.GetActive())
		{
			message += (LocalizedText.LookupText("PUBLISH_WHICH_FORMS_IN_CASE_MISSED_DEPARTMENT", false, new string[0])) + Environment.NewLine;
		}

		if (info.GetFlag())
		{
			message += (LocalizedText.LookupText("PUBLISH_FORM_NOT_FOUND", false, new string[0])) + Environment.NewLine;
		}

		if (message != string.Empty)
		{
			message = message.Remove(message.Length - 1, 1);
			this.SetWindowStatus(message);
		}
	}

	/// <summary>
	/// Preview only: renders the body built by BuildMessage in a modal 800 by 600 browser window
	/// and sends nothing. Any exception is logged and shown as a generic warning.
	/// </summary>
	private void okayButtonClick(object sender, EventArgs e)
	{
		try
		{

			using (ValidatedUserControl form = new ValidatedUserControl())
			{
				form.GetWindow().SetFooterVisible(false);
				form.GetWindow().ApplyBannerBackground(true);
				form.AutoSize = false;
				form.GetWindow().Text = this.FormatMessage("GENERAL_ACTION_PREVIEW", new string[0]);
				form.Padding = new Padding();

				var webBrowser = new WebBrowser()
							{
								Dock = DockStyle.Fill
							};
				string bodyText, titleText;
				this.BuildMessage(out bodyText, out titleText);
				webBrowser.DocumentText = bodyText;
				form.Size = new Size(800, 600);
				form.Controls.Add(webBrowser);
				form.ShowWindowDialog();
				form.GetWindow().FormClosed += delegate { webBrowser.Dispose(); };
			}
		}
		catch (Exception ex)
		{
			ErrorLog.LogException(ex);
			MessageDialogs.ShowWarningFormatted(ApplicationText.GenericError_Text, new string[0]);
		}
	}

	private void groupsList_ItemCheck(object sender, ItemCheckEventArgs e)
	{
		// Assumes every item's Tag is a ReportFilter, as the constructor sets it; a filter without
		// an email cannot be checked by the user or by code.
		if (string.IsNullOrEmpty((this.groupsList.Items[e.Index].Tag as ReportFilter).GetEmail()))
		{
			e.NewValue = CheckState.Unchecked;
		}
	}

	private void addAllCheckbox_CheckedChanged(object sender, EventArgs e)
	{
		this.CheckAllGroups(this.addAllCheckbox.Checked);
	}

	/// <summary>
	/// Checking selects only unchecked items with an email address, while clearing unchecks every
	/// item.
	/// </summary>
	private void CheckAllGroups(bool check)
	{
		foreach (ListViewItem item in this.groupsList.Items)
		{
			if (check)
			{
				if (!item.Checked && !string.IsNullOrEmpty((item.Tag as ReportFilter).GetEmail()))
				{
					item.Checked = true;
				}
			}
			else if (item.Checked)
			{
				item.Checked = false;
			}
		}
	}

	/// <summary>
	/// Sends subject, body and attachments to each selected group; unlike SendByEmail, it records
	/// no recent-items entry.
	/// </summary>
	private void SendToGroups()
	{
		List<RosterGroup> accounts = this.GetSelectedGroups();

		if (EmailDispatcher.SendBatch(accounts, this.subjectBox.Text, this.bodyBox.Text, this.attachments))
		{
			this.CloseWindow();
		}
	}

	/// <summary>
	/// Builds a single recipient string from checked groups' emails and manual To entries. For
	/// example, group "a@x" plus To text "b@y,c@z" gives "a@x, b@y, c@z, ", and the trailing ", "
	/// is removed before sending.
	/// </summary>
	private void SendByEmail()
	{
		ReportOptions3 info = new ReportOptions3();
		string selDepts = string.Empty;
		foreach (ListViewItem item in this.groupsList.Items)
		{
			if (item.Checked)
			{
				selDepts += (item.Tag as ReportFilter).GetEmail() + ", ";
				info.GetItems().Add(item.Tag as ReportFilter);
			}
		}

		string[] manualEmailsList = this.toBox.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		foreach (string manualEmail in manualEmailsList)
		{
			selDepts += manualEmail + ", ";
			// Footer keeps only the manual addresses, each followed by ", ", which ApplyRecentItem
			// puts back into toBox.
			info.SetFooter(info.GetFooter() + manualEmail + ", ");
		}

		info.SetTitle(subjectBox.Text);
		info.SetSubtitle(bodyBox.Text.Replace("http://", "//"));
		info.SetActive(this.attachments.Count > 0);
		info.SetFlag(this.sendAsFormCheckBox.Checked);
		info.SetDate(DateTime.Now);
		// The entry is saved before sending, so it stays in the cache even if SendNow fails.
		RecentItemsCache.AddRecent(info);
		selDepts = selDepts.Remove(selDepts.Length - 2);

		string messageText, formatText;
		this.BuildMessage(out messageText, out formatText);

		bool wasGenerated = EmailDispatcher.SendNow(this.GetConfiguration().GetSettings().GetSender(), subjectBox.Text, messageText, formatText, null, null, selDepts, this.attachments.ToArray());
		if (wasGenerated)
		{
			this.CloseWindow();
		}
	}

	private void BuildMessage(out string messageText, out string titleText)
	{
		titleText = this.bodyBox.Text + Environment.NewLine + Environment.NewLine;
		messageText = titleText.Replace("http://", "//");
		if (this.sendAsFormCheckBox.Checked)
		{
			// Pdf8 and Pdf9 come from their radio buttons; with neither checked, the attachment
			// option applies.
			ViewKind format = this.sendAsPdf8RadioButton.Checked ? ViewKind.Pdf8 : (this.sendAsPdf9RadioButton.Checked ? ViewKind.Pdf9 : ViewKind.Attachment);
			// The request copies palette and layout from the configured report request and uses
			// the selected groups. It is compact when other forms are chosen and is never sorted.
			ReportBase2 exporter = ReportFactory.Create(ReportKind.Schedule, ExportFormat.Html, format);

			ReportRequest printOptions = new ReportRequest(); 
            printOptions.SetPalette(this.GetConfiguration().GetSettings().GetReportRequest().GetPalette());
            printOptions.SetLayout(this.GetConfiguration().GetSettings().GetReportRequest().GetLayout());
            printOptions.SetGroups(this.GetSelectedGroups().ToArray());
            printOptions.SetIsCompact(this.otherFormRadioButton.Checked);
            printOptions.SetIsSorted(false);

			messageText += exporter.Export(printOptions).GetContext();
			titleText += (this.FormatMessage("PUBLISH_HEADER_TEXT", new string[0]));
		}
	}

	/// <summary>
	/// With the current form selected, the list holds only the theme. Otherwise it holds the
	/// checked accounts in list order, each prepared by PayCalculator.PrepareRosterRules before it
	/// is added.
	/// </summary>
	private List<RosterGroup> GetSelectedGroups()
	{
        RosterGroup account;
		List<RosterGroup> accounts = new List<RosterGroup>();

		if (this.currentFormRadioButton.Checked)
		{
			accounts.Add(this.GetTheme());
		}
		else
		{
			foreach (object o in this.accountList.CheckedItems)
			{
                account = (o as SelectableItem<RosterGroup>).GetValue();
                PayCalculator.PrepareRosterRules(account);
				accounts.Add(account);
			}
		}

		return accounts;
	}

	/// <summary>
	/// Skips paths that do not exist or are already listed. Each new path gets a file-name label,
	/// whose Tag holds the full path, and a 16 by 16 remove icon, whose Tag holds that label.
	/// </summary>
	private void AddAttachments(string[] filePaths)
	{
		foreach (string filePath in filePaths)
		{
			if (File.Exists(filePath) && !this.attachments.Contains(filePath))
			{
				this.attachments.Add(filePath);

				var label = new Label()
                                {
                                    Text = Path.GetFileName(filePath),
                                    AutoSize = true,
                                    Margin = new Padding(0),
                                    Tag = filePath
                                };
				this.attachmentsPanel.Controls.Add(label);

                var removePictureBox = new PictureBox()
                                           {
                                               Margin = new Padding(0, 0, 3, 0),
                                               Image = ImageResources.ResourceBitmap31(),
                                               Size = new Size(16, 16),
                                               Tag = label
                                           };
				// Removes the label, the icon and the path together, so the list and the panel
				// stay in step.
				removePictureBox.Click += delegate(object sender, EventArgs e)
				{
					Label lbl = (sender as PictureBox).Tag as Label;
					this.attachmentsPanel.Controls.Remove(lbl);
					this.attachmentsPanel.Controls.Remove(sender as PictureBox);
					this.attachments.Remove((string)lbl.Tag);
				};
				this.attachmentsPanel.Controls.Add(removePictureBox);
			}
		}
	}

	#endregion Private Methods 

    /// <summary>
    /// Wired to both radio buttons, so one switch fires it twice with the same result.
    /// </summary>
    private void sendOptionsCheckedChanged(object sender, EventArgs e)
    {
        this.accountList.Visible = this.otherFormRadioButton.Checked;
        this.GetWindow().Invalidate(true);
    }

    /// <summary>
    /// Wired only to emailRadioButton, so it runs on both check and uncheck and covers switching to
    /// web mode. Web mode hides the recipient and email panels and the preview button, always shows
    /// the send options, and shows a download hint. Every switch closes the recent-items window and
    /// clears earlier messages.
    /// </summary>
    private void handleTypeChange(object sender, EventArgs e)
    {
        bool headersVisible = this.emailRadioButton.Checked;

        this.recipientsPanel.Visible = headersVisible;
        this.emailPanel.Visible = headersVisible;
        this.sendAsFormGroup.Visible = this.sendAsFormCheckBox.Checked && headersVisible;
        this.sendOptionGroup.Visible = this.sendAsFormCheckBox.Checked || !headersVisible;
        this.accountList.Visible = this.otherFormRadioButton.Checked && this.sendOptionGroup.Visible;            

        if (!headersVisible)
        {
            if (this.recentItemsForm != null)
            {
                this.recentItemsForm.CloseWindow();
            }
            this.RefreshWindow();
        }

        this.GetWindow().Invalidate(true);
        this.subjectBox.Focus();
        this.okayButton.Visible = headersVisible;
        if (this.recentItemsForm != null)
        {
            this.recentItemsForm.CloseWindow();
        }
        this.GetWindow().HideAllMessages();
        if (!headersVisible)
        {
            this.GetWindow().ShowHintMessage(LocalizedText.GetTextUnflagged("PUBLISH_DOWLOAD_FORM_HELP", new string[0]));
        }
    }
}
