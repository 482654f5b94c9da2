/// <summary>
/// Mutable holder for a start date, an end date, a count and an enabled flag, each with a plain
/// getter and setter and no validation, so nothing checks that the start precedes the end.
/// </summary>
internal sealed class DateRangeFilter {
    private System.DateTime _start;
    private System.DateTime _end;
    private int _count;
    private bool _enabled;

    public System.DateTime GetStartDate() {
        return _start;
    }

    public void SetStartDate(System.DateTime value) {
        _start = value;
    }

    public System.DateTime GetEndDate() {
        return _end;
    }

    public void SetEndDate(System.DateTime value) {
        _end = value;
    }

    public int GetCount() {
        return _count;
    }

    public void SetCount(int value) {
        _count = value;
    }

    public bool GetEnabled() {
        return _enabled;
    }

    public void SetEnabled(bool value) {
        _enabled = value;
    }
}
