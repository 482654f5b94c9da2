/// <summary>
/// Plain value holder. Setters store whatever they are given, with no checks and no change
/// notification, so any view showing these values must be refreshed by the caller.
/// </summary>
internal sealed class SessionOptions
{
	public string GetTitle()
	{
		return title;
	}
	public void SetTitle(string value)
	{
		title = value;
	}
	public string GetDescription()
	{
		return description;
	}
	public void SetDescription(string value)
	{
		description = value;
	}
	public bool GetEnabled()
	{
		return enabled;
	}
	public void SetEnabled(bool value)
	{
		enabled = value;
	}
	public bool GetVisible()
	{
		return visible;
	}
	public void SetVisible(bool value)
	{
		visible = value;
	}
	public bool GetLocked()
	{
		return locked;
	}
	public void SetLocked(bool value)
	{
		locked = value;
	}
	public bool GetHidden()
	{
		return hidden;
	}
	public void SetHidden(bool value)
	{
		hidden = value;
	}
	public bool GetSelected()
	{
		return selected;
	}
	public void SetSelected(bool value)
	{
		selected = value;
	}
	public int GetPriority()
	{
		return priority;
	}
	public void SetPriority(int value)
	{
		priority = value;
	}
	public bool GetDirty()
	{
		return dirty;
	}
	public void SetDirty(bool value)
	{
		dirty = value;
	}
	public DayRecord GetState()
	{
		return state;
	}
	public void SetState(DayRecord value)
	{
		state = value;
	}
	public int GetLevel()
	{
		return level;
	}
	public void SetLevel(int value)
	{
		level = value;
	}
	public int GetPosition()
	{
		return position;
	}
	public void SetPosition(int value)
	{
		position = value;
	}
	public string GetLabel()
	{
		return label;
	}
	public void SetLabel(string value)
	{
		label = value;
	}
	public bool GetExpanded()
	{
		return expanded;
	}
	public void SetExpanded(bool value)
	{
		expanded = value;
	}
	// What the values mean to the report writers: GetPriority is the number of days a page holds (0
	// for all), GetExpanded drops the shift types nobody works, GetLocked shows each shift's label
	// owner, GetEnabled draws a separator after each row, GetSelected leaves out the times,
	// GetPosition is the name column's width; SetState and SetLevel pick the day and the day count
	// of a day view. The report writers' other names for some of them follow.
	public bool GetProcessSchedByDate() { return GetEnabled(); }
	public bool ShowOwner() { return GetLocked(); }
	public bool ShowsOwner() { return GetLocked(); }
	public bool HideTimes() { return GetSelected(); }
	public bool IsNamesOnly() { return GetSelected(); }
	public bool HideEmptyRows() { return GetExpanded(); }
	public bool HideUnusedBlocks() { return GetExpanded(); }
	/// <summary>
	/// Title and description start from resource strings. Every other field keeps its type default
	/// (false, zero, or null for state and label) until set.
	/// </summary>
	private string title = ResourceStrings.grv(2000334676);
	
	private string description = ResourceStrings.grv(2000334731);
	
	private bool enabled;
	
	private bool visible;
	
	private bool locked;
	
	private bool hidden;
	
	private bool selected;
	
	private int priority;
	
	private bool dirty;
	
	private DayRecord state;
	
	private int level;
	
	private int position;
	
	private string label;
	
	private bool expanded;
}
