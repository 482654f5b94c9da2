/// <summary>
/// Order of the employees in a shift box (the ShiftEmployeeSorting setting holds it as an int, 0
/// by default). StateTransition names the same three orders LAHC, ACO and MSH.
/// </summary>
internal enum EmployeeSortOrder
{
    Custom,
    ByName,
    ByRank,
    ByIndex = Custom,
    LAHC = ByName,
    ACO = Custom,
    MSH = ByRank
}
