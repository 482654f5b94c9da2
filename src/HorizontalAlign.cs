namespace SOLMERENRoster.Tools.Exporter.HtmlExporter
{
    /// <summary>
    /// Horizontal alignment of an HTML report cell, read and written by HorizontalAlignConverter.
    /// </summary>
    internal enum HorizontalAlign
    {
        NotSet,
        Left,
        Center,
        Right,
        Justify
    }
}
