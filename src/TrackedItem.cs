/*
 * Holds one scheduled item: a label, the day record it belongs to, a time range, a theme entry, a
 * category and a list of linked rosters. The link to a roster is kept on both sides, so
 * AttachChild and RemoveChild update the roster's shift list along with this item's list. The
 * display color falls back to the theme unless a differing custom color is set.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class TrackedItem : SyncState, Context
{
	/// <summary>
	/// Shared counter; each constructor takes the current value as its id and then increments it,
	/// so the first item gets 0.
	/// </summary>
	private static int nextId;

	/// <summary>
	/// Null means follow the theme's highlight color.
	/// </summary>
	private Color? customColor;

	private int id;

	private ChangeNotifier2 registry;

	private List<StaffRoster> children;

	private string label;

	private TimeRange style;

	private DayRecord source;

	private ScheduleEntry theme;

	private Category binding;

	private bool selected;

	public int GetId()
	{
		return this.id;
	}

	private void SetId(int value)
	{
		this.id = value;
	}

	public ChangeNotifier2 Registry()
	{
		return this.registry;
	}

	public void SetRegistry(ChangeNotifier2 value)
	{
		this.registry = value;
	}

	public List<StaffRoster> Children()
	{
		return this.children;
	}

	private void SetChildren(List<StaffRoster> value)
	{
		this.children = value;
	}

	public string Label()
	{
		return this.label;
	}

	public void SetLabel(string value)
	{
		this.label = value;
	}

	public TimeRange Style()
	{
		return this.style;
	}

	public void SetStyle(TimeRange value)
	{
		this.style = value;
	}

	public DayRecord Source()
	{
		return this.source;
	}

	public void SetSource(DayRecord value)
	{
		this.source = value;
	}

	public Color GetDisplayColor()
	{
		if (!this.customColor.HasValue)
		{
			return this.Theme().GetHighlightColor();
		}
		return (Color)this.customColor;
	}

	/// <summary>
	/// Setting the theme's own color clears the override, so later theme changes show through;
	/// System.Drawing compares colors by name and state too, so Color.Red and an equal FromArgb
	/// value are not treated as the same.
	/// </summary>
	public void SetCustomColor(Color value)
	{
		if (this.Theme().GetHighlightColor() == value)
		{
			this.customColor = null;
			return;
		}
		this.customColor = new Color?(value);
	}

	public ScheduleEntry Theme()
	{
		return this.theme;
	}

	private void SetTheme(ScheduleEntry value)
	{
		this.theme = value;
	}

	public Category Binding()
	{
		return this.binding;
	}

	public void SetBinding(Category value)
	{
		this.binding = value;
	}

	public bool IsSelected()
	{
		return this.selected;
	}

	public void SetSelected(bool value)
	{
		this.selected = value;
	}

	public float GetStyleScale()
	{
		return this.Style().DurationHours();
	}

	public TrackedItem(string label, DayRecord source, TimeRange style, ScheduleEntry theme, Category binding)
	{
		int num = TrackedItem.nextId;
		TrackedItem.nextId = num + 1;
		this.SetId(num);
		this.SetLabel(label);
		this.SetSource(source);
		this.SetChildren(new List<StaffRoster>());
		this.SetStyle(style);
		this.SetTheme(theme);
		this.SetBinding(binding);
		this.SetRegistry(new ChangeNotifier2());
		this.SetRecordKey(System.Guid.NewGuid());
	}

	/// <summary>
	/// Duplicates are ignored, so gdj on the roster's conflicts runs only when the roster is first
	/// attached.
	/// </summary>
	public void AttachChild(StaffRoster roster, TimeRange range)
	{
		if (!this.Children().Contains(roster))
		{
			this.Children().Add(roster);
			if (!roster.GetShifts().Contains(this))
			{
				roster.AddShift(this);
			}
			roster.GetConflicts().gdj(this, range);
		}
	}

	/// <summary>
	/// Removes both sides of the link without checking that it existed.
	/// </summary>
	public void RemoveChild(StaffRoster roster)
	{
		this.Children().Remove(roster);
		roster.RemoveShift(this);
	}

	public bool ContainsChild(StaffRoster roster)
	{
		return this.Children().Contains(roster);
	}

	public bool HasChildWith(CatalogItem2 item)
	{
		TrackedItem.TargetFilter filter = new TrackedItem.TargetFilter();
		filter.target = item;
		return this.Children().Find(new System.Predicate<StaffRoster>(filter.MatchesTarget)) != null;
	}

	public override string ToString()
	{
		return string.Format(Strings.atg("SOLMERENRibbon.Elements.Batter.ToString"), this.Label(), this.Source().FormatDateText(), this.Style().FormatRange());
	}

	/// <summary>
	/// Orders by StartsBefore checked both ways; 0 when neither range starts before the other,
	/// which suits List.Sort.
	/// </summary>
	public static int CompareStyles(TrackedItem first, TrackedItem second)
	{
		TimeRange firstStyle = first.Style();
		if (firstStyle.StartsBefore(second.Style()))
		{
			return -1;
		}
		if (second.Style().StartsBefore(first.Style()))
		{
			return 1;
		}
		return 0;
	}

	private sealed class TargetFilter
	{
		public CatalogItem2 target;

		public bool MatchesTarget(StaffRoster roster)
		{
			return roster.GetEmployee() == this.target;
		}
	}
}
