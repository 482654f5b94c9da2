/// <summary>
/// Holds the fallback amount of 100000 as a compile-time decimal constant.
/// </summary>
internal static class Defaults
{
    public const decimal DefaultAmount = 100000m;
}
