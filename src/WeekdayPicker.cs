using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Picks how a new shift repeats (AssignmentForm): a list of the repeat modes and a check box for
/// each weekday, Monday first; the weekdays count only when repeating on weekdays.
/// </summary>
internal sealed class WeekdayPicker : UserControl
{
    private static readonly DayOfWeek[] Days =
    {
        DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday,
        DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday
    };

    private readonly ComboBox modeList = new ComboBox();
    private readonly CheckBox[] dayBoxes = new CheckBox[7];
    private EventHandler selectionChanged;

    public WeekdayPicker()
    {
        FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Dock = DockStyle.Fill };
        // The modes are shown with the texts of RecurrenceEditor's frequencies.
        modeList.DropDownStyle = ComboBoxStyle.DropDownList;
        modeList.Items.AddRange(new object[]
        {
            LocalizedText.LookupTextOther("job_once", new string[0]),
            LocalizedText.LookupTextOther("job_daily", new string[0]),
            LocalizedText.LookupTextOther("job_weekly", new string[0])
        });
        modeList.SelectedIndex = (int)Calendar.None;
        modeList.SelectedIndexChanged += OnChanged;
        panel.Controls.Add(modeList);
        for (int i = 0; i < 7; i++)
        {
            dayBoxes[i] = new CheckBox
            {
                AutoSize = true,
                Text = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(Days[i]),
                Enabled = false
            };
            dayBoxes[i].CheckedChanged += OnChanged;
            panel.Controls.Add(dayBoxes[i]);
        }
        Controls.Add(panel);
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
    }

    public Calendar GetSelectionMode()
    {
        return (Calendar)modeList.SelectedIndex;
    }

    public DayOfWeek[] GetSelectedDays()
    {
        List<DayOfWeek> days = new List<DayOfWeek>();
        for (int i = 0; i < 7; i++)
        {
            if (dayBoxes[i].Checked)
            {
                days.Add(Days[i]);
            }
        }
        return days.ToArray();
    }

    public void SetSelectedDays(DayOfWeek[] days)
    {
        for (int i = 0; i < 7; i++)
        {
            dayBoxes[i].Checked = Array.IndexOf(days, Days[i]) >= 0;
        }
    }

    public void AddSelectionChanged(EventHandler handler)
    {
        selectionChanged += handler;
    }

    private void OnChanged(object sender, EventArgs e)
    {
        foreach (CheckBox box in dayBoxes)
        {
            box.Enabled = GetSelectionMode() == Calendar.Week;
        }
        if (selectionChanged != null)
        {
            selectionChanged(this, e);
        }
    }
}
