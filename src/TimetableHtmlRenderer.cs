using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

/// <summary>
/// The on-screen day coverage report (ReportForm's coverage view). Under the day headers it writes
/// one row per hour from the earliest shift start to midnight; each day's cell holds the number of
/// staff on shift in that hour, highlighted when it is above the layout's level. Above the tables
/// go the level box and the button that ReportForm's page handler reads to reload the report at a
/// new level.
/// </summary>
internal sealed class TimetableHtmlRenderer : ReportWriterBase
{
    protected override string RenderRecord(RosterGroup group)
    {
        var text = new System.IO.StringWriter();
        var writer = new HtmlReportWriter(text);
        writer.AddAttribute(HtmlTextWriterAttribute.Id, ResourceStrings.grv(2000296843));
        writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
        writer.AddAttribute(HtmlTextWriterAttribute.Value, GetLayout().GetLevel().ToString());
        writer.RenderBeginTag(HtmlTextWriterTag.Input);
        writer.RenderEndTag();
        writer.AddAttribute(HtmlTextWriterAttribute.Id, ResourceStrings.grv(2000395353));
        writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
        writer.AddAttribute(HtmlTextWriterAttribute.Value, LocalizedText.LookupTextOther(ResourceStrings.grv(2000297049), new string[0]));
        writer.RenderBeginTag(HtmlTextWriterTag.Input);
        writer.RenderEndTag();
        writer.Close();
        return text + base.RenderRecord(group);
    }

    protected override void WriteBody(RosterGroup group, List<DayRecord> days, HtmlReportWriter writer)
    {
        int firstHour = ScheduleHelpers.SummarizeShifts(days.ToArray()).GetStartHour();
        List<string> labels = ScheduleHelpers.HourLabels(firstHour);
        for (int hour = firstHour; hour < 24; hour++)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            Extensions2.ApplyFormat(writer, labels[hour - firstHour], true);
            foreach (DayRecord day in days)
            {
                int staff = day.GetActiveEntries().Where(booking => IsOnShift(booking.GetPeriod(), hour)).Sum(booking => booking.GetEntries().Count);
                if (staff > GetLayout().GetLevel())
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Extensions2.ToHtml(GetStyle().GetHighlightColor()));
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Align, ResourceStrings.grv(2000300417));
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.Write(staff.ToString());
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }

    // A shift covers an hour when it starts before the hour ends and ends after the hour starts.
    private static bool IsOnShift(TimeWindow period, int hour)
    {
        double start = period.GetStartHour() + period.GetStartMinute() / 60d;
        return start < hour + 1 && start + period.GetDurationHours() > hour;
    }
}
