/*
 * Imports roster data into a Document2, either from a headerless CSV file of one DataKind or from
 * an XML file that holds all kinds at once, and turns each valid row into an edit command or
 * change set that is run immediately. ImportFile reads CSV records, checks each record's field
 * count against src_fieldCounts, hands the record to one per-kind method and adds one cell per
 * record to a ReportSection2. For DataKind.Xml it delegates to ImportXml, which first parses every
 * element into a private row holder and then processes locations, shifts, employees and
 * constraints in that order. The per-row methods return an empty string on success or an error
 * message, and they catch DetailedException themselves. One bad row therefore does not stop the
 * rest, except that a CSV record with the wrong field count ends the read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using LumenWorks.Framework.IO.Csv;

internal sealed partial class DataImporter : ImporterBase
{
    /// <summary>
    /// Expected number of CSV fields for each DataKind. ImportFile compares every record's
    /// FieldCount with this value and sizes the row array from it. DataKind.Xml has no entry
    /// because XML input never reaches the lookup. Any other kind without an entry makes the
    /// indexer throw KeyNotFoundException, which ImportFile does not catch.
    /// </summary>
    private Dictionary<DataKind, int> src_fieldCounts;

    /// <summary>
    /// Fills the field-count table. Each count is the highest column index its importer reads plus
    /// one. For example, importEmployee reads ss[0] to ss[11], so Employees expects 12, and
    /// importShiftTypes reads ss[0] to ss[6], so ShiftTypes expects 7.
    /// </summary>
    public DataImporter()
    {
        src_fieldCounts = new Dictionary<DataKind, int>();
        {
            src_fieldCounts.Add(DataKind.Employees, 12);
            src_fieldCounts.Add(DataKind.Locations, 3);
            src_fieldCounts.Add(DataKind.ShiftTypes, 7);
            src_fieldCounts.Add(DataKind.PreferredShiftsConstraints, 3);
        }
    }

    /// <summary>
    /// Routes the ImporterBase entry point to ImportFile unchanged, so both paths share the same
    /// report building and IOException handling.
    /// </summary>
    ValidationReport ImporterBase.Import(string path, DataKind kind, Document2 document) => ImportFile(path, kind, document);

    /// <summary>
    /// Returns a ValidationReport in every handled case. For XML it wraps ImportXml's section. For
    /// CSV it wraps a section with one cell per record read. On an IOException it holds only an
    /// error entry and no section. Row numbers in CSV cells are one-based (CurrentRecordIndex + 1),
    /// so the third record is reported as 3.
    /// </summary>
    public ValidationReport ImportFile(string filepath, DataKind instrType, Document2 document)
    {
        CsvReader reader = null;
        ValidationReport report = new ValidationReport();
        ReportSection2 section = new ReportSection2();
        {
            try
            {
                // XML is checked first because DataKind.Xml has no entry in src_fieldCounts.
                // ImportXml handles malformed XML itself. A missing file raises
                // FileNotFoundException, which is an IOException and lands in the catch below.
                if (instrType == DataKind.Xml)
                {
                    report.SetContext(ImportXml(filepath, document));
                    return report;
                }

                // Configures a headerless reader: comma delimiter, double-quote quoting, backslash
                // escape, '#' as the comment character, and trimming of every value, so ' Smith '
                // arrives as 'Smith'.
                CsvReader csvReader = new CsvReader(new StreamReader(filepath), false, ',', '"', '\\', '#', ValueTrimmingOptions.All);
                reader = csvReader;
                try
                {
                    // A missing field is treated as a parse error, and on a parse error the reader
                    // advances to the next line. The loop below inspects ParseErrorFlag and null
                    // fields to report such rows.
                    reader.MissingFieldAction = MissingFieldAction.ParseError;
                    reader.DefaultParseErrorAction = ParseErrorAction.AdvanceToNextLine;
                    while (reader.ReadNextRecord())
                    {
                        // Counts every record read, including failed ones. The counter raised at
                        // the end of the loop counts only successes. For five records with two
                        // failures, this counter ends at 5 and the other at 3.
                        section.SetSectionId(section.GetSectionId() + 1);
                        // A record whose field count differs from the expected count is reported
                        // once, and break ends the loop, so no later record is imported. Rows
                        // already applied stay applied. The message receives the actual and
                        // expected counts, for example 4 and 3 for a Locations file.
                        if (reader.FieldCount != src_fieldCounts[instrType])
                        {
                            section.AddCell((int)reader.CurrentRecordIndex + 1,
                                string.Empty,
                                    LocalizedText.LookupText(ResourceStrings.decode(2000338389), false,
                                        new string[] { reader.FieldCount.ToString(), src_fieldCounts[instrType].ToString() }),
                                    null);
                            break;
                        }

                        // Sizing the array from the table lets each importer index fixed positions
                        // such as ss[11] without checking the length.
                        string[] rowData = new string[src_fieldCounts[instrType]];
                        reader.CopyCurrentRecordTo(rowData, 0);
                        // A row with a parse error or a null field is reported with the number of
                        // non-null fields against the expected count, for example 10 and 12 for
                        // Employees. continue skips only that row, so the rest of the file is
                        // still read.
                        if (reader.ParseErrorFlag || rowData.Any(x => x == null))
                        {
                            var dataRequiredCount = rowData.Where(x => x != null).ToList().Count;
                            section.AddCell((int)reader.CurrentRecordIndex + 1,
                                string.Empty,
                                    LocalizedText.LookupText(ResourceStrings.decode(2000338389), false,
                                        new string[] { dataRequiredCount.ToString(), src_fieldCounts[instrType].ToString() }),
                                    null);
                            continue;
                        }

                        // colIndex picks the column used as the row's label in the report. It is
                        // column 2 for employees, which importEmployee validates as the role name,
                        // and column 0 for every other kind.
                        string errMsg = string.Empty;
                        int colIndex = 0;
                        switch (instrType)
                        {
                            case DataKind.Employees:
                                colIndex = 2;
                                errMsg = importEmployee(rowData, document);
                                break;
                            case DataKind.Locations:
                                colIndex = 0;
                                errMsg = importLocations(rowData, document);
                                break;
                            case DataKind.ShiftTypes:
                                colIndex = 0;
                                errMsg = importShiftTypes(rowData, document);
                                break;
                            case DataKind.PreferredShiftsConstraints:
                                colIndex = 0;
                                errMsg = importConstraint(rowData, document);
                                break;
                        }

                        // Every processed row gets a cell, with an empty message when the import
                        // succeeded. reader[colIndex] is the raw trimmed field, not the validated
                        // value.
                        section.AddCell((int)reader.CurrentRecordIndex + 1, reader[colIndex], errMsg, null);

                        if (StringExtensions.IsBlank(errMsg)) // If there were no errors..
                        {
                            section.SetSectionIndex(section.GetSectionIndex() + 1);
                        }
                    }
                }
                finally
                {
                    // Disposing in finally closes the file even when an importer or the reader
                    // throws, before the IOException handler or the caller sees the exception.
                    reader.Dispose();
                }

                // The section is attached only after the loop ends, so an IOException during
                // reading leaves the report without any per-row cells.
                report.SetContext(section);
            }
            catch (IOException e)
            {
                // The exception is logged and turned into a report error instead of propagating,
                // so the caller still gets a report for file-access failures.
                ErrorLog.LogException(e);
                report.AddErrorWithArgs(ResourceStrings.decode(2000338375), new string[] { ResourceStrings.decode(2000336770) });
            }
            return report;
        }
    }

    /// <summary>
    /// Loads the whole XML file and projects each matched element into a row holder. It then
    /// validates and applies the rows kind by kind, adding one flagged cell per row. A malformed
    /// document yields a section whose title is the parser's message and which has no cells. Row
    /// numbers here are zero-based positions within each element list, unlike the one-based CSV
    /// record numbers.
    /// </summary>
    public ReportSection2 ImportXml(string filepath, Document2 document)
    {
        ReportSection2 report = new ReportSection2();
        XDocument xml = null;
        // Read once before parsing and passed to checkXmlEmpConstraint for every constraint row.
        RosterGroup hrManager = document.GetGroup();
        try
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are rejected, and the null resolver keeps the reader from fetching any external
            // resource. A document that contains a DOCTYPE fails with XmlException and goes to the
            // handler below.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            // Whitespace-only text nodes are not loaded, so the element text read through p.Value
            // for shift rows does not pick up indentation between child elements.
            settings.IgnoreWhitespace = true;
            using (XmlReader xmlReader = XmlReader.Create(filepath, settings))
            {
                xml = XDocument.Load(xmlReader);
            }
        }
        catch (XmlException exception)
        {
            report.SetTitle(exception.Message);
            ErrorLog.LogException(exception);
            return report;
        }

        // Select the top nodes from the Xml file.
        List<EmployeeRow> xmlEmployees = xml.XPathSelectElements(ResourceStrings.decode(2000338417))
                                                .Select((p, i) =>
                                                {
                                                    // Casting an absent attribute to string gives null
                                                    // rather than throwing, so missing attributes reach
                                                    // the validators as null. i is the element's
                                                    // zero-based position among the employee matches and
                                                    // becomes its row number.
                                                    EmployeeRow row = new EmployeeRow();
                                                    row.SetId((string)p.Attribute(ResourceStrings.decode(2000337485)));
                                                    row.SetFirstName((string)p.Attribute(ResourceStrings.decode(2000337528)));
                                                    row.SetLastName((string)p.Attribute(ResourceStrings.decode(2000337519)));
                                                    row.SetEmail((string)p.Attribute(ResourceStrings.decode(2000337311)));
                                                    row.SetPhone((string)p.Attribute(ResourceStrings.decode(2000337289)));
                                                    row.SetAddress((string)p.Attribute(ResourceStrings.decode(2000337337)));
                                                    row.SetTitle((string)p.Attribute(ResourceStrings.decode(2000337325)));
                                                    row.SetRowNumber(i);
                                                    return row;
                                                }).ToList();

        List<LocationRow> xmlLocations = xml.XPathSelectElements(ResourceStrings.decode(2000338207))
                                                .Select((p, i) =>
                                                {
                                                    // Location name and code are read from the same
                                                    // attribute names as the employee id and first name.
                                                    // The third value is read as the description.
                                                    LocationRow row = new LocationRow();
                                                    row.SetName((string)p.Attribute(ResourceStrings.decode(2000337485)));
                                                    row.SetCode((string)p.Attribute(ResourceStrings.decode(2000337528)));
                                                    row.SetDescription((string)p.Attribute(ResourceStrings.decode(2000337372)));
                                                    row.SetRowNumber(i);
                                                    return row;
                                                }).ToList();

        List<ShiftTypeRow> xmlShifts = xml.XPathSelectElements(ResourceStrings.decode(2000338263))
                                                .Select((p, i) =>
                                                {
                                                    // Name and code come from attributes. The note is
                                                    // the element's text content, which is an empty
                                                    // string, not null, when the element has no text.
                                                    ShiftTypeRow row = new ShiftTypeRow();
                                                    row.SetName((string)p.Attribute(ResourceStrings.decode(2000337485)));
                                                    row.SetCode((string)p.Attribute(ResourceStrings.decode(2000337528)));
                                                    row.SetNote(p.Value);
                                                    row.SetRowNumber(i);
                                                    return row;
                                                }).ToList();

        List<ConstraintRow> xmlEmployeeConstraints = xml.XPathSelectElements(ResourceStrings.decode(2000338303))
                                                .Select((p, i) =>
                                                {
                                                    // Reads four attributes, then turns each nested
                                                    // child element into a ConstraintItemRow. Each item
                                                    // is numbered by its zero-based position within its
                                                    // own parent, so numbering restarts at 0 under every
                                                    // constraint.
                                                    ConstraintRow row = new ConstraintRow();
                                                    row.SetName((string)p.Attribute(ResourceStrings.decode(2000337352)));
                                                    row.SetTeamName((string)p.Attribute(ResourceStrings.decode(2000337406)));
                                                    row.SetNote((string)p.Attribute(ResourceStrings.decode(2000337519)));
                                                    row.SetDay((string)p.Attribute(ResourceStrings.decode(2000337311)));
                                                    row.SetRowNumber(i);
                                                    // ToArray fixes the items when the row is built.
                                                    // With no matching children the array is empty,
                                                    // never null.
                                                    row.SetItems(p.Elements(ResourceStrings.decode(2000337380)).Select((q, j) =>
                                                    {
                                                        ConstraintItemRow item = new ConstraintItemRow();
                                                        item.SetName((string)q.Attribute(ResourceStrings.decode(2000338525)));
                                                        item.SetValue((string)q.Attribute(ResourceStrings.decode(2000337180)));
                                                        item.SetRowNumber(j);
                                                        return item;
                                                    }).ToArray());
                                                    return row;
                                                }).ToList();

        string errMsg;
        bool isOK;
        // Locations go through checkXmlLocation, which validates them against the document's
        // ColoredSlot list and runs a PropertyEditCommand. Each outcome becomes a cell flagged by
        // whether the message is blank.
        foreach (LocationRow chLoc in xmlLocations)
        {
            errMsg = checkXmlLocation(chLoc.GetName(), chLoc.GetCode(), chLoc.GetDescription(), document);
            isOK = StringExtensions.IsBlank(errMsg);

            // A missing name is shown as an empty label rather than null. The last argument is a
            // localized category label shared by all location cells.
            report.AddCellWithFlag(chLoc.GetRowNumber(), chLoc.GetName() ?? string.Empty, errMsg, isOK,
                LocalizedText.LookupTextOther(ResourceStrings.decode(2000338090), new string[0]));
        }

        // Shift rows pass name, code and note to the four-argument importLocations overload. That
        // overload treats them as id, name and free-text third value, validates them against the
        // LabelStyle list and runs a RosterEditCommand.
        foreach (ShiftTypeRow chShift in xmlShifts)
        {
            errMsg = importLocations(chShift.GetName(), chShift.GetCode(), chShift.GetNote(), document);
            isOK = StringExtensions.IsBlank(errMsg);

            report.AddCellWithFlag(chShift.GetRowNumber(), chShift.GetName() ?? string.Empty, errMsg, isOK,
                LocalizedText.LookupTextOther(ResourceStrings.decode(2000338132), new string[0]));
        }

        // Employee attributes go positionally into the eight-argument importShiftTypes overload:
        // id as id, first name as name, last name and email as start and end times, address as the
        // same-day flag, title as the location name and phone as the priority text. Each value
        // must pass the check for its position for the row to succeed.
        foreach (EmployeeRow chEmployee in xmlEmployees)
        {
            errMsg = importShiftTypes(chEmployee.GetId(), chEmployee.GetFirstName(), chEmployee.GetLastName(), chEmployee.GetEmail(), chEmployee.GetAddress(), chEmployee.GetTitle(), chEmployee.GetPhone(), document);
            isOK = StringExtensions.IsBlank(errMsg);

            report.AddCellWithFlag(chEmployee.GetRowNumber(),
                    chEmployee.GetId() ?? string.Empty, errMsg, isOK,
                    LocalizedText.LookupTextOther(ResourceStrings.decode(2000338118), new string[0]));
        }

        // Constraints run last, after the earlier loops have applied their commands. They are
        // checked against the RosterGroup read before parsing.
        foreach (ConstraintRow chEmpConstraint in xmlEmployeeConstraints)
        {
            errMsg = checkXmlEmpConstraint(chEmpConstraint, hrManager);
            isOK = StringExtensions.IsBlank(errMsg);

            report.AddCellWithFlag(chEmpConstraint.GetRowNumber(),
                chEmpConstraint.GetName(), errMsg, isOK,
                LocalizedText.LookupTextOther(ResourceStrings.decode(2000338160), new string[0]));
        }

        return report;
    }

    /// <summary>
    /// Validates one XML constraint for a group member on a single day. If every check passes, it
    /// applies one ChangeSet: the member's availability window for that day plus enable or disable
    /// changes for that day's active bookings. Any failing check returns its message before Begin,
    /// so nothing from the row is applied. The row's name holds the owner name, its team name the
    /// ISO date, its note the start time and its day the end time.
    /// </summary>
    private string checkXmlEmpConstraint(ConstraintRow xnode, RosterGroup dbManager)
    {
        DateTime start_time, end_time;

        dbManager.GetHost();
        try
        {
            string ownerName = new StringValidator(xnode.GetName(), ResourceStrings.decode(2000338146)).ForbidEmpty().ForbidSubstring().MaxLength(20).GetValue();
            // The owner lookup is an exact, case-sensitive comparison, unlike the lower-cased
            // lookups in the other import methods. The first match wins.
            WorkspaceSession session = dbManager.GetEntries().FirstOrDefault(x => x.GetOwnerName() == ownerName);
            if (session == null)
            {
                return string.Format(ResourceStrings.decode(2000338156), ownerName);
            }

            // Each day's date is formatted as an ISO date and compared as text, so the row's value
            // must match that format exactly to be found.
            DayRecord day = dbManager.GetShifts().FirstOrDefault(x => DateTimeExtensions.ToFormattedDate(x.GetDate(), DateFormat.IsoDate) == xnode.GetTeamName());
            if (day == null)
            {
                return string.Format(ResourceStrings.decode(2000337934), xnode.GetTeamName());
            }

            // Both times are limited to five characters and then parsed with one exact format
            // under the invariant culture, so the result does not depend on the machine's locale.
            string startText = new StringValidator(xnode.GetNote(), ResourceStrings.decode(2000337956)).ForbidEmpty().ForbidSubstring().MaxLength(5).GetValue();
            string endText = new StringValidator(xnode.GetDay(), ResourceStrings.decode(2000338006)).ForbidEmpty().ForbidSubstring().MaxLength(5).GetValue();

            if (DateTime.TryParseExact(startText, ResourceStrings.decode(2000337984), CultureInfo.InvariantCulture, DateTimeStyles.None, out start_time) == false)
            {
                return LocalizedText.GetText(ResourceStrings.decode(2000337996), new string[0]);
            }

            if (DateTime.TryParseExact(endText, ResourceStrings.decode(2000337984), CultureInfo.InvariantCulture, DateTimeStyles.None, out end_time) == false)
            {
                return LocalizedText.GetText(ResourceStrings.decode(2000338046), new string[0]);
            }

            // Both times are placed on the day's own date with no rollover past midnight, so an
            // end earlier than the start is always rejected by the next check. Example: 09:00 to
            // 09:20 fails because 09:30 is later than 09:20, while 09:00 to 09:30 passes because
            // the comparison is strictly greater.
            DateTime ref_start = DateTimeExtensions.WithHourMinute(day.GetDate(), start_time.Hour, start_time.Minute);
            DateTime ref_end = DateTimeExtensions.WithHourMinute(day.GetDate(), end_time.Hour, end_time.Minute);
            if (ref_start.AddMinutes(30d) > ref_end)
            {
                return LocalizedText.GetText(ResourceStrings.decode(2000338024), new string[] { 15.ToString() });
            }

            TimeWindow newTimeslot = new TimeWindow(ref_start, ref_end);
            TimeWindow existingTimeslot = session.GetOwnerRoot().GetAvailability(day);
            // If the member already has an availability window on this day, the new window is
            // accepted only when IsWithin holds. An unset window accepts any new one.
            if (!existingTimeslot.IsUnset() && !existingTimeslot.IsWithin(newTimeslot))
            {
                return string.Format(ResourceStrings.decode(2000337818), ownerName, xnode.GetTeamName());
            }

            // Collects the changes applied together at the end: one ItemChange keyed by the day
            // that carries the new window, plus StateChange entries for bookings.
            List<ChangeSet.StateChange> shiftsAll = new List<ChangeSet.StateChange>();
            List<ChangeSet.ItemChange> tslotsAll = new List<ChangeSet.ItemChange>();
            ChangeSet.ItemChange timeslotChange = new ChangeSet.ItemChange();
            timeslotChange.SetKey(day);
            timeslotChange.SetValue(newTimeslot);
            tslotsAll.Add(timeslotChange);

            // Each active booking is compared with the new window. A booking without a start day
            // is tested with IsDisjoint, and any other booking with StartsAfterEnd. If a matching
            // booking already contains the member, the row aborts with an error. Otherwise the
            // booking gets a disable change.
            foreach (Booking2 foundShift1 in day.GetActiveEntries())
            {
                TimeWindow period = foundShift1.GetPeriod();
                if (!period.IsStartDaySet())
                {
                    if (period.IsDisjoint(newTimeslot))
                    {
                        if (foundShift1.ContainsEntry(session))
                        {
                            return string.Format(ResourceStrings.decode(2000337825), ownerName, foundShift1.GetTitle(), xnode.GetTeamName());
                        }

                        ChangeSet.StateChange change = new ChangeSet.StateChange();
                        change.SetTarget(foundShift1);
                        change.SetEnabled(false);
                        shiftsAll.Add(change);
                    }
                }
                else if (period.StartsAfterEnd(newTimeslot))
                {
                    if (foundShift1.ContainsEntry(session))
                    {
                        return string.Format(ResourceStrings.decode(2000337825), ownerName, foundShift1.GetTitle(), xnode.GetTeamName());
                    }

                    ChangeSet.StateChange change = new ChangeSet.StateChange();
                    change.SetTarget(foundShift1);
                    change.SetEnabled(false);
                    shiftsAll.Add(change);
                }
            }

            // Each item names a booking by title on this day and uses one of two allowed values to
            // say whether to enable it for the member. An item that would disable a booking the
            // member already belongs to is rejected.
            foreach (ConstraintItemRow chday in xnode.GetItems())
            {
                bool spanOfTime = new StringValidator(chday.GetValue(), ResourceStrings.decode(2000337903)).ForbidEmpty()
                    .RequireOneOf(new string[] { ResourceStrings.decode(2000337689), ResourceStrings.decode(2000337665) })
                    .GetValue() == ResourceStrings.decode(2000337689);
                string dayName = new StringValidator(chday.GetName(), ResourceStrings.decode(2000338146)).ForbidEmpty().GetValue();
                Booking2 foundShift = day.GetActiveEntries().FirstOrDefault(x => x.GetTitle() == dayName);

                if (foundShift == null)
                {
                    return string.Format(ResourceStrings.decode(2000337673), dayName);
                }

                if (!spanOfTime && foundShift.ContainsEntry(session))
                {
                    return string.Format(ResourceStrings.decode(2000337825), ownerName, dayName, xnode.GetTeamName());
                }

                // A booking already targeted by an earlier change keeps that change. A disable
                // from the window loop therefore outranks an item's enable, and the first of two
                // items naming the same booking wins.
                if (!shiftsAll.Exists(x => x.GetTarget() == foundShift))
                {
                    ChangeSet.StateChange change = new ChangeSet.StateChange();
                    change.SetTarget(foundShift);
                    change.SetEnabled(spanOfTime);
                    shiftsAll.Add(change);
                }
            }

            // Begin applies the window and all booking changes for this member together. Reaching
            // this line means every check above passed.
            ChangeSet validateShift = new ChangeSet(session, tslotsAll, shiftsAll);
            validateShift.Begin();
            return string.Empty;
        }
        catch (DetailedException e)
        {
            // Any DetailedException raised by a validator or by Begin becomes the row's message.
            // Other exception types are not caught here.
            return e.Message;
        }
    }

    /// <summary>
    /// Imports one 12-column employee record: 0 first name, 1 last name, 2 role name, 3 and 4 two
    /// flags, 5 and 6 two rates of which exactly one must be set, 7 picture index, 8 ColoredSlot
    /// text, 9 to 11 further free-text values. Checks run in this order and the first failure is
    /// returned. Only a fully valid row reaches AddShiftCommand.Begin.
    /// </summary>
    private string importEmployee(string[] ss, Document2 document)
    {
        try
        {
            string roleName = new StringValidator(ss[2], ResourceStrings.decode(2000337703)).ForbidEmpty().ForbidSubstring().MaxLength(30).GetValue();

            string validatedName_First = new StringValidator(ss[0], ResourceStrings.decode(2000337745)).ForbidEmpty().ForbidSubstring().MaxLength(30).GetValue();

            string validatedName_Last = new StringValidator(ss[1], ResourceStrings.decode(2000337731)).ForbidEmpty().ForbidSubstring().MaxLength(30).GetValue();

            // Duplicates are detected case-insensitively against the owner names of existing
            // report filters, so 'Ann' clashes with 'ANN'. ToLower uses the current culture.
            ReportFilter existing = document.GetReportFilters().FirstOrDefault(x => x.GetOwnerName().ToLower() == roleName.ToLower());
            if (existing != null)
            {
                return LocalizedText.LookupText(ResourceStrings.decode(2000337741), false, null);
            }

            // The slot match on column 8 is exact and case-sensitive, and it uses the raw field
            // rather than a validated value.
            ColoredSlot slot = document.GetColoredSlots().FirstOrDefault(x => x.GetPrimaryText() == ss[8]);
            if (slot == null)
            {
                return LocalizedText.LookupText(ResourceStrings.decode(2000337791), false, new string[] { ss[8] });
            }

            // Each flag column must hold one of two allowed values. The value that maps to true
            // differs: the first flag is true for the second listed value, and the second flag for
            // the first listed value.
            bool firstFlag = new StringValidator(ss[4], ResourceStrings.decode(2000337769)).ForbidEmpty()
                .RequireOneOf(new string[] { ResourceStrings.decode(2000337563), ResourceStrings.decode(2000337539) })
                .GetValue() == ResourceStrings.decode(2000337539);

            bool secondFlag = new StringValidator(ss[3], ResourceStrings.decode(2000337547)).ForbidEmpty()
                .RequireOneOf(new string[] { ResourceStrings.decode(2000337589), ResourceStrings.decode(2000337539) })
                .GetValue() == ResourceStrings.decode(2000337589);

            // The picture index must parse as an integer and pass Between(0, 5).
            int picture = new StringValidator(ss[7], ResourceStrings.decode(2000337597)).ForbidEmpty().ParseInt().Between(0, 5).GetValue();

            decimal firstRate, secondRate;
            // A rate counts only if it parses as a decimal above zero under the current culture,
            // so '0', blank or non-numeric text all count as absent. Exactly one rate must be
            // present: '12.5' with a blank is accepted, while '12.5' with '3', or two blanks, are
            // rejected.
            bool hasFirstRate = decimal.TryParse(ss[5], out firstRate) && firstRate > 0m;
            bool hasSecondRate = decimal.TryParse(ss[6], out secondRate) && secondRate > 0m;
            if (!hasSecondRate && !hasFirstRate || hasSecondRate && hasFirstRate)
            {
                return LocalizedText.LookupText(ResourceStrings.decode(2000337583), false, null);
            }

            // The cap is inclusive: 100000 passes and 100000.01 fails. Only the rate that is
            // present is tested.
            if (hasSecondRate && secondRate > 100000m || hasFirstRate && firstRate > 100000m)
            {
                return LocalizedText.LookupText(ResourceStrings.decode(2000337625), false, new string[] { 100000m.ToString() });
            }

            // The present rate goes into its own slot and the other slot gets null, which the
            // exclusivity check above makes consistent. Columns 9 to 11 are validated inline, so a
            // failure there is still caught below. Three arguments are always null from this
            // import.
            AddShiftCommand employee = new AddShiftCommand(
                validatedName_First,
                validatedName_Last,
                roleName,
                slot,
                picture,
                firstFlag,
                secondFlag,
                !hasSecondRate ? firstRate : (decimal?)null,
                !hasFirstRate ? secondRate : (decimal?)null,
                new StringValidator(ss[10], ResourceStrings.decode(2000337611)).MaxLength(20).GetValue(),
                new StringValidator(ss[11], ResourceStrings.decode(2000337653)).MaxLength(200).GetValue(),
                new ValueValidator(ss[9], ResourceStrings.decode(2000337639)).Validate().MaxLength(255).GetValue(),
                null,
                null,
                null,
                document);

            // Begin runs the command against the document. The empty return tells ImportFile to
            // count the row as a success.
            employee.Begin();
            return string.Empty;
        }
        catch (DetailedException arguF)
        {
            return arguF.Message;
        }
    }

    /// <summary>
    /// CSV adapter: columns 0 to 2 become the id, the name and the free-text third value.
    /// </summary>
    private string importLocations(string[] ss, Document2 document)
    {
        return importLocations(ss[0], ss[1], ss[2], document);
    }

    /// <summary>
    /// Validates one entry and creates or updates a LabelStyle through RosterEditCommand. The id
    /// must be 1 to 20 characters and the name 1 to 7. An existing entry is found by id
    /// case-insensitively and keeps its color, while a new one gets LightYellow. ImportXml also
    /// calls this overload for shift rows.
    /// </summary>
    private string importLocations(string id, string name, string timeslots, Document2 document)
    {
        try
        {
            id = new StringValidator(id, ResourceStrings.decode(2000338146)).ForbidEmpty().ForbidSubstring().MaxLength(20).GetValue();

            string validatedLocName = new StringValidator(name, ResourceStrings.decode(2000337425)).ForbidEmpty().ForbidSubstring().MaxLength(7).GetValue();

            // The name clash check runs only when the id already exists. Renaming existing id A to
            // a name held by id B is rejected, while a new id is not checked for name clashes
            // here.
            LabelStyle validatedLocX = document.GetLabelStyles().FirstOrDefault(x => x.GetPrimaryText().ToLower() == id.ToLower());
            if (validatedLocX != null)
            {
                LabelStyle dullDupe = document.GetLabelStyles().FirstOrDefault(x => x.GetSecondaryText().ToLower() == validatedLocName.ToLower());
                if (dullDupe != null && dullDupe != validatedLocX)
                {
                    return LocalizedText.LookupText(ResourceStrings.decode(2000337411), false, null);
                }
            }

            // Passes the validated values together with the existing LabelStyle, or null for a new
            // id. The third value has only a 200-character limit and no ForbidEmpty step.
            RosterEditCommand validatedLoc = new RosterEditCommand(
                id,
                validatedLocName,
                new StringValidator(timeslots, ResourceStrings.decode(2000337653)).MaxLength(200).GetValue(),
                validatedLocX != null ? validatedLocX.GetColor() : Color.LightYellow,
                validatedLocX,
                document);

            validatedLoc.Begin();
            return String.Empty;
        }
        catch (DetailedException arguF)
        {
            return arguF.Message;
        }
    }

    /// <summary>
    /// Validates one XML location and creates or updates a ColoredSlot through PropertyEditCommand,
    /// using the same id and name limits and clash rule as importLocations. The third value takes a
    /// default when empty and must then parse as an integer in 0 to 10. An existing slot keeps its
    /// color and its allowed and blocked item lists, copied to arrays. A new slot gets Black and
    /// null lists.
    /// </summary>
    private string checkXmlLocation(string locID, string locName, string timeslot, Document2 dblManager)
    {
        try
        {
            locID = new StringValidator(locID, ResourceStrings.decode(2000338146)).ForbidEmpty().ForbidSubstring().MaxLength(20).GetValue();

            string finalName = new StringValidator(locName, ResourceStrings.decode(2000337425)).ForbidEmpty().ForbidSubstring().MaxLength(7).GetValue();

            // Both lookups lower-case their text, so ids and names match regardless of case.
            ColoredSlot isExisting = dblManager.GetColoredSlots().FirstOrDefault(x => x.GetPrimaryText().ToLower() == locID.ToLower());
            if (isExisting != null)
            {
                ColoredSlot sameName = dblManager.GetColoredSlots().FirstOrDefault(x => x.GetSecondaryText().ToLower() == finalName.ToLower());
                if (sameName != null && sameName != isExisting)
                {
                    return LocalizedText.LookupText(ResourceStrings.decode(2000337411), false, null);
                }
            }

            PropertyEditCommand toCheck = new PropertyEditCommand(
                locID,
                finalName,
                new StringValidator(timeslot, ResourceStrings.decode(2000337421)).DefaultIfEmpty(ResourceStrings.decode(2000337471)).ParseInt().Between(0, 10).GetValue(),
                isExisting != null ? isExisting.GetColor() : Color.Black,
                isExisting,
                isExisting != null ? isExisting.GetAllowedItems().ToArray() : null,
                isExisting != null ? isExisting.GetBlockedItems().ToArray() : null,
                dblManager);

            toCheck.Begin();
            return string.Empty;
        }
        catch (DetailedException arguF)
        {
            return arguF.Message;
        }
    }

    /// <summary>
    /// CSV adapter: columns 0 to 6 map in order to id, name, start time, end time, same-day flag,
    /// location name and priority.
    /// </summary>
    private string importShiftTypes(string[] ss, Document2 document)
    {
        return importShiftTypes(ss[0], ss[1], ss[2], ss[3], ss[4], ss[5],
                                ss[6], document);
    }

    /// <summary>
    /// Validates a shift type and creates or updates a TimeBlock through EntryEditCommand. Times
    /// are anchored to ReleaseDates.ReleaseDate, so only the time of day matters, and the window
    /// must last at least 15 minutes. The location is optional and the priority must parse as an
    /// integer. An existing block keeps its color, items, conflicts and lock state.
    /// </summary>
    private string importShiftTypes(string id, string name, string startTime, string endTime, string sameDayText, string locationName, string priorityText, Document2 document)
    {
        DateTime timeResultStart;
        DateTime timeResultEnd;
        try
        {
            id = new StringValidator(id, ResourceStrings.decode(2000338146)).ForbidEmpty().ForbidSubstring().MaxLength(20).GetValue();
            string finalSprocName = new StringValidator(name, ResourceStrings.decode(2000337425)).ForbidEmpty().ForbidSubstring().MaxLength(7).GetValue();

            startTime = new StringValidator(startTime, ResourceStrings.decode(2000337956)).ForbidEmpty().ForbidSubstring().MaxLength(5).GetValue();
            endTime = new StringValidator(endTime, ResourceStrings.decode(2000338006)).ForbidEmpty().ForbidSubstring().MaxLength(5).GetValue();

            // The flag must hold one of two allowed values. The first one means the shift ends on
            // the day it starts.
            bool endsSameDay = new StringValidator(sameDayText, ResourceStrings.decode(2000337447)).ForbidEmpty()
                .RequireOneOf(new string[] { ResourceStrings.decode(2000337689), ResourceStrings.decode(2000337665) })
                .GetValue() == ResourceStrings.decode(2000337689);

            if (DateTime.TryParseExact(startTime, ResourceStrings.decode(2000337984), CultureInfo.InvariantCulture, DateTimeStyles.None, out timeResultStart) == false)
            {
                return LocalizedText.GetText(ResourceStrings.decode(2000337996), new string[0]);
            }

            if (DateTime.TryParseExact(endTime, ResourceStrings.decode(2000337984), CultureInfo.InvariantCulture, DateTimeStyles.None, out timeResultEnd) == false)
            {
                return LocalizedText.GetText(ResourceStrings.decode(2000338046), new string[0]);
            }

            // An overnight shift moves its end to the next day. Example: 22:00 to 06:00 with the
            // flag off ends at 06:00 the following day, an eight-hour window that passes. With the
            // flag on, the end lands before the start and is rejected. 09:00 to 09:10 on the same
            // day fails because 09:15 is later than 09:10.
            DateTime finalDateEndTime = endsSameDay ? ReleaseDates.ReleaseDate : ReleaseDates.ReleaseDate.AddDays(1d);
            DateTime finalStartTime = DateTimeExtensions.WithHourMinute(ReleaseDates.ReleaseDate, timeResultStart.Hour, timeResultStart.Minute);
            DateTime finalEndTime = DateTimeExtensions.WithHourMinute(finalDateEndTime, timeResultEnd.Hour, timeResultEnd.Minute);
            if (finalStartTime.AddMinutes(15d) > finalEndTime)
            {
                return LocalizedText.GetText(ResourceStrings.decode(2000338024), new string[] { 15.ToString() });
            }

            TimeWindow chosenTimeslot = new TimeWindow(finalStartTime, finalEndTime);

            // Existing blocks are matched by id case-insensitively. A name clash matters only when
            // a different existing block already holds the name.
            TimeBlock localShift = document.GetTimeBlocks().FirstOrDefault(x => x.GetPrimaryText().ToLower() == id.ToLower());
            if (localShift != null)
            {
                TimeBlock sameName = document.GetTimeBlocks().FirstOrDefault(x => x.GetSecondaryText().ToLower() == finalSprocName.ToLower());
                if (sameName != null && localShift != sameName)
                {
                    return LocalizedText.LookupText(ResourceStrings.decode(2000337411), false, null);
                }
            }

            LabelStyle localChosenLocation = null;
            // A null or empty location name leaves the shift without a location. A non-empty name
            // must match a LabelStyle id case-insensitively, or the row fails with that name in
            // the message.
            if (!string.IsNullOrEmpty(locationName))
            {
                localChosenLocation = document.GetLabelStyles().FirstOrDefault(x => x.GetPrimaryText().ToLower() == locationName.ToLower());
                if (localChosenLocation == null)
                {
                    return LocalizedText.LookupText(ResourceStrings.decode(2000337489), false, new string[] { locationName });
                }
            }

            // The priority is parsed as an integer with no ForbidEmpty step before it.
            int priority = new StringValidator(priorityText, ResourceStrings.decode(2000337475)).ParseInt().GetValue();

            // A new block gets RoyalBlue, null item and conflict arrays and an unlocked state. An
            // existing block passes its own values, copied to arrays.
            EntryEditCommand command = new EntryEditCommand(
                id,
                finalSprocName,
                chosenTimeslot,
                localShift != null ? localShift.GetBarColor() : Color.RoyalBlue,
                localShift,
                localChosenLocation,
                priority,
                localShift != null ? localShift.GetItems().ToArray() : null,
                localShift != null ? localShift.GetConflicts().ToArray() : null,
                localShift != null ? localShift.IsLocked() : false,
                0,
                document);

            command.Begin();
            return String.Empty;
        }
        catch (DetailedException arguF)
        {
            return arguF.Message;
        }
    }

    /// <summary>
    /// Columns: 0 the member's owner name, 1 the day as an ISO date, 2 the title of a shift on that
    /// day, which becomes enabled for the member, as a constraint item in the XML import does.
    /// </summary>
    private string importConstraint(string[] ss, Document2 document)
    {
        RosterGroup group = document.GetGroup();
        try
        {
            string ownerName = new StringValidator(ss[0], ResourceStrings.decode(2000338146)).ForbidEmpty().ForbidSubstring().MaxLength(20).GetValue();
            // Lookups are exact, as in checkXmlEmpConstraint: the owner name is compared
            // case-sensitively, and the ISO-formatted date is compared as text.
            WorkspaceSession session = group.GetEntries().FirstOrDefault(x => x.GetOwnerName() == ownerName);
            if (session == null)
            {
                return string.Format(ResourceStrings.decode(2000338156), ownerName);
            }

            DayRecord day = group.GetShifts().FirstOrDefault(x => DateTimeExtensions.ToFormattedDate(x.GetDate(), DateFormat.IsoDate) == ss[1]);
            if (day == null)
            {
                return string.Format(ResourceStrings.decode(2000337934), ss[1]);
            }

            string shiftName = new StringValidator(ss[2], ResourceStrings.decode(2000338146)).ForbidEmpty().GetValue();
            // Only active bookings on that day are searched, and the first one whose title equals
            // the name exactly is used.
            Booking2 shift = day.GetActiveEntries().FirstOrDefault(x => x.GetTitle() == shiftName);
            if (shift == null)
            {
                return string.Format(ResourceStrings.decode(2000337673), shiftName);
            }

            // Unlike the XML path, no availability window is set, no other booking is disabled and
            // membership is not checked. The ChangeSet carries an empty ItemChange list and a
            // single enable change.
            ChangeSet.StateChange change = new ChangeSet.StateChange();
            change.SetTarget(shift);
            change.SetEnabled(true);
            new ChangeSet(session, new List<ChangeSet.ItemChange>(), new List<ChangeSet.StateChange> { change }).Begin();
            return string.Empty;
        }
        catch (DetailedException e)
        {
            return e.Message;
        }
    }

    /// <summary>
    /// Holds one shift element's name, code, text content and zero-based position between parsing
    /// and processing in ImportXml. Name and code stay null when their attribute is absent.
    /// </summary>
    private sealed class ShiftTypeRow
    {
        private string name;
        private string code;
        private string note;
        private int rowNumber;

        public string GetName()
        {
            return name;
        }

        public void SetName(string value)
        {
            name = value;
        }

        public string GetCode()
        {
            return code;
        }

        public void SetCode(string value)
        {
            code = value;
        }

        public string GetNote()
        {
            return note;
        }

        public void SetNote(string value)
        {
            note = value;
        }

        public int GetRowNumber()
        {
            return rowNumber;
        }

        public void SetRowNumber(int value)
        {
            rowNumber = value;
        }
    }

    /// <summary>
    /// Holds one location element's name, code, description and zero-based position. The values are
    /// the raw attribute strings, null when absent.
    /// </summary>
    private sealed class LocationRow
    {
        private string name;
        private string code;
        private string description;
        private int rowNumber;

        public string GetName()
        {
            return name;
        }

        public void SetName(string value)
        {
            name = value;
        }

        public string GetCode()
        {
            return code;
        }

        public void SetCode(string value)
        {
            code = value;
        }

        public string GetDescription()
        {
            return description;
        }

        public void SetDescription(string value)
        {
            description = value;
        }

        public int GetRowNumber()
        {
            return rowNumber;
        }

        public void SetRowNumber(int value)
        {
            rowNumber = value;
        }
    }

    /// <summary>
    /// One child item of a constraint element: a booking title, the enable value, and the item's
    /// position within its parent constraint.
    /// </summary>
    private sealed class ConstraintItemRow
    {
        private string name;
        private string value;
        private int rowNumber;

        public string GetName()
        {
            return name;
        }

        public void SetName(string newName)
        {
            name = newName;
        }

        public string GetValue()
        {
            return value;
        }

        public void SetValue(string newValue)
        {
            value = newValue;
        }

        public int GetRowNumber()
        {
            return rowNumber;
        }

        public void SetRowNumber(int newRowNumber)
        {
            rowNumber = newRowNumber;
        }
    }

    /// <summary>
    /// Raw attribute values of one employee element plus its zero-based position. ImportXml passes
    /// them positionally to importShiftTypes.
    /// </summary>
    private sealed class EmployeeRow
    {
        private string id;
        private string firstName;
        private string lastName;
        private string email;
        private string phone;
        private string address;
        private string title;
        private int rowNumber;

        public string GetId()
        {
            return id;
        }

        public void SetId(string value)
        {
            id = value;
        }

        public string GetFirstName()
        {
            return firstName;
        }

        public void SetFirstName(string value)
        {
            firstName = value;
        }

        public string GetLastName()
        {
            return lastName;
        }

        public void SetLastName(string value)
        {
            lastName = value;
        }

        public string GetEmail()
        {
            return email;
        }

        public void SetEmail(string value)
        {
            email = value;
        }

        public string GetPhone()
        {
            return phone;
        }

        public void SetPhone(string value)
        {
            phone = value;
        }

        public string GetAddress()
        {
            return address;
        }

        public void SetAddress(string value)
        {
            address = value;
        }

        public string GetTitle()
        {
            return title;
        }

        public void SetTitle(string value)
        {
            title = value;
        }

        public int GetRowNumber()
        {
            return rowNumber;
        }

        public void SetRowNumber(int value)
        {
            rowNumber = value;
        }
    }

    /// <summary>
    /// One constraint element: owner name, date text, start and end time text, its position and its
    /// child items. ImportXml always sets items to an array, which is empty when the element has no
    /// children.
    /// </summary>
    private sealed class ConstraintRow
    {
        private string name;
        private string teamName;
        private string note;
        private string day;
        private int rowNumber;
        private ConstraintItemRow[] items;

        public string GetName()
        {
            return name;
        }

        public void SetName(string value)
        {
            name = value;
        }

        public string GetTeamName()
        {
            return teamName;
        }

        public void SetTeamName(string value)
        {
            teamName = value;
        }

        public string GetNote()
        {
            return note;
        }

        public void SetNote(string value)
        {
            note = value;
        }

        public string GetDay()
        {
            return day;
        }

        public void SetDay(string value)
        {
            day = value;
        }

        public int GetRowNumber()
        {
            return rowNumber;
        }

        public void SetRowNumber(int value)
        {
            rowNumber = value;
        }

        public ConstraintItemRow[] GetItems()
        {
            return items;
        }

        public void SetItems(ConstraintItemRow[] value)
        {
            items = value;
        }
    }
}
