/*
 * Edits one stored count setting through a number field (0 to 500), an ignore checkbox, a panel
 * with two range checkboxes and a filter link panel. Initialize copies the repository's state for
 * the descriptor's key into the controls and then clears the modified flag. Every control change
 * goes through OnValueChanged, which sets that flag and forwards the change to the handlers added
 * with AddChangedHandler. BuildResult turns the controls back into a new ElementState and also
 * returns the filter selection.
 */
using System;
using System.Windows.Forms;

internal sealed partial class CountRuleEditor : UserControl, IEditable
{
    private System.Windows.Forms.Label numericLabel;
    private System.Windows.Forms.NumericUpDown numericUpDown;
    private System.Windows.Forms.CheckBox ignoreCheckbox;
    private FilterLinkPanel ddl;
    private System.Windows.Forms.TableLayoutPanel mainLayout;
    private System.Windows.Forms.Panel labelContainer;
    private CheckBoxPanel numericRangeControl;

    /// <summary>
    /// Handlers added through AddChangedHandler. They are also called for the control changes that
    /// Initialize itself causes.
    /// </summary>
    private System.EventHandler Triggered;
    private ItemDescriptor options;
    /// <summary>
    /// Reported through IEditable as IsModified. Any control change sets it to true, and Initialize
    /// sets it back to false at its end.
    /// </summary>
    private bool isLoaded;
    private DataRepository dataSource;

    public CountRuleEditor(DataRepository repository, ItemDescriptor descriptor, bool readOnly)
    {
        InitializeComponent();
        Initialize(descriptor, repository);
        this.ddl.Visible = !readOnly;
    }

    void IEditable.AddChangedHandler(System.EventHandler handler) { AddChangedHandler(handler); }
    void IEditable.ApplyToolTips(ToolTip toolTip) { ApplyToolTips(toolTip); }
    ItemDescriptor IEditable.GetDescriptor() { return GetOptions(); }
    void IEditable.Reload(ItemDescriptor descriptor, DataRepository repository) { Initialize(descriptor, repository); }
    bool IEditable.IsModified() { return IsLoaded(); }
    void IEditable.BuildResult(out ElementState state, out ChangeHandle handle) { BuildResult(out state, out handle); }

    public void AddChangedHandler(System.EventHandler value)
    {
        Triggered = (System.EventHandler)System.Delegate.Combine(Triggered, value);
    }

    public void RemoveChangedHandler(System.EventHandler value)
    {
        Triggered = (System.EventHandler)System.Delegate.Remove(Triggered, value);
    }

    public ItemDescriptor GetOptions()
    {
        return options;
    }

    public void SetOptions(ItemDescriptor value)
    {
        options = value;
    }

    public bool IsLoaded()
    {
        return isLoaded;
    }

    private void SetLoaded(bool value)
    {
        isLoaded = value;
    }

    public DataRepository GetDataSource()
    {
        return dataSource;
    }

    public void SetDataSource(DataRepository value)
    {
        dataSource = value;
    }

    public void ApplyToolTips(ToolTip toolTip)
    {
        // The caption label and the number field both show the descriptor's tool tip, so the
        // options must already be set.
        toolTip.SetToolTip(this.numericLabel, GetOptions().GetToolTipText());
        toolTip.SetToolTip(this.numericUpDown, GetOptions().GetToolTipText());

        this.ddl.ApplyToolTip(toolTip);
        this.numericRangeControl.SetToolTips(toolTip);
    }

    public void Initialize(ItemDescriptor descriptor, DataRepository repository)
    {
        SetOptions(descriptor);
        SetDataSource(repository);
        this.ddl.SetSubject(repository);
        this.ddl.ResetToDefault();

        // Loading values into the controls raises their change events, and those events set the
        // modified flag. Clearing the flag afterwards lets a freshly loaded editor report no
        // changes.
        UpdateControls();
        SetLoaded(false);
    }

    public void BuildResult(out ElementState output, out ChangeHandle selection)
    {
        // The stored state for this key supplies the values the editor does not show: duration,
        // start and priority.
        ElementState current = GetDataSource().Options().GetState(GetOptions().GetKey());
        // The first range checkbox means visible, so it is stored inverted as hidden. The second
        // checkbox maps straight to locked.
        ElementState newSetting = new ElementState((int)numericUpDown.Value, current.GetDuration(), !numericRangeControl.GetFirstCheckBox().Checked, numericRangeControl.GetSecondCheckBox().Checked);

        newSetting.SetStart(current.GetStart());
        newSetting.SetPriority(current.GetPriority());
        output = newSetting;
        // The parts list is rebuilt with exactly two entries, which UpdateControls later finds
        // again by their codes.
        output.GetParts().Clear();

        StateSnapshot typeItem = new StateSnapshot();
        typeItem.SetWeight((float)numericUpDown.Value);
        typeItem.SetLevel((int)numericUpDown.Value);
        typeItem.SetCode("cbxDuty");
        output.GetParts().Add(typeItem);

        StateSnapshot ignoreItem = new StateSnapshot();
        // The ignore flag is kept as a weight of 1 or 0. UpdateControls treats only a weight of
        // exactly 1 as checked.
        ignoreItem.SetWeight(ignoreCheckbox.Checked ? 1 : 0);
        ignoreItem.SetCode("cbxDateRange");
        output.GetParts().Add(ignoreItem);

        selection = this.ddl.GetSelection();
    }

    private void UpdateControls()
    {
        this.numericLabel.Text = GetOptions().GetCaption();

        ElementState setting = GetDataSource().Options().GetState(GetOptions().GetKey());

        // Both parts must exist in the stored state. The level must also lie within the field's
        // range of 0 to 500, or assigning Value throws.
        this.numericUpDown.Value = setting.GetParts().Find(IsCountPart).GetLevel();
        this.ignoreCheckbox.Checked = setting.GetParts().Find(IsIgnorePart).GetWeight() == 1f;

        this.numericRangeControl.GetSecondCheckBox().Checked = setting.GetIsLocked();
        this.numericRangeControl.GetFirstCheckBox().Checked = !setting.GetIsHidden();

        // When the second range checkbox (locked) is unchecked, the number field and the first
        // checkbox are disabled.
        UpdateEnabledState(this.numericRangeControl.GetSecondCheckBox().Checked);
    }

    protected void OnChanged(object sender, System.EventArgs e)
    {
        if (Triggered != null)
        {
            Triggered.Invoke(sender, e);
        }
    }

    private void OnValueChanged(object sender, System.EventArgs e)
    {
        // Only the second range checkbox changes which controls are enabled. Every change, from
        // any control, marks the editor modified.
        if (sender == this.numericRangeControl.GetSecondCheckBox())
        {
            UpdateEnabledState(this.numericRangeControl.GetSecondCheckBox().Checked);
        }

        SetLoaded(true);
        OnChanged(sender, e);
    }

    private void UpdateEnabledState(bool value)
    {
        this.numericUpDown.Enabled = value;
        this.numericRangeControl.GetFirstCheckBox().Enabled = value;
    }

    private static bool IsCountPart(StateSnapshot item)
    {
        return item.GetCode() == "cbxDuty";
    }

    private static bool IsIgnorePart(StateSnapshot item)
    {
        return item.GetCode() == "cbxDateRange";
    }
}
