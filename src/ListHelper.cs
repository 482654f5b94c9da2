/*
 * Returns the list's first element, or the type's default when the list is empty, and throws
 * ArgumentNullException when the list is null.
 */
using System;
using System.Collections.Generic;

internal static class ListHelper
{
    internal static T FirstItemOrDefault<T>(List<T> list)
    {
        if (list == null)
        {
            throw new ArgumentNullException();
        }

        return list.Count > 0 ? list[0] : default(T);
    }
}
