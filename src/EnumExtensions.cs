/*
 * Extension helpers: an enum flag test that ANDs the two values as Int32, plus two ways to apply a
 * function only to a non-null reference.
 */
using System;

static class EnumExtensions
{
    public static bool HasFlag<T>(this T a, T b) where T : struct, IConvertible
    {
        if (!typeof(T).IsEnum)
        {
            return false;
        }

        // For example, 5 and 4 give 4, so the result is true; a zero b always gives false.
        return ((a.ToInt32(null) & b.ToInt32(null)) != 0);
    }
    
    public static Nullable<T2> ApplyOrNull<T, T2>(this T a, Func<T, T2> func) where T : class where T2 : struct
    {
        if (a != null)
        {
            return new T2?(func(a));
        }
        return default(T2?);
    }
    
    public static T2 ApplyOrDefault<T, T2>(this T a, Func<T, T2> func) where T : class where T2 : class
    {
        if (a != null)
        {
            return func(a);
        }
        return default(T2);
    }
}
