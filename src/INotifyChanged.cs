/// <summary>
/// A roster check made for one booking: RosterPanel lists it under the booking of its selection.
/// </summary>
internal interface INotifyChanged : ComponentBase
{
    ShiftEditor GetSelection();

    bool IsAssigned();

    bool IsPreference();
}
