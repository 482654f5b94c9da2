using System;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The editor of a rule holding a list of the document's time blocks, one part each with the
/// block as payload (DuplicateCountMetric).
/// </summary>
internal sealed class DetailListControl : RuleEditorControl
{
    private readonly Document2 document;
    private readonly FlowLayoutPanel panel = new FlowLayoutPanel();
    private readonly ListBox blocks = new ListBox();
    private readonly Button addButton = new Button();
    private readonly Button removeButton = new Button();

    public DetailListControl(DataRepository repository, ItemDescriptor descriptor, Document2 document, bool readOnly)
    {
        this.document = document;
        panel.AutoSize = true;
        blocks.Height = 60;
        addButton.Text = "+";
        removeButton.Text = "-";
        addButton.Width = removeButton.Width = 25;
        addButton.Click += OnAdd;
        removeButton.Click += OnRemove;
        panel.Controls.AddRange(new Control[] { blocks, addButton, removeButton });
        Build(panel, repository, descriptor, readOnly);
    }

    protected override void LoadState(ElementState state)
    {
        blocks.Items.Clear();
        foreach (StateSnapshot part in state.GetParts())
        {
            blocks.Items.Add(CreateItem((TimeBlock)part.GetPayload()));
        }
    }

    protected override void SaveState(ElementState state)
    {
        state.GetParts().Clear();
        foreach (SelectableItem<TimeBlock> item in blocks.Items)
        {
            StateSnapshot part = new StateSnapshot();
            part.SetLevel(item.GetValue().GetLevel());
            part.SetPayload(item.GetValue());
            state.GetParts().Add(part);
        }
    }

    /// <summary>
    /// Offers the document's blocks that are not listed yet.
    /// </summary>
    private void OnAdd(object sender, EventArgs e)
    {
        var listed = blocks.Items.Cast<SelectableItem<TimeBlock>>().Select(item => item.GetValue()).ToList();
        SelectableItem<TimeBlock>[] items = document.GetTimeBlocks()
            .Where(block => !listed.Contains(block))
            .OrderBy(block => block.GetPrimaryText())
            .Select(CreateItem)
            .ToArray();
        if (items.Length == 0)
        {
            return;
        }
        using (CheckedListDialog<TimeBlock> dialog = new CheckedListDialog<TimeBlock>(items, caption.Text, false))
        {
            if (dialog.ShowWindowDialog() == DialogResult.OK)
            {
                blocks.Items.AddRange(dialog.GetCheckedItems().ToArray());
                OnValueChanged(this, EventArgs.Empty);
            }
        }
    }

    private void OnRemove(object sender, EventArgs e)
    {
        if (blocks.SelectedIndex >= 0)
        {
            blocks.Items.RemoveAt(blocks.SelectedIndex);
            OnValueChanged(this, EventArgs.Empty);
        }
    }

    private static SelectableItem<TimeBlock> CreateItem(TimeBlock block)
    {
        SelectableItem<TimeBlock> item = new SelectableItem<TimeBlock>();
        item.SetValue(block);
        item.Description = block.GetPrimaryText();
        return item;
    }
}
