/// <summary>
/// A page of the settings window, in the roster-file group. The settings window creates it by
/// type (TooltipBaseForm's handlers do the rest); the source holds nothing of the controls it
/// had, so it shows an empty page.
/// </summary>
internal sealed class ColumnPage : TooltipBaseForm
{
}
