/// <summary>
/// What DateRangeSelector offers beside its two times. None: no day choice. NextDay*: the end may
/// fall on the next day, shown as a full date (Standard), a weekday name (Compact) or a plain
/// label. BothDays*: the start and the end each fall on the selected date or the day after. The
/// other names are the ones the dialogs use for these modes.
/// </summary>
internal enum PickerMode
{
    None,
    NextDayStandard,
    NextDayCompact,
    NextDayLabel,
    BothDaysStandard,
    BothDaysCompact,
    Date = None,
    DateTime = NextDayStandard,
    NextDay = NextDayStandard,
    FiveMinutes = NextDayStandard,
    MinuteStep = NextDayCompact,
    TimeOnly = NextDayLabel,
    FreeText = NextDayLabel,
    Default = NextDayLabel,
    Single = NextDayLabel,
    NextDayExtended = BothDaysStandard,
    Range = BothDaysCompact
}
