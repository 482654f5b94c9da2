using System.Collections.Generic;

/// <summary>
/// The runsheet columns that keep a fixed track width. SheetExporter gives these columns no width
/// parts. Nothing in the source names such a column, so the set starts empty and every column
/// gets the width it asks for.
/// </summary>
internal static class FixedWidthColumns
{
    public static readonly List<int> Indexes = new List<int>();
}
