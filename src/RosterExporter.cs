/*
 * Moves roster groups between a Document2 and the database, and computes pay and hour figures from
 * them. SaveEntries inserts, updates or deletes each group's row according to its flags, then
 * refreshes the group's timestamp. LoadEntries builds groups from rows, fills their date ranges
 * from day rows, links parents in a second pass and then sorts the groups. PayCalculator totals
 * each session's pay per shift day using quarter-hour surcharges, the plain hourly load or
 * prorated salary, and clips bookings to the group's dates. ValidationCheck compares a template's
 * hours against a required minimum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlServerCe;

#region RosterExporter

/// <summary>
/// Implements ConstraintWriter through explicit members that forward to the public methods of the
/// same name.
/// </summary>
internal sealed class RosterExporter : ConstraintWriter
{
    void ConstraintWriter.SaveEntries(Document2 document, bool saveAll) { SaveEntries(document, saveAll); }

    void ConstraintWriter.LoadEntries(Document2 document, string version) { LoadEntries(document, version); }

    public void SaveEntries(Document2 document, bool saveAll)
    {
        // Called once, with null, before any group row is written or removed.
        DataAccess.ReparentOrphanGroups(null);
        foreach (RosterGroup group in document.GetAllGroups())
        {
            // Branch order matters. A group with IsDeleted() set is deleted unless saveAll or IsNew() is
            // set. In both cases it ends with id 0 and is never inserted.
            if (group.IsDeleted() && !saveAll && !group.IsNew())
            {
                // The group's child links and day rows are removed before its own row is deleted,
                // all using the id the group still holds.
                DataAccess.DetachChildGroups(group.GetDatabaseId());
                DataAccess.DeleteGroupDays(group.GetDatabaseId());
                DataAccess.DeleteGroup(group.GetDatabaseId());
                group.SetDatabaseId(0);
            }
            else if (group.IsDeleted())
            {
                group.SetDatabaseId(0);
                // This skips the SetLastModified() refresh at the end of the loop, which every other branch
                // reaches.
                continue;
            }
            else if (group.IsNew() || saveAll)
            {
                // Names shorter than 20 characters pass unchanged and longer ones are cut to 20,
                // so a 25-character name keeps its first 20 characters.
                string name = group.GetName().Length < 20 ? group.GetName() : group.GetName().Substring(0, 20);
                // The parent's database id is read as it stands at this point in the loop, and a
                // group without a parent stores null.
                int? parentId = group.GetParent() == null ? (int?)null : group.GetParent().GetDatabaseId();
                Guid groupGuid = group.GetRowGuid();
                // The id returned by the insert replaces the group's id, so later groups in the
                // loop that name this group as their parent read the new id.
                group.SetDatabaseId(DataAccess.InsertGroup(name, group.IsTemplate(), group.GetDayCount(), group.GetCreatedDate(),
                    group.GetFirstDate(), group.GetLastDate(), parentId, groupGuid.ToString()));
            }
            else if (group.IsModified())
            {
                string name = group.GetName().Length < 20 ? group.GetName() : group.GetName().Substring(0, 20);
                int? parentId = group.GetParent() == null ? (int?)null : group.GetParent().GetDatabaseId();
                // An update keeps the existing id and, unlike an insert, passes neither the day
                // count nor the row guid.
                DataAccess.UpdateGroup(group.GetDatabaseId(), name, group.IsTemplate(), group.GetCreatedDate(),
                    group.GetFirstDate(), group.GetLastDate(), parentId);
            }
            // The stored timestamp is read for the group's current id, which is 0 for a group
            // deleted in the first branch.
            group.SetLastModified(DataAccess.GetTimestamp(ResourceStrings.grv(2000302309), ResourceStrings.grv(2000338465), group.GetDatabaseId()));
        }
    }

    public void LoadEntries(Document2 document, string path)
    {
        // Parent ids are collected here and resolved only after every row has been read, because a
        // parent's row can come after its child's row.
        Dictionary<RosterGroup, int> parentIds = new Dictionary<RosterGroup, int>();
        using (SqlCeDataReader reader = DataAccess.ReadGroups())
        {
            while (reader.Read())
            {
                // Columns: 0 id, 1 name, 2 and 3 the constructor's int and flag, 4 nullable parent
                // id, 5 the constructor's date, 6 last date, 7 first date, 8 row guid, 9
                // last-modified time read as UTC.
                RosterGroup group = new RosterGroup(reader.GetString(1), reader.GetDateTime(5), reader.GetInt32(2), reader.GetBoolean(3));
                group.SetDatabaseId(reader.GetInt32(0));
                if (!reader.IsDBNull(4))
                    parentIds.Add(group, reader.GetInt32(4));
                if (!reader.IsDBNull(6))
                    group.SetLastDate(reader.GetDateTime(6));
                if (!reader.IsDBNull(7))
                    group.SetFirstDate(reader.GetDateTime(7));
                group.SetRowGuid(SqlCeReaderExtensions.GetGuid(reader, 8));
                group.SetLastModified(DateTimeExtensions.AsUtc(reader.GetDateTime(9)));
                // This runs after columns 6 and 7 are applied, so the dates read by ReadDayDates() replace
                // them.
                LoadDateRange(group);
                document.AddSchedule(group);
            }
        }
        foreach (KeyValuePair<RosterGroup, int> pair in parentIds)
        {
            KeyValuePair<RosterGroup, int> currentPair = pair;
            // The pair is copied so the lambda uses this iteration's value. If no loaded group has
            // the stored parent id, Find yields null and SetParent receives null.
            currentPair.Key.SetParent(document.GetAllGroups().Find(candidate => candidate.GetDatabaseId() == currentPair.Value));
        }
        // Sorting runs last, after every parent link is set.
        document.SortGroups();
    }

    /// <summary>
    /// Stores the earliest date as FirstDate and the latest as LastDate. The pay code counts days as
    /// LastDate minus FirstDate plus one. When ReadDayDates() yields no rows, the dates already set are kept.
    /// </summary>
    private static void LoadDateRange(RosterGroup group)
    {
        List<DateTime> dates = new List<DateTime>();
        using (SqlCeDataReader reader = DataAccess.ReadDayDates(group.GetDatabaseId()))
        {
            while (reader.Read())
                dates.Add(reader.GetDateTime(0));
        }
        if (dates.Count == 0)
            return;
        // Sorting puts the earliest date first and the latest last, so rows for the 3rd, 1st and
        // 2nd give FirstDate the 1st and LastDate the 3rd.
        dates.Sort();
        group.SetFirstDate(dates.First());
        group.SetLastDate(dates.Last());
    }
}

#endregion // RosterExporter

#region PayCalculator

internal static class PayCalculator
{
    /// <summary>
    /// Adds CalculateEntryPay for each session in the group, and adds each session's hours into the
    /// out value.
    /// </summary>
    public static decimal CalculateTotalPay(RosterGroup group, out float totalHours)
    {
        decimal totalPay = 0;
        totalHours = 0f;
        foreach (WorkspaceSession session in group.GetEntries())
        {
            float hours;
            totalPay += CalculateEntryPay(group, session, out hours);
            totalHours += hours;
        }
        return totalPay;
    }

    /// <summary>
    /// Pays one time slot in 15-minute steps at the owner's hourly rate, scaling each step by the
    /// highest percentage that applies, starting from 100. A slot from 09:00 to 09:40 splits into
    /// steps of 15, 15 and 10 minutes.
    /// </summary>
    private static decimal CalculateSlotPay(WorkspaceSession session, TimeWindow slot, BillingSettings settings, SavedFileInfo[] holidays)
    {
        decimal pay = 0;
        // Value throws when the rate is null; the hourly branch of CalculateEntryPay calls this
        // only after checking that the rate has a value.
        decimal rate = session.GetOwner().GetHourlyRate().Value;
        // The limit window is built once for the slot's start date and reused for every step.
        TimeWindow limitWindow = settings.GetDateRange().ForDate(slot.GetStart());
        for (DateTime start = slot.GetStart(); start < slot.GetEnd(); start = start.AddMinutes(15d))
        {
            DateTime end = start.AddMinutes(15d);
            if (end > slot.GetEnd())
                end = slot.GetEnd();
            TimeWindow quarter = new TimeWindow(start, end);
            decimal percent = 100;
            // Each rule raises the percentage only when its amount beats the percentage so far, so
            // the result is the largest amount that applies.
            if (settings.IsActive() && quarter.IsWithin(limitWindow) && settings.GetLimitAmount() > percent)
                percent = settings.GetLimitAmount();
            // Saturday depends on IsEnabled() and Sunday on IsDefault(), and both use
            // GetRateAmount(). The weekday is taken from each step's start.
            if (settings.IsEnabled() && quarter.GetStart().DayOfWeek == DayOfWeek.Saturday && settings.GetRateAmount() > percent)
                percent = settings.GetRateAmount();
            else if (settings.IsDefault() && quarter.GetStart().DayOfWeek == DayOfWeek.Sunday && settings.GetRateAmount() > percent)
                percent = settings.GetRateAmount();
            // Holidays are scanned only when the threshold would raise the percentage, and the
            // first match sets it and ends the scan.
            if (settings.IsApplied() && settings.GetThreshold() > percent)
            {
                foreach (SavedFileInfo holiday in holidays)
                {
                    DateTime day = quarter.GetStart();
                    // Entries with GetIsPrimary() set match by day and month in any year, and
                    // other entries match only their exact date.
                    bool matches = (day.Date == holiday.GetSavedAt() && !holiday.GetIsPrimary())
                        || (day.Day == holiday.GetSavedAt().Day && day.Month == holiday.GetSavedAt().Month && holiday.GetIsPrimary());
                    if (matches)
                    {
                        percent = settings.GetThreshold();
                        break;
                    }
                }
            }
            // Example: a 15-minute step at rate 20 and 150 percent adds 0.25 × 20 × 150 / 100 =
            // 7.5.
            pay += (decimal)quarter.GetDurationHours() * rate * percent / 100;
        }
        return pay;
    }

    /// <summary>
    /// Computes one session's pay for the group and returns its hours through the out value. Hourly
    /// owners are paid per shift day, salaried owners are prorated over the group's date range, and
    /// owners with neither get 0 but still report their hours.
    /// </summary>
    public static decimal CalculateEntryPay(RosterGroup group, WorkspaceSession session, out float hours)
    {
        // Holidays are read from application settings and parsed on every call, and a null setting
        // leaves the array empty.
        SavedFileInfo[] holidays = new SavedFileInfo[0];
        if (SOLMERENRoster.Properties.Settings.Default.PublicHolidays != null)
        {
            List<string> holidayTexts = EnumerableExtensions.ToGenericList<string>(SOLMERENRoster.Properties.Settings.Default.PublicHolidays);
            holidays = holidayTexts.Select(text => SavedFileInfo.Parse(text)).ToArray();
        }
        decimal totalPay = 0;
        hours = 0f;
        // Hours are summed as in CalculateTotalHours, whichever pay branch follows.
        foreach (DayRecord day in group.GetShifts())
            hours += session.GetOwnerRoot().GetLoad(day);

        decimal? hourlyRate = session.GetOwner().GetHourlyRate();
        if (hourlyRate.HasValue)
        {
            foreach (DayRecord day in group.GetShifts())
            {
                BillingSettings settings = group.GetHost().GetSettings().GetChartSetup();
                // When any billing flag is set, pay goes slot by slot through CalculateSlotPay.
                // When none is set, the day's load is paid at the plain hourly rate.
                if (settings.IsActive() || settings.IsEnabled() || settings.IsDefault() || settings.IsApplied())
                {
                    List<TimeWindow> slots = session.GetOwnerRoot().GetEntriesFor(day).Select(entry => entry.GetSlot()).ToList();
                    foreach (TimeWindow slot in slots)
                        totalPay += CalculateSlotPay(session, slot, settings, holidays);
                }
                else
                {
                    totalPay += (decimal)session.GetOwnerRoot().GetLoad(day) * session.GetOwner().GetHourlyRate().Value;
                }
            }
            // Hourly staff are paid extra for bookings with IsActive() set. Salaried staff lose pay for
            // bookings without it.
            foreach (Booking booking in session.GetOwner().GetFilteredItems().Where(b => b.GetEntry().IsActive()))
                totalPay += session.GetOwner().GetHourlyRate().Value * (decimal)CalculateHolidayHours(booking, group);
        }
        else
        {
            decimal? salary = session.GetOwner().GetSalary();
            if (salary.HasValue)
            {
                // Full-time owners take GetHeaderHeight() as their weekly hours and other owners
                // take GetRowHeight().
                float weeklyHours = session.GetOwner().IsFullTime()
                    ? group.GetHost().GetSettings().GetChartSetup().GetHeaderHeight()
                    : group.GetHost().GetSettings().GetChartSetup().GetRowHeight();
                // Salary times weekly hours is prorated by the days in the range over 7, so 25 ×
                // 38 × 14 / 7 = 1900 for a 14-day range.
                decimal pay = session.GetOwner().GetSalary().Value * (decimal)weeklyHours
                    * ((group.GetLastDate() - group.GetFirstDate()).Days + 1) / 7;
                // Template groups skip the deductions.
                if (!group.IsTemplate())
                {
                    foreach (Booking booking in session.GetOwner().GetFilteredItems().Where(b => !b.GetEntry().IsActive()))
                        pay -= session.GetOwner().GetSalary().Value * (decimal)CalculateHolidayHours(booking, group);
                }
                // When the deductions bring pay to zero or below, nothing is added rather than a
                // negative amount.
                if (pay > 0)
                    totalPay += pay;
            }
        }
        return totalPay;
    }

    /// <summary>
    /// Loads this group and the previous group when they have no shifts. Then it replaces this group's
    /// first-shift entries with the previous group's last-shift entries that have a start day set.
    /// Locking makes later calls return before the copy.
    /// </summary>
    public static void PrepareRosterRules(RosterGroup group)
    {
        // Shifts are loaded before the lock test, so a locked group or a template with no shifts
        // is still opened.
        if (!group.HasShifts())
        {
            ValidationReport report = ServiceLocator.GetService().Resolve<IRosterValidator>().OpenRoster(group);
            // A report whose IsDirty() is false is thrown inside a ResultException.
            if (!report.IsDirty())
                throw new ResultException(report);
        }
        if (group.IsLocked() || group.IsTemplate())
            return;
        RosterGroup previousGroup = group.GetPreviousGroup();
        if (previousGroup != null)
        {
            if (!previousGroup.HasShifts())
            {
                ValidationReport report = ServiceLocator.GetService().Resolve<IRosterValidator>().OpenRoster(previousGroup);
                if (!report.IsDirty())
                    throw new ResultException(report);
            }
            // The first shift's entries are replaced rather than merged, because the list is
            // emptied before the carried-over entries are added.
            group.GetFirstShift().GetAllEntries().Clear();
            group.GetFirstShift().GetAllEntries().AddRange(
                previousGroup.GetLastShift().GetActiveEntries().Where(entry => entry.GetPeriod().IsStartDaySet()));
        }
        // A group with no previous group is locked as well.
        group.SetLocked(true);
    }

    public static float CalculateHolidayHours(Booking booking, RosterGroup group)
    {
        // A booking wholly outside FirstDate to LastDate gives 0. Any other booking is clipped to
        // the first and last shift dates.
        if (booking.GetEnd().Date < group.GetFirstDate() || booking.GetStart().Date > group.GetLastDate())
            return 0f;
        // A booking that starts before the first shift date starts at that date instead.
        DateTime start = booking.GetStart() < group.GetFirstShift().GetDate() ? group.GetFirstShift().GetDate() : booking.GetStart();
        // When a booking runs past the last shift date, a timed booking ends at midnight after
        // that date and an untimed one ends on it. So a timed booking past a last shift on the
        // 10th stops at 00:00 on the 11th.
        DateTime end = booking.GetEnd().Date > group.GetLastShift().GetDate()
            ? (booking.IsTimed() ? group.GetLastShift().GetDate().AddDays(1d) : group.GetLastShift().GetDate())
            : booking.GetEnd();
        TimeWindow window = new TimeWindow(start, end);
        // This duration is kept only for timed bookings.
        float hours = window.GetDurationHours();
        // Bookings without IsTimed() count whole days times GetPadding(), so three days at 7.6 give
        // 22.8.
        if (!booking.IsTimed())
            hours = ((end.Date - start.Date).Days + 1) * group.GetHost().GetSettings().GetChartSetup().GetPadding();
        return hours;
    }

    /// <summary>
    /// Sums the session owner's load over each shift day of the group.
    /// </summary>
    public static float CalculateTotalHours(WorkspaceSession session, RosterGroup group)
    {
        float hours = 0f;
        foreach (DayRecord day in group.GetShifts())
            hours += session.GetOwnerRoot().GetLoad(day);
        return hours;
    }
}

#endregion // PayCalculator

#region ValidationCheck

/// <summary>
/// Checks that a template's hours over the group's shifts reach a required minimum. The shortfall
/// becomes the version, and the key describes it.
/// </summary>
[Metadata("CSTW0005", "CSTW0005", "CST0008", Priority = 4, IsVisible = true)]
internal sealed class ValidationCheck : MetricBase
{
    /// <summary>
    /// Holds the hours measured by GetVersion for use in BuildKey, and is set only when hours are
    /// required.
    /// </summary>
    private double actualHours;

    public ValidationCheck(EmployeeRosterItem owner, ElementState filter) : base(owner, filter) { }

    public override uint GetVersion()
    {
        // Passes with version 0 when no hours are required. Otherwise version is the shortfall
        // times GetDuration(), truncated but at least 1. For example, 37.9 of 38 hours with
        // GetDuration() at 5 gives 1 rather than 0.
        float requiredHours = filter.GetFirstFloat();
        isEnabled = true;
        version = 0u;
        if (requiredHours > 0f)
        {
            // The group comes from the filter's first extra object.
            RosterGroup group = filter.GetExtras()[0] as RosterGroup;
            scale = requiredHours;
            float totalHours = 0f;
            foreach (DayRecord day in group.GetShifts())
                totalHours += owner.GetTemplate().GetLoad(day);
            actualHours = totalHours;
            if (totalHours < requiredHours)
            {
                isEnabled = false;
                version = (uint)((requiredHours - totalHours) * filter.GetDuration());
                if (version == 0u)
                    version = 1u;
            }
        }
        return version.Value;
    }

    protected override string BuildKey()
    {
        // A passing check yields an empty key. A failing one formats the actual and required hours
        // with the same format string.
        if (isEnabled)
            return string.Empty;
        string[] values = new string[2];
        values[0] = actualHours.ToString(ResourceStrings.grv(2000306033));
        values[1] = scale.ToString(ResourceStrings.grv(2000306033));
        return FormatKey(ResourceStrings.grv(2000305797), values);
    }
}

#endregion // ValidationCheck
