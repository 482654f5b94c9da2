using System.Web.UI;

/// <summary>
/// The HTML writer of the report writers: System.Web's HtmlTextWriter, with its methods also under
/// the names the report code calls. Close ends the innermost open tag while one is open, and closes
/// the underlying writer once none is left.
/// </summary>
internal sealed class HtmlReportWriter : System.Web.UI.HtmlTextWriter
{
    private int openTags;

    public HtmlReportWriter(System.IO.TextWriter writer) : base(writer)
    {
    }

    public override void RenderBeginTag(HtmlTextWriterTag tagKey)
    {
        base.RenderBeginTag(tagKey);
        openTags++;
    }

    public override void RenderEndTag()
    {
        base.RenderEndTag();
        openTags--;
    }

    public override void Close()
    {
        if (openTags > 0)
        {
            RenderEndTag();
        }
        else
        {
            base.Close();
        }
    }

    public void Open(HtmlTextWriterTag tag) { RenderBeginTag(tag); }

    public void OpenTag(HtmlTextWriterTag tag) { RenderBeginTag(tag); }

    public void CloseTag() { RenderEndTag(); }

    public void AddStyle(HtmlTextWriterStyle key, string value) { AddStyleAttribute(key, value); }

    public void Word(string text) { WriteEncodedText(text); }

    /// <summary>Writes a horizontal rule, &lt;hr /&gt;.</summary>
    public void WriteHrTag()
    {
        RenderBeginTag(HtmlTextWriterTag.Hr);
        RenderEndTag();
    }
}
