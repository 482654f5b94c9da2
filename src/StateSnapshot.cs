/// <summary>
/// Mutable holder of priority, level, weight, label, code and payload with plain getters and
/// setters. Clone creates a new instance and copies each field through the accessors. The strings
/// and the payload are copied as references, so a clone shares its payload object with the source.
/// </summary>
sealed class StateSnapshot
{
	private int priority;

	private int level;

	private float weight;

	private string label;

	private string code;

	private object payload;

	public int GetPriority() {
		return this.priority;
	}

	public void SetPriority( int a ) {
		this.priority = a;
	}

	public int GetLevel() {
		return this.level;
	}

	public void SetLevel( int a ) {
		this.level = a;
	}

	public float GetWeight() {
		return this.weight;
	}

	public void SetWeight( float a ) {
		this.weight = a;
	}

	public string GetLabel() {
		return this.label;
	}

	public void SetLabel( string a ) {
		this.label = a;
	}

	public string GetCode() {
		return this.code;
	}

	public void SetCode( string a ) {
		this.code = a;
	}

	public object GetPayload() {
		return this.payload;
	}

	public void SetPayload( object a ) {
		this.payload = a;
	}

	public StateSnapshot Clone() {
	
		//Local Data
		StateSnapshot copy;

		//---

		copy = new StateSnapshot();
		copy.SetPriority( this.GetPriority() );
		copy.SetLevel( this.GetLevel() );
		copy.SetWeight( this.GetWeight() );
		copy.SetLabel( this.GetLabel() );
		copy.SetCode( this.GetCode() );
		copy.SetPayload( this.GetPayload() );

		//---

		return copy;
	}
}
