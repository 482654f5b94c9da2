/// <summary>
/// Runs a tabu search over TaskGraph solutions that place ReportCriteria items on ItemCollection
/// nodes. The constructor builds the start graph and each item's absence dates and segments.
/// RunSearch then repeatedly takes the weight-sorted candidates from BuildNeighbourhood, lets
/// SelectNext pick one not forbidden by tabuList, and keeps the lowest-weight graph in
/// bestSolution. Each candidate carries the CommandDelta that made it as its root, and the inverse
/// of each accepted move goes on tabuList. Unless the run is cancelled, CreateChangeSet turns
/// bestSolution into a ChangeLog.
/// </summary>
internal sealed class ScheduleOptimizer
{
    /// <summary>
    /// LoadSettings replaces this from application settings, and tabuList never grows past it.
    /// </summary>
    private int tabuListLength = 30;
    private TaskGraph bestSolution;
    private TaskGraph currentSolution;
    private uint bestWeight;
    private Folder folder;
    /// <summary>
    /// Kept newest first; it holds the inverses of accepted moves, which SelectNext compares with
    /// each candidate's root.
    /// </summary>
    private System.Collections.Generic.List<CommandDelta> tabuList;
    /// <summary>
    /// Turns true once noImprovement reaches half of maxNoImprovement, and nothing here resets it,
    /// so exchange moves stay in the neighbourhood from then on.
    /// </summary>
    private bool useExchange;
    private int maxNoImprovement;
    private EntityCatalog catalog;
    private int assignmentOption;
    private SearchSettings settings;

    public ScheduleOptimizer(Folder problem, SearchSettings option)
    {
        folder = problem;
        catalog = problem.Navigator();
        useExchange = false;
        settings = option;
        tabuList = new System.Collections.Generic.List<CommandDelta>();

        TaskGraph sol = new TaskGraph(problem);
        System.Collections.Generic.List<ItemCollection> trips = new System.Collections.Generic.List<ItemCollection>();
        System.Collections.Generic.List<ReportCriteria> reqs = new System.Collections.Generic.List<ReportCriteria>();
        BindingBuilder.BuildLinks(problem, out reqs, out trips);

        // After a shuffle, level and index are renumbered because later code finds items by
        // GetEdges()[GetLevel()] and nodes by GetNodes()[GetIndex()]; stale numbers would reach
        // the wrong entries.
        if (settings.bau())
        {
            CollectionExtensions.Shuffle(reqs);
            CollectionExtensions.Shuffle(trips);
            for (int i = 0; i < reqs.Count; i++)
            {
                reqs[i].SetLevel(i);
            }
            for (int i = 0; i < trips.Count; i++)
            {
                trips[i].SetIndex(i);
            }
        }

        sol.SetEdges(reqs);
        sol.SetNodes(trips);

        foreach (ReportCriteria req in sol.GetEdges())
        {
            System.Collections.Generic.List<System.DateTime> violationDates = new System.Collections.Generic.List<System.DateTime>();
            System.Collections.Generic.List<TimeRange> deadlockPeriods = new System.Collections.Generic.List<TimeRange>();
            // Absences without ank() add each of their dates that falls between Created and
            // LastDate; absences with ank() add their whole span as a segment.
            foreach (Absence d in req.GetContext().GetEmployee().gil())
            {
                // Loop stops at the first absence starting after LastDate, so absences are
                // expected in start order.
                if (d.ane() > problem.LastDate())
                {
                    break;
                }
                if (d.ang() < problem.Created())
                {
                    continue;
                }
                // day keeps the clock time of ane(), so the last day counts only if that time is
                // not after ang(): ane Mon 08:00 and ang Wed 06:00 give Mon and Tue.
                for (System.DateTime day = d.ane(); day <= d.ang(); day = day.AddDays(1))
                {
                    if (!d.ank())
                    {
                        if (day >= problem.Created() && day <= problem.LastDate())
                        {
                            violationDates.Add(day.Date);
                        }
                    }
                    else
                    {
                        deadlockPeriods.Add(new TimeRange(d.ane(), d.ang()));
                    }
                }
            }
            req.SetDates(violationDates.ToArray());
            req.SetSegments(deadlockPeriods.ToArray());
        }

        bestSolution = sol;
        currentSolution = sol;
        assignmentOption = problem.Navigator().GetContext().byf();
        bestWeight = bestSolution.ComputeWeight();

        // Runs last, so it overrides the default tabu length of 30.
        LoadSettings();
    }

