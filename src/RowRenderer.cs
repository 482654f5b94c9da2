/*
 * Writes one HTML table row per staff roster in a section: a name cell followed by one cell per
 * day, with an optional color row after it.
 */
using System.Web.UI;
using System.Collections.Generic;
using System.Linq;

internal sealed class RowRenderer : ReportRenderer {
   protected override void RenderSectionBody(Folder section, List<DayRecord> days, HtmlTextWriter writer) {
      // When ecq is true, only rosters whose employee equals eck are rendered.
      foreach (StaffRoster roster in from entry in ItemLabelBuilder.GetSortedItems(section)
                        where GetRequest().ecq() == false || entry.GetEmployee() == GetRequest().eck()
                        select entry) {
         writer.RenderBeginTag(HtmlTextWriterTag.Tr);
         // Attributes queued here attach to the next tag opened, the name Td, not to the Tr
         // already begun.
         writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, Strings.atg(607475974));
         writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorFormatter.gmf(GetTheme().zh()));
         writer.RenderBeginTag(HtmlTextWriterTag.Td);
         writer.WriteEncodedText(roster.GetEmployeeName());
         writer.RenderEndTag();
         foreach (DayRecord day in days) {
            writer.AddAttribute(HtmlTextWriterAttribute.Align, Strings.atg(607475979));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            // The replacement runs after HTML encoding, so its output reaches the page unencoded.
            writer.Write(System.Web.HttpUtility.HtmlEncode(ItemLabelBuilder.BuildDescription(day, roster, GetLayout())).Replace(Strings.atg(607515660), Strings.atg(607476013)));
            writer.RenderEndTag();
         }
         writer.RenderEndTag();
         // The span of days.Count + 1 covers the name column plus each day; with 5 days it is 6.
         if (GetLayout().gqb()) this.WriteColorRow(writer, GetTheme().zn(), days.Count + 1);
      }
   }
}
