using System.Collections.Generic;

sealed class ItemSource : ScheduleSyncCollection, IChangeTracker, PendingChange
{
  public ItemSource(string name) : base(name)
  {
  }

  /// <summary>
  /// Both methods pass the change on unchanged. Execute uses AddAndRefresh instead of
  /// AddItem.
  /// </summary>
  public void ProcessFirst(PendingChange change)
  {
    AddItem(change);
  }

  public void Execute(PendingChange change)
  {
    AddAndRefresh(change);
  }

  // The windows call Execute under these names too.
  public void AddCommand(PendingChange change) { Execute(change); }

  public void Add(PendingChange change) { Execute(change); }

  public void ApplyNewEdit(PendingChange change) { Execute(change); }

  public int ItemCount()
  {
    return GetItems().Count;
  }

  public List<PendingChange> Items()
  {
    return GetItems();
  }

  int IChangeTracker.ItemCount()
  {
    return ItemCount();
  }
}
