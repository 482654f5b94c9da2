using System;
using System.Windows.Forms;

/// <summary>
/// Adds a note to a day (ProjectItemsForm) or edits one: the priority item it is for, its count and
/// its text. The edit runs into the caller's change set, which the caller applies or ends.
/// </summary>
internal sealed class ItemEditor : ValidatedUserControl
{
    private readonly ViewState state;
    private readonly DayRecord record;
    private readonly ItemSource source;
    private readonly ComboBox itemBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
    private readonly NumericUpDown countBox = new NumericUpDown { Maximum = 10000 };
    private readonly TextBox textBox = new TextBox { Width = 200 };
    private EventHandler change;

    public ItemEditor(DayRecord record, ItemSource source) : this(null, record, source)
    {
    }

    public ItemEditor(ViewState state, DayRecord record, ItemSource source)
    {
        this.state = state;
        this.record = record;
        this.source = source;
        TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };
        table.Controls.Add(new Label { AutoSize = true, Text = FormatMessage("NameColumn") });
        table.Controls.Add(itemBox);
        table.Controls.Add(new Label { AutoSize = true, Text = FormatMessage("IdColumn") });
        table.Controls.Add(countBox);
        table.Controls.Add(new Label { AutoSize = true, Text = FormatMessage("PFTTakenColumn") });
        table.Controls.Add(textBox);
        Controls.Add(table);
        ComboHelper.Fill<PriorityItem>(itemBox, GetConfiguration().GetActivePriorityItems(), state == null ? null : state.GetParameters(), false);
        if (state != null)
        {
            countBox.Value = state.GetPageIndex();
            textBox.Text = state.GetFilterText();
        }
        GetValidatedControls().Add(itemBox);
        GetHelpButton().Visible = false;
    }

    /// <summary>Raised after the note was added or changed.</summary>
    public void AddChange(EventHandler handler)
    {
        change += handler;
    }

    protected override void OnWindowClosing(FormClosingEventArgs e)
    {
        base.OnWindowClosing(e);
        if (GetDialogResult() != DialogResult.OK)
        {
            return;
        }
        if (!IsFormValid())
        {
            e.Cancel = true;
            return;
        }
        source.Execute(new EditCommand2(ComboHelper.GetSelected<PriorityItem>(itemBox), (int)countBox.Value, textBox.Text.Trim(), record, null, state));
        if (change != null)
        {
            change(this, EventArgs.Empty);
        }
    }

    protected override bool ValidateControlCore(Control control, out string message)
    {
        message = string.Empty;
        if (control == itemBox && itemBox.SelectedIndex < 0)
        {
            message = FormatText(ResourceStrings.GetString(2000396545));
        }
        return message == string.Empty;
    }
}
