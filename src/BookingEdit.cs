/*
 * Wraps one booking change as a reversible step: Measure applies it and GetSize reverts it, both
 * against the same CatalogItem2 entry. For a new booking, the constructor builds the Absence up
 * front, and the two methods add it to or remove it from the entry through giw and gix. For an
 * existing booking, it keeps two detached copies, one holding the values before the change and one
 * holding the requested values, and copies one or the other onto the shared Absence in place. Both
 * paths end with entry.gja().
 */
using System.Linq;

internal sealed class BookingEdit : FormComponentBase {
   private Absence booking = null;
   private Absence previousState;
   private Absence newState;
   private bool isNew;
   private CatalogItem2 entry;

   /// <summary>
   /// When existing is given, previousState is captured here from its current values, so the
   /// snapshot is taken before any Measure call changes the booking.
   /// </summary>
   public BookingEdit(Account account, System.DateTime start, System.DateTime end, bool flag, string note, CatalogItem2 entry, Absence existing) {
      this.entry = entry;
      if (existing == null) {
         this.displayName = string.Format("Added segments from {0} to {1}", account.har(), entry.ghq());
         this.isNew = true;
         this.booking = new Absence();
         this.booking.anc(account);
         this.booking.anf(start);
         this.booking.anh(end);
         this.booking.anl(flag);
         this.booking.anj(note);
      } else {
         this.displayName = string.Format("Altered segments from {0} to {1}", existing.anb().har(), entry.ghq());
         this.isNew = false;
         this.booking = existing;
         this.previousState = new Absence();
         this.previousState.anc(existing.anb());
         this.previousState.anf(existing.ane());
         this.previousState.anh(existing.ang());
         this.previousState.anl(existing.ank());
         this.previousState.anj(existing.ani());
         this.newState = new Absence();
         this.newState.anc(account);
         this.newState.anf(start);
         this.newState.anh(end);
         this.newState.anj(note);
         this.newState.anl(flag);
      }
      this.isEnabled = false;
      this.context.dhw(true);
   }

   protected override int Measure() {
      if (this.isNew) {
         this.entry.giw(this.booking);
      } else {
         // Fields are copied one by one onto the live object rather than swapping references, so
         // anything else holding this Absence sees the new values.
         this.booking.anf(this.newState.ane());
         this.booking.anh(this.newState.ang());
         this.booking.anc(this.newState.anb());
         this.booking.anl(this.newState.ank());
         this.booking.anj(this.newState.ani());
         this.booking.SetSynced(true);
      }
      this.entry.gja();
      this.isExpanded = true;
      return 0;
   }

   protected override int GetSize() {
      if (this.isNew) {
         this.entry.gix(this.booking);
      } else {
         this.booking.anf(this.previousState.ane());
         this.booking.anh(this.previousState.ang());
         this.booking.anc(this.previousState.anb());
         this.booking.anl(this.previousState.ank());
         this.booking.anj(this.previousState.ani());
         this.booking.SetSynced(true);
      }
      this.entry.gja();
      this.isExpanded = false;
      return 0;
   }
}
