/// <summary>
/// Reads the release number of the installed .NET Framework (4.5 and later) from the registry.
/// </summary>
internal static class RegistryVersionReader
{
    /// <summary>False, with a null version, when the key or its value is missing.</summary>
    public static bool TryReadVersion(out int? version)
    {
        version = null;
        using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
        {
            object value = key == null ? null : key.GetValue("Release");
            if (value is int)
            {
                version = (int)value;
            }
        }
        return version.HasValue;
    }
}
