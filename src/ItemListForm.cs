using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Linq;

/// <summary>
/// Settings panel listing the time blocks of an item
/// </summary>
internal sealed partial class ItemListForm : TextFormatPanel, IEditable
{
    /// <summary>
    /// Count value that stands for "no limit"
    /// </summary>
    private const int MaxCount = 10000;

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="conversion">repository holding the element states</param>
    /// <param name="dept">item which is passed to modify</param>
    /// <param name="timeline">document with the time blocks to choose from</param>
    /// <param name="forDepartment">true if adding and removing blocks is not allowed</param>
    public ItemListForm(DataRepository conversion, ItemDescriptor dept, Document2 timeline, bool forDepartment)
    {
        InitializeComponent();

        Converter = conversion;
        Department = dept;
        Timeline = timeline;
        IsForDepartment = forDepartment;

        InitUI();

        deptSettingsCtrl.SetSubject(conversion);
        deptSettingsCtrl.ResetToDefault();
        // Reset after InitUI and ResetToDefault so that loading the current settings does not
        // count as a user edit.
        IsModified = false;
        // The filter control is hidden in the forDepartment mode.
        deptSettingsCtrl.Visible = !forDepartment;
        idCol.HeaderText = FormatLabel("ShiftID", new string[0]);
    }

    #endregion

    #region Event Handling

    /// <summary>
    /// Raised when settings have been changed
    /// </summary>
    public event EventHandler SettingsChanged;

    void IEditable.AddChangedHandler(EventHandler handler) { SettingsChanged += handler; }
    void IEditable.ApplyToolTips(ToolTip toolTip) { ApplyToolTip(toolTip); }
    ItemDescriptor IEditable.GetDescriptor() { return Department; }
    void IEditable.Reload(ItemDescriptor descriptor, DataRepository repository) { Reload(descriptor, repository); }
    bool IEditable.IsModified() { return IsModified; }
    void IEditable.BuildResult(out ElementState state, out ChangeHandle handle) { GetResult(out state, out handle); }

    /// <summary>
    /// Forwards on SettingsChanged.
    /// </summary>
    protected void HandleSettingsModified(object sender, EventArgs e)
    {
        SettingsChanged?.Invoke(sender, e);
    }

    /// <summary>
    /// Enable/Disable controls, mark as modified and forward the change
    /// </summary>
    private void StaticDeptSelectionChanged(object sender, EventArgs e)
    {
        // Only the second check box, the lock, changes which controls are enabled. Any other
        // sender just marks the panel modified.
        if (ReferenceEquals(sender, convertBtn.GetSecondCheckBox()))
        {
            StaticDeptSelectionChanged(convertBtn.GetSecondCheckBox().Checked);
        }

        IsModified = true;
        HandleSettingsModified(sender, e);
    }

    /// <summary>
    /// Disable/enable controls when changing the lock setting
    /// </summary>
    private void StaticDeptSelectionChanged(bool convert)
    {
        convertBtn.GetFirstCheckBox().Enabled = convert;
        // Adding and removing blocks need the lock set and must not be blocked by forDepartment.
        removeBtn.Enabled = addBtn.Enabled = (convert && !IsForDepartment);
    }

