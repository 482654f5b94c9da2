/*
 * Writes roster groups to an indented XML file at the request's output path. Export stores the
 * request, palette and layout, makes sure each group's shifts are prepared, and calls WriteGroup
 * for it. WriteGroup writes an Agreement holding one Period per sorted session. Each Period
 * contains an Emps section from WriteEntries and a TimeOff section from WriteTimeOff, and both
 * take their PointsWorked value from a metrics array computed once per group. Export returns a
 * newly constructed ValidationReport.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using SOLMERENRoster.Properties;

internal sealed class XmlExporter : ReportBase2
{
    private Document2 host;
    private ReportRequest document;
    private ColorScheme catalog;
    private SessionOptions options;

    protected ReportRequest GetDocument()
    {
        return this.document;
    }
    private void SetDocument(ReportRequest value)
    {
        this.document = value;
    }
    protected ColorScheme GetCatalog()
    {
        return this.catalog;
    }
    private void SetCatalog(ColorScheme value)
    {
        this.catalog = value;
    }
    protected SessionOptions GetOptions()
    {
        return this.options;
    }
    private void SetOptions(SessionOptions value)
    {
        this.options = value;
    }

    public ValidationReport Export(ReportRequest request)
    {
        // save initial refernces
        this.SetDocument(request);
        this.SetCatalog(request.GetPalette());
        this.SetOptions(request.GetLayout());

        // The first group is read by index before the loop, so the request must hold at least one
        // group.
        this.host = this.GetDocument().GetGroups()[0].GetHost();

        // create the export
        XmlWriterSettings xws = new XmlWriterSettings
        {
            Indent = true
        };
        // The using block disposes the writer, which flushes and closes the file even if writing
        // throws partway through.
        using (XmlWriter xw = XmlWriter.Create(request.GetOutputPath(), xws))
        {
            xw.WriteStartDocument();
            xw.WriteStartElement("SpreadToDoc");

            // loop through each agreement
            foreach (RosterGroup group in request.GetGroups())
            {
                // ensure that the code has been completely loaded
                if (!group.HasShifts())
                {
                    // Groups without shifts are prepared first, so WriteEntries has shift days to
                    // read. Groups that already have shifts are left as they are.
                    PayCalculator.PrepareRosterRules(group);
                }

                // export the agreement
                this.WriteGroup(group, xw);
            }

            // close all
            xw.WriteEndElement();
            xw.WriteEndDocument();
        }

        // done
        return new ValidationReport();
    }

    private void WriteGroup(RosterGroup group, XmlWriter writer)
    {
        writer.WriteStartElement("Agreement");
        writer.WriteAttributeString("Id", group.GetName());
        writer.WriteAttributeString("StartDate", DateTimeExtensions.ToFormattedDate(group.GetFirstDate(), DateFormat.Export));
        writer.WriteStartElement("Periods");

        // get all teams
        List<WorkspaceSession> sessions = MemberHelpers.GetSortedMembers(group);
        // The metrics are keyed by each session's owner. Index 0 feeds the Emps PointsWorked and
        // index 1 feeds the TimeOff one. An owner missing from the dictionary makes the indexer
        // throw.
        Dictionary<ReportFilter, float[]> metrics = MemberHelpers.ComputeMetrics(this.GetDocument(), group);

        foreach (WorkspaceSession session in sessions)
        {
            writer.WriteStartElement("Period");
            writer.WriteAttributeString("AllowedPointsMinimum", session.GetOwner().GetTitle());
            writer.WriteAttributeString("AllowedPointsMaximum", session.GetOwner().GetLastName());
            writer.WriteAttributeString("RequiredPoints", session.GetOwner().GetOwnerName());
            this.WriteEntries(session, metrics[session.GetOwner()][0], group, writer);
            this.WriteTimeOff(session, metrics[session.GetOwner()][1], group, writer);
            writer.WriteEndElement();
        }

        // close all
        writer.WriteEndElement();
        writer.WriteEndElement();
    }

    private void WriteTimeOff(WorkspaceSession session, float points, RosterGroup group, XmlWriter writer)
    {
        writer.WriteStartElement("TimeOff");
        // The invariant culture keeps the decimal point, so 7.5 is written as "7.5"
        // under any language.
        writer.WriteAttributeString("PointsWorked", points.ToString(CultureInfo.InvariantCulture));

        // loop through sets
        foreach (Booking booking in session.GetOwner().GetFilteredItems())
        {
            // rule out any time off outside agreement period
            if (booking.GetEnd().Date < group.GetFirstDate())
            {
                // A booking is kept whenever it overlaps the group's range at all. With a group
                // covering days 10 to 20, a booking for days 8 to 11 passes, because it ends on
                // day 11, not before day 10, and starts on day 8, not after day 20. A booking for
                // days 21 to 22 is skipped by the second test.
                continue;
            }
            else if (booking.GetStart().Date > group.GetLastDate())
            {
                continue;
            }

            // add
            writer.WriteStartElement("Time");
            writer.WriteAttributeString("Name", booking.GetEntry().GetPrimaryText());
            // The Hours fields use the shared export date format and the Days fields use the
            // resource format string, so the same start and end are written in two forms.
            writer.WriteAttributeString("Hours", DateTimeExtensions.ToFormattedDate(booking.GetStart(), DateFormat.Export));
            writer.WriteAttributeString("HoursEnd", DateTimeExtensions.ToFormattedDate(booking.GetEnd(), DateFormat.Export));
            writer.WriteAttributeString("Days", booking.GetStart().ToString(Resources.ExportDateFormat));
            writer.WriteAttributeString("DaysEnd", booking.GetEnd().ToString(Resources.ExportDateFormat));
            writer.WriteEndElement();
        }

        // close
        writer.WriteEndElement();
    }

    private void WriteEntries(WorkspaceSession session, float points, RosterGroup group, XmlWriter writer)
    {
        writer.WriteStartElement("Emps");
        writer.WriteAttributeString("PointsWorked", points.ToString(CultureInfo.InvariantCulture));

        // get a list of all assigned activities
        foreach (DayRecord day in group.GetShifts())
        {
            // get sorted entry list
            List<Booking2> entries = new List<Booking2>(day.GetAllEntries());
            // The entries from both lists are joined into one list. Only those that have an entry
            // for this session's owner are kept.
            entries.AddRange(day.GetActiveEntries());
            IEnumerable<Booking2> filtered = entries.Where(u => u.HasEntryFor(session.GetOwner()));
            // Entries are sorted by the start of the owner's window, so FindWindow must return a
            // window for every kept entry. OrderBy is stable, so entries with equal starts keep
            // their list order.
            List<Booking2> ordered = filtered.OrderBy(u => session.GetOwnerRoot().FindWindow(u).GetStart()).ToList();

            // loop through all
            foreach (Booking2 entry in ordered)
            {
                // locate details
                TimeWindow window = session.GetOwnerRoot().FindWindow(entry);

                // go
                writer.WriteStartElement("Emp");
                // Each Emp repeats its day's formatted date, because entries from every shift day
                // are written flat under one Emps element.
                writer.WriteAttributeString("Wsp", day.FormatDate(DateFormat.Export));
                writer.WriteAttributeString("CoverCode", window.FormatRange());
                writer.WriteAttributeString("LeaveInd", window.IsOnDayOf(day) ? "N" : "Y");
                writer.WriteAttributeString("EmployeeNumber", entry.GetTitle());
                writer.WriteAttributeString("StartDate", entry.GetStyle().GetPrimaryText());
                writer.WriteAttributeString("EndDate", entry.GetStyle().GetSecondaryText());
                // An entry without an owner writes an empty OrigStartDate instead of leaving the
                // attribute out, so every Emp carries the same attributes.
                writer.WriteAttributeString("OrigStartDate", entry.GetOwner() != null ? entry.GetOwner().GetPrimaryText() : string.Empty);
                writer.WriteEndElement();
            }
        }

        // close
        writer.WriteEndElement();
    }
}
