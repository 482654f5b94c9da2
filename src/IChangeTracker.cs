/// <summary>
/// A change that collects other changes (ItemSource). CommandHistory.Record drops one that
/// collected nothing.
/// </summary>
internal interface IChangeTracker
{
    /// <summary>The number of changes collected.</summary>
    int ItemCount();
}
