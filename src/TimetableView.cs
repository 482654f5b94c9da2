/*
 * Shows a scrollable timetable grid for the records of a Folder: one DayPanel column per DayRecord
 * inside panel2, hour labels in the left strip panel1, and one PersonTile header per record in the
 * top strip panel3. Rebuild creates every column, fillCalendarColGrid places one ItemListControl
 * per TrackedItem by start time and duration, and updateVisibleRange grows or shifts the grid when
 * items fall outside the configured display hours. visRow and visRowMax hold the hour span shared
 * by all these methods. Neither header strip scrolls with panel2, so AlignHeaders repositions them
 * from panel2's scroll offset after every paint, scroll and reload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SOLMERENRoster.Properties;

internal sealed class TimetableView : UserControl
{
	/// <summary>
	/// Folder whose records become the columns; Rebuild and fillRowLabels do nothing while it is
	/// null.
	/// </summary>
	private readonly Folder source;

	/// <summary>
	/// First hour shown at the top of every column; item tops are measured from it.
	/// </summary>
	private int visRow;

	/// <summary>
	/// Last hour row shown, inclusive, so a column is (visRowMax + 1 - visRow) cells tall.
	/// </summary>
	private int visRowMax;

	/// <summary>
	/// Selects the compact cell width in getCellXWidth.
	/// </summary>
	private bool isCompact;

	private IContainer components;

	/// <summary>
	/// Scrolling grid that holds one DayPanel per record.
	/// </summary>
	private DayPanel panel2;

	/// <summary>
	/// Left strip of TimeLabel hour labels.
	/// </summary>
	private Panel panel1;

	/// <summary>
	/// Top strip holding a spacer label and one PersonTile per record.
	/// </summary>
	private Panel panel3;

	private ToolTip ShiftToolTip;

	private LinkLabel noShifts;

	/// <summary>
	/// True from construction or ClearPanels until Rebuild finishes.
	/// </summary>
	private bool isRebuilding;

	/// <summary>
	/// Cleared by ReloadAll; otherwise changed only through SetNeedsRefresh.
	/// </summary>
	private bool needsRefresh;

	/// <summary>
	/// Cleared by RefreshHeaders; otherwise changed only through SetNeedsRedraw.
	/// </summary>
	private bool needsRedraw;

	/// <summary>
	/// Set by Rebuild and cleared by the constructor and ClearPanels.
	/// </summary>
	private bool isBusy;

	public TimetableView(Folder folder)
	{
		this.InitializeComponent();
		this.Dock = DockStyle.Fill;
		this.source = folder;
		this.ShiftToolTip.Popup += this.ShiftToolTip_Popup;
		this.SetIsRebuilding(true);
		this.isCompact = false;
		this.panel2.DragOver += this.panel2_DragOver;
		// The designer puts noShifts in panel3; it is pulled out here because updateNoShifts
		// attaches it to a day column when nothing is scheduled.
		this.panel3.Controls.Remove(this.noShifts);
		// The span starts at the configured display hours and only widens later, in Rebuild or
		// updateVisibleRange.
		this.visRow = this.getVisRowZero();
		this.visRowMax = this.getMaxVisRow();
		this.SetIsBusy(false);
	}

	public Panel GetGridPanel()
	{
		return this.panel2;
	}

	public Folder GetSource()
	{
		return this.source;
	}

	public bool GetIsRebuilding()
	{
		return this.isRebuilding;
	}

	public void SetIsRebuilding(bool input)
	{
		this.isRebuilding = input;
	}

	public bool GetNeedsRefresh()
	{
		return this.needsRefresh;
	}

	public void SetNeedsRefresh(bool input)
	{
		this.needsRefresh = input;
	}

	public bool GetNeedsRedraw()
	{
		return this.needsRedraw;
	}

	public void SetNeedsRedraw(bool input)
	{
		this.needsRedraw = input;
	}

	public bool GetIsCompact()
	{
		return this.isCompact;
	}

	/// <summary>
	/// Resizes existing columns at once, so no rebuild is needed after toggling.
	/// </summary>
	public void SetIsCompact(bool input)
	{
		this.isCompact = input;
		this.resizeColumns();
	}

	public bool GetIsBusy()
	{
		return this.isBusy;
	}

	private void SetIsBusy(bool input)
	{
		this.isBusy = input;
	}

	private int getCellXWidth()
	{
		if (this.isCompact)
		{
			return this.source.Navigator().GetFormat().GetCompactCellWidth();
		}
		return this.source.Navigator().GetFormat().GetCellWidth();
	}

	private int getCellYHeight()
	{
		return this.source.Navigator().GetFormat().GetCellHeight();
	}

	private int getVisRowZero()
	{
		return this.source.Navigator().GetFormat().GetDisplayHours().StartHour();
	}

	/// <summary>
	/// Rounds the display end up to a whole hour: an end of 17:30 gives 18, while 17:00 stays 17.
	/// </summary>
	private int getMaxVisRow()
	{
		int num = 0;
		TimeRange range = this.source.Navigator().GetFormat().GetDisplayHours();
		num = range.EndHour();
		if (this.source.Navigator().GetFormat().GetDisplayHours().EndMinute() > 0)
		{
			num++;
		}
		return num;
	}

	/// <summary>
	/// updateReg decides whether the wait cursor and status text are shown during the rebuild.
	/// </summary>
	public void Rebuild(bool updateReg)
	{
		if (this.source == null)
		{
			return;
		}
		this.SetIsBusy(true);
		if (updateReg)
		{
			this.ShowWaitCursor();
		}
		// The AutoScrollPosition getter returns negative offsets while the setter takes positive
		// ones, so the position is saved, zeroed so that locations are computed unscrolled, and
		// restored negated further down.
		Point autoScrollPosition = this.panel2.AutoScrollPosition;
		this.panel2.AutoScrollPosition = new Point(0, 0);
		TimeRange range = DisplayFormatter.GetVisibleRange(this.source);
		int hour = range.StartHour();
		int num = range.EndHour();
		// Rounds the visible end up the same way getMaxVisRow does.
		if (range.EndMinute() > 0)
		{
			num++;
		}
		// The span only widens to fit the items: with display hours 8 to 17 and items from 6:00 to
		// 19:15, visRow becomes 6 and visRowMax 20.
		if (hour < this.getVisRowZero())
		{
			this.visRow = hour;
		}
		else
		{
			this.visRow = this.getVisRowZero();
		}
		if (num > this.getMaxVisRow())
		{
			this.visRowMax = num;
		}
		else
		{
			this.visRowMax = this.getMaxVisRow();
		}
		int num2 = 0;
		this.panel2.SuspendLayout();
		this.panel3.SuspendLayout();
		// Detached first so that it survives the clears below and updateNoShifts can add it again.
		this.noShifts.Parent = null;
		ControlExtensions.ClearAndDisposeControls(this.panel2.Controls);
		ControlExtensions.ClearAndDisposeControls(this.panel3.Controls);
		ControlExtensions.ClearAndDisposeControls(this.panel1.Controls);
		// 55-pixel spacer over the hour-label strip so the person tiles start after it.
		Label rowLabel = new Label
		{
			Size = new Size(55, this.panel3.Height)
		};
		this.panel3.Controls.Add(rowLabel);
		foreach (DayRecord dateToShow in this.source.Records())
		{
			DayPanel dayPanel = new DayPanel();
			// Columns alternate between the even and odd colours by index; UpdateRowColors repeats
			// this rule from the CellTag.
			if (num2 % 2 == 0)
			{
				dayPanel.BackColor = this.source.Navigator().GetFormat().GetEvenColor();
			}
			else
			{
				dayPanel.BackColor = this.source.Navigator().GetFormat().GetOddColor();
			}
			dayPanel.Tag = new CellTag(dateToShow, num2, 0);
			// Each column is the cell width plus 4 wide; with the span 6 to 20 it is 15 cells
			// tall.
			dayPanel.Size = new Size(this.getCellXWidth() + 4, (this.visRowMax + 1 - this.visRow) * this.getCellYHeight());
			dayPanel.Location = new Point(num2 * (this.getCellXWidth() + 4), 0);
			this.fillCalendarColGrid(dayPanel, this.visRow);
			this.panel2.Controls.Add(dayPanel);
			dayPanel.SendToBack();
			num2++;
			// num2 has already been incremented here, but AlignHeaders at the end of Rebuild moves
			// every tile to 55 + index * (cell width + 4).
			PersonTile value = new PersonTile(55 + num2 * (this.getCellXWidth() + 4), 0, dateToShow);
			value.Size = new Size(this.getCellXWidth(), 25);
			this.panel3.Controls.Add(value);
		}
		this.updateNoShifts();
		this.fillRowLabels(this.visRow, this.visRowMax);
		this.panel2.AutoScrollPosition = new Point(-autoScrollPosition.X, -autoScrollPosition.Y);
		this.panel2.ResumeLayout();
		this.panel3.ResumeLayout();
		this.SetIsRebuilding(false);
		this.AlignHeaders();
		if (updateReg)
		{
			this.ClearWaitCursor();
		}
	}

	/// <summary>
	/// Keeps both header strips in step with panel2's scroll; it runs on every paint and scroll and
	/// after each reload.
	/// </summary>
	public void AlignHeaders()
	{
		int num = 0;
		this.panel3.SuspendLayout();
		this.panel1.SuspendLayout();
		foreach (Control item in this.panel3.Controls)
		{
			if (item is PersonTile)
			{
				// Scroll offsets are negative, so scrolling right by 100 shifts every tile 100
				// pixels left.
				item.Location = new Point(55 + num * (this.getCellXWidth() + 4) + this.panel2.AutoScrollPosition.X, 2);
				num++;
			}
		}
		int num2 = this.GetSource().Navigator().GetFormat().GetBoxesPerCell();
		num = 0;
		foreach (TimeLabel item2 in this.panel1.Controls)
		{
			// Each label covers boxesPerCell rows, so with a cell height of 20 and 2 boxes per
			// cell labels sit 40 apart from y = 10, shifted by the vertical scroll.
			item2.Location = new Point(0, 10 + num * this.getCellYHeight() * num2 + this.panel2.AutoScrollPosition.Y);
			num++;
		}
		this.panel3.ResumeLayout();
		this.panel1.ResumeLayout();
		// Converts this control's own scroll getter value back into the positive form the setter
		// expects, leaving its position where it is.
		this.AutoScrollPosition = new Point(Math.Abs(this.AutoScrollPosition.X), Math.Abs(this.AutoScrollPosition.Y));
	}

	/// <summary>
	/// Only the DayPanel whose day is the item's Source is searched, and within it only the first
	/// ItemListControl that holds this exact item is rebuilt.
	/// </summary>
	public void ReloadEntry(TrackedItem sp)
	{
		foreach (Control item in this.panel2.Controls)
		{
			DayPanel dayPanel = item as DayPanel;
			if (dayPanel == null || !(dayPanel.Tag is CellTag) || (dayPanel.Tag as CellTag).GetDay() != sp.Source())
			{
				continue;
			}
			foreach (Control control in dayPanel.Controls)
			{
				ItemListControl itemList = control as ItemListControl;
				if (itemList != null && itemList.GetItemList() == sp)
				{
					itemList.RebuildItemViews();
					break;
				}
			}
		}
		this.AlignHeaders();
	}

	/// <summary>
	/// Unlike ReloadEntry, this checks every column and rebuilds each item list found in the given
	/// list.
	/// </summary>
	public void ReloadEntries(List<TrackedItem> sp)
	{
		foreach (Control control in this.panel2.Controls)
		{
			if (!(control is DayPanel))
			{
				continue;
			}
			if (control.Tag is CellTag)
			{
				foreach (Control control2 in control.Controls)
				{
					ItemListControl itemList = control2 as ItemListControl;
					if (itemList != null && sp.Contains(itemList.GetItemList()))
					{
						itemList.RebuildItemViews();
					}
				}
			}
		}
		this.AlignHeaders();
	}

	/// <summary>
	/// Rebuilds every item's views with the scroll position preserved, then clears the refresh
	/// flag.
	/// </summary>
	public void ReloadAll()
	{
		Point autoScrollPosition = this.panel2.AutoScrollPosition;
		this.panel2.AutoScrollPosition = new Point(0, 0);
		this.panel2.SuspendLayout();
		foreach (Control control in this.panel2.Controls)
		{
			if (!(control is DayPanel) || !(control.Tag is CellTag))
			{
				continue;
			}
			foreach (Control control2 in control.Controls)
			{
				ItemListControl itemList = control2 as ItemListControl;
				if (itemList != null)
				{
					itemList.RebuildItemViews();
				}
			}
		}
		this.panel2.ResumeLayout();
		this.panel2.AutoScrollPosition = new Point(-autoScrollPosition.X, -autoScrollPosition.Y);
		this.AlignHeaders();
		this.SetNeedsRefresh(false);
	}

	public void UpdateRowColors()
	{
		foreach (Control control in this.panel2.Controls)
		{
			DayPanel dayPanel = control as DayPanel;
			if (dayPanel == null)
			{
				continue;
			}
			CellTag cellTag = dayPanel.Tag as CellTag;
			// Panels without a CellTag keep their colour.
			if (cellTag != null && cellTag.GetColumnIndex() % 2 == 0)
			{
				dayPanel.BackColor = this.source.Navigator().GetFormat().GetEvenColor();
			}
			else if (cellTag != null && cellTag.GetColumnIndex() % 2 == 1)
			{
				dayPanel.BackColor = this.source.Navigator().GetFormat().GetOddColor();
			}
		}
		this.AlignHeaders();
	}

	/// <summary>
	/// Layout of the grid is suspended once around all the single-day refreshes.
	/// </summary>
	public void RefreshRows(List<DayRecord> cleanUp)
	{
		this.panel2.SuspendLayout();
		foreach (DayRecord item in cleanUp)
		{
			this.RefreshRow(item);
		}
		this.panel2.ResumeLayout();
	}

	public void RefreshRow(DayRecord cCell)
	{
		// The span is widened first so that the refilled column is measured against the same
		// visRow as the others.
		this.updateVisibleRange();
		Point autoScrollPosition = this.panel2.AutoScrollPosition;
		this.panel2.AutoScrollPosition = new Point(0, 0);
		foreach (Control item in this.panel2.Controls)
		{
			DayPanel dayPanel = item as DayPanel;
			if (dayPanel == null)
			{
				continue;
			}
			CellTag tag = dayPanel.Tag as CellTag;
			if (tag == null || tag.GetDay() != cCell)
			{
				continue;
			}
			this.fillCalendarColGrid(dayPanel, this.visRow);
			break;
		}
		this.panel2.AutoScrollPosition = new Point(-autoScrollPosition.X, -autoScrollPosition.Y);
		// Processes pending window messages so the refreshed column is painted before the caller
		// continues.
		Application.DoEvents();
	}

	public void ApplyTooltips(Dictionary<TrackedItem, string> tips, Dictionary<StaffRoster, string> staffTips)
	{
		// Clears every earlier tip, since the controls they were attached to may have been
		// replaced by a rebuild.
		this.ShiftToolTip.RemoveAll();
		foreach (Control control in this.panel2.Controls)
		{
			DayPanel dayPanel = control as DayPanel;
			if (dayPanel == null || !(dayPanel.Tag is CellTag))
			{
				continue;
			}
			foreach (Control control2 in dayPanel.Controls)
			{
				ItemListControl itemList = control2 as ItemListControl;
				if (itemList != null)
				{
					foreach (Control control3 in itemList.Controls)
					{
						DropTargetLabel dropTargetLabel = control3 as DropTargetLabel;
						if (dropTargetLabel != null)
						{
							// Labels and lists with no entry in the dictionaries get
							// AppConstants.DefaultTitle; ShiftToolTip_Popup treats that text as
							// the informational case.
							if (staffTips.ContainsKey(dropTargetLabel.GetRoster()))
							{
								this.ShiftToolTip.SetToolTip(dropTargetLabel, staffTips[dropTargetLabel.GetRoster()]);
							}
							else
							{
								this.ShiftToolTip.SetToolTip(dropTargetLabel, AppConstants.DefaultTitle);
							}
						}
					}
					if (tips.ContainsKey(itemList.GetItemList()))
					{
						this.ShiftToolTip.SetToolTip(itemList, tips[itemList.GetItemList()]);
					}
					else
					{
						this.ShiftToolTip.SetToolTip(itemList, AppConstants.DefaultTitle);
					}
				}
			}
		}
	}

	/// <summary>
	/// Collects only the ItemListControls placed directly inside tagged DayPanels.
	/// </summary>
	public List<ItemListControl> GetEntryCells()
	{
		List<ItemListControl> list = new List<ItemListControl>();
		foreach (Control control in this.panel2.Controls)
		{
			if (!(control is DayPanel) || !(control.Tag is CellTag))
			{
				continue;
			}
			foreach (Control control2 in control.Controls)
			{
				if (control2 is ItemListControl)
				{
					list.Add(control2 as ItemListControl);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Rebuilds the hour labels for the current span, realigns both strips, refreshes the tile text
	/// and clears the redraw flag.
	/// </summary>
	public void RefreshHeaders()
	{
		this.fillRowLabels(this.visRow, this.visRowMax);
		this.AlignHeaders();
		foreach (Control control in this.panel3.Controls)
		{
			if (control is PersonTile)
			{
				(control as PersonTile).RefreshText();
			}
		}
		this.SetNeedsRedraw(false);
	}

	/// <summary>
	/// Calls to ClearWaitCursor must pair with this one; DoEvents lets the cursor and status text
	/// paint before the long work starts.
	/// </summary>
	public void ShowWaitCursor()
	{
		UiState.BeginWait(this);
		MainForm.GetInstance().Cursor = Cursors.WaitCursor;
		MainForm.GetInstance().GetStatusMessage().Text = Strings.Get(607455176);
		Application.DoEvents();
	}

	public void ClearWaitCursor()
	{
		UiState.EndWait(this);
		MainForm.GetInstance().GetStatusMessage().Text = string.Empty;
		MainForm.GetInstance().Cursor = Cursors.Default;
	}

	/// <summary>
	/// Leaves the view empty and marked as rebuilding until the next Rebuild.
	/// </summary>
	public void ClearPanels()
	{
		this.SetIsRebuilding(true);
		this.SetIsBusy(false);
		this.noShifts.Parent = null;
		ControlExtensions.ClearAndDisposeControls(this.panel2.Controls);
		ControlExtensions.ClearAndDisposeControls(this.panel3.Controls);
		ControlExtensions.ClearAndDisposeControls(this.panel1.Controls);
	}

	private void panel2_Paint(object sender, PaintEventArgs e)
	{
		this.AlignHeaders();
	}

	/// <summary>
	/// Moves and resizes existing columns and items for the current width instead of recreating
	/// them.
	/// </summary>
	private void resizeColumns()
	{
		this.ShowWaitCursor();
		Point autoScrollPosition = this.panel2.AutoScrollPosition;
		this.panel2.AutoScrollPosition = new Point(0, 0);
		this.panel2.SuspendLayout();
		int num = 0;
		this.panel3.SuspendLayout();
		foreach (Control control in this.panel3.Controls)
		{
			if (control is PersonTile)
			{
				control.Size = new Size(this.getCellXWidth(), control.Size.Height);
			}
		}
		this.panel3.ResumeLayout();
		foreach (Control control2 in this.panel2.Controls)
		{
			DayPanel dayPanel = control2 as DayPanel;
			if (dayPanel != null)
			{
				dayPanel.SuspendLayout();
				// num counts every control in panel2, not only DayPanels, when it sets the column
				// position.
				dayPanel.Location = new Point(num * (this.getCellXWidth() + 4), dayPanel.Location.Y);
				dayPanel.Size = new Size(this.getCellXWidth() + 4, dayPanel.Size.Height);
				foreach (Control control3 in dayPanel.Controls)
				{
					ItemListControl itemList = control3 as ItemListControl;
					if (itemList != null)
					{
						// The scroll offset holds the sub-column index set in fillCalendarColGrid,
						// so with a width of 120 and 3 sub-columns the item in sub-column 2 goes
						// to x = 80 with width 39.
						int x = itemList.GetScrollOffset() * (this.getCellXWidth() / (dayPanel.Tag as CellTag).GetColumnCount());
						itemList.Location = new Point(x, itemList.Location.Y);
						itemList.Size = new Size(this.getCellXWidth() / (dayPanel.Tag as CellTag).GetColumnCount() - 1, itemList.Size.Height);
					}
				}
				dayPanel.ResumeLayout();
			}
			num++;
		}
		this.panel2.ResumeLayout();
		this.panel2.AutoScrollPosition = new Point(-autoScrollPosition.X, -autoScrollPosition.Y);
		this.AlignHeaders();
		this.ClearWaitCursor();
	}

	/// <summary>
	/// Replaces the column's contents with one ItemListControl per item, split into side-by-side
	/// sub-columns by LessonGrouper; the CellTag's column count is saved for resizeColumns.
	/// </summary>
	private void fillCalendarColGrid(DayPanel cControl, int firstRow)
	{
		cControl.SuspendLayout();
		cControl.Controls.Remove(this.noShifts);
		ControlExtensions.ClearAndDisposeControls(cControl.Controls);
		DayRecord day = (cControl.Tag as CellTag).GetDay();
		List<List<TrackedItem>> columns = LessonGrouper.GroupByColumn(day);
		int column = 0;
		int columnCount = columns.Count;
		(cControl.Tag as CellTag).SetColumnCount(columnCount);
		foreach (List<TrackedItem> items in columns)
		{
			foreach (TrackedItem sp in items)
			{
				ItemListControl itemList = new ItemListControl(sp);
				itemList.SuspendLayout();
				// With a cell width of 120 and 3 sub-columns each list is 39 wide and placed at x
				// = 0, 40 or 80, leaving a 1-pixel gap.
				itemList.Width = this.getCellXWidth() / columnCount - 1;
				itemList.SetScrollOffset(column);
				int y = 10;
				int x = column * (this.getCellXWidth() / columnCount);
				// Three cases decide the height: no style value uses the style scale; an item
				// whose Source is this day runs from its start for the hours left in the day; any
				// other item continues from an earlier day, so it keeps y = 10 and is as tall as
				// its hours into this day.
				if (!sp.Style().HasValue())
				{
					itemList.Height = (int)(sp.GetStyleScale() * this.getCellYHeight()) - 1;
					// Top = 10 + (start hour + minutes / 60 - firstRow) * cell height; a 9:30
					// start with firstRow 6 and height 20 gives 10 + 3.5 * 20 = 80.
					y += (int)((sp.Style().StartHour() + sp.Style().StartMinute() / 60.0 - firstRow) * this.getCellYHeight());
				}
				else if (sp.Source() == day)
				{
					itemList.Height = (int)(sp.Style().HoursLeftInStartDay() * this.getCellYHeight()) - 1;
					y += (int)((sp.Style().StartHour() + sp.Style().StartMinute() / 60.0 - firstRow) * this.getCellYHeight());
				}
				else
				{
					itemList.Height = (int)(sp.Style().HoursIntoEndDay() * this.getCellYHeight()) - 1;
				}
				cControl.Controls.Add(itemList);
				itemList.Location = new Point(x, y);
				itemList.RebuildItemViews();
				itemList.ResumeLayout();
			}
			column++;
		}
		cControl.ResumeLayout();
	}

	/// <summary>
	/// Widens the span to fit the current items without rebuilding: columns are resized and every
	/// item is moved down by the rows added above.
	/// </summary>
	private void updateVisibleRange()
	{
		TimeRange range = DisplayFormatter.GetVisibleRange(this.source);
		int firstRow = range.StartHour();
		int lastRow = range.EndHour();
		if (range.EndMinute() > 0)
		{
			lastRow++;
		}
		if (firstRow > this.getVisRowZero())
		{
			firstRow = this.getVisRowZero();
		}
		if (lastRow < this.getMaxVisRow())
		{
			lastRow = this.getMaxVisRow();
		}
		// If visRow was 8 and items now start at 6, with a cell height of 20 the shift is 40
		// pixels down.
		int shift = (this.visRow - firstRow) * this.getCellYHeight();
		// When nothing changed, only the fields are updated and no controls are touched.
		if (shift != 0 || this.visRowMax != lastRow)
		{
			foreach (Control control in this.panel2.Controls)
			{
				DayPanel dayPanel = control as DayPanel;
				if (dayPanel != null && dayPanel.Tag is CellTag)
				{
					dayPanel.SuspendLayout();
					dayPanel.Size = new Size(this.getCellXWidth() + 4, (lastRow + 1 - firstRow) * this.getCellYHeight());
					foreach (Control control2 in dayPanel.Controls)
					{
						if (control2 is ItemListControl)
						{
							control2.Location = new Point(control2.Location.X, control2.Location.Y + shift);
						}
					}
					dayPanel.ResumeLayout();
				}
			}
			this.fillRowLabels(firstRow, lastRow);
			this.visRow = firstRow;
			this.visRowMax = lastRow;
			this.AlignHeaders();
			return;
		}
		this.visRow = firstRow;
		this.visRowMax = lastRow;
	}

	private void fillRowLabels(int firstRow, int lastRow)
	{
		if (this.source == null)
		{
			return;
		}
		int boxesPerCell = this.GetSource().Navigator().GetFormat().GetBoxesPerCell();
		ControlExtensions.ClearAndDisposeControls(this.panel1.Controls);
		bool use24HTime = Settings.Default.Use24HTime;
		List<string> timeLabels = DisplayFormatter.GetTimeLabels(firstRow);
		int num = 0;
		// One label per boxesPerCell hours: for rows 6 to 20 with 2 boxes per cell the labels are
		// at 6, 8 through 20, taking timeLabels entries 0, 2 through 14.
		for (int i = firstRow; i < lastRow + 1; i += boxesPerCell)
		{
			TimeLabel rowLabel = new TimeLabel(0, 10 + (i - firstRow) * this.getCellYHeight(), timeLabels[num]);
			num += boxesPerCell;
			rowLabel.Size = new Size(rowLabel.Width, this.getCellYHeight() * boxesPerCell);
			if (!use24HTime)
			{
				rowLabel.Font = new Font(Strings.Get(607476494), 7f);
			}
			this.panel1.Controls.Add(rowLabel);
		}
	}

	/// <summary>
	/// Only the first DayPanel is looked at, since every branch breaks; noShifts is added there
	/// when no record has entries or pending entries, and removed when some do.
	/// </summary>
	private void updateNoShifts()
	{
		DayRecord[] datesToShow = this.source.Records();
		bool flag = datesToShow.Any((DayRecord a) => a.GetEntries().Length > 0 || a.GetPendingEntries().Count > 0);
		foreach (Control item in this.panel2.Controls)
		{
			if (!(item is DayPanel))
			{
				continue;
			}
			if (item.Controls.Contains(this.noShifts))
			{
				if (!flag)
				{
					break;
				}
				item.Controls.Remove(this.noShifts);
				break;
			}
			if (flag)
			{
				break;
			}
			this.noShifts.Location = new Point(20, 20);
			item.Controls.Add(this.noShifts);
			break;
		}
	}

	/// <summary>
	/// The title describes either the item or the employee with their conflict range; the icon is
	/// Info when the tip text is still the default title and Warning when it is a specific tip from
	/// ApplyTooltips.
	/// </summary>
	private void ShiftToolTip_Popup(object sender, PopupEventArgs e)
	{
		string empty = string.Empty;
		if (e.AssociatedControl is ItemListControl)
		{
			empty = string.Format(Strings.Get(607455221), (e.AssociatedControl as ItemListControl).GetItemList().Label());
		}
		else if (e.AssociatedControl is DropTargetLabel)
		{
			DropTargetLabel dropTargetLabel = e.AssociatedControl as DropTargetLabel;
			empty = string.Format(Strings.Get(607454741), dropTargetLabel.GetRoster().GetEmployeeName(), dropTargetLabel.GetRoster().GetConflicts().GetRangeFor((dropTargetLabel.Parent as ItemListControl).GetItemList()).FormatRange());
		}
		if (empty != string.Empty)
		{
			this.ShiftToolTip.ToolTipTitle = empty;
		}
		if (this.ShiftToolTip.GetToolTip(e.AssociatedControl) == AppConstants.DefaultTitle)
		{
			this.ShiftToolTip.ToolTipIcon = ToolTipIcon.Info;
		}
		else
		{
			this.ShiftToolTip.ToolTipIcon = ToolTipIcon.Warning;
		}
	}

	private void panel2_DragEnter(object sender, DragEventArgs e)
	{
		// A move is accepted only while a folder is selected.
		SelectionState.SafeInvoke(delegate
		{
			if (SelectionState.HasFolderSelected())
			{
				e.Effect = DragDropEffects.Move;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		});
	}

	/// <summary>
	/// Tests the cursor against the edges in order bottom, top, right, left, and only the first
	/// matching edge sends a native message to panel2's window, with an argument of 1 or 0.
	/// </summary>
	private void scrollWhileDragging(DragEventArgs e)
	{
		Point point = base.PointToClient(Cursor.Position);
		if (point.Y + 10f > (float)panel2.Height)
		{
			NativeMethods.SendMessage(panel2.Handle, 277u, (IntPtr)1, IntPtr.Zero);
		}
		else if (point.Y < (float)(panel2.Top + 10))
		{
			NativeMethods.SendMessage(panel2.Handle, 277u, IntPtr.Zero, IntPtr.Zero);
		}
		else if (point.X + 10f > (float)panel2.Width)
		{
			NativeMethods.SendMessage(panel2.Handle, 276u, (IntPtr)1, IntPtr.Zero);
		}
		else if (point.X < (float)(panel2.Left + 10))
		{
			NativeMethods.SendMessage(panel2.Handle, 276u, IntPtr.Zero, IntPtr.Zero);
		}
	}

	private void panel2_DragOver(object sender, DragEventArgs e)
	{
		this.scrollWhileDragging(e);
	}

	private void noShifts_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		DeleteConfirmation.ShowDayReport(this.source.FirstRecord());
	}

	private void panel2_DragDrop(object sender, DragEventArgs e)
	{
		SelectionState.SafeInvoke(showSelectedItemInfo);
	}

	private void panel2_Scroll(object sender, ScrollEventArgs e)
	{
		this.AlignHeaders();
	}

	private static void showSelectedItemInfo()
	{
		SelectionState.GetSelectedFolder().ShowItemInfo(SelectionState.GetSelectedNode());
	}

	/// <summary>
	/// Disposes the designer container, which owns the tooltip.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// panel1 docks left at 56 wide and panel3 docks top at 30 high; panel2 is added first so that,
	/// with WinForms docking order, the Fill grid takes the space the two strips leave.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		this.panel1 = new Panel();
		this.panel3 = new Panel();
		this.noShifts = new LinkLabel();
		this.ShiftToolTip = new ToolTip(this.components);
		this.panel2 = new DayPanel();
		this.panel3.SuspendLayout();
		this.SuspendLayout();
		this.panel1.BackColor = Color.FloralWhite;
		this.panel1.Dock = DockStyle.Left;
		this.panel1.Location = new Point(0, 30);
		this.panel1.Name = Strings.Get(607454764);
		this.panel1.Size = new Size(56, 358);
		this.panel1.TabIndex = 4;
		this.panel3.BackColor = Color.FloralWhite;
		this.panel3.Controls.Add(this.noShifts);
		this.panel3.Dock = DockStyle.Top;
		this.panel3.Location = new Point(0, 0);
		this.panel3.Name = Strings.Get(607454813);
		this.panel3.Size = new Size(634, 30);
		this.panel3.TabIndex = 3;
		this.noShifts.BackColor = Color.Transparent;
		this.noShifts.Cursor = Cursors.Hand;
		this.noShifts.Font = new Font(Strings.Get(607476494), 8.25f, FontStyle.Underline, GraphicsUnit.Point, 0);
		this.noShifts.ForeColor = Color.Blue;
		this.noShifts.Image = Resources2.LoadBitmap59();
		this.noShifts.ImageAlign = ContentAlignment.MiddleRight;
		this.noShifts.Location = new Point(15, 8);
		this.noShifts.Name = Strings.Get(607454799);
		this.noShifts.Size = new Size(74, 19);
		this.noShifts.TabIndex = 0;
		this.noShifts.TabStop = true;
		this.noShifts.Text = Strings.Get(607454844);
		this.noShifts.LinkClicked += this.noShifts_LinkClicked;
		this.ShiftToolTip.AutoPopDelay = 3000;
		this.ShiftToolTip.InitialDelay = 1000;
		this.ShiftToolTip.ReshowDelay = 1000;
		this.panel2.AllowDrop = true;
		this.panel2.AutoScroll = true;
		this.panel2.BackColor = Color.WhiteSmoke;
		this.panel2.Dock = DockStyle.Fill;
		this.panel2.Location = new Point(56, 30);
		this.panel2.Name = Strings.Get(607454819);
		this.panel2.Size = new Size(578, 358);
		this.panel2.TabIndex = 5;
		this.panel2.Paint += this.panel2_Paint;
		this.panel2.DragDrop += this.panel2_DragDrop;
		this.panel2.Scroll += this.panel2_Scroll;
		this.panel2.DragEnter += this.panel2_DragEnter;
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.panel2);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.panel3);
		this.Name = Strings.Get(607454868);
		this.Size = new Size(634, 388);
		this.panel3.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
