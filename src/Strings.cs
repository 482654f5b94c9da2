/// <summary>
/// Version B's name for the hidden-string lookup. Its ids go to ResourceStrings.GetString; its
/// named entries and string keys are blank, as the table is absent from this build (see README).
/// </summary>
internal static class Strings
{
    internal static string atg(int id) { return ResourceStrings.GetString(id); }

    internal static string atg(string key) { return string.Empty; }

    internal static string Get(int id) { return ResourceStrings.GetString(id); }

    internal static string GetLabel(int id) { return ResourceStrings.GetString(id); }

    internal static string AddNew { get { return string.Empty; } }
    internal static string ALIGN_CENTER { get { return string.Empty; } }
    internal static string AmDateComboBoxString { get { return string.Empty; } }
    internal static string ArgumentOutOfRangeExceptionFormatString { get { return string.Empty; } }
    internal static string BINDING_CODE_FORMAT { get { return string.Empty; } }
    internal static string C1080 { get { return string.Empty; } }
    internal static string C1081 { get { return string.Empty; } }
    internal static string C1082 { get { return string.Empty; } }
    internal static string CannotFindAssignmentForRosterDay { get { return string.Empty; } }
    internal static string CommandAdd { get { return string.Empty; } }
    internal static string CommandEdit { get { return string.Empty; } }
    internal static string CommaShortSpace { get { return string.Empty; } }
    internal static string CREATED_LABEL_PREFIX { get { return string.Empty; } }
    internal static string CURRENTDAY_OF_DAYCOUNT { get { return string.Empty; } }
    internal static string DATE_RANGE_FORMAT { get { return string.Empty; } }
    internal static string DateTimePickerValueOutOfRangeFormatString { get { return string.Empty; } }
    internal static string DeleteSelected { get { return string.Empty; } }
    internal static string EditSelected { get { return string.Empty; } }
    internal static string EMPTY { get { return string.Empty; } }
    internal static string Error_Program { get { return string.Empty; } }
    internal static string Error_Roster_CantChangeTime_OutOfContractRange { get { return string.Empty; } }
    internal static string Error_Roster_ResourceIsBlocked_CantChangeTime { get { return string.Empty; } }
    internal static string FOLDER_LABEL_PREFIX { get { return string.Empty; } }
    internal static string FOR_PREFIX { get { return string.Empty; } }
    internal static string GetCrumbInformation { get { return string.Empty; } }
    internal static string LEFT_BRACKET { get { return string.Empty; } }
    internal static string LoginCompanyName { get { return string.Empty; } }
    internal static string MULTIPLE_FOLDERS_LABEL { get { return string.Empty; } }
    internal static string NAME_COLON_OP_LINE { get { return string.Empty; } }
    internal static string NAMES_STRING { get { return string.Empty; } }
    internal static string NeitherStartTimeNorFinishTimeOfRosterIDAssignmentCanBeInvalid { get { return string.Empty; } }
    internal static string NEW_LINE { get { return string.Empty; } }
    internal static string NextDayAMDateComboBoxString { get { return string.Empty; } }
    internal static string OPEN_BRACKET { get { return string.Empty; } }
    internal static string OutputXmls_OwnerFormat { get { return string.Empty; } }
    internal static string OutputXmls_Separator { get { return string.Empty; } }
    internal static string Panel_Roster_Multiple_OnlyNonDayViewMessage { get { return string.Empty; } }
    internal static string Panel_Roster_NothingToShow { get { return string.Empty; } }
    internal static string Panel_Roster_TimelineOptimizeWarningMessage { get { return string.Empty; } }
    internal static string Panel_Timeline_CommandStrip_ResourceProperties { get { return string.Empty; } }
    internal static string ParamTarget { get { return string.Empty; } }
    internal static string Program_CannotDeleteLastDayMessage { get { return string.Empty; } }
    internal static string Program_ClockOffConfirmationMessage { get { return string.Empty; } }
    internal static string Program_ClockOnAssistantTitle { get { return string.Empty; } }
    internal static string Program_ClockOnConfirmationMessage { get { return string.Empty; } }
    internal static string Program_ConfirmDeleteDayMessage { get { return string.Empty; } }
    internal static string Program_DayHasPendingEntriesMessage { get { return string.Empty; } }
    internal static string Program_EmployeeNotInFolderMessage { get { return string.Empty; } }
    internal static string Program_NagMessage { get { return string.Empty; } }
    internal static string Program_NoSlotForShiftMessage { get { return string.Empty; } }
    internal static string Program_ReportErrorDetail { get { return string.Empty; } }
    internal static string Program_ReportErrorMessage { get { return string.Empty; } }
    internal static string Program_ShiftNotInFolderMessage { get { return string.Empty; } }
    internal static string Resource_koodotot_bizifra_pKirot { get { return string.Empty; } }
    internal static string RIGHT_BRACKET { get { return string.Empty; } }
    internal static string SPACED_DASH { get { return string.Empty; } }
    internal static string TemporarySignOnOffTimeCannotBeSet { get { return string.Empty; } }
    internal static string UndoableAddedArea { get { return string.Empty; } }
    internal static string UndoableAreaEdit { get { return string.Empty; } }
    internal static string UndoableBulkChange { get { return string.Empty; } }
    internal static string undoSelectedContractDataForm { get { return string.Empty; } }
    internal static string UnknownTypeEncountered { get { return string.Empty; } }
}
