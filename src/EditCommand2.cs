/// <summary>
/// An undoable note edit in which OnBegin applies the change and OnEnd reverses it. For a new note,
/// OnBegin adds the built ViewState to targetDay and OnEnd removes it. For an existing note, the
/// constructor copies its page index, parameters and filter into originalState and the requested
/// values into updatedState. OnBegin then writes updatedState into the note object in place, and
/// OnEnd writes originalState back. When sourceDay is given, OnBegin also removes the note from
/// targetDay and adds movedNote to sourceDay, and OnEnd undoes both steps. The constructor marks
/// the context modified.
/// </summary>
internal sealed class EditCommand2 : ProcessorBase
{
	private ViewState note;
	private ViewState originalState;
	private ViewState updatedState;
	private bool isNewNote;
	private DayRecord targetDay;
	private DayRecord sourceDay;
	private ViewState movedNote;

	public EditCommand2(PriorityItem item, int pageIndex, string filterText, DayRecord targetDay, DayRecord sourceDay, ViewState existingNote)
	{
		this.targetDay = targetDay;
		this.sourceDay = sourceDay;

		if (existingNote == null)
		{
			name = FormatText(ResourceStrings.Get(2000336425), new[] { item.GetPrimaryText(), targetDay.GetDateText() });
			isNewNote = true;

			var created = new ViewState();
			created.SetParameters(item);
			created.SetPageIndex(pageIndex);
			created.SetFilterText(filterText);
			note = created;
		}
		else
		{
			name = FormatText(ResourceStrings.Get(2000336475), new[] { existingNote.GetParameters().GetPrimaryText(), targetDay.GetDateText() });
			isNewNote = false;
			note = existingNote;

			// The fields are copied into a separate object so that OnEnd can restore them after
			// OnBegin has changed the note itself.
			var original = new ViewState();
			original.SetParameters(existingNote.GetParameters());
			original.SetPageIndex(existingNote.GetPageIndex());
			original.SetFilterText(existingNote.GetFilterText());
			originalState = original;

			var updated = new ViewState();
			updated.SetParameters(item);
			updated.SetPageIndex(pageIndex);
			updated.SetFilterText(filterText);
			updatedState = updated;

			if (this.sourceDay != null)
			{
				// movedNote is the updatedState instance rather than the note, so sourceDay
				// receives that separate object.
				movedNote = updatedState;
			}
		}

		enabled = true;
		context.SetModified(true);
	}

	protected override int OnBegin()
	{
		if (isNewNote)
		{
			targetDay.AddNote(note);
		}
		else
		{
			note.SetPageIndex(updatedState.GetPageIndex());
			note.SetParameters(updatedState.GetParameters());
			note.SetFilterText(updatedState.GetFilterText());
			// The note is flagged as changed on both apply and revert.
			note.SetChanged(true);

			if (sourceDay != null)
			{
				targetDay.RemoveNote(note);
				sourceDay.AddNote(movedNote);
			}
		}

		isActive = true;
		return 0;
	}

	protected override int OnEnd()
	{
		if (isNewNote)
		{
			targetDay.RemoveNote(note);
		}
		else
		{
			note.SetPageIndex(originalState.GetPageIndex());
			note.SetParameters(originalState.GetParameters());
			note.SetFilterText(originalState.GetFilterText());
			note.SetChanged(true);

			if (sourceDay != null)
			{
				sourceDay.RemoveNote(movedNote);
				targetDay.AddNote(note);
			}
		}

		isActive = false;
		return 0;
	}
}
