/*
 * Searches for shift swaps on a background worker. Each time a queue's start signal fires, it
 * clones the queue's current cost graph once per candidate move, applies the move to the clone,
 * scores it with Compute and keeps the candidates in a list ordered by cost. Single moves pair a
 * pending item with one roster edge, either removing an existing link or adding a new one. Cross
 * moves run only when the queue's GetIsCancelled flag is true; they exchange the assignments of
 * two employees after IsValidCrossMatch screens the pair. The queue supplies the signals, the list
 * limit and the starting list, and the stop signal is set at the end of every pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

internal sealed class MergeWorker
{
    /// <summary>
    /// Only its printable flag is read: when it is false, candidates whose template already has an
    /// entry for the assignment's schedule are rejected, in both single and cross matches.
    /// </summary>
    private PageSettings pageSettings;
    /// <summary>
    /// Source of the layout passed to CanPlaceItem and of the timeout read in the constructor.
    /// </summary>
    private Document2 document;
    /// <summary>
    /// Polled for CancellationPending in the outer loop and again each time a valid cross match is
    /// found.
    /// </summary>
    private BackgroundWorker backgroundWorker;
    /// <summary>
    /// Copied once in the constructor, so later changes to the document settings do not reach this
    /// instance; it is passed to GetSlotAt whenever a template gains an item.
    /// </summary>
    private int timeout;

    public MergeWorker(PageSettings weightner, Document2 potATrillion, BackgroundWorker worker)
    {
        pageSettings = weightner;
        document = potATrillion;
        backgroundWorker = worker;
        timeout = potATrillion.GetSettings().GetTimeout();
    }

    /// <summary>
    /// Matches shift swaps.
    /// </summary>
    /// <param name="workPair">The work pair.</param>
    public void ProcessQueue(WorkQueue workPair)
    {
        try
        {
            // The loop ends when the worker is asked to cancel or the queue reports it is running,
            // and it runs one pass per start signal.
            while (!backgroundWorker.CancellationPending && !workPair.GetIsRunning())
            {

                // WaitOne(20) returns false after 20 ms without a signal, which lets the loop
                // recheck both exit conditions instead of blocking.
                if (workPair.GetStartSignal().WaitOne(20))
                {

                    // The list starts from the queue's active workers and is passed to
                    // SetCompletedJobs before it is filled, so the inserts and the trim below act
                    // on that same list object.
                    List<CostGraph> matchList = new List<CostGraph>(workPair.GetActiveWorkers());
                    workPair.SetCompletedJobs(matchList);

                    bool stopped = false;

                    // Each pending item is tried against every edge of the current task, and
                    // locked assignments and locked employees are skipped before any clone is
                    // made.
                    foreach (ShiftEditor mira in workPair.GetPendingItems())
                    {
                        if (mira.GetAssignment().IsLocked())
                        {
                            continue;
                        }

                        foreach (EmployeeRosterItem alphaShift in workPair.GetCurrentTask().GetEdges())
                        {
                            if (alphaShift.GetEmployee().IsLocked())
                            {
                                continue;
                            }

                            // A candidate needs no conflict on this assignment and no block in the
                            // employee's template; otherwise newMatch stays null and nothing is
                            // scored.
                            if (!alphaShift.HasConflictOn(mira.GetAssignment()) &&
                                !alphaShift.GetTemplate().IsBlocked(mira.GetAssignment()))
                            {
                                CostGraph newMatch = null;
                                ShiftSwap pair = null;

                                // An edge already linked to this item gives an opportunity match,
                                // which removes that link in a clone instead of adding one.
                                if (mira.GetEntries().Contains(alphaShift))
                                {
                                    // Changes go to a clone so the current task stays unchanged
                                    // for the other candidates; the clone's nodes and edges are
                                    // reached by the same priority and sequence indexes as the
                                    // originals.
                                    newMatch = workPair.GetCurrentTask().Clone();
                                    pair = new ShiftSwap(
                                        SwapAction.OpportunityMatch,
                                        new WorkspaceSession[]
                                        {
                                            alphaShift.GetEmployee(),
                                            null
                                        },
                                        new Booking2[] { mira.GetAssignment(), null });

                                    newMatch.GetNodes()[mira.GetPriority()].RemoveEntry(alphaShift.GetSequence());
                                    newMatch.GetEdges()[alphaShift.GetSequence()].GetTemplate().RemoveItem(newMatch.GetNodes()[mira.GetPriority()].GetAssignment());
                                }
                                else
                                {
                                    //Skip shifts outside the allowed matching bounds.
                                    if (!alphaShift.GetEmployee().GetOwnerLayout().Allows(mira.GetAssignment().GetStyle()) ||
                                        !mira.GetAssignment().GetStyle().CanAssign(alphaShift.GetEmployee().GetOwnerLayout()) ||
                                        (!pageSettings.GetIsPrintable() &&
                                        alphaShift.GetTemplate().HasEntryFor(mira.GetAssignment().GetSchedule())) ||
                                        alphaShift.GetTemplate().GetSlotFor(mira.GetAssignment()) != mira.GetAssignment().GetPeriod())
                                    {
                                        // The HasEntryFor test applies only when the page settings are not
                                        // printable. The GetSlotFor period must equal the assignment's
                                        // period exactly.
                                        continue;
                                    }

                                    // An exact match also needs CanPlaceItem to pass; if it fails,
                                    // newMatch stays null and this edge is not scored.
                                    if (PlacementExtensions.CanPlaceItem(alphaShift.GetEmployee(), mira.GetAssignment(), document.GetSettings().GetLayout()))
                                    {
                                        newMatch = workPair.GetCurrentTask().Clone();
                                        pair = new ShiftSwap(
                                            SwapAction.ExactMatch,
                                            new WorkspaceSession[]
                                            {
                                                alphaShift.GetEmployee(),
                                                null
                                            },
                                            new Booking2[] { mira.GetAssignment(), null });

                                        // The link is made on both sides: the cloned node lists
                                        // the edge, and the edge lists the node.
                                        EmployeeRosterItem clonedShift = newMatch.GetEdges()[alphaShift.GetSequence()];
                                        newMatch.GetNodes()[mira.GetPriority()].GetEntries().Add(clonedShift);
                                        clonedShift.GetEntries().Add(newMatch.GetNodes()[mira.GetPriority()]);

                                        // The slot comes from GetSlotAt with the stored timeout.
                                        clonedShift.GetTemplate().AddItem(
                                            newMatch.GetNodes()[mira.GetPriority()].GetAssignment(),
                                            PlacementExtensions.GetSlotAt(clonedShift.GetEmployee(), newMatch.GetNodes()[mira.GetPriority()].GetAssignment(), timeout));
                                    }
                                }

                                if (newMatch != null)
                                {
                                    newMatch.SetRoot(pair);
                                    // The list is kept in ascending order of cost. The scan stops
                                    // at the first entry with a higher cost, so a candidate with
                                    // an equal cost goes after the existing ones. With a retry
                                    // count of 3 and costs 10, 20, 30 and 40, a cost of 25 gives
                                    // index 2 and is inserted, while 40 gives index 4 and is
                                    // dropped.
                                    uint serum = newMatch.Compute();
                                    int num3;
                                    for (num3 = 0; num3 < matchList.Count; num3++)
                                    {
                                        if (serum < matchList[num3].Compute())
                                        {
                                            break;
                                        }
                                    }
                                    // The list can grow past the retry count during a pass, and
                                    // the excess is removed after it.
                                    if (num3 <= workPair.GetRetryCount())
                                    {
                                        matchList.Insert(num3, newMatch);
                                    }
                                }
                            }
                        }

                        // Cross matching for this item runs after its single matches, and only
                        // when GetIsCancelled returns true.
                        if (workPair.GetIsCancelled())
                        {
                            //Cross matching
                            foreach (EmployeeRosterItem alphaWorker in mira.GetEntries())
                            {
                                foreach (ShiftEditor crossDept in workPair.GetCurrentTask().GetNodes())
                                {
                                    foreach (EmployeeRosterItem alphaCross in crossDept.GetEntries())
                                    {
                                        if (IsValidCrossMatch(workPair.GetCurrentTask(), mira, alphaWorker, crossDept, alphaCross))
                                        {
                                            // Cancellation is checked only once a valid pair is
                                            // found. Setting stopped breaks out of all four loops
                                            // and also skips the final trim.
                                            if (backgroundWorker.CancellationPending || workPair.GetIsRunning())
                                            {
                                                stopped = true;
                                                break;
                                            }

                                            CostGraph newMatch = workPair.GetCurrentTask().Clone();

                                            // Both employees and both assignments are recorded,
                                            // the first of each for this item and the second for
                                            // crossDept.
                                            ShiftSwap newPair = new ShiftSwap(
                                                SwapAction.CrossMatch,
                                                new[]
                                                {
                                                    alphaWorker.GetEmployee(),
                                                    alphaCross.GetEmployee()
                                                },
                                                new[] { mira.GetAssignment(), crossDept.GetAssignment() });

                                            EmployeeRosterItem workerCopy = newMatch.GetEdges()[alphaWorker.GetSequence()];
                                            EmployeeRosterItem crossCopy = newMatch.GetEdges()[alphaCross.GetSequence()];

                                            // In the swap, each node gains the other side's copy
                                            // and drops its own, and each copy then points to its
                                            // new node and drops the old one.
                                            newMatch.GetNodes()[mira.GetPriority()].GetEntries().Add(crossCopy);
                                            newMatch.GetNodes()[crossDept.GetPriority()].GetEntries().Add(workerCopy);
                                            newMatch.GetNodes()[mira.GetPriority()].RemoveEntry(workerCopy.GetSequence());
                                            newMatch.GetNodes()[crossDept.GetPriority()].RemoveEntry(crossCopy.GetSequence());

                                            workerCopy.GetEntries().Add(newMatch.GetNodes()[crossDept.GetPriority()]);
                                            crossCopy.GetEntries().Add(newMatch.GetNodes()[mira.GetPriority()]);

                                            workerCopy.RemoveEntry(mira.GetPriority());
                                            crossCopy.RemoveEntry(crossDept.GetPriority());

                                            // Slots are set with the same timeout used for single
                                            // matches, and after that RemoveItem is called on each copy.
                                            workerCopy.GetTemplate().AddItem(
                                                newMatch.GetNodes()[crossDept.GetPriority()].GetAssignment(),
                                                PlacementExtensions.GetSlotAt(workerCopy.GetEmployee(), newMatch.GetNodes()[crossDept.GetPriority()].GetAssignment(), timeout));
                                            crossCopy.GetTemplate().AddItem(
                                                newMatch.GetNodes()[mira.GetPriority()].GetAssignment(),
                                                PlacementExtensions.GetSlotAt(crossCopy.GetEmployee(), newMatch.GetNodes()[mira.GetPriority()].GetAssignment(), timeout));

                                            workerCopy.GetTemplate().RemoveItem(newMatch.GetNodes()[mira.GetPriority()].GetAssignment());
                                            crossCopy.GetTemplate().RemoveItem(newMatch.GetNodes()[crossDept.GetPriority()].GetAssignment());


                                            if (newMatch != null)
                                            {
                                                newMatch.SetRoot(newPair);
                                                // Scored and inserted with the same ordering and the
                                                // same retry-count limit as single matches.
                                                uint innerProduct = newMatch.Compute();
                                                int num4;
                                                for (num4 = 0; num4 < matchList.Count; num4++)
                                                {
                                                    if (innerProduct < matchList[num4].Compute())
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (num4 <= workPair.GetRetryCount())
                                                {
                                                    matchList.Insert(num4, newMatch);
                                                }
                                            }

                                        }
                                    }

                                    if (stopped)
                                    {
                                        break;
                                    }
                                }

                                if (stopped)
                                {
                                    break;
                                }
                            }
                        }

                        if (stopped)
                        {
                            break;
                        }
                    }

                    //If we are over-filled, trim the excess.

                    if (!stopped && matchList.Count > workPair.GetRetryCount())
                    {
                        // Keeps only the first GetRetryCount entries, which are the cheapest; with
                        // a retry count of 3 and five entries, RemoveRange(3, 2) drops the last
                        // two.
                        matchList.RemoveRange(workPair.GetRetryCount(), matchList.Count - workPair.GetRetryCount());
                    }

                    // Resetting the start signal keeps the next loop from rerunning at once. The
                    // stop signal is set even when the pass stopped early.
                    workPair.GetStartSignal().Reset();
                    workPair.GetStopSignal().Set();
                }

            }
        }
        catch (Exception ex)
        {
            // The exception is logged and then rethrown with a bare throw, which keeps its
            // original stack trace for the caller.
            ErrorLog.WriteLog(
                ex,
                ResourceStrings.grv(2000336595)
                    );
            throw;
        }
    }

    /// <summary>
    /// Checks for a valid cross match.
    /// </summary>
    /// <param name="gamma">The matching instance.</param>
    /// <param name="epsilon">The first person shift.</param>
    /// <param name="delta">The first person possible match.</param>
    /// <param name="v">The second person shift.</param>
    /// <param name="identity">The second person possible match.</param>
    /// <returns></returns>
    private bool IsValidCrossMatch(CostGraph gamma, ShiftEditor epsilon, EmployeeRosterItem delta, ShiftEditor v, EmployeeRosterItem identity)
    {
        //Don't match shifts that are the same or have already been cross-matched.
        if (epsilon == v || delta == identity || epsilon.GetEntries().Contains(identity) || v.GetEntries().Contains(delta))
        {
            // Rejects a pair where both sides are the same item or the same edge, or where either
            // edge is already linked to the other side's item.
            return false;
        }

        //Don't match locked shifts or enabled people.
        if (epsilon.GetAssignment().IsLocked() || v.GetAssignment().IsLocked() ||
            delta.GetEmployee().IsLocked() || identity.GetEmployee().IsLocked())
        {
            return false;
        }

        //Don't match shifts where there would be an overlap of shifts.
        if (identity.GetTemplate().IsBlocked(epsilon.GetAssignment()) ||
            delta.GetTemplate().IsBlocked(v.GetAssignment()))
        {
            return false;
        }

        //Don't match shifts that are outside of the allowed bounds.
        if (!delta.GetEmployee().GetOwnerLayout().Allows(v.GetAssignment().GetStyle()) ||
            !v.GetAssignment().GetStyle().CanAssign(delta.GetEmployee().GetOwnerLayout()) ||
            !identity.GetEmployee().GetOwnerLayout().Allows(epsilon.GetAssignment().GetStyle()) ||
            !epsilon.GetAssignment().GetStyle().CanAssign(identity.GetEmployee().GetOwnerLayout()))
        {
            // Each direction is checked: delta against v's assignment and identity against
            // epsilon's assignment, with the layout test and the style test applied both ways.
            return false;
        }

        // Don't match cross-matches where there has already been a single match with that shift.
        if (delta.HasConflictOn(v.GetAssignment()) || identity.HasConflictOn(epsilon.GetAssignment()))
        {
            return false;
        }

        // Don't match cross-matches that cannot be placed.
        if (!PlacementExtensions.CanPlaceItem(delta.GetEmployee(), v.GetAssignment(), document.GetSettings().GetLayout()) ||
            !PlacementExtensions.CanPlaceItem(identity.GetEmployee(), epsilon.GetAssignment(), document.GetSettings().GetLayout()))
        {
            return false;
        }

        // The HasEntryFor test applies only when the page settings are not printable, the same rule as for
        // single matches.
        if (!pageSettings.GetIsPrintable())
        {
            if (delta.GetTemplate().HasEntryFor(v.GetAssignment().GetSchedule()) || identity.GetTemplate().HasEntryFor(epsilon.GetAssignment().GetSchedule()))
            {
                return false;
            }
        }

        // Reached only when every check above has passed in both directions.
        return true;
    }
}
