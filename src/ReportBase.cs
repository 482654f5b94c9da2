using System.Collections.Generic;
using System.Data;

/// <summary>
/// The report queries on an open document (ScheduleReport).
/// </summary>
internal interface ReportBase
{
    /// <summary>The context holds the filter's stored date ranges.</summary>
    ValidationReport BuildAvailabilitySlots(ReportFilter filter, Document2 document);

    ScheduleOptions BuildOptions(Booking2 booking);

    DataTable GetReferences(TimeBlock block, Document2 document);

    List<ScheduleOptions> GetIntervalReports(RosterGroup group);
}
