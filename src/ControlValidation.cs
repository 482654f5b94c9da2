/*
 * Runs an editor's per-control validation over a sequence of controls, stopping at the first
 * control that fails and reporting its message; the two methods differ only in how they report and
 * in what they do after full success.
 */
using System.Collections.Generic;
using System.Windows.Forms;

static class ControlValidation
{
    /// <summary>
    /// Shows the first failing control's message as a warning dialog and returns false without
    /// checking later controls; an empty sequence returns true.
    /// </summary>
    public static bool ValidateControls(IFormHost editor, IEnumerable<Control> controls)
    {
        foreach (Control control in controls)
        {
            string message;
            if (!editor.ValidateControl(control, out message))
            {
                MessageDialogs.ShowWarning(message);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Reports a failure through the editor itself instead of a dialog, and only when every control
    /// passes calls ResetState before returning true.
    /// </summary>
    public static bool ApplyControls(IFormHost editor, IEnumerable<Control> controls)
    {
        foreach (Control control in controls)
        {
            string message;
            if (!editor.ValidateControl(control, out message))
            {
                editor.ShowInfo(message);
                return false;
            }
        }
        editor.ResetState();
        return true;
    }
}
