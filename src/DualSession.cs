/*
 * Pairs one or two bookings into one processor whose begin and end drive sub-commands together:
 * with a second booking, two assignment commands link the bookings both ways; without one, a
 * single assignment plus a pay command for the first booking run instead, and OnBegin and OnEnd
 * follow the same branch.
 */
#region

using System.Collections.Generic;

#endregion

internal sealed class DualSession : ProcessorBase {
    private readonly Booking2 firstBooking;
    private readonly Booking2 secondBooking;
    private readonly List<Booking2> bookings;
    private readonly AssignmentCommand[] assignments;
    private readonly AddPayCommand payCommand;

    public DualSession(Booking2 first, Booking2 second, WorkspaceSession firstSession, WorkspaceSession secondSession, TimeWindow[] timeWindows) {
        firstBooking = first;
        secondBooking = second;
        bookings = new List<Booking2> {firstBooking};
        if (secondBooking != null) {
            bookings.Add(secondBooking);
        }
        // Slot 1 stays null when second is null, and payCommand is set only then, so exactly one
        // of them is non-null; timeWindows needs at least two entries because index 1 is always
        // read.
        assignments = new AssignmentCommand[2];
        assignments[0] = new AssignmentCommand(first, second, secondSession, timeWindows[1]);
        if (second != null) {
            assignments[1] = new AssignmentCommand(second, first, firstSession, timeWindows[0]);
        } else {
            payCommand = new AddPayCommand(first, firstSession);
        }

        name = FormatText(ResourceStrings.grv(2000338600),
            new[] {secondSession.GetOwnerName(), firstSession.GetOwnerName()});
        context.SetItems(bookings);
        context.SetHasTitle(true);
        context.SetHasTotals(true);
    }

    protected override int OnBegin() {
        assignments[0].Begin();
        if (assignments[1] != null) {
            assignments[1].Begin();
        } else {
            payCommand.Begin();
        }
        isActive = true;
        return 0;
    }

    protected override int OnEnd() {
        assignments[0].End();
        if (assignments[1] != null) {
            assignments[1].End();
        } else {
            payCommand.End();
        }
        isActive = false;
        return 0;
    }
}
