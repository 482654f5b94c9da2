using System.Web.UI;

/// <summary>
/// The HTML writer of the report writers: System.Web's HtmlTextWriter. Close ends the innermost
/// open tag while one is open, and closes the underlying writer once none is left.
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

    /// <summary>Writes a horizontal rule, &lt;hr /&gt;.</summary>
    public void WriteHrTag()
    {
        RenderBeginTag(HtmlTextWriterTag.Hr);
        RenderEndTag();
    }
}
