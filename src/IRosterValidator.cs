/// <summary>
/// The roster-file service as DocumentFiles, AutoSaveService and PayCalculator call it
/// (RosterFileService): save, copy, load and lazy group load, and the password checks before open.
/// Every report's IsDirty() means success.
/// </summary>
internal interface IRosterValidator
{
    /// <summary>Loads one group that was left unloaded when the file was opened.</summary>
    ValidationReport OpenRoster(RosterGroup group);

    ValidationReport Save(Document2 document, string path, bool copyOnly);

    /// <summary>The auto-save: a copy to path that leaves the document's state as it is.</summary>
    ValidationReport ImportRosterSchedule(Document2 document, string path, bool copyOnly);

    ValidationReport Load(Document2 document, string path);

    /// <summary>The context is true when the file needs a password.</summary>
    ValidationReport CheckProtection(string path);

    bool VerifyKey(string path, string password);
}
