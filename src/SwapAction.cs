/// <summary>
/// What a ShiftSwap does. The optimiser's matches are an add (exact), a remove (opportunity) and
/// a swap (cross).
/// </summary>
internal enum SwapAction
{
    NotSet,
    Add,
    Remove,
    Swap,
    ExactMatch = Add,
    OpportunityMatch = Remove,
    CrossMatch = Swap
}
