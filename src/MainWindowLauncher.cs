/*
 * Keeps at most one report window open. Open builds a ReportForm.ReportState from its arguments,
 * creates the form on first use at the remembered size, loads the report and brings the window
 * forward. Closing the form clears the reference, so the next Open creates a fresh window.
 * SizeChanged keeps the last size for that next window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

static class MainWindowLauncher
{
    private static ReportForm reportForm;
    /// <summary>
    /// Starts at 1024 by 600 and is updated on every resize, so a new window opens at the size the
    /// previous one last had.
    /// </summary>
    private static int lastWidth = 1024;
    private static int lastHeight = 600;

    public static void Open(RosterGroup group, ReportRequest request, ReportKind kind, ViewKind view)
    {
        try
        {
            ReportForm.ReportState state = new ReportForm.ReportState();
            state.SetReport(group);
            state.SetOptions(request);
            state.SetView(view);
            state.SetFilter(kind);

            if (reportForm == null)
            {
                ReportForm form = new ReportForm();
                form.Size = new Size(lastWidth, lastHeight);
                reportForm = form;
                reportForm.SizeChanged += OnReportSizeChanged;
                reportForm.FormClosed += OnReportClosed;
            }

            reportForm.SetReportState(state);
            // Loads nothing when group is null. The form is still shown with the state set above.
            Update(group, request, kind, view);
            reportForm.Show();
            reportForm.BringToFront();
        }
        catch (Exception ex)
        {
            ErrorLog.LogException(ex);
            // Clearing the reference makes the next Open build a new form instead of reusing this
            // one.
            reportForm = null;
            // Every exception is logged, but the warning appears only for those ErrorReporter does
            // not mark as ignorable.
            if (!ErrorReporter.ShouldIgnoreError(ex))
            {
                MessageDialogs.ShowWarningFormatted(ResourceStrings.grv(2000291061), new string[] { ResourceStrings.grv(2000336770) });
            }
        }
    }

    public static void Update(RosterGroup group, ReportRequest request, ReportKind kind, ViewKind view)
    {
        if (reportForm != null && group != null)
        {
            reportForm.LoadReport(group, request, kind, view);
        }
    }

    private static void OnReportSizeChanged(object sender, EventArgs e)
    {
        Form form = (Form)sender;
        lastWidth = form.Width;
        lastHeight = form.Height;
    }

    private static void OnReportClosed(object sender, FormClosedEventArgs e)
    {
        reportForm = null;
    }
}
