/*
 * Undoable change that takes an employee session off its shifts and later puts it back. The
 * constructor snapshots each shift's time window and blocked flag. OnBegin removes the entries,
 * and OnEnd re-adds them with the saved windows. OnEnd walks the list that OnBegin fills, so
 * OnBegin must run first.
 */
using System.Collections.Generic;

internal sealed class ShiftChangeOperation : ProcessorBase {
  public ShiftChangeOperation(WorkspaceSession a,bool e) {
    session=a;
    windows=new Dictionary<Booking2,TimeWindow>();
    flaggedShifts=new List<Booking2>();
    force=e;
    foreach (Booking2 shift in session.GetItems()) {
      windows.Add(shift,session.GetOwnerRoot().GetSlot(shift));
      if (session.GetOwnerRoot().IsBlocked(shift)) {
        flaggedShifts.Add(shift);
      }
    }

    name=FormatText(ResourceStrings.grv(2000335830),a.GetOwnerName());
    context.SetHasTitle(true);
    context.SetItems(new List<Booking2>(session.GetItems()));
  }
  protected override int OnBegin() {
    session.GetOwnerRoot().SetDirty(true);
    // Iterates over a copy, since RemoveEntry changes the session's items.
    shifts=new List<Booking2>(session.GetItems());

    for (int i=0;i<shifts.Count;i++) {
      Booking2 shift=shifts[i];
      // Reads as force || (!locked && !flagged): without force, locked or blocked shifts stay
      // untouched, so the unblocking below only happens under force.
      if (force||!shift.IsLocked()&&!flaggedShifts.Contains(shift)) {
        shift.RemoveEntry(session);
        if (flaggedShifts.Contains(shift)) {
          session.GetOwnerRoot().SetBlocked(shift,false);
        }
      }
    }

    isActive=true;
    return 0;
  }
  protected override int OnEnd() {
    foreach (Booking2 shift in shifts) {
      if (force||!shift.IsLocked()&&!flaggedShifts.Contains(shift)) {
        // Re-adds with the window captured at construction and restores the blocked flag cleared
        // in OnBegin.
        shift.AddEntry(session,windows[shift]);
        if (flaggedShifts.Contains(shift)) {
          session.GetOwnerRoot().SetBlocked(shift,true);
        }
      }
    }

    session.GetOwnerRoot().SetDirty(true);
    isActive=false;
    return 0;
  }
  WorkspaceSession session;
  List<Booking2> shifts;
  List<Booking2> flaggedShifts;
  Dictionary<Booking2,TimeWindow> windows;
  bool force;
}
