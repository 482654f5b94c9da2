/*
 * Records one edit of a tracked item as a step that can be applied and reverted. The constructor
 * keeps a copy of the item's current values next to the requested ones and flags in the shared
 * context which days or folders the edit touches. Measure writes the requested values and GetSize
 * writes the copy back. Both keep the next day's pending entries in step with whether the item has
 * a range, and both use the unlinked staff list and the optional BackupCommand that the
 * constructor prepares.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class AppointmentEditAction : FormComponentBase
{
	private TrackedItem info;
	private TrackedItem original;
	private TrackedItem changed;
	/// <summary>
	/// Staff whose contract inclusion of the item Measure switched off; GetSize switches each back
	/// on and empties the list.
	/// </summary>
	private List<StaffRoster> breaks;
	/// <summary>
	/// Set by the constructor only when a range edit on a day with no next day reaches a further
	/// day; Measure calls Execute on it and GetSize calls Calculate.
	/// </summary>
	private BackupCommand seldate;

	public AppointmentEditAction(
		TrackedItem item,
		string label,
		TimeRange range,
		bool selected,
		Color color,
		Category binding)
	{
		info = item;
		original = new TrackedItem(item.Label(), item.Source(), item.Style(), item.Theme(), item.Binding());
		original.SetSelected(item.IsSelected());
		original.SetCustomColor(item.GetDisplayColor());
		changed = new TrackedItem(label, item.Source(), range, item.Theme(), binding);
		changed.SetSelected(selected);
		changed.SetCustomColor(color);
		displayName = string.Format(Strings.Get(607514746), item.Label());
		breaks = new List<StaffRoster>();
		// When the range is unchanged, only the item is marked and no day or folder bookkeeping
		// runs.
		if (changed.Style() == original.Style())
		{
			context.MarkItem(info);
			return;
		}
		bool setoverride = false;
		bool replaceow = false;
		Folder alsofolder = null;
		DayRecord nextday = null;
		if (range.HasValue())
		{
			DayRecord day = item.Source();
			nextday = item.Source().GetNextDay();
			if (nextday == null)
			{
				Folder group = day.GetGroup();
				// Tests whether the day is the folder's last day: with Created on the 1st and
				// Level 7 the last day is the 7th, so an item on the 5th gets a BackupCommand for
				// the 6th.
				if (day.GetDate() != group.Created().AddDays(group.Level() - 1))
				{
					seldate = new BackupCommand(day.GetDate().AddDays(1d), group);
					setoverride = true;
				}
				else if (!group.IsLoaded())
				{
					// On the folder's last day, with the folder not loaded, this finds an active
					// folder created one whole day later; TimeSpan.Days truncates, so a gap of 1
					// day 20 hours still matches.
					Folder[] folders = group.Navigator().GetActiveEntries();
					alsofolder = folders.FirstOrDefault(f => (f.Created() - day.GetDate()).Days == 1);
					if (alsofolder != null)
					{
						// The folder is prepared before its first record is read, and a
						// BackupCommand is made only when that record is not on the folder's
						// creation date.
						RateCalculator.Prepare(alsofolder);
						if (alsofolder.FirstRecord().GetDate() != alsofolder.Created())
						{
							seldate = new BackupCommand(alsofolder.Created(), alsofolder);
							replaceow = true;
						}
					}
				}
			}
		}
		// The context flags follow the branch taken: the neighbour folder, a full refresh, the day
		// alone, or the day plus its next day, or that day's folder when it belongs to another
		// group.
		if (replaceow)
		{
			context.ChangedFolders().Add(alsofolder);
		}
		else if (setoverride)
		{
			context.SetNeedsRefresh(true);
		}
		else if (nextday == null)
		{
			context.MarkDay(info.Source());
		}
		else
		{
			context.ChangedDays().Add(item.Source());
			if (nextday.GetGroup() != item.Source().GetGroup())
			{
				context.ChangedFolders().Add(nextday.GetGroup());
			}
			else
			{
				context.ChangedDays().Add(nextday);
			}
		}
		context.SetItemsChanged(true);
	}

	public bool HasPendingUnlinks()
	{
		return breaks.Count > 0;
	}

	public bool HasRangeSplit()
	{
		return seldate != null;
	}

	private void CheckStaffRanges()
	{
		// Throws on the first linked staff member whose allowed range does not lie within the entry's
		// current range, naming the range, the employee and the allowed range.
		foreach (StaffRoster staff in info.Children())
		{
			TimeRange allowed = staff.GetConflicts().GetRangeFor(info);
			if (allowed.IsWithin(info.Style()))
			{
				continue;
			}
			string format = Strings.Get(607514721);
			TimeRange style = info.Style();
			throw new ArgumentException(string.Format(format, style.FormatFull(),
				staff.GetEmployeeName(),
				allowed.FormatFull()));
		}
	}

	/// <summary>
	/// Applies the requested values. Only when the range differs from the copy does it check linked
	/// staff, run any BackupCommand, add or remove the item in the next day's pending entries and
	/// unlink staff whose contract day range is disjoint from it.
	/// </summary>
	protected override int Measure()
	{
		info.SetLabel(changed.Label());
		info.SetStyle(changed.Style());
		info.SetSelected(changed.IsSelected());
		info.SetCustomColor(changed.GetDisplayColor());
		info.SetBinding(changed.Binding());
		if (info.Style() != original.Style())
		{
			CheckStaffRanges();
			if (seldate != null)
			{
				seldate.Execute();
			}
			DayRecord nextday = info.Source().GetNextDay();
			if (nextday != null)
			{
				if (info.Style().HasValue())
				{
					if (!nextday.GetPendingEntries().Contains(info))
					{
						nextday.GetPendingEntries().Add(info);
					}
				}
				else if (nextday.GetPendingEntries().Contains(info))
				{
					nextday.GetPendingEntries().Remove(info);
				}
			}
			foreach (StaffRoster staff in info.Source().GetGroup().Bookmarks())
			{
				TimeRange dayrange = staff.GetContract().GetDayRange(info.Source());
				if (info.Style().IsDisjoint(dayrange) && staff.GetContract().IsIncluded(info))
				{
					staff.GetContract().SetIncluded(info, false);
					breaks.Add(staff);
					staff.GetContract().SetModified(true);
				}
			}
		}
		info.SetSynced(true);
		isExpanded = true;
		return 0;
	}

	/// <summary>
	/// Restores the copy and checks staff ranges against the restored range. It then re-includes
	/// each unlinked staff member, fixes the next day's pending entries and recalculates any
	/// BackupCommand.
	/// </summary>
	protected override int GetSize()
	{
		info.SetLabel(original.Label());
		info.SetStyle(original.Style());
		info.SetSelected(original.IsSelected());
		info.SetCustomColor(original.GetDisplayColor());
		info.SetBinding(original.Binding());
		info.SetSynced(true);
		CheckStaffRanges();
		foreach (StaffRoster staff in breaks)
		{
			staff.GetContract().SetIncluded(info, true);
			staff.GetContract().SetModified(true);
		}
		breaks.Clear();
		DayRecord nextday = info.Source().GetNextDay();
		if (nextday != null)
		{
			if (nextday.GetPendingEntries().Contains(info))
			{
				if (!info.Style().HasValue())
				{
					nextday.GetPendingEntries().Remove(info);
				}
			}
			else if (info.Style().HasValue())
			{
				nextday.GetPendingEntries().Add(info);
			}
		}
		if (seldate != null)
		{
			seldate.Calculate();
		}
		isExpanded = false;
		return 0;
	}
}
