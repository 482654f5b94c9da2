/*
 * Applies a list of appointments to a document as one undoable step: OnBegin adds each appointment
 * and sets isActive, and OnEnd removes the same appointments and clears it.
 */
using System.Collections.Generic;

internal sealed class BatchOperation : ProcessorBase
{
    private List<Appointment> appointments;

    private Document2 document;

    public BatchOperation(List<Appointment> items, Document2 target)
    {
        appointments = items;
        enabled = false;
        document = target;

        // The title is read only when the list holds exactly one appointment, so an empty or
        // longer list gets the generic text without indexing into it.
        name = items.Count == 1 ? FormatText(ResourceStrings.GetString(2000335598), appointments[0].GetTitle()) : FormatText(ResourceStrings.GetString(2000335384));

        context.SetModified(true);
    }

    protected override int OnBegin()
    {
        foreach (Appointment appointment in appointments)
        {
            document.AddAppointment(appointment);
        }

        isActive = true;

        return 0;
    }

    protected override int OnEnd()
    {
        foreach (Appointment appointment in appointments)
        {
            document.RemoveAppointment(appointment);
        }

        isActive = false;

        return 0;
    }
}
