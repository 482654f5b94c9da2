/*
 * An undoable change to the assignments linked to one catalog item. Measure applies the change by
 * adding each assignment in one list and removing each in the other. GetSize reverses both steps.
 * isExpanded records which of the two was applied last. The lists are held by reference, so later
 * edits by the caller change what both directions replay.
 */
namespace SOLMERENRoster
{
    using System.Collections.Generic;

    internal sealed class LinkChangeCommand : FormComponentBase
    {
        private List<Assignment> addedAssignments;
        private List<Assignment> removedAssignments;
        private CatalogItem2 catalogItem;
        public LinkChangeCommand(List<Assignment> addedAssignments, List<Assignment> removedAssignments, CatalogItem2 catalogItem)
        {
            this.catalogItem = catalogItem;
            this.addedAssignments = addedAssignments;
            this.removedAssignments = removedAssignments;
            this.displayName = string.Format(Strings.Get(607514637), catalogItem.GetName());
            this.isEnabled = false;
        }

        protected override int Measure()
        {
            foreach (Assignment assignment in this.addedAssignments)
            {
                this.catalogItem.AddAssignment(assignment);
            }
            foreach (Assignment assignment in this.removedAssignments)
            {
                this.catalogItem.RemoveAssignment(assignment);
            }
            this.isExpanded = true;
            return 0;
        }

        /// <summary>
        /// Undoes Measure by removing what was added and then re-adding what was removed.
        /// </summary>
        protected override int GetSize()
        {
            foreach (Assignment assignment in this.addedAssignments)
            {
                this.catalogItem.RemoveAssignment(assignment);
            }
            foreach (Assignment assignment in this.removedAssignments)
            {
                this.catalogItem.AddAssignment(assignment);
            }
            this.isExpanded = false;
            return 0;
        }
    }
}
