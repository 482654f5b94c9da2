/*
 * Keeps one preview window for a staff entry inside the main form, held in a static field and
 * created on demand. The window is restored to the last position it was moved to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SOLMERENRoster.Properties;

internal static class PreviewManager
{
    static PreviewWindow previewWindow;
    static Point lastLocation;
    public static Point GetLastPreviewLocation()
    {
        return lastLocation;
    }

    public static void SetLastPreviewLocation(Point location)
    {
        lastLocation = location;
    }

    public static void ShowPreview(StaffRoster employee)
    {
        if (!Settings.Default.ShowAvPreview)
            return;
        MainForm mainForm = MainForm.GetInstance();
        if (employee == null)
            return;
        // A new window is built when none exists or when its hlg() differs from the document's
        // selected entry; otherwise the existing one is reused through hlj().
        if (previewWindow == null)
        {
            previewWindow = new PreviewWindow(employee, MainForm.GetCurrentDocument().GetSelectedEntry());
            mainForm.Controls.Add(previewWindow);
            previewWindow.LocationChanged += new EventHandler(OnPreviewLocationChanged);
        }
        else if (previewWindow.hlg() != MainForm.GetCurrentDocument().GetSelectedEntry())
        {
            ClosePreview();
            previewWindow = new PreviewWindow(employee, MainForm.GetCurrentDocument().GetSelectedEntry());
            mainForm.Controls.Add(previewWindow);
            previewWindow.LocationChanged += new EventHandler(OnPreviewLocationChanged);
        }
        else
        {
            previewWindow.hlj(employee);
            previewWindow.Show();
        }
        // (0, 0) counts as no saved position, so the window starts 5 pixels from the left and 40
        // above the bottom. Setting Location fires OnPreviewLocationChanged, which saves that
        // spot.
        if (GetLastPreviewLocation().X == 0 && GetLastPreviewLocation().Y == 0)
            previewWindow.Location = new Point(5, mainForm.Height - previewWindow.Height - 40);
        else
            previewWindow.Location = GetLastPreviewLocation();
        previewWindow.BringToFront();
    }

    public static void HidePreview()
    {
        if (previewWindow != null)
            previewWindow.Hide();
    }

    /// <summary>
    /// Unlike HidePreview, this disposes the window and clears the field, so the next ShowPreview
    /// builds a new one.
    /// </summary>
    public static void ClosePreview()
    {
        if (previewWindow != null)
        {
            previewWindow.LocationChanged -= new EventHandler(OnPreviewLocationChanged);
            previewWindow.Dispose();
            previewWindow = null;
        }
    }

    private static void OnPreviewLocationChanged(object sender, EventArgs e)
    {
        SetLastPreviewLocation(previewWindow.Location);
    }
}
