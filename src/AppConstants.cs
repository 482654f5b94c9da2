/*
 * Shared static values: a default title text and a fixed release date.
 */
using System;

internal static class AppConstants
{
	public static string DefaultTitle = Strings.atg(607515770);
	public static readonly DateTime ReleaseDate = new DateTime(2009, 07, 13);
}
