using System;
using System.Collections.Generic;

/// <summary>
/// Undoable edit of an existing employee record (RecordEditForm); the new-record counterpart is
/// AddShiftCommand, which takes the same values in the same order. OnBegin writes the new values
/// into the record and OnEnd writes the old ones back. When the edit comes from the employee's
/// dialog in a schedule period, that period's bookings of the employee are redrawn.
/// </summary>
internal sealed class EditCommand : ProcessorBase
{
    private readonly ReportFilter record;
    private readonly ReportFilter original;
    private readonly ReportFilter updated;

    public EditCommand(ReportFilter record, WorkspaceSession session, string firstName, string lastName, string accountName, ColoredSlot slot, int modeOfPayment, bool archived, bool proRate, decimal? amount, decimal? classAmount, string keyFob, string permission, string email, byte[] photo, string notes, DateTime? joinDate, Document2 document)
    {
        this.record = record;
        // The same parameter order as AddShiftCommand, which is not ReportFilter's order.
        this.updated = new ReportFilter(firstName, lastName, accountName, proRate, amount, classAmount, archived, slot, modeOfPayment, keyFob, permission, email, photo);
        this.updated.SetNote(notes);
        this.updated.SetJoinDate(joinDate);
        this.original = new ReportFilter(record.GetTitle(), record.GetLastName(), record.GetOwnerName(), record.GetIsEnabled(), record.GetSalary(), record.GetHourlyRate(), record.IsFullTime(), record.GetKind(), record.GetPageSize(), record.GetKeyFob(), record.GetPermission(), record.GetEmail(), record.GetPhoto());
        this.original.SetNote(record.GetNote());
        this.original.SetJoinDate(record.GetJoinDate());
        this.context.SetModified(true);
        this.context.SetRefreshNeeded(true);
        if (session != null)
        {
            this.context.SetEntries(new List<Booking2>(session.GetItems()));
        }
    }

    protected override int OnBegin()
    {
        CopyValues(this.updated, this.record);
        this.isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        CopyValues(this.original, this.record);
        this.isActive = false;
        return 0;
    }

    private static void CopyValues(ReportFilter from, ReportFilter to)
    {
        to.SetTitle(from.GetTitle());
        to.SetLastName(from.GetLastName());
        to.SetOwnerName(from.GetOwnerName());
        to.SetIsEnabled(from.GetIsEnabled());
        to.SetSalary(from.GetSalary());
        to.SetHourlyRate(from.GetHourlyRate());
        to.SetIsFullTime(from.IsFullTime());
        to.SetKind(from.GetKind());
        to.SetPageSize(from.GetPageSize());
        to.SetKeyFob(from.GetKeyFob());
        to.SetPermission(from.GetPermission());
        to.SetEmail(from.GetEmail());
        to.SetPhoto(from.GetPhoto());
        to.SetNote(from.GetNote());
        to.SetJoinDate(from.GetJoinDate());
    }
}
