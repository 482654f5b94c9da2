using System.Windows.Forms;

/// <summary>
/// A dialog page or editor panel that checks its own inputs (version B calls it IRecordEditor).
/// ValidatedUserControl hooks each input's Validating event to ValidateControl, and
/// ControlValidation runs the checks over a list of inputs.
/// </summary>
internal interface IFormHost
{
    /// <summary>Whether the input is valid; message is empty when it is.</summary>
    bool ValidateControl(Control control, out string message);

    /// <summary>Shows the message of an input that failed its check.</summary>
    void ShowInfo(string message);

    /// <summary>Clears what ShowInfo showed, once every input passes.</summary>
    void ResetState();
}
