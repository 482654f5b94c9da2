/*
 * Adds a schedule entry to the catalog, or edits one in place, and can reverse either. The
 * constructor decides which case applies from whether an entry is passed. It snapshots the old and
 * new values and flags what must be rebuilt, saved or redrawn. Measure links a new entry or copies
 * the new values onto the live entry, and GetSize removes the link or copies the old values back.
 * An edit changes the existing object rather than replacing it, so other holders of that entry see
 * each change.
 */
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Undoable command that adds a new schedule entry or edits an existing one
/// </summary>
internal sealed class ItemEditCommand2 : FormComponentBase
{
    private ScheduleEntry _entry;
    private ScheduleEntry _oldEntry;
    private ScheduleEntry _newEntry;
    private EntityCatalog _catalog;
    private bool _isNew;

    public ItemEditCommand2(
        string name, string shortName, TimeRange teacher, Color color, ScheduleEntry entry,
        Category subject, int minutes, Tier[] slots, Tier[] conflicts,
        bool locked, EntityCatalog catalog)
    {
        if (entry == null)
        {
            displayName = string.Format(Strings.UndoableAddedArea, name);
            _isNew = true;
            _entry = new ScheduleEntry(name, shortName, teacher, color, subject, minutes, slots, conflicts);
            _entry.SetLocked(locked);
        }
        else
        {
            displayName = string.Format(Strings.UndoableAreaEdit, entry.GetName());
            _isNew = false;
            _entry = entry;
            // Slots and conflicts are taken with ToArray, so the snapshot keeps its contents when
            // Measure later clears and refills the live lists.
            _oldEntry = new ScheduleEntry(
                entry.GetName(), entry.GetShortName(), entry.GetTeacher(), entry.GetHighlightColor(),
                entry.GetSubject(), entry.GetMinutes(),
                entry.GetSlots().ToArray(), entry.GetConflicts().ToArray());
            _oldEntry.SetLocked(entry.IsLocked());
            _newEntry = new ScheduleEntry(
                name, shortName, teacher, color, subject, minutes, slots, conflicts);
            _newEntry.SetLocked(locked);
        }
        _catalog = catalog;
        isEnabled = false;

        // && binds tighter than ||. A new entry needs rebuild and save only when its minutes are
        // above zero, and an edit only when the minutes or the lock change. Renaming alone, with
        // the same minutes and lock, sets neither flag.
        if (entry == null && minutes > 0
            || entry != null && (_oldEntry.GetMinutes() != _newEntry.GetMinutes() || _oldEntry.IsLocked() != _newEntry.IsLocked()))
        {
            context.SetRebuildRequired(true);
            context.SetSaveRequired(true);
        }

        // This runs before Measure, so entry still holds its old color. Items themed by this entry
        // and drawn in that old color are collected as affected, from every day record and from
        // the first record's pending entries.
        if (_catalog.GetSelectedEntry() != null && entry != null && _newEntry.GetHighlightColor() != _oldEntry.GetHighlightColor())
        {
            context.SetAffectedItems(new List<TrackedItem>());
            foreach (DayRecord day in _catalog.GetSelectedEntry().Records())
            {
                foreach (TrackedItem item in day.GetEntries())
                {
                    if (item.Theme() == entry && item.GetDisplayColor() == entry.GetHighlightColor())
                    {
                        context.GetAffectedItems().Add(item);
                    }
                }
            }
            foreach (TrackedItem item in _catalog.GetSelectedEntry().FirstRecord().GetPendingEntries())
            {
                if (item.Theme() == entry && item.GetDisplayColor() == entry.GetHighlightColor())
                {
                    context.GetAffectedItems().Add(item);
                }
            }
            foreach (Folder folder in _catalog.GetActiveEntries())
            {
                // Loaded folders other than the selected one are recorded as affected too.
                if (folder.IsDataLoaded() && folder != _catalog.GetSelectedEntry())
                {
                    context.GetAffectedFolders().Add(folder);
                }
            }
        }
    }

    protected override int Measure()
    {
        if (_isNew)
            _catalog.AddLink(_entry);
        else
        {
            _entry.SetName(_newEntry.GetName());
            _entry.SetShortName(_newEntry.GetShortName());
            _entry.SetTeacher(_newEntry.GetTeacher());
            _entry.GetSlots().Clear();
            _entry.GetSlots().AddRange(_newEntry.GetSlots());
            _entry.GetConflicts().Clear();
            _entry.GetConflicts().AddRange(_newEntry.GetConflicts());
            _entry.SetHighlightColor(_newEntry.GetHighlightColor());
            _entry.SetSubject(_newEntry.GetSubject());
            _entry.SetMinutes(_newEntry.GetMinutes());
            _entry.SetLocked(_newEntry.IsLocked());
        }
        _entry.SetSynced(true);
        isExpanded = true;
        return 0;
    }

    protected override int GetSize()
    {
        // A new entry is marked deleted rather than dropped, and the same object is passed to
        // AddLink again if Measure runs again.
        if (_isNew)
            _catalog.MarkLinkDeleted(_entry);
        else
        {
            _entry.SetName(_oldEntry.GetName());
            _entry.SetShortName(_oldEntry.GetShortName());
            _entry.SetTeacher(_oldEntry.GetTeacher());
            _entry.SetHighlightColor(_oldEntry.GetHighlightColor());
            _entry.GetSlots().Clear();
            _entry.GetSlots().AddRange(_oldEntry.GetSlots());
            _entry.GetConflicts().Clear();
            _entry.GetConflicts().AddRange(_oldEntry.GetConflicts());
            _entry.SetSubject(_oldEntry.GetSubject());
            _entry.SetMinutes(_oldEntry.GetMinutes());
            _entry.SetLocked(_oldEntry.IsLocked());
        }
        _entry.SetSynced(true);
        isExpanded = false;
        return 0;
    }
}
