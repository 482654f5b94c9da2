/// <summary>
/// The crash and configuration messages. Their texts are not part of the first commit, so each is
/// blank (see README).
/// </summary>
internal static class Messages
{
    internal static string GeneralMessager_SendSQLErrorFailed { get { return string.Empty; } }
    internal static string MessageBoxWrapper_PromptCorrectionNote { get { return string.Empty; } }
    internal static string MessageBoxWrapper_ShowInfoMessageWithOKFailed { get { return string.Empty; } }
    internal static string SOLMERENRoster_AutoSavesFolder { get { return string.Empty; } }
    internal static string UserInterface_ConfigurationError { get { return string.Empty; } }
    internal static string UserInterface_ConfigurationErrorDeleted { get { return string.Empty; } }
    internal static string UserInterface_CurrentDataModelState { get { return string.Empty; } }
    internal static string UserInterface_DatabaseError { get { return string.Empty; } }
    internal static string UserInterface_ErrorDeletingConfig { get { return string.Empty; } }
    internal static string UserInterface_ErrorGettingGDIAndUserObject { get { return string.Empty; } }
    internal static string UserInterface_ErrorInfo { get { return string.Empty; } }
    internal static string UserInterface_GDIAndUserUnknown { get { return string.Empty; } }
    internal static string UserInterface_GDIHandles { get { return string.Empty; } }
    internal static string UserInterface_GubbiWillCrash { get { return string.Empty; } }
    internal static string UserInterface_OccuredWarning { get { return string.Empty; } }
    internal static string UserInterface_ProposeErrorReportImprovement { get { return string.Empty; } }
}
