/*
 * Runs a one-way step that calls gjf with a catalog item on every active note assigned to it,
 * records an audit entry in some catalog states, and marks the item deleted. The list of affected
 * notes is taken once in the constructor, so notes assigned later are not touched by Measure.
 */
using System;
using System.Linq;
using System.Collections.Generic;

internal sealed class RosterTaskQueue : FormComponentBase {
   private CatalogItem targetItem;
   private EntityCatalog catalog;
   private List<CatalogItem2> entries;

   public RosterTaskQueue(CatalogItem item, EntityCatalog catalog) {
      this.displayName = string.Format("Reassigned segments from {0}", item.har());
      this.targetItem = item;
      this.catalog = catalog;
      this.isEnabled = false;
      this.entries = new List<CatalogItem2>();
      this.entries.AddRange(
         from entry in catalog.GetActiveNotes()
         where (from assignment in entry.gin()
                where assignment.dxr() == item
                select assignment).Any()
         select entry
      );
   }

   protected override int Measure() {
      foreach (CatalogItem2 entry in this.entries) {
         entry.gjf(this.targetItem);
      }
      // The audit record is skipped only when the catalog is hidden and not dirty.
      if (!this.catalog.IsHidden() || this.catalog.IsDirty()) ServiceLocator.GetService().Resolve<AuditRecord>().Record(this.targetItem, this.catalog);
      this.catalog.MarkRuleDeleted(this.targetItem);
      this.isExpanded = false;
      this.isActive = false;
      return 0;
   }

   protected override int GetSize() {
      throw new InvalidOperationException("This command cannot be redone");
   }
}
