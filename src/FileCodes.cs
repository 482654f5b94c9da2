/// <summary>
/// Glyphs of the icon font that FontHelper renders (buttons, menu items, symbol boxes). Each value
/// is the glyph's code point in the font (Font Awesome 4 numbering).
/// </summary>
internal enum FileCodes
{
    Star = 0xf005,
    Times = 0xf00d,
    FileO = 0xf016,
    Repeat = 0xf01e,
    Refresh = 0xf021,
    BarChart = 0xf080,
    FolderOpenO = 0xf115,
    Users = 0xf0c0,
    FloppyO = 0xf0c7,
    Magic = 0xf0d0,
    Undo = 0xf0e2,
    FileCodeO = 0xf1c9,
    CalendarPlusO = 0xf271
}
