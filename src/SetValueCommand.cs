/// <summary>
/// Encapsulation of a value selection by the user.
/// </summary>
internal sealed class SetValueCommand : FormComponentBase
{
    private DataValue oldValue;
    private DataValue newValue;

    /// <summary>
    /// newVal must not be null, because its ToString builds the display name. The refresh flag is
    /// raised here, before the value is set.
    /// </summary>
    public SetValueCommand(DataValue oldVal, DataValue newVal)
    {
        oldValue = oldVal;
        newValue = newVal;
        displayName = Strings.undoSelectedContractDataForm + newValue.ToString();
        isEnabled = false;
        context.SetRefreshRequired(true);
    }

    protected override int Measure()
    {
        context.SetValue(newValue);
        isExpanded = true;
        return 0;
    }

    protected override int GetSize()
    {
        // Puts back oldVal exactly as it was passed in.
        context.SetValue(oldValue);
        isExpanded = false;
        return 0;
    }
}
