/*
 * Improves a roster group's assignments by tabu search over cost graphs. The constructor builds
 * the roster items and shift editors, optionally shuffles them, and gives each employee the
 * booking days and timed conflicts inside the group's date range before computing the first
 * graph's cost. RunSearch repeatedly asks per-processor worker tasks for neighbouring graphs,
 * picks the cheapest allowed one, records its inverse move as tabu and keeps the cheapest graph
 * seen. The search stops on a cost target, a time limit, cancellation or a round with no usable
 * candidate. The best graph is then turned into a batch of assignment commands. Worker tasks are
 * started once and then coordinated each round through a pair of ManualResetEvents per queue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

internal sealed class RosterOptimizer
{
    /// <summary>
    /// bestCost caches bestGraph.Compute(); currentGraph is where the search stands, even when that
    /// is worse than best.
    /// </summary>
    private CostGraph bestGraph;
    private CostGraph currentGraph;
    private uint bestCost;
    private RosterGroup group;
    /// <summary>
    /// Inverses of recent moves, newest at index 0, at most tabuListLength long.
    /// </summary>
    private List<ShiftSwap> tabuList;
    /// <summary>
    /// Once set it stays true and is passed to every queue through SetIsCancelled in each later
    /// round.
    /// </summary>
    private bool stagnated;
    private int noImprovementMax;
    private Document2 document;
    private PageSettings settings;
    private BackgroundWorker worker;
    /// <summary>
    /// Both arrays stay null until the first GenerateCandidates, which fills them with one entry
    /// per processor.
    /// </summary>
    private Task[] tasks;
    private WorkQueue[] queues;
    private int tabuListLength = 30;

    public RosterOptimizer(RosterGroup group, PageSettings settings)
    {
        this.group = group;
        document = group.GetHost();
        stagnated = false;
        this.settings = settings;
        tabuList = new List<ShiftSwap>();
        queues = null;
        tasks = null;
        List<ShiftEditor> editors = null;
        List<EmployeeRosterItem> items = null;
        RosterComponentFactory.BuildItems(group, out items, out editors);
        // The shuffled order becomes each item's sequence and each editor's priority.
        if (this.settings.GetIsVisible())
        {
            EnumerableExtensions.Shuffle<EmployeeRosterItem>(items);
            EnumerableExtensions.Shuffle<ShiftEditor>(editors);
            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetSequence(i);
            }
            for (int i = 0; i < editors.Count; i++)
            {
                editors[i].SetPriority(i);
            }
        }
        foreach (EmployeeRosterItem item in items)
        {
            List<DateTime> workDays = new List<DateTime>();
            List<TimeWindow> conflicts = new List<TimeWindow>();
            // The break skips every booking after the first one that starts past the last date, so
            // it relies on bookings coming in start order.
            foreach (Booking booking in item.GetEmployee().GetOwner().GetBookings())
            {
                if (booking.GetStart() > group.GetLastDate())
                {
                    break;
                }
                if (!(booking.GetEnd() < group.GetCreatedDate()))
                {
                    // An untimed booking adds each of its days that falls within the group range;
                    // a three-day booking overlapping the range by two days adds two dates.
                    for (DateTime day = booking.GetStart(); day <= booking.GetEnd(); day = day.AddDays(1d))
                    {
                        if (!booking.IsTimed())
                        {
                            if (day >= group.GetCreatedDate() && day <= group.GetLastDate())
                            {
                                workDays.Add(day.Date);
                            }
                        }
                        else
                        {
                            // A timed booking adds its whole window, once for each day step of the
                            // loop.
                            conflicts.Add(new TimeWindow(booking.GetStart(), booking.GetEnd()));
                        }
                    }
                }
            }
            item.SetDates(workDays.ToArray());
            item.SetConflicts(conflicts.ToArray());
        }
        CostGraph initial = new CostGraph(group, items, editors);
        bestGraph = initial;
        currentGraph = initial;
        bestCost = bestGraph.Compute();
        LoadSettings();
    }

    private void LoadSettings()
    {
        // Replaces the default tabu length of 30 with the configured value.
        tabuListLength = SOLMERENRoster.AppSettings.Default.APTabuListLength;
        noImprovementMax = SOLMERENRoster.AppSettings.Default.APNoImprovMax;
    }

    public ReportState RunSearch(BackgroundWorker worker, DoWorkEventArgs e)
    {
        this.worker = worker;
        ReportState state = new ReportState();
        ReportBody result;
        state.SetIsEnabled(true);
        state.SetTimeoutMs(uint.MaxValue);
        List<CostGraph> candidates = new List<CostGraph>();
        int noImprovement = 0;
        Stopwatch timer = new Stopwatch();
        timer.Start();
        TimeSpan lastReport = timer.Elapsed;
        // Large graphs, with more than 20 edges or more than 50 nodes, never set stagnated.
        bool isLarge = currentGraph.GetEdges().Count > 20 || currentGraph.GetNodes().Count > 50;
        int iterations = 0;
        // The search runs while the best cost is above GetPageCount and the elapsed whole seconds
        // stay below GetPageSize.
        while ((long)bestCost > settings.GetPageCount() && timer.ElapsedMilliseconds / 1000L < settings.GetPageSize())
        {
            iterations++;
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                break;
            }
            TimeSpan sinceReport = timer.Elapsed - lastReport;
            int seconds = (int)sinceReport.TotalSeconds;
            // Progress is reported at most once every 10 seconds, with elapsed ticks, elapsed
            // seconds and the best graph's raw total.
            if (seconds >= 10)
            {
                lastReport = timer.Elapsed;
                ElapsedCounter progress = new ElapsedCounter();
                progress.SetLastMillis(timer.Elapsed.Ticks);
                progress.SetCount((int)timer.Elapsed.TotalSeconds);
                progress.SetStartMillis(bestGraph.GetRawTotal());
                worker.ReportProgress(0, progress);
            }
            // The move limit is the capacity of the previous round's list, which Clear leaves
            // unchanged.
            candidates = GenerateCandidates(currentGraph, candidates.Capacity);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                break;
            }
            currentGraph = SelectNext(candidates);
            if (currentGraph == null)
            {
                break;
            }
            // When the list is full, the oldest entry is dropped before the newest is inserted;
            // with length 30, index 29 is removed.
            if (tabuList.Count == tabuListLength)
            {
                tabuList.RemoveAt(tabuListLength - 1);
            }
            tabuList.Insert(0, currentGraph.GetRoot().Invert());
            candidates.Clear();
            // The current graph is kept even when it is worse, so the search can leave a local
            // minimum.
            if (currentGraph.Compute() < bestCost)
            {
                bestGraph = currentGraph;
                bestCost = bestGraph.Compute();
                noImprovement = 0;
            }
            else
            {
                noImprovement++;
                // Equality means this triggers once, at half the limit by integer division; a
                // limit of 11 triggers at 5.
                if (noImprovement == noImprovementMax / 2 && !isLarge)
                {
                    stagnated = true;
                }
            }
        }
        timer.Stop();
        // The time limit is checked first, so a run that both times out and is cancelled reports
        // TimeExpired.
        if (timer.ElapsedMilliseconds / 1000L >= settings.GetPageSize())
        {
            result = ReportBody.TimeExpired;
        }
        else if (e.Cancel)
        {
            result = ReportBody.Cancelled;
        }
        else if (currentGraph == null)
        {
            result = ReportBody.NoResultsFound;
        }
        else
        {
            result = ReportBody.Completed;
        }
        state.SetContent(result);
        // These calls overwrite the placeholder values set at the start with the best graph's
        // values.
        state.SetIsEnabled(bestGraph.IsExact());
        state.SetTimeoutMs(bestGraph.GetRawTotal());
        state.SetFormatRule(BuildChanges(group));
        state.SetPriority(iterations);
        if (queues != null)
        {
            // Runs only if workers were ever started; each queue's IsRunning is set and then
            // RunSearch waits for every task to finish.
            EnumerableExtensions.ForEachItem<WorkQueue>(queues, q => q.SetIsRunning(true));
            Task.WaitAll(tasks);
        }
        return state;
    }

    private PendingChange BuildChanges(RosterGroup group)
    {
        // The group is marked dirty and expanded, and a filtered list comes first, before one
        // assignment command per editor entry.
        ItemSource changes = new ItemSource(LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000336529), new string[0]));
        group.SetIsDirty(true);
        group.SetIsExpanded(true);
        changes.ProcessFirst(new FilteredItemList(group, true));
        foreach (ShiftEditor editor in bestGraph.GetNodes())
        {
            foreach (EmployeeRosterItem item in editor.GetEntries())
            {
                // A null previous booking makes each command a plain assignment with no entry to
                // move.
                changes.ProcessFirst(new AssignmentCommand(editor.GetAssignment(), null, item.GetEmployee(), item.GetTemplate().GetTimeWindowFor(editor.GetAssignment())));
            }
        }
        return changes;
    }

    /// <summary>
    /// Candidates arrive sorted by ascending cost. The first non-tabu one wins, while a tabu one is
    /// taken only if it beats the best cost; null means every candidate was tabu and none was
    /// better.
    /// </summary>
    private CostGraph SelectNext(List<CostGraph> candidates)
    {
        int count = candidates.Count;
        for (int i = 0; i < count; i++)
        {
            bool isTabu = false;
            CostGraph candidate = candidates[i];
            for (int j = 0; j < tabuList.Count; j++)
            {
                if (tabuList[j].IsSameAs(candidate.GetRoot()))
                {
                    isTabu = true;
                    break;
                }
            }
            if (isTabu)
            {
                if (candidate.Compute() < bestCost)
                {
                    return candidate;
                }
            }
            else
            {
                return candidate;
            }
        }
        return null;
    }

    private List<CostGraph> GenerateCandidates(CostGraph graph, int moveLimit)
    {
        int workerCount = Environment.ProcessorCount;
        // Nodes are split into contiguous slices, and the last worker also takes the remainder: 10
        // nodes on 4 processors gives slices of 2, 2, 2 and 4.
        int share = graph.GetNodes().Count / workerCount;
        int remainder = graph.GetNodes().Count % workerCount;
        int lastShare = share + remainder;
        bool firstRun = tasks == null;
        if (firstRun)
        {
            tasks = new Task[workerCount];
            queues = new WorkQueue[workerCount];
        }
        for (int i = 0; i < workerCount; i++)
        {
            if (firstRun)
            {
                SearchThread thread = new SearchThread();
                WorkQueue queue = new WorkQueue();
                queue.SetMaxWorkers(i);
                queue.SetStartSignal(new ManualResetEvent(false));
                queue.SetStopSignal(new ManualResetEvent(false));
                thread.searcher = queue;
                queues[i] = thread.searcher;
                thread.engine = new MergeWorker(settings, document, worker);
                // Each task runs MergeWorker.ProcessQueue on its own queue and is reused in every
                // later round.
                tasks[i] = Task.Factory.StartNew(new Action(thread.Execute));
            }
            queues[i].SetCurrentTask(graph);
            queues[i].SetPendingItems(((IEnumerable<ShiftEditor>)graph.GetNodes()).Skip(share * i).Take(i == workerCount - 1 ? lastShare : share).ToList());
            queues[i].SetCompletedJobs(null);
            queues[i].SetIsCancelled(stagnated);
            // Integer division splits the move limit evenly, so any remainder is dropped.
            queues[i].SetActiveWorkers(moveLimit / workerCount);
            queues[i].SetRetryCount(tabuListLength);
            // The stop signal is reset before the start signal is set, so the wait below cannot
            // see the previous round's signal.
            queues[i].GetStopSignal().Reset();
            queues[i].GetStartSignal().Set();
        }
        ManualResetEvent[] stopSignals = queues.Select(q => q.GetStopSignal()).ToArray();
        // Blocks until every queue signals stop, then merges all results sorted by cost for
        // SelectNext.
        WaitHandle.WaitAll(stopSignals);
        return queues.SelectMany<WorkQueue, CostGraph>(q => q.GetCompletedJobs()).OrderBy(g => g.Compute()).ToList();
    }

    /// <summary>
    /// Binds one queue to its engine so the pair can run as a task's action.
    /// </summary>
    private sealed class SearchThread
    {
        public WorkQueue searcher;
        public MergeWorker engine;

        public void Execute()
        {
            engine.ProcessQueue(searcher);
        }
    }
}
