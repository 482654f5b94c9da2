/*
 * Event arguments carrying a string array, a count, a ThemeSettings source and a MetaInfo target,
 * each behind a plain get/set pair with no checks, so unset values stay null or zero.
 */
using System;

internal sealed class ResultEventArgs2 : System.EventArgs
{
    #region private variables
    private string[] values;
    private int count;
    private ThemeSettings source;
    private MetaInfo target;
    #endregion

    public string[] GetValues() { return values; }
    public void SetValues(string[] value) { values = value; }

    public int GetCount() { return count; }
    public void SetCount(int value) { count = value; }

    public ThemeSettings GetSource() { return source; }
    public void SetSource(ThemeSettings value) { source = value; }

    public MetaInfo GetTarget() { return target; }
    public void SetTarget(MetaInfo value) { target = value; }
}
