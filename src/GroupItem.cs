/// <summary>
/// A roster check made for one member: RosterPanel lists it under the member's account.
/// </summary>
internal interface GroupItem : ComponentBase
{
    EmployeeRosterItem GetAccount();

    bool IsAssigned();

    bool IsPreference();
}
