using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Closes the secondary windows that show the current document's data (such as the report
/// window) when the document is closed or the main window is refreshed.
/// </summary>
internal static class WindowManager
{
    /// <summary>
    /// Closes every open window of this thread except the main window and modal dialogs, which
    /// close themselves. The list is copied first, as closing a form removes it from OpenForms.
    /// </summary>
    public static void CloseAll()
    {
        List<Form> forms = new List<Form>();
        foreach (Form form in Application.OpenForms)
        {
            forms.Add(form);
        }
        foreach (Form form in forms)
        {
            if (form != MainForm.GetInstance() && !form.Modal && !form.InvokeRequired && !form.IsDisposed)
            {
                form.Close();
            }
        }
    }
}
