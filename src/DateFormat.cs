/// <summary>
/// Date layouts. DateTimeExtensions.GetDateFormat holds a pattern for each of the first sixteen;
/// the other names are the ones callers use for those layouts.
/// </summary>
internal enum DateFormat
{
    DayOfWeekAmericanNumeral,
    ShortNumeral,
    LongNumeral,
    DayMonth,
    DayOfWeekDayMonth,
    MonthYear,
    ShortDayOfWeekNumeral,
    LongDayOfWeek,
    DayOfWeekBritishNumeral,
    Iso,
    ShortMonthName,
    LongMonthName,
    DayOfWeekShortMonthName,
    DayOfWeekLongMonthName,
    FullDate,
    Sortable,
    Short = ShortNumeral,
    ShortDate = ShortNumeral,
    ShorthDate = ShortNumeral,
    DateOnly = ShortNumeral,
    Long = LongNumeral,
    LongDate = LongMonthName,
    Full = FullDate,
    Standard = FullDate,
    Compact = LongDayOfWeek,
    DayOfWeek = LongDayOfWeek,
    DayName = LongDayOfWeek,
    WeekdayOnly = LongDayOfWeek,
    WeekdayAndDate = DayOfWeekDayMonth,
    Heading = DayOfWeekDayMonth,
    ShortDay = ShortDayOfWeekNumeral,
    Ordinal = DayMonth,
    CalendarHeader = MonthYear,
    LongFormatWithDayOfWeek = DayOfWeekLongMonthName,
    IsoDate = Iso,
    Export = Sortable,
    DateWithTime = Sortable
}
