/// <summary>
/// Carries a change and its service context to event handlers, along with a code, an index and a
/// message for the outcome. The constructor fixes the change and the context, because their setters
/// are private. The code, index and message can be set later and start as 0, 0 and null.
/// </summary>
internal sealed class ResultEventArgs : global::System.EventArgs
{
	public ResultEventArgs(PendingChange command, ServiceContext context)
	{
		SetServiceResult(command);
		SetServiceContext(context);
	}
	
	public PendingChange GetServiceResult()
	{
		return serviceResult;
	}
	
	private void SetServiceResult(PendingChange value)
	{
		serviceResult = value;
	}
	
	public ServiceContext GetServiceContext()
	{
		return serviceContext;
	}
	
	private void SetServiceContext(ServiceContext value)
	{
		serviceContext = value;
	}
	
	public int GetResultCode()
	{
		return resultCode;
	}
	
	public void SetResultCode(int value)
	{
		resultCode = value;
	}
	
	public int GetResultIndex()
	{
		return resultIndex;
	}
	
	public void SetResultIndex(int value)
	{
		resultIndex = value;
	}
	
	public string GetResultMessage()
	{
		return resultMessage;
	}
	
	public void SetResultMessage(string value)
	{
		resultMessage = value;
	}
	
	private PendingChange serviceResult;
	
	private ServiceContext serviceContext;
	
	private int resultCode;
	
	private int resultIndex;
	
	private string resultMessage;
}
