/// <summary>
/// An item that holds column states: a booking, a member of a roster, or the report options.
/// OwnerName is the key under which the item's results are cached.
/// </summary>
internal interface DataRepository
{
    IAttributes GetAttributes();

    string OwnerName();
}

/// <summary>
/// The other names under which callers read a DataRepository's column states.
/// </summary>
internal static class DataRepositoryExtensions
{
    public static IAttributes Options(this DataRepository repository) { return repository.GetAttributes(); }
    public static IAttributes GetStateTable(this DataRepository repository) { return repository.GetAttributes(); }
    public static IAttributes GetElements(this DataRepository repository) { return repository.GetAttributes(); }
}
