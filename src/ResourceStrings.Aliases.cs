/// <summary>
/// The other names callers use for the hidden-string lookup, and the named entries of the same
/// table. The table is absent from this build, so the named entries are blank (see README).
/// </summary>
internal static partial class ResourceStrings
{
    internal static string grv(int id) { return GetString(id); }

    internal static string Get(int id) { return GetString(id); }

    internal static string decode(int id) { return GetString(id); }

    internal static string GetText(int id) { return GetString(id); }

    internal static string DaysCombination { get { return string.Empty; } }
    internal static string errGeneratingRoster { get { return string.Empty; } }
    internal static string lblGenerateRoster { get { return string.Empty; } }
    internal static string lblGeneratingRoster { get { return string.Empty; } }
    internal static string lblTimeFormat { get { return string.Empty; } }
    internal static string ListSeparator { get { return string.Empty; } }
    internal static string msgChoiceSatisfaction { get { return string.Empty; } }
    internal static string msgResultCancelled { get { return string.Empty; } }
    internal static string msgResultComplete { get { return string.Empty; } }
    internal static string msgResultFailed { get { return string.Empty; } }
    internal static string msgResultImproved { get { return string.Empty; } }
    internal static string msgResultNoSolution { get { return string.Empty; } }
    internal static string msgResultPartial { get { return string.Empty; } }
    internal static string msgResultTimedOut { get { return string.Empty; } }
    internal static string msgRosterGenerationResult { get { return string.Empty; } }
    internal static string msgRosterGenerationRound { get { return string.Empty; } }
    internal static string OffDayAuto { get { return string.Empty; } }
    internal static string RosterDateOverlapping { get { return string.Empty; } }
    internal static string RosterImportDay { get { return string.Empty; } }
    internal static string RosterImportDuty { get { return string.Empty; } }
    internal static string RosterImportHoliday { get { return string.Empty; } }
    internal static string RosterImportOff { get { return string.Empty; } }
    internal static string RosterImportOnCall { get { return string.Empty; } }
    internal static string RosterImportVacant { get { return string.Empty; } }
    internal static string RosterIndividual { get { return string.Empty; } }
    internal static string RosterLength { get { return string.Empty; } }
    internal static string RosterName { get { return string.Empty; } }
    internal static string RosterNameCant { get { return string.Empty; } }
    internal static string RosterNameDuplicate { get { return string.Empty; } }
    internal static string RosterStartDate { get { return string.Empty; } }
    internal static string RosterStartingDay { get { return string.Empty; } }
    internal static string RosterStartingWeek { get { return string.Empty; } }
    internal static string RosterTeam { get { return string.Empty; } }
    internal static string RosterTemplate { get { return string.Empty; } }
    internal static string RosterTooLong { get { return string.Empty; } }
    internal static string WeekCombination { get { return string.Empty; } }
    internal static string WingExistedName { get { return string.Empty; } }
    internal static string WingSameStartingDate { get { return string.Empty; } }
}
