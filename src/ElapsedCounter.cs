/// <summary>
/// A plain mutable holder for a count and two millisecond values, a start and a latest one. It does
/// no checks or arithmetic; callers keep the values consistent.
/// </summary>
internal sealed class ElapsedCounter
{
    private int count;
    private long startMillis;
    private long lastMillis;

    public int GetCount()
    {
        return count;
    }

    public void SetCount(int value)
    {
        count = value;
    }

    public long GetStartMillis()
    {
        return startMillis;
    }

    public void SetStartMillis(long value)
    {
        startMillis = value;
    }

    public long GetLastMillis()
    {
        return lastMillis;
    }

    public void SetLastMillis(long value)
    {
        lastMillis = value;
    }
}
