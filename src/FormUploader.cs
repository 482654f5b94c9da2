/// <summary>
/// Sends a dictionary of fields to the server as one ASCII-encoded body and reports the outcome
/// through one of two callbacks. The callbacks travel with the request as an UploadState user-state
/// object, and the completion handler reads them back from that object. On success, the reply is
/// decoded as ASCII, passed through a chain of replacements and given to the success callback. A
/// transport error, or any exception while handling the reply, goes to the error callback with a
/// resource message.
/// </summary>
internal static class FormUploader
{
	public static void UploadFormAsync(global::System.Collections.Generic.Dictionary<string, string> fields, SuccessCallback onSuccess, ErrorCallback onError)
	{
		global::System.Net.WebClient webClient = new global::System.Net.WebClient();
		webClient.UploadDataCompleted += delegate(object sender, global::System.Net.UploadDataCompletedEventArgs args)
		{
			try
			{
				if (args.Error == null)
				{
					// The five replacements run in order, and the last two delete their matches,
					// so each replacement works on the output of the ones before it.
					string text = System.Text.Encoding.ASCII.GetString(args.Result).Replace(ResourceStrings.grv(2000292769), ResourceStrings.grv(2000292780)).Replace(ResourceStrings.grv(2000292820), ResourceStrings.grv(2000292803)).Replace(ResourceStrings.grv(2000292811), ResourceStrings.grv(2000292852)).Replace(ResourceStrings.grv(2000292860), string.Empty).Replace(ResourceStrings.grv(2000292840), string.Empty);
					(args.UserState as UploadState).GetSuccessCallback().Invoke(text);
				}
				else
				{
					(args.UserState as UploadState).GetErrorCallback().Invoke(args.Error, ResourceStrings.grv(2000292629));
				}
			}
			catch (global::System.Exception ex)
			{
				// This also catches an exception thrown by the success callback itself, so in that
				// case the error callback runs after the success callback.
				ErrorLog.LogException(ex);
				(args.UserState as UploadState).GetErrorCallback().Invoke(ex, ResourceStrings.grv(2000292663));
			}
		};
		webClient.Headers.Add(ResourceStrings.grv(2000292878), ResourceStrings.grv(2000292925));
		global::System.Text.StringBuilder stringBuilder = new global::System.Text.StringBuilder();
		// Each pair is written through the same resource format string, key first and then value.
		// An empty dictionary gives an empty body.
		foreach (global::System.Collections.Generic.KeyValuePair<string, string> keyValuePair in fields)
		{
			stringBuilder.AppendFormat(ResourceStrings.grv(2000292933), keyValuePair.Key, keyValuePair.Value);
		}
		string text2 = stringBuilder.ToString();
		string text3 = text2.TrimEnd(new char[]
		{
			'&'
		});
		byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text3);
		UploadState userState = new UploadState();
		userState.SetErrorCallback(onError);
		userState.SetSuccessCallback(onSuccess);
		// The server's address comes from the ServerAddress setting, not from the code.
		webClient.UploadDataAsync(new System.Uri(new System.Uri(SOLMERENRoster.Properties.Settings.Default.ServerAddress), "publish"), ResourceStrings.grv(2000292794), bytes, userState);
	}
	
	private sealed class UploadState
	{
		public ErrorCallback GetErrorCallback()
		{
			return errorCallback;
		}
		
		public void SetErrorCallback(ErrorCallback value)
		{
			errorCallback = value;
		}
		
		public SuccessCallback GetSuccessCallback()
		{
			return successCallback;
		}
		
		public void SetSuccessCallback(SuccessCallback value)
		{
			successCallback = value;
		}
		
		private ErrorCallback errorCallback;
		
		private SuccessCallback successCallback;
	}
}
