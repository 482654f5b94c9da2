using System.Collections.Generic;

sealed class ItemSource : ScheduleSyncCollection, IChangeTracker, PendingChange
{
  /// <summary>
  /// Both methods pass the change on unchanged. ProcessAndRefresh uses AddAndRefresh instead of
  /// AddItem.
  /// </summary>
  public void ProcessFirst(PendingChange change)
  {
    AddItem(change);
  }

  public void ProcessAndRefresh(PendingChange change)
  {
    AddAndRefresh(change);
  }

  public int ItemCount
  {
    get { return GetItems().Count; }
  }

  public List<PendingChange> Items
  {
    get { return GetItems(); }
  }
}
