/// <summary>
/// Keys of the localized texts of the new-shift dialog (AssignmentForm); each key is its own name.
/// </summary>
internal static class Phrases
{
    public const string Division = nameof(Division);
    public const string ElementExists = nameof(ElementExists);
    public const string Employee = nameof(Employee);
    public const string Location = nameof(Location);
    public const string Name_Empty = nameof(Name_Empty);
    public const string OccupyElement = nameof(OccupyElement);
    public const string RequiredEmployee = nameof(RequiredEmployee);
    public const string ShiftNote_Instructions = nameof(ShiftNote_Instructions);
    public const string ShiftValidTimes = nameof(ShiftValidTimes);
    public const string Time = nameof(Time);
    public const string ToolbarNote_ElementsFilled = nameof(ToolbarNote_ElementsFilled);
    public const string ToolbarNote_ElementsMissing = nameof(ToolbarNote_ElementsMissing);
    public const string ssProvider_TextChanged_Add = nameof(ssProvider_TextChanged_Add);
    public const string ssShiftNote_ToolTip = nameof(ssShiftNote_ToolTip);
}
