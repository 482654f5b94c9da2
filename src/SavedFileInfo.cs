/*
 * Holds one saved-file record, a timestamp, a flag and a name, and converts it to and from a
 * single delimited string via Parse and ToString.
 */
using System;

internal sealed class SavedFileInfo {
    private DateTime _DateTimeLastSave;
    private bool _bisAutoSaveFile;
    private string _strFilePathName;

    public DateTime GetSavedAt() {
        return _DateTimeLastSave;
    }

    public void SetSavedAt(DateTime value) {
        _DateTimeLastSave = value;
    }

    public bool GetIsPrimary() {
        return _bisAutoSaveFile;
    }

    public void SetIsPrimary(bool value) {
        _bisAutoSaveFile = value;
    }

    public string GetSourceName() {
        return _strFilePathName;
    }

    public void SetSourceName(string value) {
        _strFilePathName = value;
    }

    public static SavedFileInfo Parse(string text) {
        // Parse needs at least three fields; text with fewer makes the index reads throw.
        var saParse = text.Split(new[] {ResourceStrings.grv(2000305260)}, StringSplitOptions.None);

        var sDateTime = DateTime.MinValue;
        // If the date field does not parse, TryParse leaves the value at DateTime.MinValue rather
        // than failing.
        DateTime.TryParse(saParse[0], out sDateTime);

        var lAutoSave = new SavedFileInfo();
        lAutoSave.SetSavedAt(sDateTime);
        // The flag is true only when the field exactly equals the marker string that ToString
        // writes for true.
        lAutoSave.SetIsPrimary(saParse[1] == ResourceStrings.grv(2000305050));
        lAutoSave.SetSourceName(saParse[2]);
        return lAutoSave;
    }

    /// <summary>
    /// Declared with new, so it hides object.ToString instead of overriding it; a call through an
    /// object-typed reference does not reach this method.
    /// </summary>
    public new string ToString() {
        return string.Format(ResourceStrings.grv(2000305026), GetSavedAt().ToString(ResourceStrings.grv(2000332360)), ResourceStrings.grv(2000305260), GetIsPrimary() ? ResourceStrings.grv(2000305050) : ResourceStrings.grv(2000337471), GetSourceName());
    }
}
