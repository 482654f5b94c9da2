/// <summary>
/// Settings for one CreatePdf call. It reads the groups, which must hold at least one entry, plus
/// the output path, subject, palette and layout.
/// </summary>
internal sealed class ReportRequest
{
    private string outputPath;
    private string name;
    private string subject;
    private ColorScheme palette;
    private bool isCompact;
    private RosterGroup[] groups;
    private SessionOptions layout;
    private ReportFilter source;
    private bool isSorted;
    private bool isDraft;
    private object tag;

    /// <summary>
    /// ExportDialog exports with a new request as it is, and the roster's settings start with one:
    /// the writers read its palette and layout, so a request starts with blank ones. The layout's
    /// name-column width starts at the least the report options (SettingsPanel2) take, 4.
    /// </summary>
    public ReportRequest()
    {
        this.palette = new ColorScheme();
        this.layout = new SessionOptions();
        this.layout.SetPosition(4);
    }

    public string GetOutputPath()
    {
        return this.outputPath;
    }

    public void SetOutputPath(string value)
    {
        this.outputPath = value;
    }

    public string GetName()
    {
        return this.name;
    }

    public void SetName(string value)
    {
        this.name = value;
    }

    public string GetSubject()
    {
        return this.subject;
    }

    public void SetSubject(string value)
    {
        this.subject = value;
    }

    public ColorScheme GetPalette()
    {
        return this.palette;
    }

    public void SetPalette(ColorScheme value)
    {
        this.palette = value;
    }

    public bool GetIsCompact()
    {
        return this.isCompact;
    }

    public void SetIsCompact(bool value)
    {
        this.isCompact = value;
    }

    public RosterGroup[] GetGroups()
    {
        return this.groups;
    }

    public void SetGroups(RosterGroup[] value)
    {
        this.groups = value;
    }

    public SessionOptions GetLayout()
    {
        return this.layout;
    }

    public void SetLayout(SessionOptions value)
    {
        this.layout = value;
    }

    public ReportFilter GetSource()
    {
        return this.source;
    }

    public void SetSource(ReportFilter value)
    {
        this.source = value;
    }

    public bool GetIsSorted()
    {
        return this.isSorted;
    }

    public void SetIsSorted(bool value)
    {
        this.isSorted = value;
    }

    public bool GetIsDraft()
    {
        return this.isDraft;
    }

    public void SetIsDraft(bool value)
    {
        this.isDraft = value;
    }

    public object GetTag()
    {
        return this.tag;
    }

    public void SetTag(object value)
    {
        this.tag = value;
    }

    /// <summary>
    /// True once any filter object is set.
    /// </summary>
    public bool HasSource()
    {
        return GetSource() != null;
    }

    // The writers read the layout and the palette under these names too.
    public SessionOptions GetOptions() { return GetLayout(); }

    public SessionOptions GetDisplay() { return GetLayout(); }

    public ColorScheme ExcelHeading() { return GetPalette(); }
}
