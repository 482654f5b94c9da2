using System.Windows.Forms;

/// <summary>
/// Version A's board panel: TimelineView's scrolling board and the base of its DropTarget day
/// rows. (TimelinePanel.cs holds version B's class of the same name, left out of the build.)
/// </summary>
internal class TimelinePanel : Panel
{
    /// <summary>
    /// The board and its rows hold many child controls and are repainted while scrolling and
    /// dragging, so they paint double-buffered.
    /// </summary>
    public TimelinePanel()
    {
        DoubleBuffered = true;
    }
}
