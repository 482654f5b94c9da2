using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal static class ItemLabelBuilder
{
    /// <summary>
    /// Builds one person's label for a day: each item they hold that day, ordered by start time, or
    /// else their absence codes, or else the standing-by or unassigned text.
    /// </summary>
    public static string BuildDescription(DayRecord day, StaffRoster target, DisplayOptions2 displaySettings)
    {
        string returnOpDisp = string.Empty;

        List<TrackedItem> itemList  = new List<TrackedItem>(day.GetPendingEntries());

        itemList.AddRange(day.GetEntries());

        // Pending and assigned items are merged, then ordered by this person's start time, so the
        // label reads in time order.
        itemList = itemList.Where(a => a.HasChildWith(target.GetEmployee())).OrderBy(a => target.GetConflicts().GetRangeFor(a).GetStart()).ToList();
        foreach (TrackedItem item in itemList)
        {
            TimeRange range = target.GetConflicts().GetRangeFor(item);

            if (range.IsOnDayOf(day))
            {
                string specificPositionDisp = (displaySettings.ShowBindingCodes() && item.Binding() != null) ? Strings.LEFT_BRACKET + item.Binding().GetCode() + Strings.RIGHT_BRACKET : string.Empty;
                string nameLine = (displaySettings.ShowAsNames()) ? item.Label() : item.Theme().GetCode();

                returnOpDisp += String.Format(Strings.NAME_COLON_OP_LINE, nameLine, (displaySettings.ShowNamesOnly()) ? string.Empty : Strings.NEW_LINE + range.FormatRange(), specificPositionDisp);
            }
        }

        if (returnOpDisp.Length > 0)
        {
            // Drops the last character of the joined text, the trailing separator left by the
            // NAME_COLON_OP_LINE format.
            returnOpDisp = returnOpDisp.Remove(returnOpDisp.Length - 1);
        }

        if (returnOpDisp == string.Empty)
        {
            List<Absence> absenceList = new List<Absence>();

            // Absences are only looked up for items the person holds, and each absence is listed
            // once even if several items point to it.
            itemList.ForEach(a =>
            {
                Absence absence = target.GetEmployee().FindAbsence(a.Style());
                if (absence != null)
                {
                    if (!absenceList.Contains(absence))
                    {
                        absenceList.Add(absence);
                    }
                }
            });

            if (absenceList.Count > 0)
            {
                returnOpDisp = string.Join(Strings.NEW_LINE, absenceList.Select(a => a.GetCategory().GetCode()).ToArray());
            }
            else
            {
                returnOpDisp = (target.IsEligible()) ? displaySettings.GetStandingByText() : displaySettings.GetUnassignedText();
            }
        }

        return returnOpDisp;
    }

    /// <summary>
    /// Builds one person's title for one entry on a day: their time ranges for that entry first;
    /// other entries they hold that day only show when no range for this entry was found.
    /// </summary>
    public static string BuildTitle(DayRecord day, StaffRoster target, ScheduleEntry entry, DisplayOptions2 displaySettings)
    {
        string returnOpDisp = string.Empty;
        string forcedOpDispNothing = string.Empty;

        List<TrackedItem> itemList = new List<TrackedItem>(day.GetPendingEntries());

        itemList.AddRange(day.GetEntries());

        foreach (TrackedItem item in itemList)
        {
            if (item.HasChildWith(target.GetEmployee()))
            {
                TimeRange range = target.GetConflicts().GetRangeFor(item);

                if (range.IsOnDayOf(day))
                {
                    if (item.Theme() == entry)
                    {
                        string specificPositionDisp = (displaySettings.ShowBindingCodes() && item.Binding() != null) ? Strings.OPEN_BRACKET + item.Binding().GetCode() + Strings.RIGHT_BRACKET : string.Empty;

                        // Every range is prefixed with NEW_LINE, and the first character is
                        // stripped below; this assumes NEW_LINE is one character long.
                        returnOpDisp = returnOpDisp + Strings.NEW_LINE + range.FormatRange() + specificPositionDisp;
                    }
                    else
                    {
                        // Codes of other entries are joined with SPACED_DASH; Substring(3) below
                        // removes the leading separator and expects it to be three characters.
                        forcedOpDispNothing = forcedOpDispNothing + Strings.SPACED_DASH + item.Theme().GetCode();
                    }
                }
            }
        }

        if (returnOpDisp.Length > 0)
        {
            returnOpDisp = returnOpDisp.Substring(1);
        }
        else if (returnOpDisp == string.Empty && forcedOpDispNothing != string.Empty)
        {
            forcedOpDispNothing = forcedOpDispNothing.Substring(3);
        }

        returnOpDisp += forcedOpDispNothing;

        if (returnOpDisp == string.Empty)
        {
            // Only assigned items are checked for an absence here, not pending ones.
            TrackedItem matchingItem = day.GetEntries().FirstOrDefault(a => a.Theme() == entry);
            if (matchingItem != null)
            {
                Absence absence = target.GetEmployee().FindAbsence(matchingItem.Style());
                if (absence != null)
                {
                    returnOpDisp = absence.GetCategory().GetCode();
                }
            }

            if (returnOpDisp == string.Empty)
            {
                returnOpDisp = (target.IsEligible()) ? displaySettings.GetStandingByText() : displaySettings.GetUnassignedText();
            }
        }

        return returnOpDisp;

    }

    /// <summary>
    /// True if the person is assigned to the entry on any day, or appears in a pending item for it
    /// on the first record only.
    /// </summary>
    public static bool ContainsAssignment(Folder folder, StaffRoster target, ScheduleEntry entry)
    {
        foreach (DayRecord day in folder.Records())
        {
            foreach (TrackedItem item in day.GetEntries())
            {
                if (item.Theme() == entry && item.ContainsChild(target))
                {
                    return true;
                }
            }
        }

        // Pending items are matched by employee, whereas assigned items above are matched by
        // roster through ContainsChild.
        return folder.FirstRecord().GetPendingEntries().Where(a => a.Theme() == entry).Any(a => a.HasChildWith(target.GetEmployee()));
    }

    /// <summary>
    /// Folder titles get a "day X of N" suffix only for more than one day; dayNo is zero-based, so
    /// dayNo 0 of 3 shows 1 of 3. Without a folder, dayList must be non-empty for the first-to-last
    /// date range.
    /// </summary>
    public static string FormatRangeLabel(ExportSettings settings, Folder folder, List<DayRecord> dayList, int dayNo, int numDays)
    {
        string title = string.Empty;

        if (folder.IsLoaded())
        {
            title = Strings.FOR_PREFIX + folder.Name();

            if (numDays > 1)
            {
                title += String.Format(Strings.CURRENTDAY_OF_DAYCOUNT, (1 + dayNo), numDays);
            }
        }
        else
        {
            title = String.Format(Strings.DATE_RANGE_FORMAT, DateTimeExtensions.ToFormattedDate(dayList[0].GetDate(), DateFormat.DayMonth), DateTimeExtensions.ToFormattedDate(dayList[dayList.Count - 1].GetDate(), DateFormat.DayMonth));
        }

        return title;
    }

    public static string BuildSummaryLabel(ExportSettings settings, Folder folder)
    {
        if (settings.GetIsHidden())
        {
            return Strings.MULTIPLE_FOLDERS_LABEL;
        }

        if (folder.IsLoaded())
        {
            return Strings.FOLDER_LABEL_PREFIX + folder.Name();
        }

        return Strings.CREATED_LABEL_PREFIX + DateTimeExtensions.ToFormattedDate(folder.Created(), DateFormat.DayMonth);
    }

    /// <summary>
    /// Collects people from first-record pending items whose range is not on that item's source
    /// day, leaving out anyone already bookmarked; bookmarks are then added and everything is
    /// sorted by name.
    /// </summary>
    public static List<StaffRoster> GetSortedItems(Folder folder)
    {
        List<StaffRoster> results = new List<StaffRoster>();

        CollectionExtensions.Tap(folder.FirstRecord().GetPendingEntries(), item =>
        {
            foreach (StaffRoster candidate in item.Children())
            {
                if (!candidate.GetConflicts().GetRangeFor(item).IsOnDayOf(item.Source()) && !results.Contains(candidate))
                {
                    // Bookmarked employees are skipped here because all bookmarks are appended
                    // below, which keeps them from being listed twice.
                    if (!folder.Bookmarks().Any(a => a.GetEmployee() == candidate.GetEmployee()))
                    {
                        results.Add(candidate);
                    }
                }
            }
        });

        results.AddRange(folder.Bookmarks());
        results.Sort((a, b) => a.GetEmployeeName().CompareTo(b.GetEmployeeName()));

        return results;
    }

    /// <summary>
    /// Per employee: index 0 is work hours, 1 is prorated absence days, 2 is the value returned by
    /// CalculateForItem. When the settings are hidden, totals are summed across all folders.
    /// </summary>
    public static System.Collections.Generic.Dictionary<CatalogItem2, float[]> CalculateTotals(ExportSettings settings, Folder folder)
    {
        System.Collections.Generic.Dictionary<CatalogItem2, float[]> hourMap = new Dictionary<CatalogItem2, float[]>();

        Folder[] folders = (!settings.GetIsHidden()) ? new Folder[] { folder } : settings.GetItems();

        foreach (Folder thisFolder in folders)
        {
            foreach (StaffRoster staffRoster in GetSortedItems(thisFolder))
            {
                float workHours;
                float footballHours = RateCalculator.CalculateForItem(thisFolder, staffRoster, out workHours);

                float breakHours = 0f;

                foreach (Absence absence in staffRoster.GetEmployee().GetAbsences())
                {
                    breakHours += RateCalculator.GetProratedDays(absence, thisFolder);
                }

                float[] existing;
                // An employee found in several folders accumulates totals, e.g. 8 work hours plus
                // 6 gives 14.
                if (hourMap.TryGetValue(staffRoster.GetEmployee(), out existing))
                {
                    workHours += existing[0];
                    breakHours += existing[1];
                    footballHours += existing[2];
                }

                hourMap[staffRoster.GetEmployee()] = new float[] { workHours, breakHours, footballHours };
            }
        }

        return hourMap;
    }
}
