/*
 * Drives a fixed sequence of modal screens, with the current screen, an active flag and the next
 * move held in static fields. AdvanceState and StepBack set pendingStep to Close, move
 * currentState one step, show that screen's dialog, and then call RunPendingStep. RunPendingStep
 * reads whatever pendingStep holds once the dialog has closed: Next and Back start another step,
 * Restart resets the session, and Close runs ConfirmExit. Both ResetSession and ConfirmExit return
 * the state to None.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// This class handles the switching between screens.
/// </summary>
static partial class AppState {
    private static bool isActive;
    private static DiagnosticLevel currentState;
    /// <summary>
    /// RunPendingStep reads this after each modal dialog returns, so its value at that moment
    /// decides the next screen.
    /// </summary>
    private static AppCommand pendingStep;

    /// <summary>
    /// Accessor for the isActive flag.
    /// </summary>
    /// <returns>The isActive flag.</returns>
    public static bool GetIsActive() {
        return isActive;
    }

    /// <summary>
    /// Sets the isActive flag.
    /// </summary>
    /// <param name="active"></param>
    public static void SetIsActive(bool active) {
        isActive = active;
    }

    /// <summary>
    /// Accessor for the currentState property.
    /// </summary>
    /// <returns>The currentState property.</returns>
    public static DiagnosticLevel GetState() {
        return currentState;
    }

    /// <summary>
    /// Sets the currentState.
    /// </summary>
    /// <param name="state">Enum identifying the current screen.</param>
    public static void SetState(DiagnosticLevel state) {
        currentState = state;
    }

    /// <summary>
    /// Determines if the last screen has been reached.
    /// </summary>
    /// <returns>True if the current screen is the last one.</returns>
    public static bool IsFinished()
    {
        return GetState() == DiagnosticLevel.Finished;
    }

    public static AppCommand GetPendingStep() {
        return pendingStep;
    }

    public static void SetPendingStep(AppCommand step) {
        pendingStep = step;
    }

    private static Document2 GetCurrentDocument() {
        return MainForm.GetCurrentDocument();
    }

    /// <summary>
    /// Switches forward to the next screen.
    /// </summary>
    public static void AdvanceState() {
        // Close is the default. If it is still set when the dialog returns, the flow ends in
        // ConfirmExit.
        SetPendingStep(AppCommand.Close);
        // The state is set before the dialog opens, so code running while the dialog is up sees
        // the new screen in GetState. Assignments and Finished both fall to default: Assignments
        // moves on to Finished, and Finished stays Finished and shows the dialog again.
        switch (currentState) {
            case DiagnosticLevel.None:
                SetState(DiagnosticLevel.Introduction);
                using (ErrorDialog dialog = new ErrorDialog())
                    dialog.ShowWindowDialog();
                break;
            case DiagnosticLevel.Introduction:
                SetState(DiagnosticLevel.Schedule);
                using (ScheduleDialog dialog = new ScheduleDialog())
                    dialog.ShowWindowDialog();
                break;
            case DiagnosticLevel.Schedule:
                SetState(DiagnosticLevel.Configuration);
                using (ConfigurationForm dialog = new ConfigurationForm())
                    dialog.ShowWindowDialog();
                break;
            case DiagnosticLevel.Configuration:
                SetState(DiagnosticLevel.Records);
                using (RecordEditorForm dialog = new RecordEditorForm(true))
                    dialog.ShowWindowDialog();
                break;
            case DiagnosticLevel.Records:
                SetState(DiagnosticLevel.Assignments);
                // Needs a current document with a current group. A null anywhere in this chain
                // throws before the dialog opens, after the state has already changed.
                using (AssignmentForm dialog = new AssignmentForm(GetCurrentDocument().GetCurrentGroup().GetFirstShift(), null))
                    dialog.ShowWindowDialog();
                break;
            default:
                SetState(DiagnosticLevel.Finished);
                using (ErrorDialog dialog = new ErrorDialog())
                    dialog.ShowWindowDialog();
                break;
        }
        // Next and Back re-enter AdvanceState or StepBack from here, so each further screen adds a
        // call level instead of returning first.
        RunPendingStep();
    }

    /// <summary>
    /// Switches back to the previous screen.
    /// </summary>
    public static void StepBack() {
        SetPendingStep(AppCommand.Close);
        // Only Records, Assignments and Finished have a previous screen. Any other state shows
        // nothing and goes straight to the pending step, which is Close.
        switch (currentState) {
            case DiagnosticLevel.Records:
                SetState(DiagnosticLevel.Configuration);
                using (ConfigurationForm dialog = new ConfigurationForm())
                    dialog.ShowWindowDialog();
                break;
            case DiagnosticLevel.Assignments:
                SetState(DiagnosticLevel.Records);
                using (RecordEditorForm dialog = new RecordEditorForm(true))
                    dialog.ShowWindowDialog();
                break;
            case DiagnosticLevel.Finished:
                SetState(DiagnosticLevel.Assignments);
                using (AssignmentForm dialog = new AssignmentForm(GetCurrentDocument().GetCurrentGroup().GetFirstShift(), null))
                    dialog.ShowWindowDialog();
                break;
            default:
                break;
        }
        RunPendingStep();
    }

    public static void ResetSession() {
        SetIsActive(false);
        SetState(DiagnosticLevel.None);
        // Unlike ConfirmExit, this asks nothing and leaves the document open.
        MainForm.GetInstance().GetToolbars().RefreshMenusAndToolbar();
    }

    public static void ConfirmExit() {
        // Enum values are compared by their numbers, so the prompt appears only for states
        // declared after Schedule. On No, the modified flag is cleared before the document is
        // closed.
        if (GetState() > DiagnosticLevel.Schedule && MessageDialogs.ConfirmWarning(ResourceStrings.grv(2000417836), new string[0]) == DialogResult.No) {
            GetCurrentDocument().SetModified(false);
            MainForm.GetInstance().TryCloseDocument();
        }
        // The menus are refreshed before the flag and state are reset, so the refresh still sees
        // the screen being left.
        MainForm.GetInstance().GetToolbars().RefreshMenusAndToolbar();
        SetIsActive(false);
        SetState(DiagnosticLevel.None);
    }

    private static void RunPendingStep() {
        // Any other value does nothing, which leaves the state at the screen just shown.
        switch (GetPendingStep()) {
            case AppCommand.Next:
                AdvanceState();
                break;
            case AppCommand.Back:
                StepBack();
                break;
            case AppCommand.Restart:
                ResetSession();
                break;
            case AppCommand.Close:
                ConfirmExit();
                break;
            default:
                break;
        }
    }
}
