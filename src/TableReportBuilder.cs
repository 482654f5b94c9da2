/*
 * Fills a MigraDoc PDF table with one title column plus one column per day, and one row group per
 * schedule entry in sorted order. An entry with a pending item on any day gets two rows: the first
 * for the pending items and the second for its regular items. Every row is followed by a shaded
 * separator row. Each day cell lists the employees whose time range falls on that day, with an
 * optional binding label and times, shaded in the item's color.
 */
using System.Collections.Generic;
using System.Linq;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

sealed class TableReportBuilder : RosterPdfReportBase
{
    protected override void PopulateTable(Folder folder, List<DayRecord> days, Table table)
    {
        // The entries are copied into a new list, so sorting does not reorder the navigator's own
        // collection.
        var entries = new List<ScheduleEntry>(folder.Navigator().GetEntries());
        entries.Sort(AssignmentComparer.CompareAssignments);

        foreach (ScheduleEntry entry in entries)
        {
            ScheduleEntry target = entry;
            bool hasPendingRow = false;

            // Matches pending items to this entry by reference through Theme(), and stops at the
            // first day that has one.
            foreach (DayRecord day in days)
            {
                if (day.GetPendingEntries().Exists(item => ReferenceEquals(item.Theme(), target)))
                {
                    hasPendingRow = true;
                    break;
                }
            }

            // In a two-row entry, row 0 shows pending items and gets a title suffix; row 1, or the
            // only row, shows the item found by FindEntryByKey.
            int rowCount = hasPendingRow ? 2 : 1;
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                Row row = table.AddRow();
                string rowTitle = target.GetName();
                if (hasPendingRow && rowIndex == 0)
                    rowTitle += Strings.Get(607479145);

                DocumentExtensions.AddFittedText(
                    DocumentExtensions.SetBold(row.Cells[0].AddParagraph(), true),
                    rowTitle, DefaultFont, 2.5f);
                row.Cells[0].Shading.Color = DocumentExtensions.ToMigraDoc(GetPalette().HeaderColor());
                row.VerticalAlignment = VerticalAlignment.Center;

                // Column 0 holds the title, so the Nth day goes in column N. The counter is
                // incremented before the null check, so days without an item still keep their
                // column.
                int column = 0;
                foreach (DayRecord day in days)
                {
                    column++;
                    TrackedItem item;
                    if (hasPendingRow && rowIndex == 0)
                        item = day.GetPendingEntries().FirstOrDefault(candidate => ReferenceEquals(candidate.Theme(), target));
                    else
                        item = day.FindEntryByKey(target);

                    if (item == null)
                        continue;

                    Paragraph paragraph = row.Cells[column].AddParagraph();
                    bool bindingWritten = false;
                    // The binding label is written at most once per cell, before the first
                    // employee whose range is on this day.
                    bool showBinding = GetPageOptions().ShowBindingLabels() && item.Binding() != null;
                    int index = 0;

                    foreach (StaffRoster roster in item.Children())
                    {
                        TimeRange range = roster.GetConflicts().GetRange(item);
                        // Children whose range is on another day add no text to the cell.
                        if (!range.IsOnDayOf(day))
                            continue;

                        if (!bindingWritten && showBinding)
                        {
                            paragraph.AddText(string.Format(Strings.Get(607479185), item.Binding().GetLabel()));
                            bindingWritten = true;
                        }

                        DocumentExtensions.AddFormattedFittedText(paragraph, roster.GetEmployeeName(), DefaultFont, TextFormat.Bold, 2.2f);

                        if (!GetRequest().GetOptions().HideTimes())
                            paragraph.AddText(Strings.Get(607515660) + range.FormatRange());

                        if (index++ != item.Children().Count)
                            paragraph.AddChar('\n');
                    }

                    // The cell is shaded and centered even when no child's range fell on this day.
                    row[column].Shading.Color = DocumentExtensions.ToMigraDoc(item.GetDisplayColor());
                    row.Cells[column].Format.Alignment = ParagraphAlignment.Center;
                }

                // MergeRight = days.Count joins the first cell with every day cell to its right.
                // For example, with 7 days the separator spans all 8 columns.
                Row separator = table.AddRow();
                separator.Shading.Color = DocumentExtensions.ToMigraDoc(GetPalette().SeparatorColor());
                separator[0].MergeRight = days.Count;
            }
        }
    }
}
