/*
 * Returns T attributes declared directly on a type or on an object's runtime type, skipping
 * inherited ones, as an array that is empty when none match.
 */
using System;
using System.Linq;

internal static class AttributeExtensions
{
    public static T[] GetAttributes<T>(this object o) where T : Attribute
    {
        return o.GetType().GetCustomAttributes(typeof(T), false).OfType<T>().ToArray();
    }

    public static T[] GetAttributes<T>(this Type t) where T : Attribute
    {
        return t.GetCustomAttributes(typeof(T), false).OfType<T>().ToArray();
    }
}
