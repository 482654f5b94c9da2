/*
 * Stores, for one roster option, a time window per day record keyed by the record's index, an
 * allowed flag per booking keyed by its id, and one modified flag. Reading a window that was never
 * set throws, while a booking without a flag counts as allowed. Setting a window validates it
 * first, so only windows with both dates present are kept. The alias methods at the end each
 * forward to one of these accessors.
 */
using System;
using System.Collections.Generic;


using System.Windows.Forms;

internal sealed class RuleStore
{
    private Dictionary<int, TimeWindow> fieldWeekResults;
    /// <summary>
    /// A missing key means allowed; see IsAllowed.
    /// </summary>
    private Dictionary<int, bool> evaluateCalcResults;
    private string rosterOptionName;
    /// <summary>
    /// Starts false. It is read through GetEnabled and HasChanges and written through SetEnabled,
    /// SetModified and SetNeedsRefresh.
    /// </summary>
    private bool isOk;

    public RuleStore(string rosterOptionName)
    {
        fieldWeekResults = new Dictionary<int, TimeWindow>();
        evaluateCalcResults = new Dictionary<int, bool>();
        this.rosterOptionName = rosterOptionName;
    }

    public bool GetEnabled()
    {
        return isOk;
    }

    public void SetEnabled(bool value)
    {
        isOk = value;
    }

    public TimeWindow GetRule(DayRecord record)
    {
        TimeWindow fieldWeek;
        // Lookup is by record index, so two records with the same index share one window.
        if (!fieldWeekResults.TryGetValue(record.GetIndex(), out fieldWeek))
        {
            throw  new ArgumentException(String.Format("No Roster Option Field Week defined for field {0} in roster option {1}", record.GetDateLabel(), rosterOptionName)); 
        }
        return fieldWeek;
    }
    public void SetRule(DayRecord record, TimeWindow fieldWeek)
    {
        // An unset window is rejected with the localized message before the date check runs.
        if (fieldWeek.IsUnset())
        {
            string formatMessage = LanguageResources.RosterOptionsOutputError;
            DayRecord loopReportField = record;
            string message = string.Format(formatMessage, loopReportField.GetDateLabel(), rosterOptionName);
            throw new ArgumentException(message); 
        }
        // A start or end equal to DateTime.MinValue is treated as missing.
        if (fieldWeek.GetStart() == DateTime.MinValue || fieldWeek.GetEnd() == DateTime.MinValue)
        {
            string rangeMessage = "Incomplete date range {0} in roster option {1}";
            throw new ArgumentException(string.Format(rangeMessage, record.GetDateLabel() + " " + fieldWeek.FormatDateRange(), rosterOptionName));
        }
        // Indexer assignment replaces any earlier window for the same index, where Add would
        // throw.
        fieldWeekResults[record.GetIndex()] = fieldWeek;
    }
    public bool IsAllowed(Booking2 booking)
    {
        bool evaluateCalc;
        if (!evaluateCalcResults.TryGetValue(booking.GetId(), out evaluateCalc))
        {
            // Bookings never given a flag are allowed by default.
            return true;
        }
        return evaluateCalc;
    }
    public void SetAllowed(Booking2 booking, bool evaluateCalcResult)
    {
        // The last write for the same id wins.
        evaluateCalcResults[booking.GetId()] = evaluateCalcResult;
    }

    // The names the callers use: a window per day, an allowed flag per booking, and the modified
    // flag.
    public TimeWindow GetTimeWindow(DayRecord record) { return GetRule(record); }
    public TimeWindow GetWindow(DayRecord record) { return GetRule(record); }
    public TimeWindow GetDayWindow(DayRecord record) { return GetRule(record); }
    public TimeWindow GetDayRange(DayRecord record) { return GetRule(record); }
    public void SetTimeWindow(DayRecord record, TimeWindow window) { SetRule(record, window); }
    public void SetWindow(DayRecord record, TimeWindow window) { SetRule(record, window); }
    public bool Contains(Booking2 booking) { return IsAllowed(booking); }
    public bool IsIncluded(Booking2 booking) { return IsAllowed(booking); }
    public bool IsAssigned(Booking2 booking) { return IsAllowed(booking); }
    public bool IsEnabled(Booking2 booking) { return IsAllowed(booking); }
    public bool IsSelected(Booking2 booking) { return IsAllowed(booking); }
    public bool IsContract(Booking2 booking) { return IsAllowed(booking); }
    public bool CanHold(Booking2 booking) { return IsAllowed(booking); }
    public bool GetEntryValue(Booking2 booking) { return IsAllowed(booking); }
    public void SetIncluded(Booking2 booking, bool allowed) { SetAllowed(booking, allowed); }
    public void SetAssigned(Booking2 booking, bool allowed) { SetAllowed(booking, allowed); }
    /// <summary>
    /// Shares its name with SetEnabled(bool), but this overload writes the booking flag, not the
    /// modified flag.
    /// </summary>
    public void SetEnabled(Booking2 booking, bool allowed) { SetAllowed(booking, allowed); }
    public void SetEntryValue(Booking2 booking, bool allowed) { SetAllowed(booking, allowed); }
    /// <summary>
    /// Returns the single modified flag, the same value that GetEnabled returns.
    /// </summary>
    public bool HasChanges() { return GetEnabled(); }
    public void SetModified(bool value) { SetEnabled(value); }
    public void SetNeedsRefresh(bool value) { SetEnabled(value); }
}
