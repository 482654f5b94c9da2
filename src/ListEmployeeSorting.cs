internal enum ListEmployeeSorting
{
    BY_USERNAME,
    BY_NOTE,
    BY_POSITION,
    BY_TOTALHOURS
}
