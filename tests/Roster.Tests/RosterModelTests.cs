using System;
using System.Drawing;
using System.Linq;
using SOLMERENRoster;
using SOLMERENRoster.Properties;
using Xunit;

/// <summary>
/// Tests that share static state: CommandHistory.GetInstance(), Settings.Default, DataAccess,
/// ServiceLocator, MainForm.GetInstance().
/// </summary>
[CollectionDefinition("Shared statics", DisableParallelization = true)]
public class SharedStatics
{
}

/// <summary>
/// A new document as File > New makes it, with a 09:00-17:00 shift type (30 minutes' break) and an
/// employee paid 20 an hour; a week's period, the employee in it, a shift on its Monday and the
/// employee on that shift, each through its command.
/// </summary>
internal sealed class TestRoster
{
    public static readonly DateTime Monday = new DateTime(2024, 1, 1);
    public Document2 Document;
    public TimeBlock Day;
    public ReportFilter Ann;
    public RosterGroup Week;
    public WorkspaceSession Session;
    public Booking2 Shift;

    public static DateTime[] Dates(DateTime first)
    {
        return Enumerable.Range(0, 7).Select(i => first.AddDays(i)).ToArray();
    }

    public TestRoster()
    {
        var history = CommandHistory.GetInstance();
        Document = new Document2(AccountStatus.None, true);
        SheetExporter.WriteHeaders(Document.GetSettings());
        history.Execute(new EntryEditCommand("D", "Day", new TimeWindow(Monday, 9, 0, 17, 0), Color.Blue, null, null, 30, null, null, false, 0, Document));
        Day = Document.GetTimeBlocks().Single();
        var addEmployee = new AddShiftCommand("Ann", "Smith", "ann", Document.GetDefaultSlot(), 1, false, true, null, 20m, "", "", "", null, null, null, Document);
        history.Execute(addEmployee);
        Ann = addEmployee.GetShiftData();

        history.Execute(new ScheduleTask("W1", Monday, 7, false, false, null, Dates(Monday), false, false, false, false, false, Document));
        Week = Document.GetGroups().Single();
        Document.SetCurrentGroup(Week);
        history.Execute(new ActivationSession(Ann, Week, true));
        Session = Week.GetEntries().Single();
        DayRecord monday = Week.GetFirstShift();
        MessageDispatch.ReportItem(new Booking2("Morning", monday, new TimeWindow(Monday, 9, 0, 17, 0), Day, null));
        Shift = monday.GetActiveEntries().Single();
        history.Execute(new AssignmentCommand(Shift, null, Session, new TimeWindow(Monday, 9, 0, 17, 0)));
    }
}

[Collection("Shared statics")]
public class RosterModelTests : IDisposable
{
    private static readonly DateTime Monday = TestRoster.Monday;
    private readonly CommandHistory history = CommandHistory.GetInstance();

    public RosterModelTests()
    {
        history.Clear();
    }

    public void Dispose()
    {
        history.Clear();
    }

    /// <summary>
    /// What MainForm.RefreshSummary shows for a period: the total pay and hours, the count (sum of
    /// the components' counts) and the warnings (the components that are not dummies).
    /// </summary>
    private static void AssertSummary(RosterGroup group, decimal pay, float hours, uint count, params Type[] warnings)
    {
        float totalHours;
        Assert.Equal(pay, PayCalculator.CalculateTotalPay(group, out totalHours));
        Assert.Equal(hours, totalHours);
        var components = RosterComponentFactory.CreateComponents(group, null);
        Assert.Equal(count, (uint)components.Sum(component => component.GetCount()));
        Assert.Equal(warnings, components.Where(component => !component.IsDummy()).Select(component => component.GetType()));
    }

