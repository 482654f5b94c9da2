using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Adds a position (ColoredSlot) to the document: its name, short name, weight and colour
/// (RecordEditForm's currency list opens it). (Version A's class; ItemEditDialog.cs is version B's
/// category editor.)
/// </summary>
internal sealed class ItemEditDialog : ValidatedUserControl
{
    private readonly TextBox nameBox = new TextBox { Width = 200 };
    private readonly TextBox shortNameBox = new TextBox { Width = 200 };
    private readonly NumericUpDown weightBox = new NumericUpDown { Maximum = 100 };
    private readonly Label colourSample = new Label { BorderStyle = BorderStyle.FixedSingle, BackColor = Color.Red, Size = new Size(40, 20) };

    public ItemEditDialog()
    {
        TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };
        // The captions are the ones of the configuration's position list.
        table.Controls.Add(new Label { AutoSize = true, Text = FormatMessage("NameColumn") });
        table.Controls.Add(nameBox);
        table.Controls.Add(new Label { AutoSize = true, Text = FormatMessage("IdColumn") });
        table.Controls.Add(shortNameBox);
        table.Controls.Add(new Label { AutoSize = true, Text = FormatMessage("IsDefenseColumn") });
        table.Controls.Add(weightBox);
        table.Controls.Add(new Label());
        table.Controls.Add(colourSample);
        Controls.Add(table);
        colourSample.Click += (sender, e) =>
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.CustomColors = SettingsManager.GetCustomColours();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SettingsManager.SetCustomColours(dialog.CustomColors);
                    colourSample.BackColor = dialog.Color;
                }
            }
        };
        GetValidatedControls().Add(nameBox);
        GetValidatedControls().Add(shortNameBox);
        GetHelpButton().Visible = false;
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
        CommandHistory.GetInstance().Execute(new PropertyEditCommand(nameBox.Text.Trim(), shortNameBox.Text.Trim(), (int)weightBox.Value,
            colourSample.BackColor, null, null, null, GetConfiguration()));
    }

    /// <summary>
    /// Name and short name must be given and, trimmed and ignoring case, differ from the other
    /// positions' (the messages of ContactEditForm's same checks).
    /// </summary>
    protected override bool ValidateControlCore(Control control, out string message)
    {
        message = string.Empty;
        if (control == nameBox && ComboHelper.IsBlank(nameBox))
        {
            message = FormatText(ResourceStrings.GetString(2000396545));
        }
        else if (control == shortNameBox && ComboHelper.IsBlank(shortNameBox))
        {
            message = FormatText(ResourceStrings.GetString(2000396595));
        }
        else if (GetConfiguration().GetSlots().Any(a => a.GetPrimaryText().ToLower() == nameBox.Text.Trim().ToLower()))
        {
            message = FormatText(ResourceStrings.GetString(2000396605));
        }
        else if (GetConfiguration().GetSlots().Any(a => a.GetSecondaryText().ToLower() == shortNameBox.Text.Trim().ToLower()))
        {
            message = FormatText(ResourceStrings.GetString(2000337411));
        }
        return message == string.Empty;
    }
}
