using System;

/// <summary>
/// Helper extensions for enums and nullable selection.
/// </summary>
internal static class ObjectExtensions
{
	/// <summary>
	/// Returns true if any bit of the flag is set in the enum value.
	/// </summary>
	public static bool HasFlag<T>(this T value, T flag) where T : struct, IConvertible
	{
		// Non-enum types always return false.
		if (!typeof(T).IsEnum)
		{
			return false;
		}
		// One shared bit is enough, so a combined flag matches if any of its bits is set; a zero
		// flag never matches.
		return (value.ToInt32(null) & flag.ToInt32(null)) != 0;
	}

	/// <summary>
	/// Applies the selector when the source is not null, otherwise returns null.
	/// </summary>
	public static T2? SelectNullable<T, T2>(this T source, Func<T, T2> selector) where T : class where T2 : struct
	{
		if (source == null)
		{
			return null;
		}
		return selector(source);
	}

	/// <summary>
	/// Applies the selector when the source is not null, otherwise returns null.
	/// </summary>
	public static T2 SelectValue<T, T2>(this T source, Func<T, T2> selector) where T : class where T2 : class
	{
		if (source == null)
		{
			return null;
		}
		return selector(source);
	}
}
