/*
 * An undoable edit of one roster's contract. It covers a time range for each listed day and an
 * on/off state for each tracked item. The constructor snapshots the current values. Measure writes
 * the new ones and GetSize restores the snapshot. Both directions mark the contract modified and
 * set isExpanded to show which side is current.
 */
namespace SOLMERENRoster
{
    using System.Collections.Generic;

    internal sealed class ScheduleStateCommand : FormComponentBase
    {
        private StaffRoster roster;
        private List<TimeRange> previousRanges;
        private List<bool> previousStates;
        private List<TimeRange> newRanges;
        private List<bool> newStates;
        private List<TrackedItem> trackedItems;
        private List<DayRecord> days;
        /// <summary>
        /// Must be built before the contract is changed, since it captures the previous values
        /// here. Each newRanges[i] pairs with days[i] and each newStates[i] with trackedItems[i],
        /// so shorter lists throw ArgumentOutOfRangeException in Measure.
        /// </summary>
        public ScheduleStateCommand(StaffRoster roster, List<DayRecord> days, List<TimeRange> newRanges, List<TrackedItem> trackedItems, List<bool> newStates)
        {
            this.roster = roster;
            this.days = days;
            this.trackedItems = trackedItems;
            this.newRanges = newRanges;
            this.newStates = newStates;
            this.previousRanges = new List<TimeRange>();
            this.previousStates = new List<bool>();
            foreach (DayRecord day in days)
            {
                this.previousRanges.Add(this.roster.GetContract().GetDayRange(day));
            }
            foreach (TrackedItem item in trackedItems)
            {
                this.previousStates.Add(this.roster.GetContract().GetItemState(item));
            }
            this.displayName = string.Format(Strings.Get(607515128), roster.GetEmployeeName());
        }
        protected override int Measure()
        {
            for (int index = 0; index < this.days.Count; index++)
            {
                this.roster.GetContract().SetDayRange(this.days[index], this.newRanges[index]);
            }
            for (int index = 0; index < this.trackedItems.Count; index++)
            {
                this.roster.GetContract().SetItemState(this.trackedItems[index], this.newStates[index]);
            }
            this.roster.GetContract().SetModified(true);
            this.isExpanded = true;
            return 0;
        }

        protected override int GetSize()
        {
            for (int index = 0; index < this.days.Count; index++)
            {
                this.roster.GetContract().SetDayRange(this.days[index], this.previousRanges[index]);
            }
            for (int index = 0; index < this.trackedItems.Count; index++)
            {
                this.roster.GetContract().SetItemState(this.trackedItems[index], this.previousStates[index]);
            }
            // Undo also flags the contract modified, because restoring old values still changes
            // it.
            this.roster.GetContract().SetModified(true);
            this.isExpanded = false;
            return 0;
        }
    }
}
