using System.Windows.Forms;

/// <summary>
/// The main window's splitters (sidebar and bottom panel). SplitterToggle registers each one with
/// a picture box that collapses and restores it. The window gives them a transparent background.
/// </summary>
internal sealed class ButtonStrip : Splitter
{
    public ButtonStrip()
    {
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
    }
}
