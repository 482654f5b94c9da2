/// <summary>
/// Common base of the two kinds of item the rules work on: a shift of the period (ShiftEditor) and
/// an employee of the period (EmployeeRosterItem), linked to each other both ways.
/// </summary>
internal abstract class EditorBase
{
}
