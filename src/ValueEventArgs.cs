using System;

/// <summary>
/// Event payload holding one value.
/// </summary>
internal sealed class ValueEventArgs<T> : EventArgs
{
    private T value;

    public ValueEventArgs(T value)
    {
        this.value = value;
    }

    public T GetValue()
    {
        return this.value;
    }

    public void SetValue(T value)
    {
        this.value = value;
    }
}
