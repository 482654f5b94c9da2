using System;
using System.Windows.Forms;

/// <summary>
/// One row of the appearance dialog (SettingsForm2): a registered item type's name, its value and
/// whether it is used, read from the document's settings for that type. (Version A's class; the
/// SettingsPanel of SettingsPanel.cs is version B's delete-warnings page, and version B's twin of
/// this row is ValueEditorControl.)
/// </summary>
internal sealed class SettingsPanel : UserControl
{
    private readonly ItemDescriptor descriptor;
    private readonly Label nameLabel = new Label { AutoSize = true, Left = 3, Top = 6 };
    private readonly NumericUpDown valueBox = new NumericUpDown { Left = 260, Width = 50, Maximum = 1000 };
    private readonly CheckBox usedBox = new CheckBox { AutoSize = true, Left = 320, Top = 6 };
    private EventHandler changed;
    private bool hasChanges;

    public SettingsPanel(ItemDescriptor descriptor, Document2 document)
    {
        this.descriptor = descriptor;
        ProgressState state = document.GetSettings().GetRowStyles()[descriptor.GetKey()];
        nameLabel.Text = descriptor.GetName();
        valueBox.Value = (decimal)state.GetProgress();
        usedBox.Checked = state.GetCompleted();
        // Attached after loading, so only the user's edits count as changes.
        valueBox.ValueChanged += OnChanged;
        usedBox.CheckedChanged += OnChanged;
        Controls.AddRange(new Control[] { nameLabel, valueBox, usedBox });
        Height = 30;
        Width = 345;
    }

    public void AddChangedHandler(EventHandler handler)
    {
        changed += handler;
    }

    public void SetToolTips(ToolTip toolTip)
    {
        toolTip.SetToolTip(valueBox, descriptor.GetToolTip());
    }

    public bool HasChanges()
    {
        return hasChanges;
    }

    public ItemDescriptor GetDescriptor()
    {
        return descriptor;
    }

    public decimal GetValue()
    {
        return valueBox.Value;
    }

    public bool IsEnabled()
    {
        return usedBox.Checked;
    }

    private void OnChanged(object sender, EventArgs e)
    {
        hasChanges = true;
        if (changed != null)
        {
            changed(this, e);
        }
    }
}
