global using HtmlTag = System.Web.UI.HtmlTextWriterTag;
global using HtmlAttribute = System.Web.UI.HtmlTextWriterAttribute;
global using CssProperty = System.Web.UI.HtmlTextWriterStyle;

/// <summary>
/// The HTML writer of the report writers: System.Web's HtmlTextWriter, with the tag, attribute and
/// style enums under the names HtmlTag, HtmlAttribute and CssProperty, and its methods also under
/// the names the report code calls. Close ends the innermost open tag while one is open, and closes
/// the underlying writer once none is left.
/// </summary>
internal sealed class HtmlReportWriter : System.Web.UI.HtmlTextWriter
{
    private int openTags;

    public HtmlReportWriter(System.IO.TextWriter writer) : base(writer)
    {
    }

    public override void RenderBeginTag(HtmlTag tagKey)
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

    public void Open(HtmlTag tag) { RenderBeginTag(tag); }

    public void OpenTag(HtmlTag tag) { RenderBeginTag(tag); }

    public void CloseTag() { RenderEndTag(); }

    public void AddStyle(CssProperty key, string value) { AddStyleAttribute(key, value); }

    public void Word(string text) { WriteEncodedText(text); }

    /// <summary>Writes a horizontal rule, &lt;hr /&gt;.</summary>
    public void WriteHrTag()
    {
        RenderBeginTag(HtmlTag.Hr);
        RenderEndTag();
    }
}
