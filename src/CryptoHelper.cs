/// <summary>
/// Stand-in: decrypts the message texts of the resource sets. Those texts are hidden and absent
/// from this build, so this does no work and nothing is decoded.
/// </summary>
internal static class CryptoHelper
{
    public static string DecryptDes(string text, string key, string iv)
    {
        throw new System.NotSupportedException();
    }
}
