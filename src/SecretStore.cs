using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

/// <summary>
/// The program's secrets. Encrypt does the Triple DES the publishing requests need; EncryptDefault
/// hashes a password one way, so a typed password can be compared with the stored one; LoadValue
/// and SaveValue keep the mail passwords in the user's registry, unencrypted. Decrypt and
/// DecryptDefault are stand-ins that do no work: what they would read (the nag level, the licence
/// file, the default database password) is hidden behind keys this build does not have.
/// </summary>
internal static class SecretStore
{
    private const string ValuesKey = @"Software\SOLMERENRoster\SecretStore";

    /// <summary>The key (24 characters) and the initialisation vector (8) are taken as UTF-8 bytes; the result is Base64.</summary>
    public static string Encrypt(string text, string key, string iv)
    {
        using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
        using (ICryptoTransform encryptor = des.CreateEncryptor(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(iv)))
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
        }
    }

    /// <summary>The SHA-256 hash of the text, in Base64.</summary>
    public static string EncryptDefault(string text)
    {
        using (SHA256 sha = SHA256.Create())
        {
            return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }
    }

    public static string Decrypt(string text, string key, string iv)
    {
        throw new NotSupportedException();
    }

    public static string DecryptDefault(string text)
    {
        throw new NotSupportedException();
    }

    /// <summary>The value saved under this name, or an empty string.</summary>
    public static string LoadValue(string name)
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ValuesKey))
        {
            return key == null ? string.Empty : (string)key.GetValue(name, string.Empty);
        }
    }

    public static void SaveValue(string name, string value)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ValuesKey))
        {
            key.SetValue(name, value);
        }
    }
}
