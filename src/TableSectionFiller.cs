using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel.Tables;

/// <summary>
/// PDF employees view: one row per sorted member, the bold name and then one cell per day with the
/// member's shifts of that day.
/// </summary>
internal sealed class TableSectionFiller : ReportBuilder
{
    protected override void AddBody(RosterGroup group, List<DayRecord> days, Table table)
    {
        foreach (WorkspaceSession member in MemberHelpers.GetSortedMembers(group))
        {
            Row row = table.AddRow();
            row.VerticalAlignment = VerticalAlignment.Center;
            DocumentExtensions.AddTextWrapped(DocumentExtensions.SetBold(row.Cells[0].AddParagraph(), true), member.GetOwnerName(), DefaultFont, 2.5f);
            row.Cells[0].Shading.Color = DocumentExtensions.ToMigraColor(GetPalette().GetTextColor());
            // Column 0 holds the name, so day i goes to cell i + 1.
            for (int i = 0; i < days.Count; i++)
            {
                row.Cells[i + 1].AddParagraph(MemberHelpers.BuildSummary(days[i], member, GetLayout()));
            }
            // The same layout flag that gives the HTML and Excel views a spacer row under each
            // member.
            if (GetLayout().GetEnabled())
            {
                AddBottomSeparatorRow(table);
            }
        }
    }
}
