using System.Collections.Generic;

/// <summary>
/// builds the table rows of a report, one block of rows per time block
/// </summary>
internal sealed class RowBuilder : ReportBuilder
{
    //adds a heading row for each time block followed by a row for each member assigned to it
    protected override void AddBody(RosterGroup group,
        List<DayRecord> days, MigraDocCore.DocumentObjectModel.Tables.Table
        table)
    {
        var negot_assignments = MemberHelpers.GetSortedItems(group.GetHost(), GetRequest());
        var all_staff = MemberHelpers.GetSortedMembers(group);

        foreach (var negot_assignment in negot_assignments)
        {
            // When GetLayout().GetExpanded() is true, blocks with nobody assigned are dropped entirely
            // instead of getting a placeholder row.
            if (GetLayout().GetExpanded() && all_staff.TrueForAll(o => !MemberHelpers.ContainsOwnedReference(group, o, negot_assignment)))
            {
                continue;
            }
            var new_row = table.AddRow();
            {
                new_row.Cells[0].AddParagraph(string.Format("{0}-{1}",
                    negot_assignment.GetPrimaryText(), negot_assignment.GetSecondaryText())).Format.
                    Font.Bold = true;
            }
            new_row.Shading.Color = DocumentExtensions.ToMigraColor(GetPalette().GetBorderColor());
            // Spans the heading across all day columns; the table needs days.Count + 1 columns,
            // with column 0 for names.
            new_row.Cells[0].MergeRight = days.Count;

            var funded = false;
            foreach (var s in all_staff)
            {
                if (!MemberHelpers.ContainsOwnedReference(group, s, negot_assignment))
                {
                    continue;
                }
                funded = true;
                var staff_row = table.AddRow();
                DocumentExtensions.AddTextWrapped(DocumentExtensions.SetBold(staff_row.Cells[0].AddParagraph(), true),
                       s.GetOwnerName(), DefaultFont, 2.5f);
                staff_row.Cells[0].Shading.Color = MigraDocCore.DocumentObjectModel.Colors.Aquamarine;
                staff_row.VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;
                // Cell index is offset by one from the day index because column 0 holds the member
                // name.
                for (var index = 1; index <= days.Count; index++)
                {
                    staff_row.Cells[index].AddParagraph(MemberHelpers.BuildLabel(days[index - 1], s, negot_assignment, GetLayout()));
                }
            }
            // A shaded spanning row marks a block that has nobody assigned.
            if (!funded)
            {
                var new_one_row = table.AddRow();
                {
                    new_one_row.Shading.Color =
                        DocumentExtensions.ToMigraColor(GetPalette().GetFooterColor());
                    new_one_row.Cells[0].MergeRight = days.Count;
                }
            }
        }
    }
}
