/*
 * Builds a report for one day. The context gets a copy of the day's active entries, and the name
 * comes from one of two templates, picked by showCoverCode and filled with the day's date label.
 * Each active entry is added as a RevertableAction item.
 */
using System.Collections.Generic;

internal sealed class CategoryReport : ScheduleSyncCollection
{
    private DayRecord day;

    public CategoryReport(DayRecord day, bool showCoverCode) : base(SOLMERENRoster.Properties.Resources.ToC_Times_PDF)
    {
        this.day = day;
        this.context.SetEntries(new List<Booking2>(this.day.GetActiveEntries()));

        // format the header
        this.name = this.FormatText(showCoverCode ? SOLMERENRoster.Properties.Resources.Times_show_cover_codes : SOLMERENRoster.Properties.Resources.Times_hide_cover_codes, new string[] { day.GetDateLabel() });

        // loop through each emp
        foreach (Booking2 entry in day.GetActiveEntries())
        {
            this.AddItem(new RevertableAction(entry, showCoverCode));
        }
    }
}
