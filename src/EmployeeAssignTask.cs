/*
 * Wraps one employee as a reversible step against a folder. Measure runs the list item and marks
 * the employee's bookmark deleted, and GetSize re-adds the bookmark and undoes the list item, with
 * isExpanded recording which of the two ran last.
 */
using System.Collections.Generic;

internal sealed class EmployeeAssignTask :FormComponentBase
{
   private StaffRoster empOfInterest;
   private CatalogListItem listItem;
   private Folder folder;

   public EmployeeAssignTask (StaffRoster empOfInterest, Folder folder) {
      this.empOfInterest = empOfInterest;
      this.listItem = new CatalogListItem (empOfInterest);
      this.folder = folder;

      this.displayName = string.Format (Strings.Get (607518657), empOfInterest.GetEmployeeName ());

      // The shifts are copied into a new list, so the items source does not hold the collection
      // that GetShifts returns.
      this.context.SetItemsSource (new List<TrackedItem> (empOfInterest.GetShifts ()));
      this.context.EnableSorting (true);
      this.context.EnableSelection (true);
   }

   protected override int Measure () {
      this.listItem.Execute ();
      this.folder.MarkBookmarkDeleted (this.empOfInterest);
      this.isExpanded = true;

      return 0;
   }

   protected override int GetSize () {
      // The steps run in the reverse order of Measure, so the bookmark is back before the list
      // item is undone.
      this.folder.AddBookmark (this.empOfInterest);
      this.listItem.Undo ();
      this.isExpanded = false;

      return 0;
   }
}
