// Completion callbacks of the background web and mail requests.

/// <summary>FormUploader: the reply text.</summary>
internal delegate void SuccessCallback(string response);

/// <summary>FormUploader: the request failed.</summary>
internal delegate void ErrorCallback(System.Exception exception, string message);

/// <summary>XmlRequestBuilder: the parsed reply, or a report of the failure.</summary>
internal delegate void ResponseCallback(ValidationReport report);

/// <summary>MailSender: the outcome of sending the message with this subject.</summary>
internal delegate void SendCallback(SendResult result, string subject);

/// <summary>UpdateClient.CheckForUpdates: the notice from the update server.</summary>
internal delegate void BackgroundJob(ExportOptions options);
