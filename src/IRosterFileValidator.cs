/// <summary>
/// The password checks on a roster file (SqlCeFileValidator), also named SOLMERENRosterUtil.
/// </summary>
internal interface IRosterFileValidator
{
    /// <summary>Opens the file without a password; the report's context is true when one is needed.</summary>
    ValidationReport ValidateFile(string path);

    /// <summary>True when the file opens with password.</summary>
    bool TryOpen(string path, string password);
}

internal interface SOLMERENRosterUtil : IRosterFileValidator
{
}
