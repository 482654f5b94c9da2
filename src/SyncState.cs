/*
 * Holds a record's sync flags, two integer ids, a key and a creation time; ResolveId and ResetSync
 * use the flags to decide which id counts.
 */
using System;

internal class SyncState {
   public bool GetEnabled() {
      return this.enabled;
   }

   public void SetEnabled(bool value) {
      this.enabled = value;
   }

   public bool GetSynced() {
      return this.synced;
   }

   public void SetSynced(bool value) {
      this.synced = value;
   }

   public bool GetDeleted() {
      return this.deleted;
   }

   public void SetDeleted(bool value) {
      this.deleted = value;
   }

   public int GetPrimaryId() {
      return this.primaryId;
   }

   public void SetPrimaryId(int value) {
      this.primaryId = value;
   }

   public int GetSecondaryId() {
      return this.secondaryId;
   }

   public void SetSecondaryId(int value) {
      this.secondaryId = value;
   }

   public Guid GetRecordKey() {
      return this.recordKey;
   }

   public void SetRecordKey(Guid value) {
      this.recordKey = value;
   }

   public DateTime GetCreatedAt() {
      return this.createdAt;
   }

   public void SetCreatedAt(DateTime value) {
      this.createdAt = value;
   }

   public int ResolveId() {
      // A deleted record or a zero primary id falls back to the secondary id: primary 0 with
      // secondary 7 gives 7.
      if (this.GetDeleted() || this.GetPrimaryId() == 0) return this.GetSecondaryId();
      return this.GetPrimaryId();
   }

   public void ResetSync() {
      // A deleted or enabled record is undeleted and has its primary id reset to the secondary id;
      // the synced flag is cleared in every case.
      if (this.GetDeleted() || this.GetEnabled()) {
         this.SetDeleted(false);
         this.SetPrimaryId(this.GetSecondaryId());
      }
      this.SetSynced(false);
   }

   private bool enabled;
   private bool synced;
   private bool deleted;
   private int primaryId;
   private int secondaryId;
   private Guid recordKey;
   private DateTime createdAt;
}
