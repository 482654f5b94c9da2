/*
 * Maps a report kind, an export format and a view onto one concrete ReportBase2 writer. Create
 * dispatches on the report kind to one private helper per kind, and each helper then picks a
 * writer by format. Only the Schedule helper also looks at the view, and only for Excel, Html and
 * PDF. Each call constructs a fresh writer with new, and a combination with no writer throws
 * instead of returning null.
 */
using System;

internal static class ReportFactory
{
    /// <summary>
    /// constructs a export provider for a project
    /// </summary>
    /// <param name="type">the type of project so we know what impl to use</param>
    /// <param name="output">the type of file we want to output</param>
    /// <param name="view">For the ShiftViews: the one which specified the time units/rows</param>
    /// <returns>the provider for the project and the desired file</returns>
    /// <exception cref="ArgumentException">if there's no export provider for a project, or category is wrong</exception>
    public static ReportBase2 Create(ReportKind type, ExportFormat output, ViewKind view)
    {
        // Unknown kinds throw ArgumentException here. The view is passed through unchecked, so an
        // unsupported view surfaces as an exception from the helper rather than from this switch.
        switch (type)
        {
            case ReportKind.Schedule:
                return CreateScheduleWriter(output, view);
            case ReportKind.WorkHours:
                return CreateWorkHoursWriter(output, view);
            case ReportKind.Leave:
                return CreateLeaveWriter(output, view);
            case ReportKind.Coverage:
                return CreateCoverageWriter(output, view);
            default:
                throw new ArgumentException("Dont have export provider for " + type);
        }
    }

    /// <summary>
    /// helper method to avoid too many indents etc
    /// </summary>
    /// <param name="output">given output</param>
    /// <param name="view">given view</param>
    /// <returns>a schedule export provider</returns>
    private static ReportBase2 CreateScheduleWriter(ExportFormat output, ViewKind view)
    {
        switch (output)
        {
            case ExportFormat.Excel:
                // Excel is the only format that supports DayView and ScheduleView. An unmatched
                // view throws InvalidOperationException, whereas Html and PDF throw
                // NotImplementedException for theirs, so a caller catching only one of these types
                // will miss the other.
                switch (view)
                {
                    case ViewKind.EmployeesView:
                        return new ExcelRowWriter();
                    case ViewKind.ShiftView:
                        return new ExcelSheetWriter();
                    case ViewKind.ShiftView2:
                        return new ExcelTableWriter();
                    case ViewKind.DayView:
                        return new ExcelScheduleWriter();
                    case ViewKind.ScheduleView:
                        return new TimetableSheetWriter();
                    default:
                        throw new InvalidOperationException("Didn't use a view-appropriate output type");
                }

            case ExportFormat.Html:
                // For example, Html with DayView falls to the default branch and throws with the
                // message "Html cannot be exported to DayView".
                switch (view)
                {
                    case ViewKind.EmployeesView:
                        return new HtmlRowWriter();
                    case ViewKind.ShiftView:
                        return new DayReportRenderer();
                    case ViewKind.ShiftView2:
                        return new ScheduleReportWriter();
                    default:
                        throw new NotImplementedException(output.ToString() + " cannot be exported to " + view.ToString());
                }

            case ExportFormat.PDF:
                switch (view)
                {
                    case ViewKind.EmployeesView:
                        return new TableSectionFiller();
                    case ViewKind.ShiftView:
                        return new RowBuilder();
                    case ViewKind.ShiftView2:
                        return new DocumentTableFiller();
                    default:
                        throw new NotImplementedException(output.ToString() + " cannot be exported to " + view.ToString());
                }

            // Xml returns an XmlExporter for every view, with no inner switch, unlike the other
            // formats.
            case ExportFormat.Xml:
                return new XmlExporter();
            default:
                // The second argument sets the exception's ParamName to "output", because the
                // format, not the view, is treated as the bad input.
                throw new ArgumentException("Couldn't select file format for " + output + " given " + view, "output");
        }
    }

    /// <summary>
    /// Work hours ignore the view when choosing; it only appears in the error message. Excel and
    /// PDF are supported, while Html and Xml fall to the default and throw.
    /// </summary>
    private static ReportBase2 CreateWorkHoursWriter(ExportFormat output, ViewKind view)
    {
        switch (output)
        {
            case ExportFormat.Excel:
                return new ExcelExporter();
            case ExportFormat.PDF:
                return new ColorTableWriter();
            default:
                throw new ArgumentException("Couldn't select file format for " + output + " given " + view, "output");
        }
    }

    /// <summary>
    /// Leave reports exist only as Html; any other format throws ArgumentException, whatever the
    /// view.
    /// </summary>
    private static ReportBase2 CreateLeaveWriter(ExportFormat output, ViewKind view)
    {
        switch (output)
        {
            case ExportFormat.Html:
                return new CalendarReportBuilder();
            default:
                throw new ArgumentException("Couldn't select file format for " + output + " given " + view, "output");
        }
    }

    /// <summary>
    /// Coverage reports likewise support only Html, and the view never affects the choice.
    /// </summary>
    private static ReportBase2 CreateCoverageWriter(ExportFormat output, ViewKind view)
    {
        switch (output)
        {
            case ExportFormat.Html:
                return new TimetableHtmlRenderer();
            default:
                throw new ArgumentException("Couldn't select file format for " + output + " given " + view, "output");
        }
    }
}
