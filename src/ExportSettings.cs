/// <summary>
/// Holds a set of values behind paired get and set methods that store and return each value
/// unchanged, with no checks, events or copying. HasSource is the only member that derives
/// anything.
/// </summary>
internal sealed class ExportSettings
{
    #region Declarations
    /// <summary>
    /// Every field keeps its default of null or false until its setter is called, and no setter has
    /// to be called before the getters are used.
    /// </summary>
    private string title;
    private string author;
    private string outputPath;
    private ColorPalette options;
    private bool enabled;
    private Folder[] items;
    private DisplayOptions2 template;
    private CatalogItem2 source;
    private bool isVerbose;
    private bool isHidden;
    #endregion

    #region Methods
    public string GetTitle() { return this.title; }
    public void SetTitle(string value) { this.title = value; }
    public string GetAuthor() { return this.author; }
    public void SetAuthor(string value) { this.author = value; }
    public string GetOutputPath() { return outputPath; }
    public void SetOutputPath(string value) { this.outputPath = value; }
    public ColorPalette GetOptions() { return this.options; }
    public void SetOptions(ColorPalette value) { this.options = value; }
    public bool IsEnabled() { return this.enabled; }
    public void SetEnabled(bool value) { enabled = value; }
    /// <summary>
    /// Returns the stored array itself, so any change a caller makes to its elements is seen by
    /// every later reader.
    /// </summary>
    public Folder[] GetItems() { return this.items; }
    public void SetItems(Folder[] value) { this.items = value; }
    public DisplayOptions2 GetTemplate() { return this.template; }
    public void SetTemplate(DisplayOptions2 value) { this.template = value; }
    public CatalogItem2 GetSource() { return this.source; }
    public void SetSource(CatalogItem2 value) { this.source = value; }
    public bool GetIsVerbose() { return isVerbose; }
    public void SetIsVerbose(bool value) { this.isVerbose = value; }
    public bool GetIsHidden() { return this.isHidden; }
    public void SetIsHidden(bool value) { this.isHidden = value; }
    /// <summary>
    /// True after SetSource gets a non-null value, and false again if null is set later.
    /// </summary>
    public bool HasSource() { return GetSource() != null; }
    #endregion
}
