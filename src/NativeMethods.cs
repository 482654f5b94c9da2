using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// SendMessage for the scroll messages the board sends while a drag nears its edge (WM_VSCROLL,
/// WM_HSCROLL with SB_LINEUP or SB_LINEDOWN). user32 is absent under Mono, so the scroll is done on
/// the control itself: one line is 16 pixels.
/// </summary>
internal static class NativeMethods
{
    public static IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
    {
        ScrollableControl control = Control.FromHandle(hWnd) as ScrollableControl;
        if (control != null)
        {
            int step = wParam.ToInt32() == 1 ? 16 : -16;
            Point position = control.AutoScrollPosition;
            // The getter returns negative offsets and the setter takes positive ones.
            control.AutoScrollPosition = msg == 0x0115 ? new Point(-position.X, -position.Y + step) : new Point(-position.X + step, -position.Y);
        }
        return IntPtr.Zero;
    }
}
