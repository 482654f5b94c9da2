using System.Windows.Forms;

/// <summary>
/// label that fits size and text nicely
/// </summary>
internal sealed partial class AutoHeightLabel : Label
{
    bool resizing;
    /// <summary>
    /// Text, font and size changes can each alter the wrapped height, so every one recomputes the
    /// fit after the base handler runs.
    /// </summary>
    protected override void OnTextChanged(System.EventArgs e)
    {
        base.OnTextChanged(e);
        FitHeight();
    }
    protected override void OnFontChanged(System.EventArgs e)
    {
        base.OnFontChanged(e);
        FitHeight();
    }
    protected override void OnSizeChanged(System.EventArgs e)
    {
        base.OnSizeChanged(e);
        FitHeight();
    }
    /// <summary>
    /// Sets the height to the text's height when wrapped at the current width; the flag keeps the
    /// resize this causes from fitting again.
    /// </summary>
    void FitHeight()
    {
        if (resizing)
            return;
        resizing = true;
        Height = TextRenderer.MeasureText(Text, Font, new System.Drawing.Size(Width, int.MaxValue), TextFormatFlags.WordBreak).Height + Padding.Vertical;
        resizing = false;
    }
}
/// <summary>
/// shortnamed to be easier in code
/// </summary>
public class TextFormatPanel : UserControl
{
    /// <summary>
    /// Each method forwards to a different LocalizedText lookup with the same arguments.
    /// </summary>
    public string FormatLabel(string s, string[] args)
    {
        return LocalizedText.LookupTextOther(s, args);
    }
    public string FormatValue(string s, string[] args)
    {
        return LocalizedText.LookupTextAlt(s, args);
    }
    public string FormatTitle(string s, string[] args)
    {
        return LocalizedText.GetTextUnflagged(s, args);
    }
    public string FormatDetail(string s, string[] args)
    {
        // This one passes false as an extra flag to LookupText.
        return LocalizedText.LookupText(s, false, args);
    }
}
