/// <summary>
/// What an import file holds.
/// </summary>
internal enum DataKind
{
    Employees,
    Locations,
    ShiftTypes,
    PreferredShiftsConstraints,
    Xml
}
