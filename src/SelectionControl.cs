using System.Windows.Forms;

/// <summary>
/// The editor of a rule with a single limit, kept in the first part as level and weight (the
/// rules read one or the other). Several of them stack in an ItemPanel, where only the first
/// shows the header row.
/// </summary>
internal sealed class SelectionControl : RuleEditorControl
{
    private readonly NumericUpDown limit = new NumericUpDown();

    public SelectionControl(DataRepository repository, ItemDescriptor descriptor, bool readOnly)
    {
        limit.Maximum = 500;
        limit.Width = 50;
        limit.ValueChanged += OnValueChanged;
        Build(limit, repository, descriptor, readOnly);
        // The column titles of the header come from the hidden texts and are blank in this build.
        for (int column = 1; column < 4; column++)
        {
            Label title = new Label();
            title.AutoSize = true;
            title.Padding = new Padding(0, 5, 0, 10);
            layout.Controls.Add(title, column, 0);
        }
    }

    /// <summary>
    /// Shows or hides the header row above the controls.
    /// </summary>
    public void SetHeaderVisible(bool showHeader)
    {
        layout.RowStyles[0].SizeType = showHeader ? SizeType.AutoSize : SizeType.Absolute;
    }

    protected override void LoadState(ElementState state)
    {
        // The stored limit must lie within 0 to 500, or setting Value throws.
        limit.Value = state.GetParts().Count > 0 ? state.GetFirstValue() : 0;
    }

    protected override void SaveState(ElementState state)
    {
        if (state.GetParts().Count == 0)
        {
            state.GetParts().Add(new StateSnapshot());
        }
        state.SetFirstValue((int)limit.Value);
        state.SetFirstFloat((float)limit.Value);
    }
}
