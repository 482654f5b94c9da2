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

    public void __n3f94ce5190869dbfe9bf6cfb(HtmlTag tag) { RenderBeginTag(tag); }

    public void CloseTag() { RenderEndTag(); }

    public void __nfd12b92c3e590f533b05a328() { RenderEndTag(); }

    public void __n14fd25744f26d99ec64e4636(HtmlAttribute key, string value) { AddAttribute(key, value); }

    public void AddStyle(CssProperty key, string value) { AddStyleAttribute(key, value); }

    public void __n482fdbb2c52eaf4ed09054cd(CssProperty key, string value) { AddStyleAttribute(key, value); }

    public void Word(string text) { WriteEncodedText(text); }

    public void __n0373e587d035bffbc2c5f48f(string text) { WriteEncodedText(text); }

    public void __n3b3f8c89c9a132f504090b8f() { WriteBreak(); }

    /// <summary>Writes a horizontal rule, &lt;hr /&gt;.</summary>
    public void WriteHrTag()
    {
        RenderBeginTag(HtmlTag.Hr);
        RenderEndTag();
    }
}
