/*
 * Adds a tracked item to a day and reverses that addition. The constructor builds the item,
 * decides whether a BackupCommand is needed and records in context which days, folders or period
 * are affected. Measure performs any pending split, adds the item to the day and, if it has a time
 * range, to the next day's pending entries. GetSize marks it removed from its source and calls
 * Calculate on the split.
 */
using System; 
using System.Collections.Generic;
using System.Linq;

internal sealed class ScheduleItemCommand : FormComponentBase {
  private TrackedItem mItem;
  private bool mLinked;
  private DayRecord mDay;
  private BackupCommand mSplitCommand;

  /// <summary>
  /// Commande utilisée pour ajouter un élément à une journée
  /// </summary>
  /// <param name="_label">Libellé de l'élément</param>
  /// <param name="_day">Journée à laquelle l'élément est ajouté</param>
  /// <param name="_range">Plage horaire de l'élément</param>
  /// <param name="_entry">Entrée de planning liée</param>
  /// <param name="_category">Catégorie de l'élément</param>
  public ScheduleItemCommand(string _label, DayRecord _day, TimeRange _range, ScheduleEntry _entry, Category _category) {
    mItem = new TrackedItem(_label, _day, _range, _entry, _category);
    displayName = string.Format(Strings.Get(607518078), _label, _day.FormatDateText());
    mDay = _day;

    bool _extendsPeriod = false;
    bool _splitsFolder = false;
    Folder _nextFolder = null;
    DayRecord _nextDay = null;

    if (_range.HasValue()) {
      _nextDay = mDay.GetNextDay();
      if (_nextDay == null) {
        // Only items with a time range are checked. When there is no next day, the date is
        // compared with the group's last day, Created plus Level minus one: a group created on day
        // 1 with level 7 ends on day 7.
        if (_day.GetDate() != _day.GetGroup().Created().AddDays(_day.GetGroup().Level() - 1)) {
          mSplitCommand = new BackupCommand(_day.GetDate().AddDays(1), _day.GetGroup());
          _extendsPeriod = true;
        } else if (!_day.GetGroup().IsLoaded()) {
          Folder[] _folders = _day.GetGroup().Navigator().GetActiveEntries();
          // Picks the active folder whose Created date is exactly one whole day after this day.
          _nextFolder = _folders.FirstOrDefault(f => (f.Created() - _day.GetDate()).Days == 1);
          if (_nextFolder != null) {
            RateCalculator.Prepare(_nextFolder);
            // A split is needed only when that folder's first record does not fall on its Created
            // date.
            if (_nextFolder.FirstRecord().GetDate() != _nextFolder.Created()) {
              mSplitCommand = new BackupCommand(_nextFolder.Created(), _nextFolder);
              _splitsFolder = true;
            }
          }
        }
      }
    }

    // Only one branch records the change: the split folder, the extended period, the source day
    // alone when no next day exists, or this day plus the next day or its differing group.
    if (_splitsFolder) {
      context.ChangedFolders().Add(_nextFolder);
    } else if (_extendsPeriod) {
      context.SetPeriodChanged(true);
    } else if (_nextDay == null) {
      context.MarkDayChanged(mItem.Source());
    } else {
      context.ChangedDays().Add(mDay);
      if (_nextDay.GetGroup() != _day.GetGroup()) {
        context.ChangedFolders().Add(_nextDay.GetGroup());
      } else {
        context.ChangedDays().Add(_nextDay);
      }
    }
    context.SetModified(true);
  }

  /// <summary>
  /// Indique si l'ajout nécessite de découper la période
  /// </summary>
  public bool HasPendingSplit() {
    return mSplitCommand != null;
  }

  protected override int Measure() {
    if (mSplitCommand != null) {
      mSplitCommand.Perform();
    }
    mDay.AddEntry(mItem);
    TimeRange _range = mItem.Style();
    if (_range.HasValue()) {
      if (mDay.GetNextDay() != null) {
        mDay.GetNextDay().GetPendingEntries().Add(mItem);
      }
    }
    // mLinked stops linking and roster exclusion from running again on a later Measure. Each
    // roster excludes the item unless its style is disjoint from that roster's contract period for
    // the day.
    if (!mLinked) {
      Linker.Link(mItem, mDay.GetGroup().Navigator());
      foreach (StaffRoster _roster in mDay.GetGroup().Bookmarks()) {
        TimeRange _period = _roster.GetContract().GetPeriod(mDay);
        if (mItem.Style().IsDisjoint(_period)) {
          _roster.GetContract().SetExcluded(mItem, false);
        } else {
          _roster.GetContract().SetExcluded(mItem, true);
        }
        _roster.GetContract().SetModified(true);
      }
      mLinked = true;
    }
    isExpanded = true;
    return 0;
  }

  protected override int GetSize() {
    mItem.Source().MarkEntryRemoved(mItem);
    if (mItem.Style().HasValue()) {
      if (mDay.GetNextDay() != null) {
        mDay.GetNextDay().GetPendingEntries().Remove(mItem);
      }
    }
    isExpanded = false;
    if (mSplitCommand != null) {
      mSplitCommand.Calculate();
    }
    return 0;
  }
}