    private void LoadSettings()
    {
        tabuListLength = SOLMERENRoster.AppSettings.Default.APTabuListLength;
        maxNoImprovement = SOLMERENRoster.AppSettings.Default.APNoImprovMax;
    }

    public SearchResult RunSearch(System.ComponentModel.BackgroundWorker sender, System.ComponentModel.DoWorkEventArgs e)
    {
        SearchResult result = new SearchResult();
        SearchStatus endCond = SearchStatus.Timeout;
        result.glz(true);
        result.gmb(System.UInt32.MaxValue);

        System.Collections.Generic.List<TaskGraph> neighbourhood;
        int noImprovement = 0;

        System.Diagnostics.Stopwatch s = new System.Diagnostics.Stopwatch();
        s.Start();
        var lastReport = s.Elapsed;
        int progress = 0;

        // Stops when bestWeight falls to baq() or below, or when bao() whole seconds have passed;
        // cancellation and a null choice break out early.
        while (bestWeight > settings.baq() && s.ElapsedMilliseconds / 1000 < settings.bao())
        {
            progress++;
            if (sender.CancellationPending)
            {
                e.Cancel = true;
                break;
            }
            // Seconds is only the seconds part of the interval; when it reaches 10, the raw total
            // of bestSolution is reported.
            if ((s.Elapsed - lastReport).Seconds >= 10)
            {
                lastReport = s.Elapsed;
                sender.ReportProgress(10, bestSolution.GetRawTotal());
            }

            neighbourhood = BuildNeighbourhood(currentSolution);
            currentSolution = SelectNext(neighbourhood);

            // Null means there were no neighbours, or every one was tabu without beating
            // bestWeight.
            if (currentSolution == null) break;

            // When the list is full, the oldest entry at the end is dropped before the inverse of
            // the accepted move goes in front, so that move cannot be undone until tabuListLength
            // newer entries push it out.
            if (tabuList.Count == tabuListLength)
                tabuList.RemoveAt(tabuListLength - 1);
            tabuList.Insert(0, currentSolution.GetRoot().Invert());

            neighbourhood.Clear();

            // A worse neighbour is still accepted as current, and only a strictly lower weight
            // replaces bestSolution. With maxNoImprovement 20, ten non-improving steps in a row
            // enable exchange moves.
            if (currentSolution.ComputeWeight() < bestWeight)
            {
                bestSolution = currentSolution;
                bestWeight = bestSolution.ComputeWeight();
                noImprovement = 0;
            }
            else
            {
                noImprovement++;
                if (noImprovement == maxNoImprovement / 2) useExchange = true;
            }
        }

        s.Stop();

        // Timeout is tested first, so a cancel after the time limit still reports Timeout;
        // Maxiterations is left for a loop ended by bestWeight reaching baq().
        if (s.ElapsedMilliseconds / 1000 >= settings.bao())
            endCond = SearchStatus.Timeout;
        else if (e.Cancel)
            endCond = SearchStatus.Aborted;
        else if (currentSolution == null)
            endCond = SearchStatus.Stagnation;
        else
            endCond = SearchStatus.Maxiterations;
        result.glx(endCond);

        // The placeholder values set at the start are replaced by bestSolution's feasibility and
        // raw total; a cancelled run gets no change set.
        result.glz(bestSolution.IsFeasible());
        result.gmb(bestSolution.GetRawTotal());
        result.gmd(e.Cancel ? null : CreateChangeSet(folder));

        return result;
    }

    /// <summary>
    /// Sets the problem's synced and flagged marks and adds an ItemListPopulator to the log first.
    /// It then adds one AddItemCommand for each item on each node of bestSolution, passing the
    /// owner's gdl value for that node's parent.
    /// </summary>
    private Change CreateChangeSet(Folder problem)
    {
        ChangeLog sc = new ChangeLog(Strings.atg(607517029));
        problem.SetSynced(true);
        problem.SetFlagged(true);

        sc.__n883fa5789d885744a928712a(new ItemListPopulator(problem));
        foreach (ItemCollection t in bestSolution.GetNodes())
        {
            foreach (ReportCriteria it in t.GetItems())
            {
                sc.__n883fa5789d885744a928712a(new AddItemCommand(t.GetParent(), null, it.GetContext(), it.GetOwner().gdl(t.GetParent())));
            }
        }
        return sc;
    }

