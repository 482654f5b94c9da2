/*
 * Holds one shift block for display and assignment: its time window, bar colour, label style, a
 * minute count, a row, a locked flag and two ColoredSlot lists. CanAssign reads those lists as an
 * allow list and a deny list, and the members at the end give derived values under other names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

#region CLASS : TimeBlock
internal sealed class TimeBlock : TextPair
{
    #region FIELD : barColor
    private Color barColor;

    #endregion
    #region FIELD : shift
    private TimeWindow shift;

    #endregion
    #region FIELD : kind
    private LabelStyle kind;

    #endregion
    #region FIELD : minutes
    private int minutes;

    #endregion
    #region FIELD : items
    /// <summary>
    /// When not empty, only these slots may be assigned; an empty list sets no restriction.
    /// </summary>
    private List<ColoredSlot> items;

    #endregion
    #region FIELD : conflicts
    /// <summary>
    /// Slots refused even when items would allow them.
    /// </summary>
    private List<ColoredSlot> conflicts;

    #endregion
    #region FIELD : locked
    private bool locked;

    #endregion
    #region FIELD : row
    /// <summary>
    /// Set only through SetRow after construction, so it is 0 until then.
    /// </summary>
    private int row;

    #endregion
    public TimeBlock(string primaryText, string secondaryText, TimeWindow shift, Color barColor, LabelStyle kind, int minutes, ColoredSlot[] items, ColoredSlot[] conflicts) : base(primaryText, secondaryText)
    {
        SetShift(shift); SetBarColor(barColor); SetKind(kind); SetMinutes(minutes);
        // The arrays are copied into new lists, so later changes to the caller's arrays leave the
        // block unchanged; null becomes an empty list, which CanAssign treats as no restriction.
        SetItems(items == null ? new List<ColoredSlot>() : new List<ColoredSlot>(items));
        SetConflicts(conflicts == null ? new List<ColoredSlot>() : new List<ColoredSlot>(conflicts));
    }

    #region METHOD : GetBarColor and SetBarColor
    public Color GetBarColor()
    {
        TimeBlock self = this;
        return self.barColor;
    }

    public void SetBarColor(Color value)
    {
        barColor = value;
    }

    #endregion
    #region METHOD : GetShift and SetShift
    public TimeWindow GetShift()
    {
        TimeBlock self = this;
        return self.shift;
    }

    public void SetShift(TimeWindow value)
    {
        shift = value;
    }

    #endregion
    #region METHOD : GetKind and SetKind
    public LabelStyle GetKind()
    {
        TimeBlock self = this;
        return self.kind;
    }

    public void SetKind(LabelStyle value)
    {
        kind = value;
    }

    #endregion
    #region METHOD : GetMinutes and SetMinutes
    public int GetMinutes()
    {
        TimeBlock self = this;
        return self.minutes;
    }

    public void SetMinutes(int value)
    {
        minutes = value;
    }

    #endregion
    #region METHOD : GetItems and SetItems
    /// <summary>
    /// Returns the live list, not a copy, so a caller that modifies it changes what CanAssign
    /// accepts.
    /// </summary>
    public List<ColoredSlot> GetItems()
    {
        TimeBlock self = this;
        return self.items;
    }

    private void SetItems(List<ColoredSlot> value)
    {
        items = value;
    }

    #endregion
    #region METHOD : GetConflicts and SetConflicts
    public List<ColoredSlot> GetConflicts()
    {
        TimeBlock self = this;
        return self.conflicts;
    }

    private void SetConflicts(List<ColoredSlot> value)
    {
        conflicts = value;
    }

    #endregion
    #region METHOD : IsLocked and SetLocked
    public bool IsLocked()
    {
        TimeBlock self = this;
        return self.locked;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    #endregion
    #region METHOD : GetHours
    public float GetHours()
    {
        // Float division keeps the fraction: 90 minutes gives 1.5.
        return GetMinutes() / 60f;
    }

    #endregion
    #region METHOD : GetRow and SetRow
    public int GetRow()
    {
        TimeBlock self = this;
        return self.row;
    }

    public void SetRow(int value)
    {
        row = value;
    }

    #endregion
    #region METHOD : CanAssign
    /// <summary>
    /// Example: with items {A, B} and conflicts {B}, A passes, B fails on conflicts and C fails on
    /// items. With both lists empty, every slot passes. Contains relies on ColoredSlot's equality.
    /// </summary>
    public bool CanAssign(ColoredSlot slot)
    {
        if ((GetItems().Count > 0) && (!GetItems().Contains(slot)))
        {
            return false;
        }
        if ((GetConflicts().Count > 0) && GetConflicts().Contains(slot))
        {
            return false;
        }
        return true;
    }

    #endregion
    #region Other names
    /// <summary>
    /// The minutes are the unpaid break; rule parts refer to the block by its id (the level).
    /// </summary>
    public float GetBreakHours() { return GetHours(); }
    /// <summary>
    /// The target comes from the shift window's duration, not from the stored minutes.
    /// </summary>
    public float GetTargetHours() { return GetShift().GetDurationHours(); }
    /// <summary>
    /// Counts the calendar-day boundaries crossed, comparing dates only: 22:00 to 06:00 the next
    /// day gives 1, and a shift within one day gives 0.
    /// </summary>
    public int GetExtraCount() { return (GetShift().GetEnd().Date - GetShift().GetStart().Date).Days; }
    public int GetLevel() { return GetId(); }

    #endregion
}
#endregion
