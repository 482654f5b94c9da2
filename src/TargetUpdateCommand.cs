/*
 * Adds a new appointment to a document or edits an existing one as an undoable step. The
 * constructor prepares every value up front. For a new appointment it builds the object; for an
 * edit it keeps a snapshot of the current values and a copy of the requested ones. OnBegin applies
 * the change and OnEnd reverts it, and each sets isActive.
 */
using System;

/// <summary>
/// Undoable command that adds an appointment or changes an existing one.
/// </summary>
internal sealed class TargetUpdateCommand : ProcessorBase
{
    private Appointment appointment;
    private Appointment oldValues;
    private Appointment newValues;
    private Document2 document;
    private bool isNew;

    /// <summary>
    /// Initializes a new instance of the TargetUpdateCommand class.
    /// </summary>
    /// <param name="title">Title of the appointment.</param>
    /// <param name="description">Description of the appointment.</param>
    /// <param name="date">Date of the appointment.</param>
    /// <param name="existing">Appointment to change, or null to add a new one.</param>
    /// <param name="source">Appointment whose remaining values are taken over.</param>
    /// <param name="document">Document that holds the appointment.</param>
    public TargetUpdateCommand(string title, string description, DateTime date, Appointment existing, Appointment source, Document2 document)
    {
        // In both branches, title, description and date come from the parameters. Start and end
        // time, location, color and notes come from source, which must not be null.
        if (existing == null)
        {
            this.name = FormatText(ResourceStrings.GetString(2000336313), new string[] { title });
            this.isNew = true;
            // The created object is kept, so undo removes this same instance and redo adds it
            // again.
            Appointment created = new Appointment(title, description, date);
            created.SetStartTime(source.GetStartTime());
            created.SetEndTime(source.GetEndTime());
            created.SetLocation(source.GetLocation());
            created.SetColor(source.GetColor());
            created.SetNotes(source.GetNotes());
            this.appointment = created;
        }
        else
        {
            // The name text uses the current title of existing, not the new title passed in.
            this.name = FormatText(ResourceStrings.GetString(2000336299), new string[] { existing.GetTitle() });
            this.isNew = false;
            this.appointment = existing;
            // The old values go into a separate Appointment now, because OnBegin overwrites the
            // fields of existing in place and OnEnd needs them back.
            this.oldValues = new Appointment(existing.GetTitle(), existing.GetDescription(), existing.GetDate());
            this.oldValues.SetStartTime(existing.GetStartTime());
            this.oldValues.SetEndTime(existing.GetEndTime());
            this.oldValues.SetLocation(existing.GetLocation());
            this.oldValues.SetColor(existing.GetColor());
            this.oldValues.SetNotes(existing.GetNotes());
            this.newValues = new Appointment(title, description, date);
            this.newValues.SetStartTime(source.GetStartTime());
            this.newValues.SetEndTime(source.GetEndTime());
            this.newValues.SetLocation(source.GetLocation());
            this.newValues.SetColor(source.GetColor());
            this.newValues.SetNotes(source.GetNotes());
        }
        this.document = document;
        this.enabled = false;
        this.context.SetPending(true);
    }

    /// <summary>
    /// Execute an action.
    /// </summary>
    protected override int OnBegin()
    {
        // A new appointment is only inserted. An edit copies all eight fields from newValues and
        // marks the appointment modified.
        if (isNew == true)
            this.document.AddAppointment(appointment);
        else
        {
            this.appointment.SetTitle(this.newValues.GetTitle());
            this.appointment.SetDescription(this.newValues.GetDescription());
            this.appointment.SetDate(this.newValues.GetDate());
            this.appointment.SetStartTime(this.newValues.GetStartTime());
            this.appointment.SetEndTime(this.newValues.GetEndTime());
            this.appointment.SetLocation(this.newValues.GetLocation());
            this.appointment.SetColor(this.newValues.GetColor());
            this.appointment.SetNotes(this.newValues.GetNotes());
            this.appointment.SetModified(true);
        }
        isActive = true;
        return 0;
    }

    /// <summary>
    /// Undo an action.
    /// </summary>
    protected override int OnEnd()
    {
        // Undoing an edit restores the snapshot and still marks the appointment modified, just as
        // OnBegin does.
        if (isNew == true)
            this.document.RemoveAppointment(appointment);
        else
        {
            this.appointment.SetTitle(this.oldValues.GetTitle());
            this.appointment.SetDescription(this.oldValues.GetDescription());
            this.appointment.SetDate(this.oldValues.GetDate());
            this.appointment.SetStartTime(this.oldValues.GetStartTime());
            this.appointment.SetEndTime(this.oldValues.GetEndTime());
            this.appointment.SetLocation(this.oldValues.GetLocation());
            this.appointment.SetColor(this.oldValues.GetColor());
            this.appointment.SetNotes(this.oldValues.GetNotes());
            this.appointment.SetModified(true);
        }
        isActive = false;
        return 0;
    }

}
