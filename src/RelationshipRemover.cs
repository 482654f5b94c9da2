/*
 * Command that detaches one report filter from a document. Construction only gathers the work: an
 * AttachCommand child for each matching session, and a map from each owning element to the rule
 * snapshots whose payload is the filter. OnBegin then deletes those snapshots and drops the filter
 * from every container and from the document. It also deletes the filter through the data service
 * when the document is titled or needs a rebuild.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;

    internal sealed class RelationshipRemover : ScheduleSyncCollection
    {
        #region Private Instance Variables

        private ReportFilter filter;
        private Document2 document;
        /// <summary>
        /// Maps each element to the snapshots to take out of its parts. It is filled in the
        /// constructor and consumed in OnBegin, so the document's parts are not touched until the
        /// command begins.
        /// </summary>
        private Dictionary<ElementState, List<StateSnapshot>> removedSnapshots;

        #endregion

        /// <summary>
        /// Removes an employee from the document: a child command takes the employee out of each
        /// loaded period, and the rule parts that name the employee are recorded for removal.
        /// </summary>
        public RelationshipRemover(ReportFilter filter, Document2 document) : base(filter.GetOwnerName())
        {
            this.filter = filter;
            this.document = document;
            this.removedSnapshots = new Dictionary<ElementState, List<StateSnapshot>>();
            RemoveRowsTask.CollectParts(document.GetSettings().GetAttributes(), IsSnapshotOfFilter, removedSnapshots);
            // Groups without shifts are skipped entirely: their sessions get no child command and
            // their attributes are not scanned.
            foreach (RosterGroup group in document.GetGroups().Where(GroupHasShifts))
            {
                foreach (WorkspaceSession session in group.GetEntries())
                {
                    if (IsSessionForFilter(session))
                    {
                        AddItem(new AttachCommand(session, group));
                    }
                    // The attributes of every session in the group are scanned, not just the
                    // sessions owned by the filter.
                    RemoveRowsTask.CollectParts(session.GetAttributes(), IsSnapshotOfFilter, removedSnapshots);
                }
                foreach (DayRecord day in group.GetShifts())
                {
                    foreach (Booking2 booking in day.GetActiveEntries())
                    {
                        RemoveRowsTask.CollectParts(booking.GetAttributes(), IsSnapshotForFilter, removedSnapshots);
                    }
                }
            }
        }

        #region Override Methods

        protected override int OnBegin()
        {
            base.OnBegin();

            foreach (var entry in removedSnapshots)
            {
                foreach (var snapshot in entry.Value)
                {
                    entry.Key.GetParts().Remove(snapshot);
                }
            }

            foreach (var container in document.GetContainers())
            {
                if (container.GetEntries().Contains(filter) == true)
                {
                    container.GetEntries().Remove(filter);
                }
            }

            this.document.RemoveFilter(filter);
            if ((this.document.IsUntitled() == false) || (this.document.NeedsRebuild() == true))
            {
                ServiceLocator.GetService().Resolve<DataService>().DeleteFilter(this.filter, this.document);
            }

            this.isActive = false;
            return 0;
        }

        /// <summary>
        /// Ending is not supported for this command; OnEnd always throws.
        /// </summary>
        protected override int OnEnd()
        {
            throw new InvalidOperationException(ResourceStrings.GetString(2000335721));
        }

        #endregion

        #region Specialized Predicates

        private static bool GroupHasShifts(RosterGroup group)
        {
            return group.HasShifts();
        }

        private bool IsSessionForFilter(WorkspaceSession session)
        {
            return session.GetOwner() == this.filter;
        }

        private bool IsSnapshotForFilter(StateSnapshot snapshot)
        {
            // Compares by reference through object, so only the very same filter instance matches;
            // IsSnapshotOfFilter applies the same test.
            return (object)snapshot.GetPayload() == this.filter;
        }

        private bool IsSnapshotOfFilter(StateSnapshot snapshot)
        {
            return (object)snapshot.GetPayload() == this.filter;
        }

        #endregion
    }
