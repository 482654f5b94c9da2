/*
 * Picks the IReportBuilder for an export by scope first, then file format, then view. An unknown
 * scope or an unsupported format throws ArgumentException. A Schedule Excel export with an
 * unmatched view throws InvalidOperationException. Schedule Html or PDF with an unmatched view
 * returns null, so callers must handle a null builder.
 */
using System;

internal static class ReportFactory
{
    public static IReportBuilder CreateReport(ExportScope type, FileFormat format, ChangeNotifier views)
    {
        switch (type)
        {
            case ExportScope.Schedule:
                return CreateScheduleReport(format, views);
            case ExportScope.WorkHours:
                return CreateWorkHoursReport(format, views);
        }

        // Reached only for scopes other than Schedule and WorkHours; the scope's name is appended
        // to the message.
        throw new ArgumentException(Strings.atg(607478945) + type.ToString());
    }

    private static IReportBuilder CreateScheduleReport(FileFormat format, ChangeNotifier views)
    {
        switch (format)
        {
            case FileFormat.Excel:
                if (views == ChangeNotifier.Standard)
                {
                    return new tf();
                }

                if (views == ChangeNotifier.ShiftView)
                {
                    return new ExcelSectionWriter();
                }

                if (views == ChangeNotifier.ShiftView2)
                {
                    return new ExcelRosterSheetWriter();
                }

                throw new InvalidOperationException(Strings.atg(607479034));
            case FileFormat.Html:
                if (views == ChangeNotifier.Standard)
                {
                    return new RowRenderer();
                }

                if (views == ChangeNotifier.ShiftView)
                {
                    return new ReportTableRenderer();
                }

                if (views == ChangeNotifier.ShiftView2)
                {
                    return new ItemMatrixRenderer();
                }

                // Unlike the Excel branch, an unmatched view here gives null instead of an
                // exception.
                return null;
            case FileFormat.PDF:
                if (views == ChangeNotifier.Standard)
                {
                    return new ReportTableSection();
                }

                if (views == ChangeNotifier.ShiftView)
                {
                    return new fh();
                }

                if (views == ChangeNotifier.ShiftView2)
                {
                    return new TableReportBuilder();
                }

                return null;
        }

        throw new ArgumentException(string.Format(Strings.atg(607479574), format, views), Strings.atg(607479645));
    }

    private static IReportBuilder CreateWorkHoursReport(FileFormat format, ChangeNotifier views)
    {
        // Work-hours reports use the view only in the error text, and only Excel and PDF have
        // builders.
        switch (format)
        {
            case FileFormat.Excel:
                return new ExcelPageWriter();

            case FileFormat.PDF:
                return new fl();

            case FileFormat.Html:
            default:
                // Html falls through to default, so an Html work-hours request throws the same
                // ArgumentException as an unknown format.
                throw new ArgumentException(string.Format(Strings.atg(607479574), format, views), Strings.atg(607479645));
        }
    }
}
