/*
 * A reversible command that switches the context's solver. The constructor records the previous
 * and required solver IDs, builds the command's name from a localized label for the required
 * solver, and marks the context modified. OnBegin applies the required solver and OnEnd restores
 * the previous one; each sets isActive to match and returns 0.
 */
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Represents a reversible change of the solver used by the current context
/// </summary>
internal sealed class StateTransition : ProcessorBase
{
    //the solver before the change
    private EmployeeSortOrder previousSolverID;

    //the solver after the change
    private EmployeeSortOrder requiredSolverID;

    public StateTransition(EmployeeSortOrder previousSolverID, EmployeeSortOrder requiredSolverID)
    {
        this.previousSolverID = previousSolverID;
        this.requiredSolverID = requiredSolverID;

        string message = null;

        // Only LAHC, ACO and MSH have a label here; any other solver leaves message null when it
        // is formatted into the name.
        switch (requiredSolverID)
        {
            case EmployeeSortOrder.LAHC:
            message = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000338576), new string[0]);
            break;
            case EmployeeSortOrder.ACO:
            message = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000338562), new string[0]);
            break;
            case EmployeeSortOrder.MSH:
            message = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000338572), new string[0]);
            break;
        }

        this.name = FormatText(ResourceStrings.GetString(2000338622), new string[] { message });
        this.enabled = false;
        // The context is flagged as modified as soon as the command is constructed, before OnBegin
        // runs.
        this.context.SetModified(true);
    }

	protected override int OnBegin()
	{
        this.context.SetSolverID(new EmployeeSortOrder?(this.requiredSolverID));
        this.isActive = true;
        return 0;
	}

    protected override int OnEnd()
    {
        this.context.SetSolverID(new EmployeeSortOrder?(this.previousSolverID));
        this.isActive = false;
        return 0;
    }
}
