/*
 * Shows a list and an optional combo box in one of two modes, chosen by the constructor. The Tier
 * constructor fills the list directly with catalog items of that tier and offers every other tier
 * in the combo; when the host closes with OK, the chosen tier is stored for GetSelected. The
 * ScheduleEntry constructor instead hides the combo and shows a virtual list whose rows are built
 * on demand from the given DataTable. m_eMode records the mode and decides what closing and the
 * virtual-item handler do.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using SOLMERENRoster.Properties;

[ChoiceItem(default(Severity), "", false)]
internal sealed partial class CommandListDialog : ValidatingUserControl
{
	#region Components

	private DialogMode m_eMode;
	private Tier m_SelectRowInOdd;
	private DataTable m_dtOdd;
	private IContainer m_oComponents;
	private ComboBox m_cbRowInOdd;
	private Label m_lblSecondaryLabel;
	private OwnerDrawListView m_lvItems;
	private Label m_lblHeader;
	private ColumnHeader m_chFilter;
	#endregion

	#region Constructors

	public CommandListDialog(Tier a_oTier)
	{
		InitializeComponent();

		// Clearing AcceptButton means the Enter key no longer presses a default button on the host
		// form.
		GetHostForm().AcceptButton = null;

		m_lblSecondaryLabel.Text           = Resources.LoadDlgSelectOddRow_OddLabelText;
		SetHostText(Resources.LoadDlgSelectOddRow_OddTitleBarText);
		m_lvItems.Columns.Clear();
		m_lvItems.Columns.Add(Resources.LoadDlgSelectOddRow_ColumnHeaderLocation);
		m_lvItems.Columns.Add(Resources.LoadDlgSelectOddRow_ColumnHeaderAssignedRow);
		m_lvItems.Columns.Add(Resources.LoadDlgSelectOddRow_ColumnHeaderRowDescription);
		m_lvItems.Columns[0].Width = 100;
		m_lvItems.Columns[1].Width = 100;
		m_lvItems.Columns[2].Width = 100;
		m_lblHeader.Text                   = string.Format(Resources.LoadDlgSelectOddRow_NewStaffOnLabelText,
		                                                   a_oTier.GetName());

		// InitializeComponent turns virtual mode on; it must be off here because items are added
		// straight to Items, which a ListView rejects in virtual mode.
		m_lvItems.VirtualMode = false;

		foreach(CatalogItem2 oRow in GetSession().GetItems().Where(oItem => ReferenceEquals(oItem.GetTier(), a_oTier)))
		{
			m_lvItems.Items.Add(new ListViewItem(new [] {oRow.GetLocationName(), oRow.GetOrderText(), oRow.GetDescription()}));
		}

		string sMessage = Resources.LoadDlgSwitchShift_MessageSelectShiftInOdd;

		ControlExtensions.BindComboBoxEntities<Tier>(m_cbRowInOdd,
		                                             GetSession().GetTiers().Where(oTier => !ReferenceEquals(oTier, a_oTier)),
		                                             null,
		                                             false);

		// With no other tier to offer, the combo stays empty and the header shows the no-shift
		// message instead.
		if (m_cbRowInOdd.Items.Count > 0)
		{
			m_cbRowInOdd.SelectedIndex = 0;
		}
		else
		{
			sMessage = Resources.LoadDlgSelectOddRow_MessageNoShift;
		}

		m_eMode = DialogMode.SelectShiftInOdd;

		GetHelpButton().Visible = false;
		SetHostHeader(MessageFormatter.FormatFallbackMessage(sMessage));
	}

	public CommandListDialog(ScheduleEntry a_oEntry, DataTable a_dtStaffs)
	{
		InitializeComponent();

		GetHostForm().AcceptButton = null;

		m_lblSecondaryLabel.Text           = Resources.LoadDlgSelectOddRow_OddLabelText;
		SetHostText(Resources.LoadDlgSelectOddRow_StaffTitleBarText);
		m_lvItems.Columns.Add(Resources.LoadDlgSelectOddRow_ColumnHeaderFirstName);
		m_lvItems.Columns.Add(Resources.LoadDlgSelectOddRow_ColumnHeaderLastName);
		m_lvItems.Columns[0].Width = 100;
		m_lvItems.Columns[1].Width = 100;
		// Column 2 exists because InitializeComponent already added the m_chFilter column before
		// these two.
		m_lvItems.Columns[2].Width = 100;
		m_lblHeader.Text                   = string.Format(Resources.LoadDlgSelectOddRow_ReplacingStaffLabelText,
		                                                   a_oEntry.GetName());

		m_dtOdd = a_dtStaffs;

		// The virtual list shows one item per table row; m_lvItems_RetrieveVirtualItem looks each
		// one up by index in m_dtOdd.
		m_lvItems.VirtualListSize = a_dtStaffs.Rows.Count;
		m_eMode        = DialogMode.SelectReplacingStaff;

		m_lblSecondaryLabel
			.Visible = m_cbRowInOdd.Visible = false;
		GetHelpButton().Visible = false;
		GetOkButton().Text = Resources.LoadDlgSelectOddRow_OkButtonText;
		// Pins the current height while AutoSize lets the button widen to fit the new text.
		GetOkButton().MinimumSize = new Size(0, GetOkButton().Height);
		GetOkButton().AutoSize = true;
		SetHostHeader(MessageFormatter.FormatFallbackMessage(Resources.LoadDlgSwitchShift_MessageSelectRowInOdd));
	}
	#endregion

	#region Methods
	public Tier GetSelected()
	{
		return m_SelectRowInOdd;
	}

	protected override void OnHostClosing(FormClosingEventArgs a_oEventArgs)
	{
		base.OnHostClosing(a_oEventArgs);

		// Only an OK close in tier mode reads the combo; in every other case GetSelected returns
		// null.
		if(GetDialogResult() == System.Windows.Forms.DialogResult.OK &&
			m_eMode        == DialogMode.SelectShiftInOdd)
		{
			m_SelectRowInOdd = ControlExtensions.GetSelectedValue<Tier>(m_cbRowInOdd);
		}
	}
	private void m_lvItems_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
	{
		DataRow oRow = m_dtOdd.Rows[e.ItemIndex];

		if(m_eMode == DialogMode.SelectReplacingStaff)
		{
			// The boolean Gender column picks the long or short date format for the OrderTime
			// value; in any other mode e.Item is left unset.
			DateFormat eFormat   = (bool)oRow["Gender"] ? DateFormat.LongDate : DateFormat.ShortDate;
			string sFormedName   = DateTimeExtensions.ToFormattedDate((DateTime)oRow["OrderTime"], eFormat);

			e.Item = new ListViewItem(new [] {oRow["TemporaryID"].ToString(), sFormedName, oRow["StaffType"].ToString()});
		}
	}

	protected override void Dispose(bool a_bDispose)
	{
		if(a_bDispose && m_oComponents != null)
		{
			m_oComponents.Dispose();
		}

		base.Dispose(a_bDispose);
	}
	#endregion

	#region Implementation
	private void InitializeComponent()
	{
		m_cbRowInOdd = new System.Windows.Forms.ComboBox();
		m_lblSecondaryLabel = new System.Windows.Forms.Label();
		m_lvItems = new OwnerDrawListView();
		m_chFilter = new System.Windows.Forms.ColumnHeader();
		m_lblHeader = new System.Windows.Forms.Label();
		SuspendLayout();
		// 
		// m_cbRowInOdd
		// 
		m_cbRowInOdd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		m_cbRowInOdd.FormattingEnabled = true;
		m_cbRowInOdd.Location = new System.Drawing.Point(195, 245);
		m_cbRowInOdd.Name = "m_cbRowInOdd";
		m_cbRowInOdd.Size = new System.Drawing.Size(121, 21);
		m_cbRowInOdd.TabIndex = 5;
		// 
		// m_lblSecondaryLabel
		// 
		m_lblSecondaryLabel.AutoSize = true;
		m_lblSecondaryLabel.BackColor = System.Drawing.Color.Transparent;
		m_lblSecondaryLabel.Location = new System.Drawing.Point(15, 248);
		m_lblSecondaryLabel.Name = "m_lblSecondaryLabel";
		m_lblSecondaryLabel.Size = new System.Drawing.Size(154, 13);
		m_lblSecondaryLabel.TabIndex = 6;
		m_lblSecondaryLabel.Text = "Switch Row:";
		// 
		// m_lvItems
		// 
		m_lvItems.SetAutoSizeSuppressed(false);
		m_lvItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {m_chFilter});
		m_lvItems.SetDrawFlags(ListViewStyle.GridLines | ListViewStyle.DoubleBuffered);
		m_lvItems.FullRowSelect = true;
		m_lvItems.SetSmallImages(null);
		m_lvItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		m_lvItems.Location = new System.Drawing.Point(15, 34);
		m_lvItems.Name = "m_lvItems";
		m_lvItems.OwnerDraw = true;
		m_lvItems.Size = new System.Drawing.Size(301, 192);
		m_lvItems.TabIndex = 11;
		m_lvItems.UseCompatibleStateImageBehavior = false;
		m_lvItems.View = System.Windows.Forms.View.Details;
		m_lvItems.VirtualMode = true;
		m_lvItems.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(m_lvItems_RetrieveVirtualItem);
		// 
		// m_chFilter
		// 
		m_chFilter.Text = "Section";
		m_chFilter.Width = 99;
		// 
		// m_lblHeader
		// 
		m_lblHeader.AutoSize = true;
		m_lblHeader.BackColor = System.Drawing.Color.Transparent;
		m_lblHeader.Location = new System.Drawing.Point(15, 12);
		m_lblHeader.Name = "m_lblHeader";
		m_lblHeader.Size = new System.Drawing.Size(35, 13);
		m_lblHeader.TabIndex = 12;
		m_lblHeader.Text = "label1";
		// 
		// DlgSelectOddRow
		// 
		AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		Controls.Add(m_lblHeader);
		Controls.Add(m_lvItems);
		Controls.Add(m_lblSecondaryLabel);
		Controls.Add(m_cbRowInOdd);
		Name = "DlgSelectOddRow";
		Size = new System.Drawing.Size(319, 269);
		ResumeLayout(false);
		PerformLayout();
	}

	#endregion
}