    /// <summary>
    /// The list is sorted by rising weight, so the first neighbour whose root is not on tabuList is
    /// the best allowed one; a tabu neighbour is taken only when its weight is below bestWeight.
    /// Weights 12 (tabu) and 15 with bestWeight 10 return the 15 graph, while a tabu 9 in first
    /// place would be returned.
    /// </summary>
    private TaskGraph SelectNext(System.Collections.Generic.List<TaskGraph> neighbourhood)
    {
        int count = neighbourhood.Count;
        bool isTabu;
        TaskGraph best = null;

        for (int i = 0; i < count; i++)
        {
            isTabu = false;
            best = neighbourhood[i];
            for (int j = 0; j < tabuList.Count; j++)
            {
                if (tabuList[j].IsSameAs(best.GetRoot()))
                {
                    isTabu = true;
                    break;
                }
            }
            if (isTabu)
            {
                if (best.ComputeWeight() < bestWeight)
                {
                    return best;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                return best;
            }
        }
        return null;
    }

    /// <summary>
    /// Pairs each node whose parent is not selected with each unlocked item that does not
    /// MatchesCriteria that parent. A node holding the item yields a removal, and other nodes yield
    /// an addition when the checks pass; with useExchange, swaps between nodes follow. Every
    /// candidate is a Clone of current, changed through index lookups.
    /// </summary>
    private System.Collections.Generic.List<TaskGraph> BuildNeighbourhood(TaskGraph current)
    {
        System.Collections.Generic.List<TaskGraph> sns = new System.Collections.Generic.List<TaskGraph>();
        ReportCriteria moved;
        uint obj;
        int i;

        foreach (ItemCollection trip in current.GetNodes())
        {
            if (trip.GetParent().IsSelected()) continue;

            foreach (ReportCriteria req in current.GetEdges())
            {
                if (req.GetContext().GetIsLocked()) continue;
                if (req.MatchesCriteria(trip.GetParent())) continue;

                TaskGraph sn = null;
                CommandDelta mnh = null;

                if (trip.GetItems().Contains(req))
                {
                    sn = current.Clone();
                    mnh = new CommandDelta(ChangeKind2.remove, new StaffRoster[] { req.GetContext(), null }, new TrackedItem[] { trip.GetParent(), null });

                    sn.GetNodes()[trip.GetIndex()].RemoveItem(req.GetLevel());
                    sn.GetEdges()[req.GetLevel()].RemoveSession(trip.GetIndex());
                    sn.GetEdges()[req.GetLevel()].GetOwner().gdo(sn.GetNodes()[trip.GetIndex()].GetParent());
                }
                else
                {
                    // An addition needs cqn and aoi to accept each other, gdh to be false for the
                    // parent's Source() unless bas() is set, and gdr to give exactly the parent's
                    // Style().
                    if (!req.GetContext().GetAvailability().cqn(trip.GetParent().Theme()) ||
                        !(trip.GetParent().Theme().aoi(req.GetContext().GetAvailability())) ||
                        (!settings.bas() && req.GetOwner().gdh(trip.GetParent().Source())) ||
                        req.GetOwner().gdr(trip.GetParent()) != trip.GetParent().Style()) continue;

                    // iiy must also pass; the owner then records the parent with the value that
                    // iiz computes from assignmentOption.
                    if (ConflictChecker.iiy(req.GetContext(), trip.GetParent(), catalog.GetContext().bxh()))
                    {
                        sn = current.Clone();
                        mnh = new CommandDelta(ChangeKind2.move, new StaffRoster[] { req.GetContext(), null }, new TrackedItem[] { trip.GetParent(), null });

                        moved = sn.GetEdges()[req.GetLevel()];
                        sn.GetNodes()[trip.GetIndex()].GetItems().Add(moved);
                        moved.GetSessions().Add(sn.GetNodes()[trip.GetIndex()]);
                        moved.GetOwner().gdj(sn.GetNodes()[trip.GetIndex()].GetParent(), ConflictChecker.iiz(moved.GetContext(), sn.GetNodes()[trip.GetIndex()].GetParent(), assignmentOption));
                    }
                }

                if (sn != null)
                {
                    obj = sn.ComputeWeight();
                    // Each candidate is inserted before the first graph with a higher weight, so
                    // ties keep arrival order: with weights 5, 8, 8, a new 7 goes to position 1
                    // and a new 8 goes to the end.
                    for (i = 0; i < sns.Count; i++)
                    {
                        if (obj < sns[i].ComputeWeight())
                        {
                            break;
                        }
                    }

                    sns.Insert(i, sn);
                    sn.SetRoot(mnh);
                }
            }

            if (useExchange)
            {
                foreach (ReportCriteria mCi2pi in trip.GetItems())
                {
                    foreach (ItemCollection mCj1pi in current.GetNodes())
                    {
                        foreach (ReportCriteria mCj2pi in mCj1pi.GetItems())
                        {
                            if (CanExchange(current, trip, mCi2pi, mCj1pi, mCj2pi))
                            {
                                TaskGraph sn = current.Clone();
                                CommandDelta enh = new CommandDelta(ChangeKind2.exchange, new StaffRoster[] { mCi2pi.GetContext(), mCj2pi.GetContext() }, new TrackedItem[] { trip.GetParent(), mCj1pi.GetParent() });

                                ReportCriteria monFZi2 = sn.GetEdges()[mCi2pi.GetLevel()];
                                ReportCriteria monFZj2 = sn.GetEdges()[mCj2pi.GetLevel()];
                                // Each node first gains the other item and then loses its own by
                                // level, and the sessions and owner records of both items are
                                // moved the same way.
                                sn.GetNodes()[trip.GetIndex()].GetItems().Add(monFZj2);
                                sn.GetNodes()[mCj1pi.GetIndex()].GetItems().Add(monFZi2);
                                sn.GetNodes()[trip.GetIndex()].RemoveItem(monFZi2.GetLevel());
                                sn.GetNodes()[mCj1pi.GetIndex()].RemoveItem(monFZj2.GetLevel());
                                monFZi2.GetSessions().Add(sn.GetNodes()[mCj1pi.GetIndex()]);
                                monFZj2.GetSessions().Add(sn.GetNodes()[trip.GetIndex()]);
                                monFZi2.RemoveSession(trip.GetIndex());
                                monFZj2.RemoveSession(mCj1pi.GetIndex());
                                monFZi2.GetOwner().gdj(sn.GetNodes()[mCj1pi.GetIndex()].GetParent(), ConflictChecker.iiz(monFZi2.GetContext(), sn.GetNodes()[mCj1pi.GetIndex()].GetParent(), assignmentOption));
                                monFZj2.GetOwner().gdj(sn.GetNodes()[trip.GetIndex()].GetParent(), ConflictChecker.iiz(monFZj2.GetContext(), sn.GetNodes()[trip.GetIndex()].GetParent(), assignmentOption));
                                monFZi2.GetOwner().gdo(sn.GetNodes()[trip.GetIndex()].GetParent());
                                monFZj2.GetOwner().gdo(sn.GetNodes()[mCj1pi.GetIndex()].GetParent());

                                obj = sn.ComputeWeight();
                                for (i = 0; i < sns.Count; i++)
                                {
                                    if (obj < sns[i].ComputeWeight())
                                    {
                                        break;
                                    }
                                }

                                sns.Insert(i, sn);
                                sn.SetRoot(enh);
                            }
                        }
                    }
                }
            }
        }

        return sns;
    }

    /// <summary>
    /// Rejects swapping Ci2 on node Ci1 with Cj2 on node Cj1 in any of these cases: the nodes or
    /// items coincide, either item already sits on the other node, cqn or aoi fails in either
    /// direction, either item MatchesCriteria the other parent, iiy fails, or, with bas() off, gdh
    /// holds for the other parent's Source().
    /// </summary>
    private bool CanExchange(TaskGraph currentSolution, ItemCollection Ci1, ReportCriteria Ci2, ItemCollection Cj1, ReportCriteria Cj2)
    {
        if ((Ci1 == Cj1) || (Ci2 == Cj2) ||
            (Cj1.GetItems().Contains(Ci2) || Ci1.GetItems().Contains(Cj2)) ||
            !Ci2.GetContext().GetAvailability().cqn(Cj1.GetParent().Theme()) ||
            !Cj1.GetParent().Theme().aoi(Ci2.GetContext().GetAvailability()) ||
            !Cj2.GetContext().GetAvailability().cqn(Ci1.GetParent().Theme()) ||
            !Ci1.GetParent().Theme().aoi(Cj2.GetContext().GetAvailability()) ||
            (Ci2.MatchesCriteria(Cj1.GetParent()) ||
            Cj2.MatchesCriteria(Ci1.GetParent())) ||
            !ConflictChecker.iiy(Ci2.GetContext(), Cj1.GetParent(), catalog.GetContext().bxh()) ||
            !ConflictChecker.iiy(Cj2.GetContext(), Ci1.GetParent(), catalog.GetContext().bxh()) ||
            !settings.bas() && (Ci2.GetOwner().gdh(Cj1.GetParent().Source()) || Cj2.GetOwner().gdh(Ci1.GetParent().Source())))
        { return false; } else { return true; };
    }
}
