/// <summary>
/// Counts sessions that lie within transfer time of one another, or of the employee's entries on
/// the previous and next days. It compares that count with an allowed count and turns any excess
/// into a cost. ComputeCost sets conflictCount, baseValue and hasConflict, which DisplayText then
/// reads, so the text reflects the last ComputeCost call.
/// </summary>
[RuleAttribute("CSTD0003", "CSTW0003", "CST0001", Severity = 0)]
internal sealed class ConflictRule : RuleBase {
    private static string defaultMessage = Strings.Get(607481933);

    public ConflictRule(ReportCriteria criteria, GridModel model) : base(criteria, model) {
        messageTemplate = defaultMessage;
    }

    /// <summary>
    /// The allowed count comes from Ledger.GetFirstCellWidth.
    /// </summary>
    public override uint ComputeCost() {
        int allowed = Ledger.GetFirstCellWidth();
        baseValue = allowed;
        hasConflict = false;
        int count = 0;
        // CellValues slots 0 and 1 may be null, which skips that day. Slot 2 is dereferenced
        // without a check.
        DayRecord previousDay = Ledger.CellValues[0] as DayRecord;
        DayRecord nextDay = Ledger.CellValues[1] as DayRecord;
        ConstraintSet constraints = Ledger.CellValues[2] as ConstraintSet;
        // When CheckTransferTime is false, count stays 0, so any non-negative allowance yields
        // weight 0.
        if (constraints.CheckTransferTime) {
            foreach (ItemCollection session in Costing.GetSessions()) {
                TimeRange sessionRange = Costing.GetOwner().GetTimeRange(session.GetParent());
                foreach (ItemCollection other in Costing.GetSessions()) {
                    if (!object.ReferenceEquals(session, other)) {
                        TimeRange otherRange = Costing.GetOwner().GetTimeRange(other.GetParent());
                        if (ConnectionChecker.IsWithinTransferTime(sessionRange, otherRange, session.GetParent(), other.GetParent(), constraints)) {
                            count++;
                        }
                    }
                }
            }
            // Each pair of sessions is checked in both orders. When the check gives the same
            // answer both ways, a close pair adds 2, and halving counts it once.
            count /= 2;
            // Matches against neighbouring days are added after the halving, so each pair of entry
            // and session counts once.
            if (previousDay != null) {
                StaffRoster roster = previousDay.GetGroup().FindByEmployee(Costing.GetContext().GetEmployeeName());
                if (roster != null) {
                    foreach (TrackedItem item in previousDay.GetEntries()) {
                        if (item.ContainsChild(roster)) {
                            TimeRange itemRange = Costing.GetOwner().GetTimeRange(item);
                            foreach (ItemCollection session in Costing.GetSessions()) {
                                TimeRange sessionRange = Costing.GetOwner().GetTimeRange(session.GetParent());
                                if (ConnectionChecker.IsWithinTransferTime(itemRange, sessionRange, item, session.GetParent(), constraints)) {
                                    count++;
                                }
                            }
                        }
                    }
                }
            }
            if (nextDay != null) {
                StaffRoster roster = nextDay.GetGroup().FindByEmployee(Costing.GetContext().GetEmployeeName());
                if (roster != null) {
                    foreach (TrackedItem item in nextDay.GetEntries()) {
                        if (item.ContainsChild(roster)) {
                            TimeRange itemRange = Costing.GetOwner().GetTimeRange(item);
                            foreach (ItemCollection session in Costing.GetSessions()) {
                                TimeRange sessionRange = Costing.GetOwner().GetTimeRange(session.GetParent());
                                if (ConnectionChecker.IsWithinTransferTime(itemRange, sessionRange, item, session.GetParent(), constraints)) {
                                    count++;
                                }
                            }
                        }
                    }
                }
            }
        }
        conflictCount = count;
        // When the count is within the allowance, hasConflict is set true, the weight is 0 and
        // DisplayText is empty.
        if (count <= allowed) {
            hasConflict = true;
            resultWeight = 0u;
        } else {
            // For example, allowed 1, count 4 and RowHeight 10 give a weight of 30. A product of 0
            // is raised to 1.
            resultWeight = (uint)((count - allowed) * Ledger.RowHeight);
            if (resultWeight == 0u) {
                resultWeight = 1u;
            }
        }
        return resultWeight.Value;
    }

    public override string DisplayText {
        get {
            // Otherwise, the format string gets the conflict count and the allowance.
            if (hasConflict) return string.Empty;
            return string.Format(Strings.Get(607482001), conflictCount, baseValue);
        }
    }
}