    /// <summary>
    /// Clears a cell whose value is not a number up to the maximum count
    /// </summary>
    private void HandleCellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
        DataGridViewCell cell = settingsGV.Rows[e.RowIndex].Cells[e.ColumnIndex];
        string text = cell.Value != null ? cell.Value.ToString() : null;
        if (!string.IsNullOrEmpty(text))
        {
            int value;
            // Only text that does not parse or exceeds MaxCount is cleared. Negative numbers pass,
            // and a cleared cell is later read as 0 for start or as no limit for count.
            if (!int.TryParse(text, out value) || value > MaxCount)
                cell.Value = string.Empty;
        }
    }

    /// <summary>
    /// Handle when add button for time block selection is clicked
    /// </summary>
    private void HandleDepartmentAdd(object sender, EventArgs e)
    {
        // Every row must carry its TimeBlock in Tag, or the cast throws.
        List<TimeBlock> selectedBlocks = settingsGV.Rows.OfType<DataGridViewRow>()
            .Select(row => row.Tag)
            .Cast<TimeBlock>()
            .ToList();
        TimeBlock[] allValues = Timeline.GetTimeBlocks();

        // Lists only the blocks not yet in the grid, sorted by their text.
        SelectableItem<TimeBlock>[] items = allValues
            .OrderBy(block => block.GetPrimaryText())
            .Where(block => !selectedBlocks.Contains(block))
            .Select(CreateItem)
            .ToArray();

        // When every block is already listed there is nothing to choose, so the dialog is not
        // opened.
        if (items.Length == 0)
        {
            MessageDialogs.ShowWarningFormatted("", new string[0]);
            return;
        }

        using (CheckedListDialog<TimeBlock> dlg = new CheckedListDialog<TimeBlock>(items, FormatLabel("", new string[0]), false))
        {
            // Get the results
            if (dlg.ShowWindowDialog() == DialogResult.OK)
            {
                // Marks the panel modified on OK, even when no item is checked.
                StaticDeptSelectionChanged(this, EventArgs.Empty);

                List<SelectableItem<TimeBlock>> added = dlg.GetCheckedItems();
                foreach (SelectableItem<TimeBlock> item in added)
                {
                    // A new row starts at index 0 with a blank count, which means no limit.
                    int rowIndex = settingsGV.Rows.Add(item.GetValue().GetPrimaryText(), 0, string.Empty);
                    settingsGV.Rows[rowIndex].Tag = item.GetValue();
                }
            }
        }
    }

    /// <summary>
    /// When remove button is clicked, remove the selected row
    /// </summary>
    private void HandleDepartmentRemove(object sender, EventArgs e)
    {
        if (settingsGV.SelectedRows.Count > 0)
        {
            // MultiSelect is off, so at most one row is selected.
            settingsGV.Rows.Remove(settingsGV.SelectedRows[0]);
            StaticDeptSelectionChanged(this, EventArgs.Empty);
        }
    }

    #endregion

    #region Operations

    /// <summary>
    /// Applies the tooltip to the label and the child controls
    /// </summary>
    public void ApplyToolTip(ToolTip toolTip)
    {
        toolTip.SetToolTip(infoLbl, Department.GetToolTipText());
        deptSettingsCtrl.ApplyToolTip(toolTip);
        convertBtn.SetToolTips(toolTip);
    }

    /// <summary>
    /// Shows another item and reloads the current settings
    /// </summary>
    public void Reload(ItemDescriptor dept, DataRepository conversion)
    {
        Department = dept;
        Converter = conversion;
        deptSettingsCtrl.SetSubject(conversion);
        deptSettingsCtrl.ResetToDefault();
        InitUI();
        IsModified = false;
    }

    /// <summary>
    /// Get the edited state and the filter selection
    /// </summary>
    /// <param name="state">state, with modifications based on settings</param>
    /// <param name="selection">selection of the filter control</param>
    public void GetResult(out ElementState state, out ChangeHandle selection)
    {
        selection = ChangeHandle.All;
        state = null;
        // The repository must hold a state for the item; duration, start and priority are copied
        // from it.
        ElementState source = Converter.GetStateTable().Find(Department.GetKey());
        ElementState result = new ElementState();
        result.SetDuration(source.GetDuration());
        result.SetIsLocked(convertBtn.GetSecondCheckBox().Checked);
        result.SetIsHidden(!convertBtn.GetFirstCheckBox().Checked);
        result.SetStart(source.GetStart());
        result.SetPriority(source.GetPriority());
        state = result;
        state.GetParts().Clear();

        foreach (DataGridViewRow row in settingsGV.Rows)
        {
            int start;
            // A blank or unparsable start is stored as 0, the first index.
            if (row.Cells[1].Value == null || !int.TryParse(row.Cells[1].Value.ToString(), out start))
                start = 0;

            int count;
            // A blank count is stored as MaxCount, meaning "no limit". This mirrors InitUI, which
            // shows 10000 as an empty cell, so a blank cell stays blank after a save and reload.
            if (row.Cells[2].Value == null || !int.TryParse(row.Cells[2].Value.ToString(), out count))
                count = MaxCount;

            TimeBlock block = (TimeBlock)row.Tag;
            StateSnapshot snapshot = new StateSnapshot();
            snapshot.SetLevel(block.GetLevel());
            snapshot.SetCode("");
            Cell2<TimeBlock> cell = new Cell2<TimeBlock>();
            cell.SetItem(block);
            cell.SetIndex(start);
            cell.SetCount(count);
            snapshot.SetPayload(cell);
            state.GetParts().Add(snapshot);
        }

        selection = deptSettingsCtrl.GetSelection();
    }

    /// <summary>
    /// Define item and current settings
    /// </summary>
    private void InitUI()
    {
        infoLbl.Text = Department.GetDescription();

        ElementState state = Converter.GetStateTable().Find(Department.GetKey());
        // Cleared so that Reload does not append to the previous item's rows.
        settingsGV.Rows.Clear();

        foreach (StateSnapshot snapshot in state.GetParts())
        {
            Cell2<TimeBlock> cell = (Cell2<TimeBlock>)snapshot.GetPayload();
            // A count of exactly MaxCount is shown blank, so a typed 10000 reads back as an empty
            // "no limit" cell.
            int rowIndex = settingsGV.Rows.Add(
                cell.GetItem().GetPrimaryText(),
                cell.GetIndex().ToString(CultureInfo.InvariantCulture),
                cell.GetCount() == MaxCount ? string.Empty : cell.GetCount().ToString(CultureInfo.InvariantCulture));
            settingsGV.Rows[rowIndex].Tag = cell.GetItem();
        }

        convertBtn.GetSecondCheckBox().Checked = state.GetIsLocked();
        convertBtn.GetFirstCheckBox().Checked = !state.GetIsHidden();

        // Called directly so that enabling matches the loaded lock state even if no change event
        // fires.
        StaticDeptSelectionChanged(state.GetIsLocked());
    }

    /// <summary>
    /// Wraps a time block for the selection dialog
    /// </summary>
    private static SelectableItem<TimeBlock> CreateItem(TimeBlock block)
    {
        SelectableItem<TimeBlock> item = new SelectableItem<TimeBlock>();
        item.SetValue(block);
        item.Description = block.GetPrimaryText();
        return item;
    }

    #endregion

    #region Properties

    /// <summary>
    /// True once the settings have been changed by the user
    /// </summary>
    public bool IsModified { get; private set; }

    /// <summary>
    /// Boolean flag set when initialized; when set, blocks cannot be added or removed.
    /// </summary>
    private bool IsForDepartment;

    /// <summary>
    /// Item that can be modified
    /// </summary>
    public ItemDescriptor Department { get; set; }

    /// <summary>
    /// Repository holding the element states
    /// </summary>
    public DataRepository Converter { get; set; }

    /// <summary>
    /// Referenced document
    /// </summary>
    private Document2 Timeline;

    #endregion
}
