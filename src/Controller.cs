/// <summary>
/// The dialog that hosts an employee's record and bookings tabs (RecordEditForm, BookingForm): it
/// knows the record, the schedule period and the document being edited, holds the change set the
/// tabs run their edits into, and collects the change flags that enable its Apply button.
/// Implemented by DerivedStore, ItemEditorForm2 and RecordEditorForm.
/// </summary>
internal interface Controller
{
    ReportFilter CurrentItem();
    ReportFilter GetCurrentRecord();
    RosterGroup Schedule();
    RosterGroup GetWorkspace();
    Document2 Host();
    Document2 GetDocument();

    /// <summary>The change set the tabs run their edits into.</summary>
    ItemSource GetCommandProcessor();

    void AddPendingChanges(ChangeKind kind, ButtonState state);
    void MarkChanged(ChangeKind kind, ButtonState state);
}
