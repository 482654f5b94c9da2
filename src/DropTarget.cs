/*
 * Makes a timeline panel a drop site for the day record it holds. OnDragOver sets the effect and
 * the status message from what SelectionState2 reports as selected. OnDragDrop books or copies a
 * selected interval into the day, or takes the selected employee node off the selected day, and
 * then resets the display. Both handlers run their work through SelectionState2.InvokeSafely.
 */
using System.Linq;
using System.Windows.Forms;
using SOLMERENRoster;

internal sealed class DropTarget : TimelinePanel
{
	private DayRecord source;

	private int startRow;

	private int endRow;

	public DropTarget(DayRecord source, int startRow, int endRow)
	{
		this.source = source;
		this.startRow = startRow;
		this.endRow = endRow;
		// Windows Forms raises DragOver and DragDrop for this control only while AllowDrop is
		// true.
		AllowDrop = true;
		DragOver += OnDragOver;
		DragDrop += OnDragDrop;
	}

	public DayRecord GetSource()
	{
		return source;
	}

	public void SetSource(DayRecord value)
	{
		source = value;
	}

	public int GetStartRow()
	{
		return startRow;
	}

	public void SetStartRow(int value)
	{
		startRow = value;
	}

	public int GetEndRow()
	{
		return endRow;
	}

	public void SetEndRow(int value)
	{
		endRow = value;
	}

	private void OnDragOver(object sender, DragEventArgs e)
	{
		SelectionState2.InvokeSafely(delegate
		{
			if (SelectionState2.HasSelectedDay())
			{
				e.Effect = DragDropEffects.Move;
				MainForm.GetInstance().GetStatusLabel().Text = LocalizedText.GetTextUnflagged(ResourceStrings.grv(2000318644), SelectionState2.GetCurrentEmployee().GetOwnerName(), SelectionState2.GetSelectedDay().GetWorkspace().GetTitle());
			}
			else if (SelectionState2.HasSelectedInterval())
			{
				e.Effect = DragDropEffects.Move;
				DayRecord day = ((DropTarget)sender).GetSource();
				ScheduleSettings settings = (ScheduleSettings)e.Data.GetData(typeof(ScheduleSettings));
				// With calendar 0 the drop is refused when the day already has an active entry of
				// the rule's style, and the status text shows the refusal message.
				if (settings.GetCalendar() == 0 && day.GetActiveEntries().Any((Booking2 item) => item.GetStyle() == settings.GetRule()))
				{
					e.Effect = DragDropEffects.None;
					MainForm.GetInstance().GetStatusLabel().Text = LocalizedText.GetTextUnflagged(ResourceStrings.grv(2000318672), SelectionState2.GetSelectedInterval().GetPrimaryText(), day.GetDateLabel());
				}
				else
				{
					e.Effect = DragDropEffects.Move;
					MainForm.GetInstance().GetStatusLabel().Text = LocalizedText.GetTextUnflagged(ResourceStrings.grv(2000318630), SelectionState2.GetSelectedInterval().GetPrimaryText(), day.GetDateLabel());
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		});
	}

	private void OnDragDrop(object sender, DragEventArgs e)
	{
		SelectionState2.InvokeSafely(delegate
		{
			if (SelectionState2.HasSelectedInterval())
			{
				ScheduleSettings settings = (ScheduleSettings)e.Data.GetData(typeof(ScheduleSettings));
				DayRecord day = ((DropTarget)sender).GetSource();
				TimeBlock interval = SelectionState2.GetSelectedInterval();
				Booking2 booking = new Booking2(interval.GetPrimaryText(), day, interval.GetShift().ForDate(day.GetDate()), interval, interval.GetKind());
				if (settings.GetCalendar() == 0)
				{
					// Titles are compared with the rule's text in lower case, so "Early" equals
					// "EARLY". A match copies the interval rather than booking it.
					if (day.GetActiveEntries().Any((Booking2 item) => item.GetTitle().ToLower() == settings.GetRule().GetPrimaryText().ToLower()))
					{
						WorkflowActions.RunCopyAndRefresh(day, SelectionState2.GetSelectedInterval());
					}
					else
					{
						MessageDispatch.ReportItem(booking);
					}
				}
				else
				{
					MessageDispatch.DispatchSchedule(booking, settings.GetCalendar(), settings.GetWorkingDays(), day.GetGroup());
				}
			}
			else
			{
				// DragDrop follows only a DragOver that left an effect other than None, so this
				// branch runs when a day, not an interval, was selected.
				SelectionState2.GetSelectedDay().RemoveEmployee(SelectionState2.GetSelectedNode());
			}
			// Runs after either branch, so the display resets whatever the drop did.
			SelectionState2.ResetDisplay();
		});
	}
}
