/*
 * Removes one ColoredSlot from a Document2 in two phases. The constructor scans the document and
 * records every place that refers to the slot: time blocks listing it as a conflict or an item,
 * filters of that kind, and element-15 parts whose payload holds it. When inAccountTerm is set,
 * the constructor also queues matching bookings and groups on the shared context right away.
 * OnBegin then applies the removals from those recorded lists, so they reflect the document as it
 * was at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 対象従業員を解雇する操作を表します。
/// </summary>
sealed class ReferenceRemovalTask : ProcessorBase
{
    private ColoredSlot iptStaff;
    private ColoredSlot iptAccountTerm;
    private Document2 iptTermData;
    private List<ReportFilter> targetTermRosterShiftList = new List<ReportFilter>();
    private List<TimeBlock> targetStaffFolderList = new List<TimeBlock>();
    private List<TimeBlock> targetAccountTermFolderList = new List<TimeBlock>();
    private Dictionary<ElementState, List<StateSnapshot>> targetRosterJobBonusDic = new Dictionary<ElementState, List<StateSnapshot>>();


    /// <summary>
    /// オブジェクトの新しいインスタンスを初期化し、初期値をプロパティに代入します。
    /// </summary>
    /// <param name="inStaff">操作対象になる従業員クラスのインスタンス</param>
    /// <param name="inAccountTerm">再雇用された従業員 以外には null</param>
    /// <param name="inTermData">対象となっている期間データクラスのインスタンス</param>
    public ReferenceRemovalTask(ColoredSlot inStaff, ColoredSlot inAccountTerm, Document2 inTermData)
    {
        iptStaff = inStaff;
        iptAccountTerm = inAccountTerm;
        name = FormatText("7fc1147508cc875a791e02e1", new string[] { iptStaff.GetPrimaryText() });
        iptTermData = inTermData;
        enabled = false;

        #region 対象一覧を設定

        // A block can land in both lists if the slot is both a conflict and an item of it.
        foreach (TimeBlock folder in iptTermData.GetTimeBlocks())
        {
            if (folder.GetConflicts().Contains(iptStaff))
            {
                targetStaffFolderList.Add(folder);
            }
            if (folder.GetItems().Contains(iptStaff))
            {
                targetAccountTermFolderList.Add(folder);
            }
        }

        targetTermRosterShiftList = iptTermData.GetFilters().FindAll(shift => shift.GetKind() == iptStaff);

        // This branch changes shared context state during construction, before OnBegin runs.
        // Matching bookings are added to the pending items, both dirty flags are set, and the
        // groups that contain the slot are added.
        if (iptAccountTerm != null)
        {
            List<RosterGroup> targetTermRosterJobList = new List<RosterGroup>();
            RosterGroup[] termRosterJobArray = iptTermData.GetGroups();

            var jobArray = from job in termRosterJobArray where job.HasShifts() select job;

            foreach (RosterGroup job in jobArray)
            {
                var findJobArray = from assignee in job.GetEntries() where assignee.GetOwner().GetKind() == iptStaff select assignee;
                if (findJobArray.Any())
                {
                    targetTermRosterJobList.Add(job);
                }
            }

            if (iptTermData.GetMainGroup() != null)
            {
                foreach (DayRecord team in iptTermData.GetMainGroup().GetShifts())
                {
                    foreach (Booking2 bulletin in team.GetAllEntries())
                    {
                        foreach (WorkspaceSession committee in bulletin.GetEntries())
                        {
                            if (committee.GetOwnerLayout() == iptStaff)
                            {
                                // The Contains check keeps a booking from being queued twice,
                                // whether it appears in both all and active entries or has several
                                // matching sessions.
                                if (!context.GetPendingItems().Contains(bulletin))
                                {
                                    context.GetPendingItems().Add(bulletin);
                                }
                            }
                        }
                    }
                    foreach (Booking2 notification in team.GetActiveEntries())
                    {
                        foreach (WorkspaceSession committee in notification.GetEntries())
                        {
                            if (committee.GetOwnerLayout() == iptStaff)
                            {
                                if (!context.GetPendingItems().Contains(notification))
                                {
                                    context.GetPendingItems().Add(notification);
                                }
                            }
                        }
                    }
                }
            }
            context.SetLayoutDirty(true);
            context.SetDataDirty(true);
            context.AddGroups(targetTermRosterJobList);
        }

        RosterGroup[] jobsArray = iptTermData.GetGroups();

        var jobsList = from job in jobsArray where job.HasShifts() select job;

        foreach (RosterGroup job in jobsList)
        {
            foreach (DayRecord team in job.GetShifts())
            {
                foreach (Booking2 notification in team.GetActiveEntries())
                {
                    // Example: if an active entry's element 15 has parts A, B and C and only B's
                    // payload item is the slot, the dictionary maps that element to [B]. A later
                    // entry sharing the same element overwrites its list.
                    ElementState jbd = notification.GetAttributes().GetElement(15);
                    List<StateSnapshot> targetJobBonusList = jbd.GetParts();
                    // The cast throws InvalidCastException if a part's payload is not a
                    // Cell2<ColoredSlot>. ToList copies the matches, so OnBegin can remove them
                    // from the element's own list while iterating the copy.
                    var findJobArray = targetJobBonusList.Where(jobBonus => ((Cell2<ColoredSlot>)jobBonus.GetPayload()).GetItem() == this.iptStaff).ToList();
                    if (findJobArray.Count > 0)
                    {
                        this.targetRosterJobBonusDic[jbd] = findJobArray;
                    }
                }
            }
        }

        #endregion
    }

    protected override int OnBegin()
    {
        #region 操作の実行

        foreach (ReportFilter shift in targetTermRosterShiftList)
        {
            // Each recorded filter gets inAccountTerm as its kind, or null if none was given, and
            // is flagged modified.
            shift.SetKind(iptAccountTerm);
            shift.SetModified(true);
        }

        foreach (KeyValuePair<ElementState, List<StateSnapshot>> kvp in targetRosterJobBonusDic)
        {
            foreach (StateSnapshot jobBonus in kvp.Value)
            {
                kvp.Key.GetParts().Remove(jobBonus);
            }
        }

        // The slot is removed from the document after its parts are cleared and before the block
        // lists are updated.
        iptTermData.RemoveSlot(iptStaff);

        foreach (TimeBlock folder in targetAccountTermFolderList)
        {
            folder.GetItems().Remove(iptStaff);
        }

        foreach (TimeBlock folder in targetStaffFolderList)
        {
            folder.GetConflicts().Remove(iptStaff);
        }

        // Listeners are told only when the document is titled or needs a rebuild.
        if (!iptTermData.IsUntitled() || iptTermData.NeedsRebuild())
        {
            ServiceLocator.GetService().Get<ChangeNotifier>().NotifySlotRemoved(iptStaff, iptTermData);
        }

        #endregion

        isActive = false;
        return 0;
    }

    protected override int OnEnd()
    {
        // Always throws, whatever the state.
        throw new InvalidOperationException("8033e71557ebd1cd596c173f");
    }
}
