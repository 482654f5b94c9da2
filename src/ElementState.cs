using System.Collections.Generic;

/// <summary>
/// The saved state of an element
/// </summary>
sealed class ElementState
{
    private int start;
    private int duration;
    private object[] extras;
    private bool isLocked;
    private bool isHidden;
    private int priority;
    private List<StateSnapshot> parts = new List<StateSnapshot>();
    private bool isSelected;

    public ElementState()
    {
    }

    /// <summary>
    /// A state with one part holding the value as its level and weight, so the first-part
    /// accessors work at once.
    /// </summary>
    public ElementState(int value, int duration, bool isHidden, bool isLocked)
    {
        StateSnapshot part = new StateSnapshot();
        part.SetLevel(value);
        part.SetWeight(value);
        parts.Add(part);
        SetDuration(duration);
        SetIsHidden(isHidden);
        SetIsLocked(isLocked);
    }

    // The names the rule classes use: the duration is the weight a failed check is multiplied
    // by, the first part holds the limit, the extras the objects a check reads.
    public int GetRate() { return GetDuration(); }
    public int GetWeight() { return GetDuration(); }
    public int GetCount() { return GetFirstValue(); }
    public int GetThreshold() { return GetFirstValue(); }
    public object[] GetItems() { return GetExtras(); }
    public object[] GetParameters() { return GetExtras(); }
    public object[] GetGroups() { return GetExtras(); }
    public List<StateSnapshot> GetSettings() { return GetParts(); }

    public int GetStart()
    {
        return start;
    }

    public void SetStart(int value)
    {
        start = value;
    }

    public int GetDuration()
    {
        return duration;
    }

    public void SetDuration(int value)
    {
        duration = value;
    }

    /// <summary>
    /// The first-part accessors read index 0, so at least one part must exist.
    /// </summary>
    public int GetFirstValue()
    {
        return GetParts()[0].GetLevel();
    }

    public void SetFirstValue(int value)
    {
        GetParts()[0].SetLevel(value);
    }

    public float GetFirstFloat()
    {
        return GetParts()[0].GetWeight();
    }

    public void SetFirstFloat(float value)
    {
        GetParts()[0].SetWeight(value);
    }

    public object[] GetExtras()
    {
        return extras;
    }

    public void SetExtras(object[] value)
    {
        extras = value;
    }

    public bool GetIsLocked()
    {
        return isLocked;
    }

    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public bool GetIsHidden()
    {
        return isHidden;
    }

    public void SetIsHidden(bool value)
    {
        isHidden = value;
    }

    public int GetPriority()
    {
        return priority;
    }

    public void SetPriority(int value)
    {
        priority = value;
    }

    public List<StateSnapshot> GetParts()
    {
        return parts;
    }

    private void SetParts(List<StateSnapshot> value)
    {
        parts = value;
    }

    public bool GetIsSelected()
    {
        return isSelected;
    }

    public void SetIsSelected(bool value)
    {
        isSelected = value;
    }

    /// <summary>
    /// Creates a copy of this state with copies of its parts
    /// </summary>
    public ElementState Clone()
    {
        ElementState copy = new ElementState();
        foreach (StateSnapshot part in GetParts())
        {
            // Each part is cloned, so changing a part in the copy leaves the original's part
            // untouched.
            copy.GetParts().Add(part.Clone());
        }
        copy.SetIsLocked(GetIsLocked());
        copy.SetIsSelected(GetIsSelected());
        copy.SetIsHidden(GetIsHidden());
        copy.SetDuration(GetDuration());
        // The extras array itself is shared between the original and the copy, so changing one of
        // its elements shows in both.
        copy.SetExtras(GetExtras());
        copy.SetPriority(GetPriority());
        return copy;
    }
}
