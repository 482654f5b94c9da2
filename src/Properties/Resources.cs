namespace SOLMERENRoster.Properties {
    
    /// <summary>
    /// The program's string resources. Their texts are not part of the first commit, so each is
    /// blank (see README).
    /// </summary>
    internal static class Resources {
        internal static string AppCrashSaveWork { get { return string.Empty; } }
        internal static string EmployeeLeaveModifierFormNewPasswordEmptyErrorMessage { get { return string.Empty; } }
        internal static string EmployeeLeaveModifierFormOldPasswordMatchErrorMessage { get { return string.Empty; } }
        internal static string EmployeeLeaveModifierFormPasswordIdenticalErrorMessage { get { return string.Empty; } }
        internal static string EmployeeLeaveModifierFormSupervisorCaption { get { return string.Empty; } }
        internal static string EmployeeLeaveModifierFormSupervisorIdentity { get { return string.Empty; } }
        internal static string ExportDateFormat { get { return string.Empty; } }
        internal static string IdentityErrorMessage { get { return string.Empty; } }
        internal static string IsNotPasswordCell { get { return string.Empty; } }
        internal static string LoadCompareToken_OpenSquareBracket { get { return string.Empty; } }
        internal static string LoadDlgSelectOddRow_ColumnHeaderAssignedRow { get { return string.Empty; } }
        internal static string LoadDlgSelectOddRow_ColumnHeaderFirstName { get { return string.Empty; } }
        internal static string LoadDlgSelectOddRow_ColumnHeaderLastName { get { return string.Empty; } }
        internal static string LoadDlgSelectOddRow_ColumnHeaderLocation { get { return string.Empty; } }
        internal static string LoadDlgSelectOddRow_ColumnHeaderRowDescription { get { return string.Empty; } }
        internal static string LoadDlgSelectOddRow_MessageNoShift { get { return string.Empty; } }
        internal static string LoadDlgSelectOddRow_NewStaffOnLabelText { get { return string.Empty; } }
        internal static string LoadDlgSelectOddRow_OddLabelText { get { return string.Empty; } }
        internal static string LoadDlgSelectOddRow_OddTitleBarText { get { return string.Empty; } }
        internal static string LoadDlgSelectOddRow_OkButtonText { get { return string.Empty; } }
        internal static string LoadDlgSelectOddRow_ReplacingStaffLabelText { get { return string.Empty; } }
        internal static string LoadDlgSelectOddRow_StaffTitleBarText { get { return string.Empty; } }
        internal static string LoadDlgSwitchShift_MessageSelectRowInOdd { get { return string.Empty; } }
        internal static string LoadDlgSwitchShift_MessageSelectShiftInOdd { get { return string.Empty; } }
        internal static string LoadRedo_ExceptionMessage0 { get { return string.Empty; } }
        internal static string LoadUndo_ExceptionMessage0 { get { return string.Empty; } }
        internal static string MinimumLengthRequirementErrorMessage { get { return string.Empty; } }
        internal static string RestorePercentageChange { get { return string.Empty; } }
        internal static string Times_hide_cover_codes { get { return string.Empty; } }
        internal static string Times_show_cover_codes { get { return string.Empty; } }
        internal static string ToC_Times_PDF { get { return string.Empty; } }
    }
}
