/*
 * Plain holder of scheduling settings with a getter and a setter per field; there are no checks,
 * and the defaults are the language's zero and null.
 */
using System.Collections.Generic;

internal sealed class ScheduleOptions
{
    private int capacity;

    private int priority;

    /// <summary>
    /// GetTags returns the stored list itself, so changes made through it affect this object;
    /// SetTags stores the caller's list without copying it.
    /// </summary>
    private List<int> tags;

    private float ratio;

    private int level;

    private Booking2 anchor;

    public int GetCapacity()
    {
        return capacity;
    }

    public void SetCapacity(int value)
    {
        capacity = value;
    }

    public int GetPriority()
    {
        return priority;
    }

    public void SetPriority(int value)
    {
        priority = value;
    }

    public List<int> GetTags()
    {
        return tags;
    }

    public void SetTags(List<int> value)
    {
        tags = value;
    }

    public float GetRatio()
    {
        return ratio;
    }

    public void SetRatio(float value)
    {
        ratio = value;
    }

    public int GetLevel()
    {
        return level;
    }

    public void SetLevel(int value)
    {
        level = value;
    }

    public Booking2 GetAnchor()
    {
        return anchor;
    }

    public void SetAnchor(Booking2 value)
    {
        anchor = value;
    }
}
