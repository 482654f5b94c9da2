/*
 * Drives a multi-step modal workflow through a fixed sequence of states. Each move resets the
 * pending step to Cancel, sets the next state and shows that state's dialog; once the dialog
 * closes, ProcessStep acts on the step then set, calling AdvanceStep or RetreatStep again, so a
 * whole run unfolds as nested calls. If the step is left at Cancel the workflow is cancelled, and
 * Finish resets it.
 */
using System.Windows.Forms;

using SOLMERENRoster.Properties;

static partial class WorkflowController
{
static bool running = false;
static Severity state = Severity.NotStarted;
static FlowStep step = FlowStep.Cancel;
public static bool GetRunning() { return running; }
public static void SetRunning(bool value) { running = value; }
public static Severity GetState() { return state; }
public static void SetState(Severity value) { state = value; }
public static bool IsFinished() { return GetState() == Severity.Finished; }
public static FlowStep GetStep() { return step; }
public static void SetStep(FlowStep value) { step = value; }
static EntityCatalog GetCatalog() { return MainForm.GetCurrentDocument(); }

public static void AdvanceStep()
{
// Cancel is the default, so closing a dialog without choosing a step cancels the workflow.
SetStep(FlowStep.Cancel);
if (GetState() == Severity.NotStarted)
{
SetState(Severity.Blank);
using (var move = new BlankForm()) { move.ShowHostDialog(); }
}
else if (GetState() == Severity.Blank)
{
SetState(Severity.Load);
using (var availabilities = new LoadStep()) { availabilities.ShowHostDialog(); }
}
else if (GetState() == Severity.Load)
{
SetState(Severity.Items);
using (var skills = new ItemsTabForm()) { skills.ShowHostDialog(); }
}
else if (GetState() == Severity.Items)
{
SetState(Severity.Loading);
using (var forecast = new LoadingScope(true)) { forecast.ShowHostDialog(); }
}
else if (GetState() == Severity.Loading)
{
SetState(Severity.Entry);
using (var hints = new EntryForm(GetCatalog().GetSelectedEntry().GetKey())) { hints.ShowHostDialog(); }
}
else
{
// Entry and any later state both lead to Finished.
SetState(Severity.Finished);
using (var move = new BlankForm()) { move.ShowHostDialog(); }
}
ProcessStep();
}
public static void RetreatStep()
{
SetStep(FlowStep.Cancel);
// Retreating is defined only from Loading, Entry and Finished; from other states no dialog is
// shown and the Cancel step then cancels the workflow.
if (GetState() == Severity.Loading)
{
SetState(Severity.Items);
using (var skills = new ItemsTabForm()) { skills.ShowHostDialog(); }
}
else if (GetState() == Severity.Entry)
{
SetState(Severity.Loading);
using (var forecast = new LoadingScope(true)) { forecast.ShowHostDialog(); }
}
else if (GetState() == Severity.Finished)
{
SetState(Severity.Entry);
using (var hints = new EntryForm(GetCatalog().GetSelectedEntry().GetKey())) { hints.ShowHostDialog(); }
}
ProcessStep();
}
public static void Reset()
{
SetRunning(false);
SetState(Severity.NotStarted);
}
public static void CancelWorkflow()
{
// States are compared by enum order, so the confirmation is asked only past Load; answering No
// clears read-only and closes the current document.
if (GetState() > Severity.Load)
{
if (MessageDialogs.ConfirmFormatted(Strings.Get(607514228), new string[0]) == DialogResult.No)
{ GetCatalog().SetReadOnly(false); MainForm.GetInstance().CloseDocument(); }
}
SetRunning(false);
SetState(Severity.NotStarted);
}
static void ProcessStep()
{
if (GetStep() == FlowStep.Next) AdvanceStep();
else if (GetStep() == FlowStep.Previous) RetreatStep();
else if (GetStep() == FlowStep.Finish) Reset();
else if (GetStep() == FlowStep.Cancel) CancelWorkflow();
}
}
