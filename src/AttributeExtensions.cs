/*
 * Returns a type's own attributes of one kind as a typed array, and pairs a title string with an
 * array of tags that callers read and replace through getters and setters.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

internal static class AttributeExtensions
{
    public static T[] GetAttributes<T>(this object value) where T : Attribute
    {
        // Passing false skips attributes declared on base classes, so only the runtime type's own
        // declarations are returned; OfType casts the object array to T.
        object[] attribs = value.GetType().GetCustomAttributes(typeof(T), false);
        return attribs.OfType<T>().ToArray();
    }

    public static T[] GetTypeAttributes<T>(this Type type) where T : Attribute
    {
        object[] attribs = type.GetCustomAttributes(typeof(T), false);
        return attribs.OfType<T>().ToArray();
    }
}

internal sealed class MetaHolder
{
    private string _title;
    private string[] _tags;

    /// <summary>
    /// Title and tags stay null until a setter runs.
    /// </summary>
    public MetaHolder()
    {
    }

    /// <summary>
    /// A message and the arguments of its placeholders.
    /// </summary>
    public MetaHolder(string title, params string[] tags)
    {
        _title = title;
        _tags = tags;
    }

    public string GetTitle()
    {
        return _title;
    }

    public void SetTitle(string title)
    {
        _title = title;
    }

    public string[] GetTags()
    {
        return _tags;
    }

    public void SetTags(string[] tags)
    {
        _tags = tags;
    }
}
