/*
 * Loads a report footer, a title and a list of name/value pairs from child nodes of one XML
 * element.
 */
using System.Collections.Specialized;
using System.Xml;

sealed class ReportSettings
{
    private string m_title;
    private string m_footer;
    private NameValueCollection m_attributes;

    public string GetTitle () { return m_title; }
    public void SetTitle (string value) { m_title = value; }
    public string GetFooter () { return m_footer; }
    public void SetFooter (string value) { m_footer = value; }
    public NameValueCollection GetAttributes () { return m_attributes; }
    public void SetAttributes (NameValueCollection value) { m_attributes = value; }

    public void LoadFromXml(XmlNode node)
    {
        // SelectSingleNode returns null when the node is missing, so reading InnerText then
        // throws.
        SetFooter(node.SelectSingleNode(ResourceStrings.Get(2000292678)).InnerText);
        SetTitle(node.SelectSingleNode(ResourceStrings.Get(2000292720)).InnerText);
        // Each load replaces any earlier collection; NameValueCollection.Add keeps repeated names
        // and joins their values.
        SetAttributes(new NameValueCollection());
        foreach (XmlNode item in node.SelectNodes(ResourceStrings.Get(2000292710)))
        {
            GetAttributes().Add(item.Attributes[ResourceStrings.Get(2000337485)].InnerText, item.Attributes[ResourceStrings.Get(2000350712)].InnerText);
        }
    }
}
