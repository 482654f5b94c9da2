/// <summary>
/// A mutable holder that pairs a TimeWindow with an attempt counter; the setters store values
/// without checks.
/// </summary>
internal sealed class RecordState
{
	private TimeWindow currentState;
	private int attemptCount;

	public TimeWindow GetCurrentState()
	{
		return currentState;
	}

	public void SetCurrentState(TimeWindow value)
	{
		currentState = value;
	}

	public int GetAttemptCount()
	{
		return attemptCount;
	}

	public void SetAttemptCount(int value)
	{
		attemptCount = value;
	}
}
