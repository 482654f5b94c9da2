using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SOLMERENRoster;
using Xunit;

/// <summary>
/// Dialogs of the jobs as their host window (RosterDialog) shows them, laid out from their .resx
/// files: each visible control of the page lies inside the window and clear of its visible
/// siblings, and the OK button shows.
/// </summary>
[Collection("Shared statics")]
public class DialogLayoutTests : IDisposable
{
    public DialogLayoutTests()
    {
        MappingConfig.RegisterMappings();
        MainForm.SetCurrentDocument(new TestRoster().Document);
    }

    public void Dispose()
    {
        MainForm.SetCurrentDocument(null);
        CommandHistory.GetInstance().Clear();
    }

    /// <summary>
    /// The faults found once the window shows, which then closes it.
    /// </summary>
    private static List<string> LayoutFaults(ValidatedUserControl page)
    {
        List<string> faults = new List<string>();
        RosterDialog window = page.GetWindow();
        window.Shown += (sender, e) =>
        {
            Application.DoEvents();
            Rectangle client = window.RectangleToScreen(window.ClientRectangle);
            CheckChildren(page, client, faults);
            // The export dialog hides OK and makes its own button the window's accept button.
            Button ok = (Button)window.AcceptButton;
            if (!ok.Visible || !client.Contains(ok.Parent.RectangleToScreen(ok.Bounds)))
                faults.Add("OK hidden");
            window.BeginInvoke((Action)window.Close);
        };
        using (page)
        {
            page.ShowWindowDialog();
        }
        return faults;
    }

    /// <summary>
    /// Goes into the containers the designer code fills; the parts of a composite control (a
    /// combo box's edit box, say) are its own business.
    /// </summary>
    private static void CheckChildren(Control parent, Rectangle client, List<string> faults)
    {
        Control[] shown = parent.Controls.Cast<Control>().Where(control => control.Visible && control.Width > 0 && control.Height > 0).ToArray();
        for (int i = 0; i < shown.Length; i++)
        {
            if (!client.Contains(parent.RectangleToScreen(shown[i].Bounds)))
                faults.Add(shown[i].Name + " outside the window");
            for (int j = i + 1; j < shown.Length; j++)
            {
                if (shown[i].Bounds.IntersectsWith(shown[j].Bounds))
                    faults.Add(shown[i].Name + " overlaps " + shown[j].Name);
            }
            if (shown[i] is GroupBox || shown[i] is Panel || shown[i] is UserControl || shown[i] is TabControl)
                CheckChildren(shown[i], client, faults);
        }
    }

    [Fact]
    public void ScheduleAndLocationDialogsShowTheirControlsApartInsideTheWindowWithOk()
    {
        Assert.Empty(LayoutFaults(new ScheduleDialog()));
        Assert.Empty(LayoutFaults(new ContactEditForm()));
    }

    /// <summary>
    /// Their resource names are hidden, so their controls are placed in code.
    /// </summary>
    [Fact]
    public void ShiftEmployeesAndExportDialogsShowTheirControlsApartInsideTheWindowWithOk()
    {
        Assert.Empty(LayoutFaults(new AssignmentForm(MainForm.GetCurrentDocument().GetCurrentGroup().GetFirstShift(), null)));
        Assert.Empty(LayoutFaults(new RecordEditorForm(false)));
        Assert.Empty(LayoutFaults(new WelvaLin.SOLMERENRoster.ExportDialog()));
    }
}
