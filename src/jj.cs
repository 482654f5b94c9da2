/// <summary>
/// The password checks on a roster file (SqlCeFileValidator), also named SOLMERENRosterUtil.
/// </summary>
internal interface jj
{
    /// <summary>Opens the file without a password; the report's context is true when one is needed.</summary>
    ValidationReport __nd2d74c8f1c89e79be2e29823(string path);

    /// <summary>True when the file opens with password.</summary>
    bool __n86447b5979c0b9e44bf1c0f1(string path, string password);
}

internal interface SOLMERENRosterUtil : jj
{
}
