/// <summary>
/// Holds a label string and an array of arguments for it, given as a params list or set later. The
/// parameterless constructor leaves both null, and the array is stored by reference.
/// </summary>
internal sealed class LabelArguments
{
    private string label;

    private string[] labelArguments;

    public LabelArguments()
    {
    }

    public LabelArguments( string label, params string[] labelArguments )
    {
        this.label = label;
        this.labelArguments = labelArguments;
    }

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel( string value )
    {
        this.label = value;
    }

    public string[] GetLabelArguments()
    {
        return this.labelArguments;
    }

    public void SetLabelArguments( string[] value )
    {
        this.labelArguments = value;
    }
}
