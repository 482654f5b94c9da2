/*
 * Scores one roster member by counting, across the days of a roster group, the gaps between their
 * consecutive bookings that run longer than a minutes limit, then maps that count to a version
 * number and a message key. GetVersion does all the counting and fills countOfDaysWithIssues,
 * count and isEnabled, so it has to run before BuildKey. RecordLookupService routes every call to
 * one DataContext that is resolved once and shared by all instances. PageSettings and
 * ExportOptions only hold values behind get/set pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Metadata("CSTD0025", "CSTW0027", "CST0020", Priority = 17)]
internal sealed class ShortTurnaroundRule : MetricBase
{
    public ShortTurnaroundRule(EmployeeRosterItem owner, ElementState filter) : base(owner, filter) { }

    /// <summary>
    /// Days with at least one counted gap, reset each time GetVersion runs and shown in the message
    /// built by BuildKey.
    /// </summary>
    private int countOfDaysWithIssues;

    /// <summary>
    /// Counted gaps from the latest GetVersion run.
    /// </summary>
    private int totalScheduledBackToBackJobsCount;

    /// <summary>
    /// Static and created on first use, so every instance sorts with the same delegate.
    /// </summary>
    private static Func<Booking2, DateTime> startTimeSelector;

    public override uint GetVersion()
    {
        // The threshold is the number of long gaps a day may have before further gaps on that day
        // are counted.
        count = filter.GetThreshold();
        isEnabled = false;
        int total = 0;
        countOfDaysWithIssues = 0;

        // Slot 0 of the filter parameters holds the roster group and slot 3 holds the page
        // settings that supply the minutes limit.
        RosterGroup group = filter.GetParameters()[0] as RosterGroup;
        PageSettings2 settings = filter.GetParameters()[3] as PageSettings2;

        if (settings.GetDuplex())
        {
            DayRecord[] days = group.GetShifts();
            for (int dayIndex = 0; dayIndex < days.Length; dayIndex++)
            {
                DayRecord day = days[dayIndex];

                // The owner's total booking count is tested here, not the count for this day; a
                // day with fewer than two bookings adds nothing anyway.
                if (owner.GetBookings().Count >= 2)
                {
                    bool dayFlagged = false;
                    int gapCount = 0;
                    List<Booking2> bookings = owner.GetIndex().GetBookingsForDay(day);
                    if (startTimeSelector == null)
                    {
                        startTimeSelector = GetStartTime;
                    }

                    // Sorting by start time makes each pair i, i+1 a pair of neighbouring
                    // bookings.
                    List<Booking2> ordered = bookings.OrderBy(startTimeSelector).ToList();
                    for (int i = 0; i < ordered.Count - 1; i++)
                    {
                        Booking2 current = ordered[i];
                        Booking2 next = ordered[i + 1];
                        TimeWindow currentWindow = owner.GetIndex().GetWindow(current);
                        TimeWindow nextWindow = owner.GetIndex().GetWindow(next);
                        // Example with limit 30 and threshold 1 for bookings 8-9, 10-11, 12-13 and
                        // 15-16: the gaps of 60, 60 and 120 minutes all exceed 30, so gapCount
                        // becomes 1, 2 and 3, and the second and third gaps add 2 to total.
                        if ((nextWindow.GetStart() - currentWindow.GetEnd()).TotalMinutes > settings.GetScale())
                        {
                            gapCount++;

                            if (gapCount > count)
                            {
                                total++;

                                // A day adds one to countOfDaysWithIssues however many of its gaps
                                // are counted.
                                if (!dayFlagged)
                                {
                                    dayFlagged = true;
                                    countOfDaysWithIssues++;
                                }
                            }
                        }
                    }
                }
            }
        }

        this.totalScheduledBackToBackJobsCount = total;
        // With no counted gaps the rule reports itself enabled and the version is 0, so BuildKey
        // returns an empty key.
        if (total == 0)
        {
            isEnabled = true;
            version = 0u;
        }
        else
        {
            version = (uint)(total * filter.GetWeight());
            // If total times weight truncates to 0, the version is raised to 1 so that any finding
            // still gives a non-zero result.
            if (version == 0u)
            {
                version = 1u;
            }
        }

        return version.Value;
    }

    protected override string BuildKey()
    {
        if (isEnabled)
        {
            return string.Empty;
        }

        // The format is filled with the number of flagged days first and the threshold second.
        string format = ResourceStrings.GetString(2000306025);
        string[] args = {
            countOfDaysWithIssues.ToString(),
            count.ToString()
        };

        return FormatKey(format, args);
    }

    private static DateTime GetStartTime(Booking2 booking)
    {
        return booking.GetPeriod().GetStart();
    }
}

internal sealed class RecordLookupService : DocumentStore
{
    private static DataContext context;

    /// <summary>
    /// Runs once for the type, so every instance uses the DataContext resolved here.
    /// </summary>
    static RecordLookupService()
    {
        SetContext(ServiceLocator.GetService().Resolve<DataContext>());
    }

    private static DataContext GetContext()
    {
        return context;
    }

    private static void SetContext(DataContext value)
    {
        context = value;
    }

    public bool CheckAccess(string key, string section, string value)
    {
        DataContext dataContext = GetContext();
        return dataContext.CheckAccess(key, section, value);
    }

    public ValidationReport FindRecords(string key, string section, string value, CatalogContext catalog)
    {
        DataContext dataContext = GetContext();
        return dataContext.FindRecords(key, section, value, catalog);
    }

    public ValidationReport LoadRecords(string key, string section, string value)
    {
        DataContext dataContext = GetContext();
        return dataContext.LoadRecords(key, section, value);
    }

    /// <summary>
    /// Both NeedsRepair and RequiresUpgrade go through CheckAccess, passing path, password and
    /// version as key, section and value.
    /// </summary>
    bool DocumentStore.NeedsRepair(string path, string password, string version) { return CheckAccess(path, password, version); }

    bool DocumentStore.RequiresUpgrade(string path, string password, string version) { return CheckAccess(path, password, version); }

    /// <summary>
    /// Upgrade goes through FindRecords; LoadRecords cannot be reached through this interface.
    /// </summary>
    ValidationReport DocumentStore.Upgrade(string path, string password, string version, CatalogContext catalog) { return FindRecords(path, password, version, catalog); }
}

internal sealed class PageSettings
{
    private int pageSize;

    private int pageCount;

    private bool isPrintable;

    private bool isVisible;

    public int GetPageSize()
    {
        return pageSize;
    }

    public void SetPageSize(int value)
    {
        pageSize = value;
    }

    public int GetPageCount()
    {
        return pageCount;
    }

    public void SetPageCount(int value)
    {
        pageCount = value;
    }

    public bool GetIsPrintable()
    {
        return isPrintable;
    }

    public void SetIsPrintable(bool value)
    {
        isPrintable = value;
    }

    public bool GetIsVisible()
    {
        return isVisible;
    }

    public void SetIsVisible(bool value)
    {
        isVisible = value;
    }
}

internal sealed class ExportOptions
{
    private bool isEnabled;

    private string title;

    private string subject;

    private int retryCount;

    private bool isLocked;

    private string owner;

    private bool isShared;

    private string notes;

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public string GetSubject()
    {
        return subject;
    }

    public void SetSubject(string value)
    {
        subject = value;
    }

    public int GetRetryCount()
    {
        return retryCount;
    }

    public void SetRetryCount(int value)
    {
        retryCount = value;
    }

    public bool GetIsLocked()
    {
        return isLocked;
    }

    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public string GetOwner()
    {
        return owner;
    }

    public void SetOwner(string value)
    {
        owner = value;
    }

    public bool GetIsShared()
    {
        return isShared;
    }

    public void SetIsShared(bool value)
    {
        isShared = value;
    }

    public string GetNotes()
    {
        return notes;
    }

    public void SetNotes(string value)
    {
        notes = value;
    }
}
