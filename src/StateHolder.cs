using System;

/// <summary>
/// One occurrence of an appointment: the appointment and the date it falls on
/// (ScheduleReport.ExpandOccurrences).
/// </summary>
internal sealed class StateHolder
{
    private readonly Appointment appointment;
    private readonly DateTime date;

    public StateHolder(Appointment appointment, DateTime date)
    {
        this.appointment = appointment;
        this.date = date;
    }
}
