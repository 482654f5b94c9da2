/// <summary>
/// Listener of a LabeledSlider's marker moves (value changed, value committed) and of
/// TimeRangeBar's handle changes. In files that import System.Windows.Forms this global name hides
/// the framework's DragEventHandler, which those files name in full.
/// </summary>
internal delegate void DragEventHandler(LabeledSlider sender, SelectionEventArgs e);
