using System;

/// <summary>
/// Base of every item the roster file stores: its database id (0 while it has no row), its row
/// guid, the last-modified time read back from the database, and the new, modified and deleted
/// flags the save passes read. Removal only sets the deleted flag; the owner drops flagged items
/// after a save. The callers reach the same values under several names, listed beside each value.
/// </summary>
internal abstract class Record
{
    private int id;
    private Guid rowGuid = Guid.NewGuid();
    private DateTime lastModified;
    private bool isNew;
    private bool modified;
    private bool deleted;

    // Deleted flag: set when the item is removed, cleared when it is added again.
    public bool IsDeleted() { return deleted; }
    public bool GetIsDeleted() { return deleted; }
    public bool IsMarkedForDeletion() { return deleted; }
    public bool IsRemoved() { return deleted; }
    public void SetIsDeleted(bool value) { deleted = value; }

    // Modified flag: set by every edit command, so the next save updates the row.
    public bool IsModified() { return modified; }
    public bool IsDirty() { return modified; }
    public void SetModified(bool value) { modified = value; }
    public void SetDirty(bool value) { modified = value; }
    public void SetChanged(bool value) { modified = value; }

    // New flag: set when the item is first added, so the next save inserts a row for it.
    public bool IsNew() { return isNew; }
    public void SetIsNew(bool value) { isNew = value; }

    // Database id: read on load, replaced by the id an insert returns, 0 after a delete.
    public int GetId() { return id; }
    public int GetKey() { return id; }
    public int GetDatabaseId() { return id; }
    public int GetDbId() { return id; }
    public int GetStoredId() { return id; }
    public int GetRecordId() { return id; }
    public int GetIdentifier() { return id; }
    public void SetId(int value) { id = value; }
    public void LoadId(int value) { id = value; }
    public void SetDatabaseId(int value) { id = value; }
    public void SetStoredId(int value) { id = value; }

    // Row guid: drawn on construction, replaced by the stored one on load.
    public Guid GetGuid() { return rowGuid; }
    public Guid GetRowGuid() { return rowGuid; }
    public void SetId(Guid value) { rowGuid = value; }
    public void SetGuid(Guid value) { rowGuid = value; }
    public void SetRowGuid(Guid value) { rowGuid = value; }

    // Last-modified time of the stored row (UTC).
    public DateTime GetLastModified() { return lastModified; }
    public void SetLastModified(DateTime value) { lastModified = value; }
    public void SetStamp(DateTime value) { lastModified = value; }
    public void SetTimestamp(DateTime value) { lastModified = value; }

    /// <summary>
    /// After a save the item is stored as it stands: it is no longer new or modified. The deleted
    /// flag stays, so the owner can still drop the item.
    /// </summary>
    public void MarkSaved()
    {
        isNew = false;
        modified = false;
    }
}
