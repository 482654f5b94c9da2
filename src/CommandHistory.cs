/*
 * Keeps a process-wide undo and redo history of Change commands as two lists whose last element is
 * the top. ExecuteCommand runs a command and RecordCommand logs one already run; both push
 * undoable commands onto the undo list and empty the redo list, while Undo and Redo move commands
 * between the lists, calling Undo or Do on them. Listeners get before and after notifications
 * around each command and a history-changed notification for every add, removal, trim or clear. A
 * command whose DoesConstantlyInvalidateRoster returns false wipes both lists, and MaxNbCommands
 * from the settings caps each list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

using SOLMERENRoster.Properties;

internal sealed class CommandHistory
{
	/// <summary>
	/// Undo stack: index 0 is the oldest command, and the last element is the next one Undo takes.
	/// </summary>
	private List<Change> m_lstUndone;
	/// <summary>
	/// Redo stack, ordered the same way; it is emptied whenever a new undoable command is executed
	/// or recorded.
	/// </summary>
	private List<Change> m_lstRedone;
	private CommandEventHandler m_oAfterCommand;
	private CommandEventHandler m_oBeforeCommand;
	private HistoryChangedHandler m_oHistoryChanged;
	#region Singleton implementation

	private static CommandHistory s_oSingletonObject;

	#region Constructors
	private CommandHistory()
	{
		m_lstUndone = new List<Change>();
		m_lstRedone = new List<Change>();
	}
	#endregion

	/// <summary>
	/// Lock-free subscribe: reads the current delegate, builds a new combined one, and
	/// CompareExchange installs it only if the field still holds the value read; if another thread
	/// changed it meanwhile, the loop retries with the fresh value so no listener is lost. The
	/// other Add and Remove methods follow the same pattern.
	/// </summary>
	internal void AddAfterCommand(CommandEventHandler a_oListener)
	{
		CommandEventHandler oCurrent;        //current
		CommandEventHandler oOldValue;       //return
		CommandEventHandler oNewValue = null;//input combined

		do
		{
			oCurrent  = m_oAfterCommand;
			oNewValue = (CommandEventHandler)Delegate.Combine(oCurrent, a_oListener);
			oOldValue = System.Threading.Interlocked.CompareExchange(ref m_oAfterCommand,
																	 oNewValue,
																	 oCurrent);
		}while(oOldValue != oCurrent);
	}
	/// <summary>
	/// Delegate.Remove drops the last matching occurrence of the listener and yields null once none
	/// remain, which the Raise methods treat as having no listeners.
	/// </summary>
	internal void RemoveAfterCommand(CommandEventHandler a_oListener)
	{
		CommandEventHandler oCurrent;        //current
		CommandEventHandler oOldValue;       //return
		CommandEventHandler oNewValue = null;//input combined

		do
		{
			oCurrent  = m_oAfterCommand;
			oNewValue = (CommandEventHandler)Delegate.Remove(oCurrent, a_oListener);
			oOldValue = System.Threading.Interlocked.CompareExchange(ref m_oAfterCommand,
																	 oNewValue,
																	 oCurrent);
		} while (oOldValue != oCurrent);
	}

	internal void AddBeforeCommand(CommandEventHandler a_oListener)
	{
		CommandEventHandler oCurrent;        //current
		CommandEventHandler oOldValue;       //return
		CommandEventHandler oNewValue = null;//input combined

		do
		{
			oCurrent  = m_oBeforeCommand;
			oNewValue = (CommandEventHandler)Delegate.Combine(oCurrent, a_oListener);
			oOldValue = System.Threading.Interlocked.CompareExchange(ref m_oBeforeCommand,
																	 oNewValue,
																	 oCurrent);
		} while (oOldValue != oCurrent);
	}
	internal void RemoveBeforeCommand(CommandEventHandler a_oListener)
	{
		CommandEventHandler oCurrent;        //current
		CommandEventHandler oOldValue;       //return
		CommandEventHandler oNewValue = null;//input combined

		do
		{
			oCurrent  = m_oBeforeCommand;
			oNewValue = (CommandEventHandler)Delegate.Remove(oCurrent, a_oListener);
			oOldValue = System.Threading.Interlocked.CompareExchange(ref m_oBeforeCommand,
																	 oNewValue,
																	 oCurrent);
		} while (oOldValue != oCurrent);
	}

	public void AddHistoryChanged(HistoryChangedHandler a_oListener)
	{
		HistoryChangedHandler oCurrent;        //current
		HistoryChangedHandler oOldValue;       //return
		HistoryChangedHandler oNewValue = null;//input combined

		do
		{
			oCurrent  = m_oHistoryChanged;
			oNewValue = (HistoryChangedHandler)Delegate.Combine(oCurrent, a_oListener);
			oOldValue = System.Threading.Interlocked.CompareExchange(ref m_oHistoryChanged,
																	 oNewValue,
																	 oCurrent);
		} while (oOldValue != oCurrent);
	}
	public void RemoveHistoryChanged(HistoryChangedHandler a_oListener)
	{
		HistoryChangedHandler oCurrent;        //current
		HistoryChangedHandler oOldValue;       //return
		HistoryChangedHandler oNewValue = null;//input combined

		do
		{
			oCurrent  = m_oHistoryChanged;
			oNewValue = (HistoryChangedHandler)Delegate.Remove(oCurrent, a_oListener);
			oOldValue = System.Threading.Interlocked.CompareExchange(ref m_oHistoryChanged,
																	 oNewValue,
																	 oCurrent);
		} while (oOldValue != oCurrent);
	}

	/// <summary>
	/// Returns the single instance of this class.
	/// </summary>
	public static CommandHistory GetInstance()
	{
		// Creates the instance lazily on the first call; later calls return the same object.
		if(s_oSingletonObject == null)
		{
			s_oSingletonObject = new CommandHistory();
		}

		return s_oSingletonObject;
	}
	#endregion

	#region Methods
	public bool HasUndo()
	{
		return m_lstUndone.Count > 0;
	}
	public bool HasRedo()
	{
		return m_lstRedone.Count > 0;
	}

	public string GetUndoText()
	{
		// Returns the description of the command Undo would take next, or null when the list is
		// empty.
		return HasUndo() ? m_lstUndone[m_lstUndone.Count - 1].GetDescription() : null;
	}
	public string GetRedoText()
	{
		return HasRedo() ? m_lstRedone[m_lstRedone.Count - 1].GetDescription() : null;
	}
	/// <summary>
	/// Raises two Cleared notifications, one per stack, so listeners that track each list
	/// separately both reset.
	/// </summary>
	public void ResetHistory()
	{
		m_lstUndone.Clear();
		m_lstRedone.Clear();

		HistoryChangeArgs oUndoArgs = new HistoryChangeArgs();
		oUndoArgs.SetKind(HistoryEventKind.Cleared);
		oUndoArgs.SetStack(HistoryStack.Undo);
		RaiseHistoryChanged(oUndoArgs);

		HistoryChangeArgs oRedoArgs = new HistoryChangeArgs();
		oRedoArgs.SetKind(HistoryEventKind.Cleared);
		oRedoArgs.SetStack(HistoryStack.Redo);
		RaiseHistoryChanged(oRedoArgs);
	}

	protected void RaiseHistoryChanged(HistoryChangeArgs a_oEventArgs)
	{
		if(m_oHistoryChanged != null)
		{
			m_oHistoryChanged(this, a_oEventArgs);
		}
	}

	/// <summary>
	/// Throws InvalidOperationException before touching anything when fewer than a_iCount commands
	/// are available, so a partial redo never starts. Each pass takes the top command, raises
	/// BeforeCommand with its position i of a_iCount, pops it and reports the removal, reruns it
	/// with Do, and pushes it onto the undo list before AfterCommand; redoing 2 of 3 commands
	/// leaves one on the redo list.
	/// </summary>
	public void Redo(int a_iCount)
	{
		if(m_lstRedone.Count < a_iCount)
		{
			string sMessage = string.Format(Resources.LoadRedo_ExceptionMessage0,
			                                a_iCount.ToString(),
			                                m_lstRedone.Count.ToString());
			throw new InvalidOperationException(sMessage);
		}

		for(int i = 0; i < a_iCount; i++)
		{
			Change oCommand = m_lstRedone[m_lstRedone.Count - 1];
			HistoryEventArgs oArgs = new HistoryEventArgs(oCommand, HistoryAction.Redo);

			oArgs.SetIndex(i);
			oArgs.SetTotal(a_iCount);
			RaiseBeforeCommand(oArgs);

			m_lstRedone.RemoveAt(m_lstRedone.Count - 1);

			HistoryChangeArgs oChangeArgs = new HistoryChangeArgs();
			oChangeArgs.SetKind(HistoryEventKind.Removed);
			oChangeArgs.SetStack(HistoryStack.Redo);
			oChangeArgs.SetCount(1);
			RaiseHistoryChanged(oChangeArgs);

			oCommand.Do();
			PushUndo(oCommand);
			RaiseAfterCommand(oArgs);
		}
	}
	public void Undo(int a_iCount)
	{
		if(m_lstUndone.Count < a_iCount)
		{
			string sMessage = string.Format(Resources.LoadUndo_ExceptionMessage0,
			                                a_iCount.ToString(),
			                                m_lstUndone.Count.ToString());
			throw new InvalidOperationException(sMessage);
		}

		for(int i = 0; i < a_iCount; i++)
		{
			Change oCommand = m_lstUndone[m_lstUndone.Count - 1];

			// Only a command whose DoUndoRedo returns true is popped, undone and moved to the redo
			// list; otherwise the top stays in place and this pass raises no event.
			if(oCommand.DoUndoRedo())
			{
				HistoryEventArgs oArgs = new HistoryEventArgs(oCommand, HistoryAction.Undo);

				oArgs.SetIndex(i);
				oArgs.SetTotal(a_iCount);
				RaiseBeforeCommand(oArgs);

				m_lstUndone.RemoveAt(m_lstUndone.Count - 1);

				HistoryChangeArgs oChangeArgs = new HistoryChangeArgs();
				oChangeArgs.SetKind(HistoryEventKind.Removed);
				oChangeArgs.SetStack(HistoryStack.Undo);
				oChangeArgs.SetCount(1);
				RaiseHistoryChanged(oChangeArgs);

				oCommand.Undo();
				PushRedo(oCommand);
				RaiseAfterCommand(oArgs);
			}
		}
	}

	/// <summary>
	/// BeforeCommand fires before Do runs; an undoable command then goes onto the undo list, the
	/// redo list is emptied, and listeners learn that the redo list was cleared.
	/// </summary>
	public void ExecuteCommand(Change a_oCommand)
	{
		RaiseBeforeCommand(new HistoryEventArgs(a_oCommand, HistoryAction.Execute));
		a_oCommand.Do();
		
		if(a_oCommand.DoUndoRedo())
		{
			PushUndo(a_oCommand);
			m_lstRedone.Clear();

			HistoryChangeArgs oArgs = new HistoryChangeArgs();
			oArgs.SetKind(HistoryEventKind.Cleared);
			oArgs.SetStack(HistoryStack.Redo);
			RaiseHistoryChanged(oArgs);
		}

		RaiseAfterCommand(new HistoryEventArgs(a_oCommand, HistoryAction.Execute));

		// A command whose DoesConstantlyInvalidateRoster returns false empties both lists after
		// AfterCommand has run, including the entry just pushed.
		if(!a_oCommand.DoesConstantlyInvalidateRoster())
		{
			ResetHistory();
		}
	}
	/// <summary>
	/// Logs a command without calling Do on it. A ConsolidatedCommand holding zero commands is
	/// ignored entirely, so no notifications fire for it.
	/// </summary>
	public void RecordCommand(Change a_oCommand)
	{
		ConsolidatedCommand oConsolidated = a_oCommand as ConsolidatedCommand;

		if(oConsolidated != null && oConsolidated.GetCount() == 0)
		{
			return;
		}

		if(a_oCommand.DoUndoRedo())
		{
			PushUndo(a_oCommand);
			m_lstRedone.Clear();
		}

		RaiseAfterCommand(new HistoryEventArgs(a_oCommand, HistoryAction.Execute));

		// Unlike ExecuteCommand, the redo Cleared notification is raised here even when the
		// command is not undoable and the redo list was left untouched.
		HistoryChangeArgs oArgs = new HistoryChangeArgs();
		oArgs.SetKind(HistoryEventKind.Cleared);
		oArgs.SetStack(HistoryStack.Redo);
		RaiseHistoryChanged(oArgs);

		if(!a_oCommand.DoesConstantlyInvalidateRoster())
		{
			ResetHistory();
		}
	}
	/// <summary>
	/// Drops the oldest entries, starting at index 0, from each list until it fits MaxNbCommands;
	/// with a limit of 10 and 13 undo entries, the first 3 go and one Trimmed event reports a count
	/// of 3. A list already within the limit raises nothing.
	/// </summary>
	public void TrimHistory()
	{
		int iUndoExcess = m_lstUndone.Count - Settings.Default.MaxNbCommands;

		if(iUndoExcess > 0)
		{
			m_lstUndone.RemoveRange(0, iUndoExcess);

			HistoryChangeArgs oArgs = new HistoryChangeArgs();
			oArgs.SetKind(HistoryEventKind.Trimmed);
			oArgs.SetStack(HistoryStack.Undo);
			oArgs.SetCount(iUndoExcess);
			RaiseHistoryChanged(oArgs);
		}

		int iRedoExcess = m_lstRedone.Count - Settings.Default.MaxNbCommands;

		if(iRedoExcess > 0)
		{
			m_lstRedone.RemoveRange(0, iRedoExcess);

			HistoryChangeArgs oArgs = new HistoryChangeArgs();
			oArgs.SetKind(HistoryEventKind.Trimmed);
			oArgs.SetStack(HistoryStack.Redo);
			oArgs.SetCount(iRedoExcess);
			RaiseHistoryChanged(oArgs);
		}
	}

	/// <summary>
	/// When MaxNbCommands is zero or less, nothing is stored or reported. A full list loses its
	/// oldest entry first: with a limit of 5 and 5 entries, index 0 is removed and the new command
	/// becomes the fifth.
	/// </summary>
	private void PushUndo(Change a_oCommand)
	{
		if(Settings.Default.MaxNbCommands > 0)
		{
			if(m_lstUndone.Count >= Settings.Default.MaxNbCommands)
			{
				m_lstUndone.RemoveAt(0);

				HistoryChangeArgs oTrimArgs = new HistoryChangeArgs();
				oTrimArgs.SetKind(HistoryEventKind.Trimmed);
				oTrimArgs.SetStack(HistoryStack.Undo);
				oTrimArgs.SetCount(1);
				RaiseHistoryChanged(oTrimArgs);
			}

			m_lstUndone.Add(a_oCommand);

			HistoryChangeArgs oArgs = new HistoryChangeArgs();
			oArgs.SetKind(HistoryEventKind.Added);
			oArgs.SetStack(HistoryStack.Undo);
			oArgs.SetCount(1);
			oArgs.SetDescriptions(new [] {a_oCommand.GetDescription()});
			RaiseHistoryChanged(oArgs);
		}
	}
	/// <summary>
	/// Evicts the oldest entry only when the list already holds more than MaxNbCommands, and raises
	/// the Trimmed notification before removing it.
	/// </summary>
	private void PushRedo(Change a_oCommand)
	{
		if(Settings.Default.MaxNbCommands > 0)
		{
			if(m_lstRedone.Count > Settings.Default.MaxNbCommands)
			{
				HistoryChangeArgs oTrimArgs = new HistoryChangeArgs();
				oTrimArgs.SetKind(HistoryEventKind.Trimmed);
				oTrimArgs.SetStack(HistoryStack.Redo);
				oTrimArgs.SetCount(1);
				RaiseHistoryChanged(oTrimArgs);

				m_lstRedone.RemoveAt(0);
			}

			m_lstRedone.Add(a_oCommand);

			HistoryChangeArgs oArgs = new HistoryChangeArgs();
			oArgs.SetKind(HistoryEventKind.Added);
			oArgs.SetStack(HistoryStack.Redo);
			oArgs.SetCount(1);
			oArgs.SetDescriptions(new [] {a_oCommand.GetDescription()});
			RaiseHistoryChanged(oArgs);
		}
	}

	/// <summary>
	/// Both Raise methods invoke the handlers synchronously, so an exception from a listener stops
	/// the Undo, Redo or Execute step in progress.
	/// </summary>
	protected void RaiseAfterCommand(HistoryEventArgs a_oEventArgs)
	{
		if(m_oAfterCommand != null)
		{
			m_oAfterCommand(this, a_oEventArgs);
		}
	}
	protected void RaiseBeforeCommand(HistoryEventArgs a_oEventArgs)
	{
		if(m_oBeforeCommand != null)
		{
			m_oBeforeCommand(this, a_oEventArgs);
		}
	}
	#endregion
}
