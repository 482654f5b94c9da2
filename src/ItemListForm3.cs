/*
 * Edits the settings stored for one item descriptor: it loads the stored state for the
 * descriptor's filter type, shows its parts in a list and two check boxes, and later builds a new
 * state from what the user changed. Construction and ResetControlKey both set the descriptor and
 * repository before reloading, because the loader reads both. Every user edit goes through
 * svcFilter_SelectedItemsChanged, which marks the panel dirty and raises Changed. BuildResult
 * copies duration, start and priority unchanged from the stored state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class ItemListForm3 : TextFormatPanel, IEditable
{
	Document2 _hostServices;
	bool _masterOnly;

	/// <summary>
	/// The last argument makes the panel read-only: it hides the filter and keeps the add and
	/// remove buttons disabled.
	/// </summary>
	public ItemListForm3(DataRepository m, ItemDescriptor k, Document2 hs, bool ro)
	{
		InitializeComponent();
		// The repository and descriptor must be assigned before the loader on the next line runs,
		// since it reads both.
		Master = m;
		Labels = k;
		_hostServices = hs;
		_masterOnly = ro;
		_associationSvcFilter();

		// init
		svcFilter.SetSubject(m);
		svcFilter.ResetToDefault();

		// Loading sets the check boxes, which can raise change events; clearing the flag
		// afterwards makes a freshly loaded panel report no changes.
		_clearFlag(false);

		svcFilter.Visible = ! ro;
	}

	public event EventHandler Changed;

	void IEditable.AddChangedHandler(EventHandler handler) { Changed += handler; }
	void IEditable.ApplyToolTips(ToolTip toolTip) { ApplyToolTips(toolTip); }
	ItemDescriptor IEditable.GetDescriptor() { return Labels; }
	void IEditable.Reload(ItemDescriptor descriptor, DataRepository repository) { ResetControlKey(descriptor, repository); }
	bool IEditable.IsModified() { return IsDirty; }
	void IEditable.BuildResult(out ElementState state, out ChangeHandle handle) { BuildResult(out state, out handle); }

	#region Public Properties

	ItemDescriptor _key;

	public ItemDescriptor Labels
	{
		get { return _key; }
		set { _key = value; }
	}

	bool _clear;
	public bool IsDirty
	{
		get { return _clear; }
	}

	void _clearFlag(bool p) { _clear = p; }

	DataRepository _master;

	public DataRepository GetRepository()
	{
		return _master;
	}

	public DataRepository Master
	{
		set { _master = value; }
	}
	#endregion

	public void ApplyToolTips(ToolTip tip)
	{
		tip.SetToolTip(this.lblMaster, Labels.GetToolTip());
		svcFilter.ApplyToolTip(tip);
		buttonSet.SetToolTips(tip);
	}
	public void ResetControlKey(ItemDescriptor k, DataRepository m)
	{
		_key = k;
		Master = m;
		svcFilter.SetSubject(m);
		svcFilter.ResetToDefault();
		
		_associationSvcFilter();
		_clearFlag(false);
	}

	/// <summary>
	/// Builds a new state rather than editing the stored one. Each list entry becomes a part with
	/// code "item", level set to the entry's service id and the filter itself as payload.
	/// </summary>
	public void BuildResult(out ElementState af, out ChangeHandle sf)
	{
		ElementState source = GetRepository().Options().GetState(Labels.GetFilterType());
		af = new ElementState();

		af.SetDuration(source.GetDuration());
		af.SetIsLocked(buttonSet.GetSecondCheckBox().Checked);
		// The first check box means shown, so its value is stored inverted as the hidden flag.
		af.SetIsHidden(!buttonSet.GetFirstCheckBox().Checked);
		af.SetStart(source.GetStart());
		af.SetPriority(source.GetPriority());

		af.GetParts().Clear();

		foreach (SelectableItem<ReportFilter> item in lstAssociated.Items)
		{
			ReportFilter sifsv = item.GetValue();
			
			StateSnapshot vsvcpv = new StateSnapshot();
			vsvcpv.SetLevel(sifsv.GetServiceId());
			vsvcpv.SetPayload(sifsv);
			vsvcpv.SetCode("item");

			af.GetParts().Add(vsvcpv);
		}

		sf = svcFilter.GetSelection();
	}
	void _associationSvcFilter()
	{
		lblMaster.Text = Labels.GetCaption();
		ElementState af = null;
		af = GetRepository().Options().GetState(Labels.GetFilterType());
		lstAssociated.Items.Clear();

		// Each part's payload is cast to ReportFilter, so every stored part must hold one.
		foreach (StateSnapshot va in af.GetParts())
		{
			ReportFilter sv = (ReportFilter)va.GetPayload();
			SelectableItem<ReportFilter> listItem = new SelectableItem<ReportFilter>();
			listItem.Description = sv.GetOwnerName();
			listItem.SetValue(sv);
			lstAssociated.Items.Add(listItem);
		}

		buttonSet.GetSecondCheckBox().Checked = af.GetIsLocked();
		buttonSet.GetFirstCheckBox().Checked = !af.GetIsHidden();

		UpdateSvcFilterControls(buttonSet.GetSecondCheckBox().Checked);
	}

	/// <summary>
	/// Shared by the filter panel, the check box panel and the add and remove buttons. Only the
	/// second check box changes which controls are enabled.
	/// </summary>
	private void svcFilter_SelectedItemsChanged(object sender, EventArgs e)
	{
		if (sender == buttonSet.GetSecondCheckBox())
		{
			UpdateSvcFilterControls(buttonSet.GetSecondCheckBox().Checked);
		}

		_clearFlag(true);
		OnChanged(sender, e);
	}

	void UpdateSvcFilterControls(bool chsCheckedState)
	{
		buttonSet.GetFirstCheckBox().Enabled = chsCheckedState;
		// For example, if the box is checked but the panel is read-only, both buttons stay
		// disabled.
		btnAdd.Enabled = btnRemove.Enabled = chsCheckedState && !_masterOnly;
	}

	private void btnAdd_Click(object sender, EventArgs e)
	{
		var existing = lstAssociated.Items.Cast<SelectableItem<ReportFilter>>();

		List<ReportFilter> existingValues = existing.Select(ss => ss.GetValue()).ToList();
		ReportFilter filter = (GetRepository() as WorkspaceSession).GetOwner();
		ReportFilter[] hostServices = this._hostServices.GetReportFilters();

		// Offers host filters sorted by owner name, leaving out those already in the list and the
		// session owner's filter.
		SelectableItem<ReportFilter>[] optionalToExclude =
			hostServices
			.OrderBy(s => s.GetOwnerName())
			.Where(s => !existingValues.Contains(s) && s != filter)
			.Select(s =>
			{
				SelectableItem<ReportFilter> listItem = new SelectableItem<ReportFilter>();
				listItem.SetValue(s);
				listItem.Description = s.GetOwnerName();
				return listItem;
			})
			.ToArray();

		if (optionalToExclude.Length == 0)
		{
			MessageDialogs.ShowWarningFormatted("Нет услуг для добавления", new string[0]);
			return;
		}

		using (CheckedListDialog<ReportFilter> frmSelectServices =
			new CheckedListDialog<ReportFilter>(optionalToExclude, FormatLabel("Выберите услуги для добавления", new string[0]), false))
		{
			if (frmSelectServices.ShowWindowDialog() == DialogResult.OK)
			{
				// The sender is the panel itself, so only the dirty flag and Changed fire, before
				// the chosen items are added.
				svcFilter_SelectedItemsChanged(this, EventArgs.Empty);
				List<SelectableItem<ReportFilter>> selected = frmSelectServices.GetCheckedItems();
				lstAssociated.Items.AddRange(selected.ToArray());
			}
		}
	}

	private void btnRemove_Click(object sender, EventArgs e)
	{
		if (lstAssociated.SelectedIndices.Count > 0)
		{
			// Only the first selected entry is removed.
			lstAssociated.Items.RemoveAt(lstAssociated.SelectedIndices[0]);
			svcFilter_SelectedItemsChanged(this, EventArgs.Empty);
		}
	}

	protected void OnChanged(object sender, EventArgs e)
	{
		if (Changed != null)
		{
			Changed(sender, e);
		}
	}
}
