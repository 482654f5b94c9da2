/// <summary>
/// Wraps a ShiftEditor model and stores the given state in the inherited filter. IsAssigned and
/// IsPreference expose the inherited IsActive and HasFilter, and GetSelection and GetModel both
/// return the same model.
/// </summary>
internal abstract class RecordEditorBase : ComponentState, ComponentBase, INotifyChanged
{
	protected ShiftEditor model;

	public RecordEditorBase(ShiftEditor model, ElementState state)
	{
		this.model = model;
		filter = state;
	}

	public ShiftEditor GetSelection() { return model; }
	public bool IsAssigned() { return IsActive; }
	public bool IsPreference() { return HasFilter; }

	public ShiftEditor GetModel()
	{
		return model;
	}
}
