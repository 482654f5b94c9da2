internal enum ViewMode
{
    Template,
    Data
}
