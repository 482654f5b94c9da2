using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;
using System.Windows.Forms;
/// <summary>
/// Holds messages, records, a payload and errors
/// </summary>
internal sealed partial class ResultLog {
    /// <summary>
    /// List of messages
    /// </summary>
    private List<ErrorMessage> readOperations;

    /// <summary>
    /// List of records
    /// </summary>
    private List<ErrorInfo> writeOperations;

    /// <summary>
    /// Dirty flag
    /// </summary>
    private bool changed;

    /// <summary>
    /// Payload object
    /// </summary>
    private object writeLock;

    /// <summary>
    /// List of exceptions
    /// </summary>
    private List<Exception> exceptions;

    /// <summary>
    /// Constructs a new ResultLog holding a single entry.
	/// If isRead, the entry is added as a message, otherwise as a record
    /// </summary>
    public ResultLog(string commandText, bool isRead):this() {
        // The entry goes to messages when isRead is true, and to records otherwise. The dirty flag
        // starts false.
        SetIsDirty(false);

		if(isRead) {
            ErrorMessage message = new ErrorMessage();
            message.SetKey(commandText);
            GetMessages().Add(message);

		} else {
            ErrorInfo record = new ErrorInfo();
            record.SetKey(commandText);
            GetRecords().Add(record);
		}
    }

    /// <summary>
    /// Gets the list of messages
    /// </summary>
    public List<ErrorMessage> GetMessages() {
        // Returns the live list, so callers that add to it change this log directly.
        return this.readOperations;
    }

    /// <summary>
    /// Sets the list of messages
    /// </summary>
    public void SetMessages(List<ErrorMessage> list) {
        // This replaces the list outright. A null list makes the Add and Has methods throw.
        this.readOperations = list;
    }

    /// <summary>
    /// Gets the list of records
    /// </summary>
    public List<ErrorInfo> GetRecords() {
        return this.writeOperations;
    }

    /// <summary>
    /// Sets the list of records
    /// </summary>
    private void SetRecords(List<ErrorInfo> list) {
        // This is the only setter for records, and it is private.
        this.writeOperations = list;
    }

	/// <summary>
	/// Retrieves the dirty flag
	/// </summary>
	public bool GetIsDirty() {
        return changed;
    }

    /// <summary>
    /// Sets the dirty flag
    /// </summary>
    public void SetIsDirty(bool change) {
        changed = change;
    }

    /// <summary>
    /// Gets the payload object
    /// </summary>
    public object GetPayload() {
        // Returns whatever object was last stored with SetPayload, uncast.
        return this.writeLock;
    }

    /// <summary>
    /// Sets the payload object
    /// </summary>
    public void SetPayload(object lockObj) {
        this.writeLock = lockObj;
    }

    /// <summary>
    /// Gets the list of exceptions
    /// </summary>
    public List<Exception> GetErrors() {
        return this.exceptions;
    }

    /// <summary>
    /// Sets the list of exceptions
    /// </summary>
    public void SetErrors(List<Exception> list) {
        this.exceptions = list;
    }

    /// <summary>
    /// Adds a message
    /// </summary>
    public void AddMessage(ErrorMessage operation) {
        // Every add, like the constructor, leaves the dirty flag false.
        SetIsDirty(false);
        this.GetMessages().Add(operation);
    }

    /// <summary>
    /// Adds a message built from text and keys
    /// </summary>
    public void AddMessageWithArgs(string commandText, params string[] keys) {
        SetIsDirty(false);
        // The keys are passed as given. An empty params call passes an empty array.
        this.GetMessages().Add(new ErrorMessage(commandText, keys));
    }

    /// <summary>
    /// Adds a record
    /// </summary>
    public void AddRecord(ErrorInfo operation) {
        SetIsDirty(false);
        this.GetRecords().Add(operation);
    }

    /// <summary>
    /// Adds a record built from text
    /// </summary>
    public void AddRecordByName(string commandText) {
        SetIsDirty(false);
        this.GetRecords().Add(new ErrorInfo(commandText));
    }

    /// <summary>
    /// Adds a record built from text and keys
    /// </summary>
    public void AddRecordWithArgs(string commandText, params string[] keys) {
        SetIsDirty(false);
        this.GetRecords().Add(new ErrorInfo(commandText, keys));
    }

    /// <summary>
    /// Checks whether this ResultLog holds messages
    /// </summary>
    public bool HasMessages() {
        // True when at least one message exists.
        return GetMessages().Count > 0;
    }

    /// <summary>
    /// Checks whether this ResultLog holds records
    /// </summary>
    public bool HasRecords() {
        // True when at least one record exists.
        return GetRecords().Count > 0;
    }
}
