/*
 * Helpers for building XML that append child elements and attributes, each returning a node so
 * calls can be chained.
 */
using System.Xml;

internal static class XmlNodeExtensions
{
    public static XmlNode AppendElement(this XmlNode parent, string name)
    {
        // A document's OwnerDocument is null, so the document itself creates the element; any
        // other node uses its owner document.
        XmlNode element = parent.OwnerDocument == null ? (parent as XmlDocument).CreateElement(name) : parent.OwnerDocument.CreateElement(name);
        parent.AppendChild(element);
        return element;
    }

    public static XmlNode SetAttribute(this XmlNode parent, string name, string value)
    {
        XmlAttribute attribute = parent.OwnerDocument.CreateAttribute(name);
        attribute.Value = value;
        // Appending an attribute whose name is already present replaces the existing one.
        parent.Attributes.Append(attribute);
        return parent;
    }

    public static XmlNode AppendAttribute(this XmlNode parent, string name, string value)
    {
        return SetAttribute(parent, name, value);
    }
}
