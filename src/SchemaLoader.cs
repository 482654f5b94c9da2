/*
 * Moves roster element settings between a SQL Server Compact database and in-memory document
 * objects. ReadElements turns reader rows into ElementState objects on an owner (report options, a
 * placement item or a session entry), adding a StateSnapshot for each row that has a value.
 * WriteElements either inserts element rows and records their new ids, or updates existing rows
 * and rewrites all their parts. Progress rows are saved and read separately, keyed by the type
 * registry's keys.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;

internal sealed class SchemaLoader : ViewWriter
{
	// ViewWriter: progress rows are read before the elements, whose durations come from them.
	void ViewWriter.SaveProgress(Document2 document, bool insert) { SaveProgress(document, insert); }
	void ViewWriter.ApplyAll(Document2 document, bool insert) { ApplyAll(document, insert); }
	void ViewWriter.ReadOverrides(Document2 document) { ReadOverrides(document); }
	void ViewWriter.LoadDefaults(Document2 document) { LoadDefaults(document); }
	void ViewWriter.LoadSubtrees(RosterGroup group) { LoadSubtrees(group); }

	public void LoadSubtrees(RosterGroup group)
	{
		// Placement elements are read before session elements. Both take durations from the host's
		// options.
		using (SqlCeDataReader rdr = DataAccess.ReadPlacementElements(group.GetId()))
			ReadElements(rdr, group, true, group.GetHost().GetOptions());
		using (SqlCeDataReader rdr = DataAccess.ReadSessionElements(group.GetId()))
			ReadElements(rdr, group, false, group.GetHost().GetOptions());
	}

	public void LoadDefaults(Document2 document)
	{
		using (SqlCeDataReader rdr = DataAccess.ReadDefaultElements())
		{
			// Attributes are cleared first so that defaults replace, rather than add to, what was
			// loaded before. A null group makes the options object the owner of every row.
			document.GetOptions().GetAttributes().Clear();
			ReadElements(rdr, null, false, document.GetOptions());
		}
	}

	public void ApplyAll(Document2 document, bool insert)
	{
		// Document-level options are written with no entry or booking id.
		WriteElements(document.GetOptions(), insert, null, null, ResourceStrings.GetString(2000339103));

		foreach (RosterGroup group in document.GetGroups())
		{
			// Groups without shifts are skipped even when insert is true.
			if (!group.HasShifts())
				continue;

			if (insert || group.IsExpanded() || group.IsDirty())
			{
				foreach (WorkspaceSession entry in group.GetEntries())
					WriteElements(entry, entry.IsDirty() || insert, entry.GetDbId(), null, entry.GetOwnerName());

				foreach (DayRecord day in group.GetShifts())
				{
					foreach (Booking2 booking in day.GetActiveEntries())
						WriteElements(booking, booking.IsDirty() || insert, null, booking.GetDbId(), booking.GetTitle());
				}
			}
		}
	}

	public void SaveProgress(Document2 document, bool bLimited)
	{
		// Only a full save clears the table first. A limited save inserts rows on top of the
		// existing ones.
		if (!bLimited)
			DataAccess.ClearProgress();

		foreach (ItemDescriptor item in TypeRegistry.GetRegistry().Values)
		{
			ProgressState progress = document.GetOptions().GetRowStyles()[item.GetKey()];

			// One row is written per registry item. The progress value is truncated to an int.
			DataAccess.InsertProgress(item.GetKey(), (int)progress.GetProgress(), progress.GetCompleted());
		}
	}

	public void ReadOverrides(Document2 document)
	{
		using (SqlCeDataReader rdr = DataAccess.ReadProgress())
		{
			while (rdr.Read())
			{
				// Column 0 is the registry key, 1 is the progress and 2 is the completed flag. The
				// key must already exist in the row styles.
				ProgressState progress = document.GetOptions().GetRowStyles()[rdr.GetInt32(0)];

				progress.SetProgress(rdr.GetInt32(1));
				progress.SetCompleted(rdr.GetBoolean(2));
			}
		}
	}

	private static void ReadElements(SqlCeDataReader rdr, RosterGroup group, bool placementMode, ReportOptions options)
	{
		while (rdr.Read())
		{
			DataRepository owner;

			int ID = rdr.GetInt32(0);

			int code = rdr.GetInt32(2);

			if (placementMode)
			{
				int placementId = rdr.GetInt32(1);

				owner = PlacementExtensions.FindItemById(group, placementId);
			}
			else if (group != null)
			{
				int sessionId = rdr.GetInt32(1);

				// First throws if no entry has the row's session id.
				owner = group.GetEntries().First(x => x.GetId() == sessionId);
			}
			else
			{
				owner = options;
			}

			ElementState element;

			// Several rows with the same code for one owner share a single ElementState. Only the
			// first row sets its id, flags and duration, and later rows just add snapshots.
			if (!owner.GetElements().Contains(code))
			{
				element = new ElementState();

				element.SetStart(ID);
				element.SetPriority(code);
				// The stored column is the inverse of the hidden flag.
				element.SetIsHidden(!rdr.GetBoolean(3));
				element.SetIsLocked(rdr.GetBoolean(4));
				element.SetDuration((int)options.GetRowStyles()[code].GetProgress());

				owner.GetElements().Add(element);
			}
			else
				element = owner.GetElements().Get(code);

			// A null value in column 7 still creates the element but adds no snapshot to it.
			if (rdr.IsDBNull(7))
				continue;

			float value = (float)rdr.GetDouble(7);

			StateSnapshot snapshot = new StateSnapshot();
			snapshot.SetPriority(rdr.GetInt32(5));
			// The stored double is kept twice: truncated to an int as the level and as a float
			// weight.
			snapshot.SetLevel((int)value);
			snapshot.SetWeight(value);
			snapshot.SetLabel(SqlCeReaderExtensions.GetStringOrDefault(rdr, 8, string.Empty));
			snapshot.SetCode(SqlCeReaderExtensions.GetStringOrDefault(rdr, 6, string.Empty));

			if (code == 12)
			{
				// For codes 12, 13 and 19, the value is an id that is looked up among the host's
				// blocks or filters.
				snapshot.SetPayload(group.GetHost().GetBlocks().First(x => x.GetId() == (int)value));
			}
			else if (code == 13)
			{
				snapshot.SetPayload(group.GetHost().GetFilters().First(x => x.GetId() == (int)value));
			}
			else if (code == 19)
			{
				snapshot.SetPayload(group.GetHost().GetFilters().First(x => x.GetId() == (int)value));
			}
			else if (code == 14)
			{
				// The label holds three '#'-separated numbers: item id, index and count. For
				// example, "7#2#3" gives block 7, index 2 and count 3.
				string[] parts = snapshot.GetLabel().Split('#');
				int blockId = Convert.ToInt32(parts[0]);

				var cell = new Cell2<TimeBlock>();
				cell.SetItem(group.GetHost().GetBlocks().First(x => x.GetId() == blockId));
				cell.SetIndex(Convert.ToInt32(parts[1]));
				cell.SetCount(Convert.ToInt32(parts[2]));
				snapshot.SetPayload(cell);
			}
			else if (code == 15)
			{
				string[] parts = snapshot.GetLabel().Split('#');
				int slotId = Convert.ToInt32(parts[0]);

				var cell = new Cell2<ColoredSlot>();
				cell.SetItem(group.GetHost().GetSlots().First(x => x.GetId() == slotId));
				cell.SetIndex(Convert.ToInt32(parts[1]));
				cell.SetCount(Convert.ToInt32(parts[2]));
				snapshot.SetPayload(cell);
			}

			element.GetParts().Add(snapshot);
		}
	}

	private static void WriteElements(DataRepository owner, bool insert, int? entryId, int? bookingId, string ownerName)
	{
		foreach (KeyValuePair<int, ElementState> pair in owner.GetElements().GetAll())
		{
			ElementState element = pair.Value;

			// Linked codes store a reference to another object rather than a plain weight, so
			// their parts are rewritten below.
			bool isLinked = PartCodes.Linked.Contains(pair.Key);

			if (insert)
			{
				// The new row id replaces the element's start id, so later updates and part
				// inserts target this row.
				int newId = DataAccess.InsertElement(pair.Key, entryId, bookingId, !element.GetIsHidden(), element.GetIsLocked());
				element.SetStart(newId);
			}
			else
			{
				DataAccess.UpdateElement(element.GetStart(), !element.GetIsHidden(), element.GetIsLocked());
				// Existing parts are deleted because every snapshot is re-inserted below.
				DataAccess.DeleteElementParts(element.GetStart());
			}

			// Records the element being written as the last message, so a failure partway through
			// leaves context behind. It is reset to empty after all elements are written.
			DatabaseDeployer.SetLastMessage(string.Format(ResourceStrings.GetString(2000339077),
				ownerName, element.GetStart(), insert, entryId, bookingId, element.GetPriority()));

			foreach (StateSnapshot snapshot in element.GetParts())
			{
				float weight = snapshot.GetWeight();
				string label = snapshot.GetLabel();

				if (isLinked)
				{
					if (pair.Key == 14)
					{
						weight = 1f;
						var cell = (Cell2<TimeBlock>)snapshot.GetPayload();
						// Codes 14 and 15 encode the cell as a formatted label from the item's
						// DbId, index and count, with a fixed weight of 1.
						label = string.Format(ResourceStrings.GetString(2000339183), cell.GetItem().GetDbId(), cell.GetIndex(), cell.GetCount());
					}
					else if (pair.Key == 15)
					{
						weight = 1f;
						var cell = (Cell2<ColoredSlot>)snapshot.GetPayload();
						label = string.Format(ResourceStrings.GetString(2000339183), cell.GetItem().GetDbId(), cell.GetIndex(), cell.GetCount());
					}
					else
					{
						// Other linked codes store the referenced record's DbId as the weight.
						weight = ((Record)snapshot.GetPayload()).GetDbId();
					}
				}

				DataAccess.InsertElementPart(element.GetStart(), snapshot.GetPriority(), snapshot.GetCode(), weight, label);
			}
		}

		DatabaseDeployer.SetLastMessage(string.Empty);
	}
}
