/*
 * Adds a day record to a folder and, on the first run only, prepares the folder's neighbours,
 * links bookmarked rosters and carries over entries from the previous day. GetSize removes the
 * record again through its group. Both paths mark the folder synced and flagged and set
 * isExpanded.
 */
using System;

internal sealed class BackupCommand : FormComponentBase {
    private DayRecord _dayRecord;
    private Folder _folder;
    private bool _prepared;

    public BackupCommand(DateTime date, Folder folder) {
        _dayRecord = new DayRecord(date);
        _folder = folder;
        displayName = string.Format(Strings.atg(607517135), _dayRecord.FormatDateText());

        context.dhy(true);
        context.dhq(true);
    }

    protected override int Measure() {
        _folder.AddRecord(_dayRecord);
        // The guarded block runs once per command, so calling Measure again re-adds the record
        // without repeating the neighbour, roster and carry-over work.
        if (!_prepared) {
            // Only a record that is first in the folder triggers preparation of the folder above
            // it, and only one that is last triggers the folder below.
            if (_dayRecord == _folder.FirstRecord()) {
                Folder upper = _folder.NavigateUp();
                if (upper != null) {
                    RateCalculator.Prepare(upper);
                }
            }
            if (_dayRecord == _folder.LastRecord()) {
                Folder lower = _folder.NavigateDown();
                if (lower != null) {
                    RateCalculator.Prepare(lower);
                }
            }
            foreach (StaffRoster roster in _folder.Bookmarks()) {
                Linker.cmc(roster, _dayRecord);
                roster.GetContract().eyd(true);
            }

            // Carry the previous day's pending entries over.
            DayRecord previous = _dayRecord.GetPreviousDay();
            if (previous != null) {
                foreach (TrackedItem item in previous.GetEntries()) {
                    if (item.Style().awd()) {
                        _dayRecord.GetPendingEntries().Add(item);
                    }
                }
            }
            _prepared = true;
        }

        _folder.SetSynced(true);
        _folder.SetFlagged(true);
        isExpanded = true;

        return 0;
    }

    protected override int GetSize() {
        // The removal goes through the record's group rather than _folder, which reverses the
        // AddRecord done in Measure.
        _dayRecord.GetGroup().MarkRecordDeleted(_dayRecord);

        _folder.SetSynced(true);
        _folder.SetFlagged(true);
        isExpanded = false;

        return 0;
    }
}