    [Fact]
    public void NewRosterTakesAPeriodAShiftAndAnAssignmentWithUndoRedoAndSummary()
    {
        var r = new TestRoster();
        Assert.Same(r.Week, r.Document.GetCurrentGroup());
        Assert.Equal(TestRoster.Dates(Monday), r.Week.GetShifts().Select(d => d.GetDate()));
        Assert.Same(r.Session, Assert.Single(r.Shift.GetEntries()));
        Assert.Same(r.Shift, Assert.Single(r.Session.GetItems()));
        Assert.Same(r.Day, r.Shift.GetStyle());
        // 8 hours less the 30-minute break at 20 an hour; 35 hours are required, 27.5 are missing.
        AssertSummary(r.Week, 150m, 7.5f, 27, typeof(ValidationCheck));

        history.Undo(1);
        Assert.Empty(r.Shift.GetEntries());
        Assert.Empty(r.Session.GetItems());
        // The undone step waits for redo (its name is a hidden string, blank here).
        Assert.NotNull(history.GetRedoName());
        // The empty shift fails its staffing checks: one person wanted (weight 5), one at the
        // default slot's level (weight 10).
        AssertSummary(r.Week, 0m, 0f, 50, typeof(RemainingQuota), typeof(QueueWaitEstimator), typeof(ValidationCheck));

        history.Undo(1);
        Assert.Empty(r.Week.GetFirstShift().GetActiveEntries());

        history.Redo(2);
        Assert.Same(r.Shift, r.Week.GetFirstShift().GetActiveEntries().Single());
        Assert.Same(r.Session, Assert.Single(r.Shift.GetEntries()));
        Assert.False(history.HasRedo());
        AssertSummary(r.Week, 150m, 7.5f, 27, typeof(ValidationCheck));

        // Creating a period cannot be undone, so it empties the history.
        var copy = new ScheduleTask("W2", Monday.AddDays(7), 7, false, false, r.Week, TestRoster.Dates(Monday.AddDays(7)), true, false, true, true, false, r.Document);
        history.Execute(copy);
        Assert.False(history.HasUndo());
        RosterGroup second = r.Document.GetGroups().Single(g => g != r.Week);
        Assert.Equal(TestRoster.Dates(Monday.AddDays(7)), second.GetShifts().Select(d => d.GetDate()));
        Booking2 copied = second.GetFirstShift().GetActiveEntries().Single();
        Assert.NotSame(r.Shift, copied);
        Assert.Equal(new DateTime(2024, 1, 8, 9, 0, 0), copied.GetPeriod().GetStart());
        WorkspaceSession copiedSession = second.GetEntries().Single();
        Assert.Same(r.Ann, copiedSession.GetOwner());
        Assert.Same(copiedSession, Assert.Single(copied.GetEntries()));
        Assert.Empty(copy.GetEntries());
        AssertSummary(second, 150m, 7.5f, 27, typeof(ValidationCheck));
    }

    [Fact]
    public void CopyingAPeriodTakesItsEmployeesAndTheirShiftsOnlyWhenAsked()
    {
        var r = new TestRoster();
        var withEmployees = new ScheduleTask("W2", Monday.AddDays(7), 7, false, false, r.Week, TestRoster.Dates(Monday.AddDays(7)), true, false, true, false, false, r.Document);
        history.Execute(withEmployees);
        RosterGroup second = withEmployees.GetSchedule();
        Assert.Same(r.Ann, second.GetEntries().Single().GetOwner());
        Assert.Empty(second.GetFirstShift().GetActiveEntries().Single().GetEntries());

        var withoutEmployees = new ScheduleTask("W3", Monday.AddDays(14), 7, false, false, r.Week, TestRoster.Dates(Monday.AddDays(14)), true, false, false, true, false, r.Document);
        history.Execute(withoutEmployees);
        RosterGroup third = withoutEmployees.GetSchedule();
        Assert.Equal(3, r.Document.GetGroups().Length);
        Assert.Empty(third.GetEntries());
        Assert.Equal("Morning", third.GetFirstShift().GetActiveEntries().Single().GetTitle());
        Assert.All(third.GetShifts().Skip(1), d => Assert.Empty(d.GetActiveEntries()));
        AssertSummary(third, 0m, 0f, 15, typeof(RemainingQuota), typeof(QueueWaitEstimator));
    }

    [Fact]
    public void AssignmentWidensTheDayUndoNarrowsItAndRefusalsChangeNothing()
    {
        var r = new TestRoster();
        DayRecord tuesday = r.Week.GetShifts()[1];
        TimeWindow early = new TimeWindow(tuesday.GetDate(), 6, 0, 14, 0);
        MessageDispatch.ReportItem(new Booking2("Early", tuesday, early, r.Day, null));
        Booking2 earlyShift = tuesday.GetActiveEntries().Single();
        // The document's working hours, 08:00-23:59, are the employee's day until a shift starts earlier.
        Assert.Equal(new TimeWindow(tuesday.GetDate(), 8, 0, 23, 59), r.Session.GetOwnerSchema().GetTimeWindow(tuesday));
        history.Execute(new AssignmentCommand(earlyShift, null, r.Session, early));
        Assert.Equal(new TimeWindow(tuesday.GetDate(), 6, 0, 23, 59), r.Session.GetOwnerSchema().GetTimeWindow(tuesday));
        AssertSummary(r.Week, 300m, 15f, 20, typeof(ValidationCheck));

        history.Undo(1);
        Assert.Equal(new TimeWindow(tuesday.GetDate(), 8, 0, 23, 59), r.Session.GetOwnerSchema().GetTimeWindow(tuesday));
        Assert.Empty(earlyShift.GetEntries());

        // A window outside the shift's hours is refused when the command is made.
        Assert.Throws<ArgumentException>(() => new AssignmentCommand(earlyShift, null, r.Session, new TimeWindow(tuesday.GetDate(), 5, 0, 14, 0)));
        // A locked shift refuses when the command runs, and the history keeps its redo step.
        earlyShift.SetLocked(true);
        Assert.Throws<InvalidOperationException>(() => history.Execute(new AssignmentCommand(earlyShift, null, r.Session, early)));
        Assert.Empty(earlyShift.GetEntries());
        Assert.True(history.HasRedo());
    }
}
