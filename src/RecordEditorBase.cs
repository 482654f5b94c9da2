internal abstract class RecordEditorBase : ComponentState, ComponentBase, INotifyChanged
{
	protected ShiftEditor model;

	/// <summary>
	/// The state goes into the inherited filter field.
	/// </summary>
	public RecordEditorBase(ShiftEditor model, ElementState state)
	{
		this.model = model;
		filter = state;
	}

	public ShiftEditor GetModel()
	{
		return model;
	}
}
