using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Collections.Generic;

sealed class ExcelSheetWriter : ExcelSectionWriter
{
  /// <summary>
  /// Writes one heading row per time block, then one row per member scheduled to it, starting three
  /// rows below rowNumber. Returns the first row after the body.
  /// </summary>
  protected override int WriteBody(RosterGroup group, List<DayRecord> days, int rowNumber)
  {
    List<TimeBlock> list = MemberHelpers.GetSortedItems(template, GetRequest());
    List<WorkspaceSession> members = MemberHelpers.GetSortedMembers(group);
    // With 7 days this gives 8 columns: the name column plus one per day.
    int numberOfColumnsToFill = 2 + (days.Count - 1);         // Set the number of columns to fill to be a column for the names and then a column for each day.
    int columnPosition = 2;
    int excelPageLinePosition = rowNumber + 3;

    foreach (TimeBlock currentBlock in list)
    {
      // Skip the block when the layout asks for it and nobody is scheduled to it.
      if (GetPageLayout().GetExpanded() && members.TrueForAll(member => !MemberHelpers.ContainsOwnedReference(group, member, currentBlock)))
      {
        continue;
      }

      ExcelRange currentCell = worksheet.Cells[excelPageLinePosition, 1];
      currentCell.Style.Numberformat.Format = ResourceStrings.grv(2000301890);
      currentCell.Value = string.Format(ResourceStrings.grv(2000301920), currentBlock.GetPrimaryText(), currentBlock.GetSecondaryText());

      // Now format the heading line and merge all cells together.
      currentCell = GetCellRange(excelPageLinePosition, 1, excelPageLinePosition, numberOfColumnsToFill);

      ExcelRangeExtensions.SetFillColor(currentCell, GetColorScheme().GetBorderColor());
      SetOutsideBorder(currentCell, ExcelBorderStyle.Thin);
      currentCell.Style.Font.Bold = true;
      ExcelRangeExtensions.MergeRange(currentCell);

      excelPageLinePosition++;         // Increment excel line count as we have written to this page.

      // Stays false when no member holds this block, which triggers the filler row below.
      bool hasFinished = false;

      foreach (WorkspaceSession currentMember in members)
      {
        if (MemberHelpers.ContainsOwnedReference(group, currentMember, currentBlock))
        {
          hasFinished = true;
          columnPosition = 1;

          worksheet.Cells[excelPageLinePosition, columnPosition].Value = currentMember.GetOwnerName();

          // Write the member name in bold.
          currentCell = GetCellRange(excelPageLinePosition, 1, excelPageLinePosition, 1);
          currentCell.Style.Font.Bold = true;

          columnPosition = 2;         // Column position must begin on second column as first column is for the name.

          foreach (DayRecord currentDay in days)
          {
            worksheet.Cells[excelPageLinePosition, columnPosition].Style.Numberformat.Format = ResourceStrings.grv(2000301890);

            worksheet.Cells[excelPageLinePosition, columnPosition].Value =               // Write the shift text.
              MemberHelpers.BuildLabel(currentDay, currentMember, currentBlock, GetPageLayout());

            worksheet.Cells[excelPageLinePosition, columnPosition].Style.Font.Size = 9f;

            columnPosition++;
          }

          // columnPosition has already moved one past the last day, so subtracting one ends the
          // range on the last day column.
          currentCell = GetCellRange(excelPageLinePosition, 1, excelPageLinePosition, columnPosition - 1);

          SetOutsideBorder(currentCell, ExcelBorderStyle.Thin);
          currentCell.Style.WrapText = true;

          // Align the cells to the center.
          currentCell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
          currentCell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

          ExcelRangeExtensions.SetFillColor(GetCellRange(excelPageLinePosition, 1, excelPageLinePosition, 1), GetColorScheme().GetTextColor());

          excelPageLinePosition++;         // Increment excel line count as we have written to this page.
        }
      }

      // Write an empty line as nobody is scheduled to this block.
      if (hasFinished == false)
      {
        // Only reached when the block was not skipped above, so an empty block still gets a
        // filled, bordered row.
        currentCell = GetCellRange(excelPageLinePosition, 1, excelPageLinePosition, numberOfColumnsToFill);

        ExcelRangeExtensions.SetFillColor(currentCell, GetColorScheme().GetFooterColor());
        SetOutsideBorder(currentCell, ExcelBorderStyle.Thin);

        excelPageLinePosition++;
      }
    }

    // Write vertical day borders to spreadsheet.
    columnPosition = 2;
    foreach (DayRecord currentDay in days)
    {
      // The range starts at rowNumber rather than the first heading, so each day border also spans
      // the three rows above it.
      ExcelRange currentCell = GetCellRange(rowNumber, columnPosition, excelPageLinePosition - 1, columnPosition);
      SetOutsideBorder(currentCell, ExcelBorderStyle.Thin);
      columnPosition++;
    }

    // Set the width of the name column.
    ExcelRange nameColumnCell = GetCellRange(excelPageLinePosition, 1, excelPageLinePosition, 1);
    // The range is only used to reach the worksheet. The width applies to the whole first column.
    nameColumnCell.Worksheet.Column(1).Width = ReportBase3.RoundTime(GetRequest().GetLayout().GetPosition());

    return excelPageLinePosition;
  }
}
