using System;

/// <summary>
/// Event payload holding one value. It is default(T) until set.
/// </summary>
internal sealed class ValueEventArgs<T> : EventArgs
{
    private T value;

    public T GetValue()
    {
        return this.value;
    }

    public void SetValue(T value)
    {
        this.value = value;
    }
}
