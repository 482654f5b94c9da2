/*
 * Edits the list of parts of one element state in a grid, together with two check boxes and a
 * filter selection. The constructor and Rebind load the stored state through LoadRows and then
 * clear the dirty flag; user edits pass through OnSelectionChanged, which sets the flag and raises
 * Changed. BuildResult turns the grid back into a new ElementState and hands out the filter
 * selection as the change handle. Profile and repository must be set before LoadRows or
 * BuildResult, because both look the state up by the profile's key. Each grid row keeps its
 * ColoredSlot in Tag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Represents a user control that edits the parts of an element state
/// </summary>
internal sealed partial class ItemListForm5 : TextFormatPanel, IEditable
{
	public event EventHandler Changed;

	void IEditable.AddChangedHandler(EventHandler handler) { Changed += handler; }
	void IEditable.ApplyToolTips(ToolTip toolTip) { ApplyToolTip(toolTip); }
	ItemDescriptor IEditable.GetDescriptor() { return Profile; }
	void IEditable.Reload(ItemDescriptor descriptor, DataRepository repository) { Rebind(descriptor, repository); }
	bool IEditable.IsModified() { return IsDirty; }
	void IEditable.BuildResult(out ElementState state, out ChangeHandle handle) { BuildResult(out state, out handle); }
	private Document2 m_Document;
	private bool m_IsReadOnly;
	private ItemDescriptor m_Profile;
	private bool m_IsDirty;
	private DataRepository m_Repository;

	/// <summary>
	/// Initializes a new instance of the <see cref="ItemListForm5"/> class.
	/// </summary>
	/// <param name="repository">The <see cref="DataRepository"/> to use</param>
	/// <param name="profile">The <see cref="ItemDescriptor"/> to use</param>
	/// <param name="document">The <see cref="Document2"/> that provides the available slots</param>
	/// <param name="readOnly">Set to true to prevent adding and removing slots, otherwise set to false</param>
	public ItemListForm5(DataRepository repository, ItemDescriptor profile, Document2 document, bool readOnly)
	{
		InitializeComponent();
		HiddenLayout.Place(m_ButtonPanel, 250);
		HiddenLayout.Place(this);

		SetRepository(repository);
		Profile = profile;
		m_Document = document;
		m_IsReadOnly = readOnly;
		LoadRows();
		m_FilterPanel.SetSubject(repository);
		m_FilterPanel.ResetToDefault();
		// The flag is cleared only after rows and filter are loaded, so the loaded values count as
		// unmodified.
		SetDirty(false);
		// In read-only mode the filter panel is hidden.
		m_FilterPanel.Visible = !readOnly;
		m_ColumnName.HeaderText = FormatLabel(ResourceStrings.Get(2000338090), new string[0]);
	}

	public ItemDescriptor Profile
	{
		get
		{
			return m_Profile;
		}
		set
		{
			m_Profile = value;
		}
	}

	public bool IsDirty
	{
		get
		{
			return m_IsDirty;
		}
	}

	private void SetDirty(bool dirty)
	{
		m_IsDirty = dirty;
	}

	public DataRepository GetRepository()
	{
		return m_Repository;
	}

	public void SetRepository(DataRepository repository)
	{
		m_Repository = repository;
	}

	public void ApplyToolTip(ToolTip toolTip)
	{
		toolTip.SetToolTip(m_LabelCaption, Profile.GetToolTipText());
		m_FilterPanel.ApplyToolTip(toolTip);
		m_CheckBoxPanel.SetToolTips(toolTip);
	}

	public void Rebind(ItemDescriptor profile, DataRepository repository)
	{
		Profile = profile;
		SetRepository(repository);
		m_FilterPanel.SetSubject(repository);
		m_FilterPanel.ResetToDefault();
		LoadRows();
		SetDirty(false);
	}

	public void BuildResult(out ElementState state, out ChangeHandle handle)
	{
		// Both out parameters get defaults first, since the C# compiler requires them to be
		// assigned.
		handle = ChangeHandle.All;
		state = null;

		// The stored state supplies the values this editor does not show: duration, start and
		// priority are copied from it unchanged.
		ElementState current = GetRepository().GetStateTable().Find(Profile.GetKey());
		ElementState result = new ElementState();
		result.SetDuration(current.GetDuration());
		result.SetIsLocked(m_CheckBoxPanel.GetSecondCheckBox().Checked);
		// The first check box means visible, so it is stored inverted as the hidden flag.
		result.SetIsHidden(!m_CheckBoxPanel.GetFirstCheckBox().Checked);
		result.SetStart(current.GetStart());
		result.SetPriority(current.GetPriority());
		state = result;
		state.GetParts().Clear();
		foreach (DataGridViewRow row in m_GridParts.Rows)
		{
			// Extract data
			int index;
			// A blank or non-numeric index cell becomes 0.
			if (row.Cells[1].Value == null || !Int32.TryParse(row.Cells[1].Value.ToString(), out index))
				index = 0;
			int count;
			// A blank count becomes 10000, which LoadRows shows as an empty cell again, so a blank
			// count survives a save and reload.
			if (row.Cells[2].Value == null || !Int32.TryParse(row.Cells[2].Value.ToString(), out count))
				count = 10000;
			// Every row gets its slot in Tag from LoadRows or OnAddButtonClicked.
			var slot = (ColoredSlot) row.Tag;
			var snapshot = new StateSnapshot();
			snapshot.SetLevel(slot.GetLevel());
			snapshot.SetCode(ResourceStrings.Get(2000303247));
			var cell = new Cell2<ColoredSlot>();
			cell.SetItem(slot);
			cell.SetIndex(index);
			cell.SetCount(count);
			snapshot.SetPayload(cell);

			// Populate data structure for return
			state.GetParts().Add(snapshot);
		}
		// The default handle of All is replaced by whatever the filter panel has selected.
		handle = m_FilterPanel.GetSelection();
	}

	protected void OnChanged(object sender, EventArgs e)
	{
		if (Changed != null)
			Changed(sender, e);
	}

	private void OnSelectionChanged(object sender, EventArgs e)
	{
		// Only the second check box controls the buttons; the first check box and the buttons
		// follow its checked state.
		if (sender == m_CheckBoxPanel.GetSecondCheckBox())
			UpdateEnabledStateForButtons(m_CheckBoxPanel.GetSecondCheckBox().Checked);
		SetDirty(true);
		OnChanged(sender, e);
	}

	private void UpdateEnabledStateForButtons(bool enabled)
	{
		m_CheckBoxPanel.GetFirstCheckBox().Enabled = enabled;
		// Add and remove stay disabled in read-only mode even when the second check box is
		// checked.
		m_RemoveButton.Enabled = m_AddButton.Enabled = enabled && !m_IsReadOnly;
	}

	private void OnAddButtonClicked(object sender, EventArgs e)
	{
		// Slots already in the grid are read from the row tags so the dialog offers only the rest,
		// sorted by primary text.
		List<ColoredSlot> existingSlots = m_GridParts.Rows.OfType<DataGridViewRow>().Select(row => row.Tag).Cast<ColoredSlot>().ToList();
		ColoredSlot[] slots = m_Document.GetSlots();
		var availableSlots = slots.OrderBy(s => s.GetPrimaryText()).Where(s => !existingSlots.Contains(s)).Select(s =>
		{
			var item = new SelectableItem<ColoredSlot>();
			item.SetValue(s);
			item.Description = s.GetPrimaryText();
			return item;
		}).ToArray();
		// When every slot of the document is already listed, a warning is shown instead of an
		// empty dialog.
		if (availableSlots.Length == 0)
		{
			MessageDialogs.ShowWarningFormatted(ResourceStrings.Get(2000319169), new string[0]);
			return;
		}

		using (var form = new CheckedListDialog<ColoredSlot>(availableSlots, FormatLabel(ResourceStrings.Get(2000319216), new string[0]), false))
		{
			if (form.ShowWindowDialog() == DialogResult.OK)
			{
				// OK marks the control dirty and raises Changed even if no item was checked.
				OnSelectionChanged(this, EventArgs.Empty);
				List<SelectableItem<ColoredSlot>> selectedSlots = form.GetCheckedItems();
				foreach (var slot in selectedSlots)
				{
					// A new row starts with index 0 and a blank count, which BuildResult saves as
					// 10000.
					int row = m_GridParts.Rows.Add(slot.GetValue().GetPrimaryText(), 0, String.Empty);
					m_GridParts.Rows[row].Tag = slot.GetValue();
				}
			}
		}
	}

	private void OnRemoveButtonClicked(object sender, EventArgs e)
	{
		// MultiSelect is off, so at most one row is selected and removed.
		if (m_GridParts.SelectedRows.Count > 0)
		{
			m_GridParts.Rows.Remove(m_GridParts.SelectedRows[0]);
			OnSelectionChanged(this, EventArgs.Empty);
		}
	}

	#region Private helpers
	private void LoadRows()
	{
		m_LabelCaption.Text = Profile.GetCaption();

		ElementState state = GetRepository().GetStateTable().Find(Profile.GetKey());
		// Rows are cleared first so a Rebind replaces the list rather than appending to it.
		m_GridParts.Rows.Clear();
		foreach (StateSnapshot snapshot in state.GetParts())
		{
			var cell = (Cell2<ColoredSlot>) snapshot.GetPayload();
			int row = m_GridParts.Rows.Add(cell.GetItem().GetPrimaryText(),
				cell.GetIndex().ToString(CultureInfo.InvariantCulture),
				cell.GetCount() == 10000 ? String.Empty : cell.GetCount().ToString(CultureInfo.InvariantCulture));
			m_GridParts.Rows[row].Tag = cell.GetItem();
		}
		m_CheckBoxPanel.GetSecondCheckBox().Checked = state.GetIsLocked();
		m_CheckBoxPanel.GetFirstCheckBox().Checked = !state.GetIsHidden();
		// Buttons are synced here because setting Checked in code is not passed through
		// UpdateEnabledStateForButtons directly.
		UpdateEnabledStateForButtons(state.GetIsLocked());
	}
	#endregion
}
