using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// A position an employee holds: its texts, a weight (its level, compared against other
/// positions), a colour, and the time blocks it may take and must not take. Null lists given to
/// the constructor become empty lists.
/// </summary>
internal sealed class ColoredSlot : TextPair
{
    private int weight;
    private Color color;
    private List<TimeBlock> allowedItems;
    private List<TimeBlock> blockedItems;

    public ColoredSlot(string primaryText, string secondaryText, int weight, Color color, TimeBlock[] allowed, TimeBlock[] blocked)
        : base(primaryText, secondaryText)
    {
        this.weight = weight;
        this.color = color;
        allowedItems = allowed == null ? new List<TimeBlock>() : new List<TimeBlock>(allowed);
        blockedItems = blocked == null ? new List<TimeBlock>() : new List<TimeBlock>(blocked);
    }

    public int GetWeight()
    {
        return weight;
    }

    public void SetWeight(int value)
    {
        weight = value;
    }

    /// <summary>
    /// The level is the weight: a higher weight ranks the position higher.
    /// </summary>
    public int GetLevel()
    {
        return weight;
    }

    /// <summary>
    /// Positions compare by weight.
    /// </summary>
    public static bool operator >(ColoredSlot first, ColoredSlot second)
    {
        return first.GetWeight() > second.GetWeight();
    }

    public static bool operator <(ColoredSlot first, ColoredSlot second)
    {
        return first.GetWeight() < second.GetWeight();
    }

    public Color GetColor()
    {
        return color;
    }

    public void SetColor(Color value)
    {
        color = value;
    }

    /// <summary>
    /// Returns the live list, so edits through it change Allows directly.
    /// </summary>
    public List<TimeBlock> GetAllowedItems()
    {
        return allowedItems;
    }

    public List<TimeBlock> GetBlockedItems()
    {
        return blockedItems;
    }

    /// <summary>
    /// Whether this position may take the time block, by the same rule as TimeBlock.CanAssign: an
    /// empty allowed list allows every block, a non-empty one only those it holds, and a blocked
    /// block is refused either way.
    /// </summary>
    public bool Allows(TimeBlock block)
    {
        if (allowedItems.Count > 0 && !allowedItems.Contains(block))
        {
            return false;
        }
        return !blockedItems.Contains(block);
    }
}
