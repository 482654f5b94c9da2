using System;

/// <summary>
/// Release dates used internally
/// </summary>
static class ReleaseDates
{
    /// <summary>
    /// Built with no time part and DateTimeKind.Unspecified, so it is neither local nor UTC.
    /// </summary>
    public static readonly DateTime ReleaseDate = new DateTime(2009, 7, 13);
}
