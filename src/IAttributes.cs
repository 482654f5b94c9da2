using System.Collections.Generic;

/// <summary>
/// The column states of a booking, a member or the report options, one ElementState per code (the
/// state's priority). Putting a state replaces the one held under its code. Getting a code that is
/// not held throws KeyNotFoundException. The callers reach the same operations under several names.
/// </summary>
internal sealed class IAttributes
{
    private readonly SortedDictionary<int, ElementState> states = new SortedDictionary<int, ElementState>();

    public void Clear()
    {
        states.Clear();
    }

    public void Add(ElementState state)
    {
        states[state.GetPriority()] = state;
    }

    public bool Contains(int code)
    {
        return states.ContainsKey(code);
    }

    public ElementState Get(int code)
    {
        return states[code];
    }

    public ElementState GetElement(int code) { return Get(code); }
    public ElementState GetState(int code) { return Get(code); }
    public ElementState Find(int code) { return Get(code); }

    /// <summary>
    /// The states in code order.
    /// </summary>
    public IEnumerable<KeyValuePair<int, ElementState>> GetAll()
    {
        return states;
    }

    /// <summary>
    /// A deep copy: every state is cloned, so changing the copy leaves this set alone.
    /// </summary>
    public IAttributes Clone()
    {
        IAttributes copy = new IAttributes();
        foreach (ElementState state in states.Values)
        {
            copy.Add(state.Clone());
        }
        return copy;
    }
}
