/// <summary>
/// Wraps creating or editing an Account as a reversible step against an EntityCatalog. For a new
/// account, Measure adds it with AddCategory and GetSize marks it deleted. For an existing account,
/// the constructor snapshots the current name, code, flag and color into a detached Account, and
/// the two methods copy either the requested values or the snapshot values back onto the same
/// object. Measure always re-sorts the categories, while GetSize re-sorts them only on the
/// existing-account path; both methods set the account synced.
/// </summary>
internal sealed class RecordEdit : FormComponentBase {
   private Account account;
   private Account previous;
   private Account updated;
   private EntityCatalog catalog;
   private bool isNew;

   public RecordEdit(string name, string code, bool flag, System.Drawing.Color color, Account existing, EntityCatalog catalog) {
      if (existing == null) {
         this.displayName = string.Format("Renamed staff roster to {0}", name);
         this.isNew = true;
         this.account = new Account(name, code, flag, color);
      } else {
         this.displayName = string.Format("Renamed staff roster to {0}", existing.har());
         this.isNew = false;
         this.account = existing;
         this.previous = new Account(existing.har(), existing.hat(), existing.htq(), existing.hto());
         this.updated = new Account(name, code, flag, color);
      }
      this.catalog = catalog;
      this.isEnabled = false;
      this.context.dhw(true);
   }

   protected override int Measure() {
      if (this.isNew) {
         this.catalog.AddCategory(this.account);
      } else {
         this.account.has(this.updated.har());
         this.account.hau(this.updated.hat());
         this.account.htr(this.updated.htq());
         this.account.htp(this.updated.hto());
      }
      this.catalog.SortCategories();
      this.account.SetSynced(true);
      this.isExpanded = true;
      return 0;
   }

   protected override int GetSize() {
      if (this.isNew) {
         this.catalog.MarkCategoryDeleted(this.account);
      } else {
         this.account.has(this.previous.har());
         this.account.hau(this.previous.hat());
         this.account.htr(this.previous.htq());
         this.account.htp(this.previous.hto());
         this.catalog.SortCategories();
      }
      this.account.SetSynced(true);
      this.isExpanded = false;
      return 0;
   }
}
