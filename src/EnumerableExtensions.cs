using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Small helpers over sequences and lists. (Moved here from EditEntryDialog.cs, where version B called
/// the class CollectionExtensions.)
/// </summary>
static class EnumerableExtensions
{
    /// <summary>
    /// Runs the action over every item immediately, not lazily. It returns the same source, so
    /// enumerating the result again enumerates the source again.
    /// </summary>
    public static IEnumerable<T> ForEachItem<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (T item in source)
        {
            action(item);
        }
        return source;
    }

    /// <summary>
    /// Matches by reference only, so an equal but distinct value gives -1.
    /// </summary>
    public static int IndexOfItem<T>(this IEnumerable<T> source, T value)
    {
        int index = 0;
        foreach (T item in source)
        {
            if (object.ReferenceEquals(item, value))
            {
                return index;
            }
            index++;
        }
        return -1;
    }

    /// <summary>
    /// An empty sequence gives true.
    /// </summary>
    public static bool AllMatch<T>(this IEnumerable<T> source, Predicate<T> predicate)
    {
        foreach (T item in source)
        {
            if (!predicate(item))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Shuffles in place by swapping each position with a random earlier or equal one. Lists of 0
    /// or 1 items are left unchanged.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        Random r = new Random();
        int i;
        for (i = list.Count; i > 1; )
        {
            i--;
            // j lies in 0..i inclusive. For example, i = 3 gives 0 to 3, so an item may stay where
            // it is.
            int j = r.Next(i + 1);
            T temp = list[j];
            list[j] = list[i];
            list[i] = temp;
        }
    }

    /// <summary>
    /// Copies a non-generic collection (such as a settings StringCollection) into a typed list.
    /// Throws InvalidCastException on the first element that is not a T.
    /// </summary>
    public static List<T> ToGenericList<T>(this ICollection source)
    {
        List<T> list = new List<T>();
        foreach (object item in source)
        {
            list.Add((T)item);
        }
        return list;
    }
}
