/// <summary>
/// The staff list column ItemListForm2 sorts by; None sorts by the owner's name.
/// </summary>
internal enum SortColumn
{
    None,
    Contracted,
    Available,
    Annual,
    Card,
    Profile
}
