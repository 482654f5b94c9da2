/// <summary>
/// How an OwnerDrawListView draws: default headers, gradient headers with their images, or items
/// without the default drawing. The other names are the ones its users set.
/// </summary>
[System.Flags]
internal enum ColumnSizing
{
    None = 0,
    DefaultMode = 1,
    GradientMode = 2,
    OwnerDrawFullSelecteMode = 4,
    Default = DefaultMode,
    OwnerDrawMode = OwnerDrawFullSelecteMode,
    HeaderImages = GradientMode,
    IconColumn = GradientMode,
    AutoSizeHeaders = GradientMode,
    FitHeader = GradientMode,
    FitContent = GradientMode,
    FillLast = GradientMode,
    FillLastColumn = GradientMode,
    StretchLast = GradientMode,
    Constant = GradientMode
}
