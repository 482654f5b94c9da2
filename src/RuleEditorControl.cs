using System;
using System.Windows.Forms;

/// <summary>
/// What the rule editors of ControlFactory share, laid out like CountRuleEditor: the rule's
/// caption, the editor of its limit or list, the scope link and the two switches (the first
/// stored inverted as the hidden flag, the second as the locked flag, which enables the editor).
/// The duration, start and priority of the result come from the stored state.
/// </summary>
internal abstract class RuleEditorControl : UserControl, IEditable
{
    protected readonly TableLayoutPanel layout = new TableLayoutPanel();
    protected readonly Label caption = new Label();
    protected readonly FilterLinkPanel filter = new FilterLinkPanel();
    protected readonly CheckBoxPanel switches = new CheckBoxPanel();
    private Control editor;
    private EventHandler changed;
    private ItemDescriptor descriptor;
    private DataRepository repository;
    private bool dirty;

    /// <summary>
    /// Lays out the controls in row 1 (row 0 is left for a header) and loads the stored state.
    /// </summary>
    protected void Build(Control editor, DataRepository repository, ItemDescriptor descriptor, bool readOnly)
    {
        this.editor = editor;
        caption.AutoSize = true;
        layout.AutoSize = true;
        layout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        layout.ColumnCount = 4;
        layout.RowCount = 2;
        layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 0f));
        layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        layout.Controls.Add(caption, 0, 1);
        layout.Controls.Add(editor, 1, 1);
        layout.Controls.Add(filter, 2, 1);
        layout.Controls.Add(switches, 3, 1);
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        Controls.Add(layout);
        filter.Visible = !readOnly;
        filter.AddSelectionChanged(OnValueChanged);
        switches.AddChangedHandler(OnValueChanged);
        Reload(descriptor, repository);
    }

    protected abstract void LoadState(ElementState state);

    /// <summary>
    /// Writes the edited values into the parts of the result, which start as copies of the stored
    /// parts.
    /// </summary>
    protected abstract void SaveState(ElementState state);

    protected DataRepository GetRepository()
    {
        return repository;
    }

    protected void OnValueChanged(object sender, EventArgs e)
    {
        if (sender == switches.GetSecondCheckBox())
        {
            editor.Enabled = switches.GetSecondCheckBox().Checked;
        }
        dirty = true;
        if (changed != null)
        {
            changed(sender, e);
        }
    }

    private void Reload(ItemDescriptor descriptor, DataRepository repository)
    {
        this.descriptor = descriptor;
        this.repository = repository;
        filter.SetSubject(repository);
        filter.ResetToDefault();
        caption.Text = descriptor.GetCaption();
        ElementState state = repository.Options().GetState(descriptor.GetKey());
        LoadState(state);
        switches.GetSecondCheckBox().Checked = state.GetIsLocked();
        switches.GetFirstCheckBox().Checked = !state.GetIsHidden();
        editor.Enabled = state.GetIsLocked();
        // Loading raises the change handlers, so the flag is cleared afterwards.
        dirty = false;
    }

    void IEditable.AddChangedHandler(EventHandler handler) { changed += handler; }

    void IEditable.ApplyToolTips(ToolTip toolTip)
    {
        toolTip.SetToolTip(caption, descriptor.GetToolTipText());
        toolTip.SetToolTip(editor, descriptor.GetToolTipText());
        filter.ApplyToolTip(toolTip);
        switches.SetToolTips(toolTip);
    }

    ItemDescriptor IEditable.GetDescriptor() { return descriptor; }

    void IEditable.Reload(ItemDescriptor descriptor, DataRepository repository) { Reload(descriptor, repository); }

    bool IEditable.IsModified() { return dirty; }

    void IEditable.BuildResult(out ElementState state, out ChangeHandle handle)
    {
        ElementState current = repository.Options().GetState(descriptor.GetKey());
        state = new ElementState();
        state.SetDuration(current.GetDuration());
        state.SetStart(current.GetStart());
        state.SetPriority(current.GetPriority());
        state.SetIsLocked(switches.GetSecondCheckBox().Checked);
        state.SetIsHidden(!switches.GetFirstCheckBox().Checked);
        foreach (StateSnapshot part in current.GetParts())
        {
            state.GetParts().Add(part.Clone());
        }
        SaveState(state);
        handle = filter.GetSelection();
    }
}
