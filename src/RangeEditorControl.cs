using System;
using System.Windows.Forms;

/// <summary>
/// The editor of a rule holding a list of time ranges, one part each with the TimeWindow as
/// payload (ConflictCounter). New ranges start on the first day of the document's current period.
/// </summary>
internal sealed class RangeEditorControl : RuleEditorControl
{
    private readonly FlowLayoutPanel panel = new FlowLayoutPanel();
    private readonly ListBox ranges = new ListBox();
    private readonly DateTimePicker from = new DateTimePicker();
    private readonly DateTimePicker to = new DateTimePicker();
    private readonly Button addButton = new Button();
    private readonly Button removeButton = new Button();

    public RangeEditorControl(DataRepository repository, ItemDescriptor descriptor, Document2 document, bool readOnly)
    {
        panel.AutoSize = true;
        ranges.Height = 60;
        from.Format = to.Format = DateTimePickerFormat.Custom;
        from.CustomFormat = to.CustomFormat = CultureFormat();
        if (document != null && document.GetCurrentGroup() != null)
        {
            from.Value = to.Value = document.GetCurrentGroup().GetCreatedDate();
        }
        addButton.Text = "+";
        removeButton.Text = "-";
        addButton.Width = removeButton.Width = 25;
        addButton.Click += OnAdd;
        removeButton.Click += OnRemove;
        panel.Controls.AddRange(new Control[] { ranges, from, to, addButton, removeButton });
        Build(panel, repository, descriptor, readOnly);
    }

    protected override void LoadState(ElementState state)
    {
        ranges.Items.Clear();
        foreach (StateSnapshot part in state.GetParts())
        {
            if (part.GetPayload() is TimeWindow)
            {
                ranges.Items.Add(CreateItem((TimeWindow)part.GetPayload()));
            }
        }
    }

    protected override void SaveState(ElementState state)
    {
        state.GetParts().Clear();
        foreach (SelectableItem<TimeWindow> item in ranges.Items)
        {
            StateSnapshot part = new StateSnapshot();
            part.SetPayload(item.GetValue());
            state.GetParts().Add(part);
        }
    }

    /// <summary>
    /// Adds the range between the two pickers; a range ending before it starts is not added.
    /// </summary>
    private void OnAdd(object sender, EventArgs e)
    {
        if (to.Value > from.Value)
        {
            ranges.Items.Add(CreateItem(new TimeWindow(from.Value, to.Value)));
            OnValueChanged(this, EventArgs.Empty);
        }
    }

    private void OnRemove(object sender, EventArgs e)
    {
        if (ranges.SelectedIndex >= 0)
        {
            ranges.Items.RemoveAt(ranges.SelectedIndex);
            OnValueChanged(this, EventArgs.Empty);
        }
    }

    private static string CultureFormat()
    {
        System.Globalization.DateTimeFormatInfo format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
        return format.ShortDatePattern + " " + format.ShortTimePattern;
    }

    private static SelectableItem<TimeWindow> CreateItem(TimeWindow range)
    {
        SelectableItem<TimeWindow> item = new SelectableItem<TimeWindow>();
        item.SetValue(range);
        item.Description = range.FormatDateRange();
        return item;
    }
}
