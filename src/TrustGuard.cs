/// <summary>
/// Stand-in: the seed the hidden-string reader folds in once its table is open. The table is
/// absent from this build and the reader returns before it gets here, so this does no work.
/// </summary>
internal static class TrustGuard
{
    internal static long ComputeSeed()
    {
        return 0L;
    }
}

/// <summary>
/// Stand-in: the hidden-string reader's entry decoder. It is not part of this build and does no
/// work; the reader never reaches it while the table is absent.
/// </summary>
internal static class ByteMixer
{
    internal static byte[] Mix(byte[] key, byte[] data)
    {
        throw new System.NotSupportedException();
    }
}
