/*
 * Turns an EntityCatalog into report data: a DataTable of items matching a ScheduleEntry, the time
 * ranges assigned to one owner, and 15-minute occupancy statistics for each tracked item.
 * BuildTable and CollectTimeRanges first check whether every active folder reports IsDataLoaded.
 * If any does not, they start from the shared static Customers or Profiles source and mix in data
 * read from in-memory day records and tracked items. CreateStatistics walks a folder's records and
 * calls ComputeOccupancy for each item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

internal sealed class ScheduleReportBuilder : AlertSource
{
    private static ProfileSource Profiles { get; set; }

    private static CustomerSource Customers { get; set; }

    public DataTable BuildTable(ScheduleEntry entry, EntityCatalog catalog)
    {
        DataTable dataTable;
        bool flag = false;

        Folder[] activeFolders = catalog.GetActiveEntries();

        // When every active entry is loaded, an empty table with fixed columns is built here
        // instead of asking Customers, and flag records that choice for the loop below.
        if (CollectionExtensions.AllMatch(activeFolders, n => n.IsDataLoaded()))
        {
            dataTable = new DataTable();

            dataTable.Columns.Add("Ordinal Number", typeof(int));
            dataTable.Columns.Add("Code", typeof(string));
            dataTable.Columns.Add("SOLMEREN ID", typeof(string));
            dataTable.Columns.Add("Finished", typeof(DateTime));
            dataTable.Columns.Add("End date", typeof(bool));

            flag = true;
        }
        else
        {
            dataTable = Customers.CreateTable(entry, catalog);
        }

        // Rows to drop are only collected here and are removed after the loop. Select ran before
        // any replacement rows were added, so rows rebuilt for the same Ordinal Number are not
        // removed.
        var list = new List<DataRow>();

        // All entries are walked here, while the flag test above looked only at active ones.
        // Without flag, enabled folders lose their rows, disabled flagged folders have theirs
        // replaced from records, and other disabled folders keep theirs. With flag, every disabled
        // folder adds rows from its records and enabled ones add none.
        foreach (Folder folder in catalog.GetEntries())
        {
            if (folder.GetEnabled() && !flag)
            {
                // The filter reads, for example, [Ordinal Number] = 42 for a folder whose primary
                // id is 42.
                list.AddRange(dataTable.Select("[Ordinal Number] = " + folder.GetPrimaryId().ToString()));
            }
            else if (folder.IsFlagged() || flag)
            {
                if (!folder.GetEnabled())
                {
                    if (!flag)
                    {
                        list.AddRange(dataTable.Select("[Ordinal Number] = " + folder.GetPrimaryId().ToString()));
                    }

                    foreach (DayRecord day in folder.Records())
                    {
                        foreach (TrackedItem item in day.GetEntries())
                        {
                            // Only items whose Theme equals the requested entry become rows, one
                            // row per item. The End date column is typed bool and takes the
                            // folder's IsLoaded value.
                            if (item.Theme() == entry)
                            {
                                DataRow dataRow = dataTable.NewRow();
                                dataRow["Ordinal Number"] = folder.GetPrimaryId();
                                dataRow["Code"] = folder.Name();
                                dataRow["SOLMEREN ID"] = item.Label();
                                dataRow["Finished"] = item.Source().GetDate();
                                dataRow["End date"] = folder.IsLoaded();
                                dataTable.Rows.Add(dataRow);
                            }
                        }
                    }
                }
            }
        }

        foreach (DataRow dataRow2 in list)
        {
            dataTable.Rows.Remove(dataRow2);
        }

        return dataTable;
    }

    public ResultLog CollectTimeRanges(CatalogItem2 owner, EntityCatalog catalog)
    {
        SlotRecord[] slots = null;

        // Slots are loaded only when some active entry is not loaded; otherwise slots stays null
        // and only the loaded branch below reads data.
        if (!CollectionExtensions.AllMatch(catalog.GetActiveEntries(), n => n.IsDataLoaded()))
        {
            ResultLog loaded = Profiles.LoadSlots(owner, null, null, catalog);
            // A log that is not dirty is handed back as is, without reading its payload.
            if (!loaded.GetIsDirty())
            {
                return loaded;
            }

            slots = (SlotRecord[])loaded.GetPayload();
        }

        var matchedSlots = new List<TimeRange>();

        foreach (Folder folder in catalog.GetActiveEntries())
        {
            if (folder.IsLoaded())
            {
                continue;
            }

            if (!folder.IsDataLoaded())
            {
                // slots is non-null here, because reaching this branch means an active folder is
                // not data-loaded, and that made the check above load slots.
                matchedSlots.AddRange(
                    slots.Where(slot => slot.GetItemKey() == folder.GetPrimaryId())
                         .Select(slot => slot.GetRange()));
            }
            else
            {
                CollectionExtensions.Tap(folder.Records(), day =>
                {
                    foreach (TrackedItem item in day.GetEntries())
                    {
                        // Only the first roster naming the owner counts; items without one add no
                        // range.
                        StaffRoster roster = item.Children().FirstOrDefault(r => r.GetEmployee() == owner);
                        if (roster != null)
                        {
                            matchedSlots.Add(roster.GetConflicts().GetRangeFor(item));
                        }
                    }
                });
            }
        }

        var result = new ResultLog();
        result.SetPayload(matchedSlots.ToArray());
        return result;
    }

    public List<OccupancyStatistics> CreateStatistics(Folder folder)
    {
        var list = new List<OccupancyStatistics>();

        // One statistic is added per tracked item, in day order and then item order.
        foreach (DayRecord day in folder.Records())
        {
            foreach (TrackedItem item in day.GetEntries())
            {
                list.Add(this.ComputeOccupancy(item));
            }
        }

        return list;
    }

    /// <summary>
    /// The item's span is cut into 15-minute slots, and each slot counts the staff ranges for which
    /// Overlaps returns true. For example, a 09:00 to 10:00 item gives 4 slots, and if 3 of
    /// them have a count above zero the percent is 75.
    /// </summary>
    public OccupancyStatistics ComputeOccupancy(TrackedItem item)
    {
        var ranges = new List<TimeRange>();

        foreach (StaffRoster roster in item.Children())
        {
            ranges.Add(roster.GetConflicts().GetRangeFor(item));
        }

        int slotCount = 0;
        int peak = 0;
        var counts = new List<int>();

        // Slots step by 15 minutes while the slot start is before the end. A 09:00 to 09:40 item
        // therefore gives 3 slots, and the last one runs to 09:45.
        for (DateTime start = item.Style().GetStart(); start < item.Style().GetEnd(); start = start.AddMinutes(15d))
        {
            slotCount++;
            var slot = new TimeRange(start, start.AddMinutes(15d));
            int occupied = 0;

            foreach (TimeRange range in ranges)
            {
                if (range.Overlaps(slot))
                {
                    occupied++;
                }
            }

            // peak keeps the largest count seen in any slot; for example, counts 1, 3, 2 give 3.
            if (occupied > peak)
            {
                peak = occupied;
            }

            counts.Add(occupied);
        }

        int occupiedSlots = counts.FindAll(n => n > 0).Count;

        var statistics = new OccupancyStatistics();
        statistics.SetSlotCounts(counts);
        statistics.SetOccupiedSlots(occupiedSlots);
        statistics.SetTotalSlots(slotCount);
        statistics.SetPeak(peak);
        // A span with no slots gives 0 / 0, which is NaN for float.
        statistics.SetOccupancyPercent((float)occupiedSlots / (float)slotCount * 100f);
        statistics.SetItem(item);
        return statistics;
    }
}
