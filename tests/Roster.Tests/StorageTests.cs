using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using SOLMERENRoster;
using SOLMERENRoster.Properties;
using Xunit;

[Collection("Shared statics")]
public class StorageTests : IDisposable
{
    public StorageTests()
    {
        CommandHistory.GetInstance().Clear();
        MappingConfig.RegisterMappings();
    }

    public void Dispose()
    {
        CommandHistory.GetInstance().Clear();
    }

    private static string CreateRosterFile()
    {
        string folder = Path.Combine(Path.GetTempPath(), "RosterTests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string connectionString = "Data Source=" + Path.Combine(folder, "roster.sdf");
        using (var engine = new SqlCeEngine(connectionString))
        {
            engine.CreateDatabase();
        }
        using (var connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            DataAccess.CreateSchema(connection);
        }
        return connectionString;
    }

    [Fact]
    public void RosterRowsWrittenAsTheWritersDoOpenBackWithPeriodShiftEmployeeAndAssignment()
    {
        var roster = new TestRoster();
        Document2 document = roster.Document;
        string connectionString = CreateRosterFile();
        var writer = ServiceLocator.GetService().Resolve<DataService>();
        using (var connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            DataAccess.SetConnection(connection);
            try
            {
                // Each writer of these rows reads the row's stamp back with a hidden table and
                // column name, so the test makes the writer's own insert and keeps the id as it does.
                ColoredSlot zone = document.GetDefaultSlot();
                zone.SetId(DataAccess.InsertZone(zone.GetPrimaryText(), zone.GetSecondaryText(), zone.GetWeight(), zone.GetColor().ToArgb(), zone.GetGuid().ToString()));
                TimeBlock block = roster.Day;
                block.SetId(DataAccess.InsertPage(block.GetPrimaryText(), block.GetSecondaryText(), block.GetShift().GetStart(), block.GetShift().GetEnd(),
                    block.GetBarColor().ToArgb(), null, block.GetMinutes(), block.IsLocked(), block.GetRow(), block.GetGuid().ToString()));
                ReportFilter ann = roster.Ann;
                ann.SetId(DataAccess.InsertFilter(ann.GetTitle(), ann.GetLastName(), ann.GetOwnerName(), ann.GetIsEnabled(), ann.GetEmail(), ann.GetKeyFob(),
                    ann.GetPageSize(), ann.GetSalary(), ann.GetHourlyRate(), ann.GetKind().GetId(), 1, ann.GetPermission(), ann.GetPhoto(), ann.GetNote(), ann.GetJoinDate(), ann.GetRowGuid().ToString()));
                RosterGroup week = roster.Week;
                week.SetDatabaseId(DataAccess.InsertGroup(week.GetName(), week.IsTemplate(), week.GetDayCount(), week.GetCreatedDate(), week.GetFirstDate(), week.GetLastDate(), null, week.GetRowGuid().ToString()));
                foreach (DayRecord day in week.GetShiftList())
                {
                    day.SetStoredId(DataAccess.InsertDay(day.GetDate(), week.GetStoredId(), day.GetGuid().ToString()));
                }
                Booking2 shift = roster.Shift;
                shift.SetStoredId(DataAccess.InsertBooking(shift.GetTitle(), shift.GetPeriod().GetStart(), shift.GetPeriod().GetEnd(), shift.IsLocked(), null, shift.GetNotes(),
                    block.GetStoredId(), shift.GetSchedule().GetStoredId(), null, shift.GetGuid().ToString()));
                WorkspaceSession session = roster.Session;
                session.SetId(DataAccess.InsertSession(ann.GetId(), week.GetId(), session.IsLocked(), session.GetRowGuid().ToString()));
                // The zone keeps the shift type out; its links are written as the save does.
                zone.GetBlockedItems().Add(block);
                ServiceLocator.GetService().Resolve<ChangeNotifier>().LogRelationshipChanges(document, true);

                // The writers of the employee's days and assignments read no stamp and run as the save does.
                writer.SaveSessionLinks(document, true);
                writer.SyncBindingRecords(document, true);
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }

        // The open path: ImportService.LoadDocument reaches WriteDocument only through
        // DatabaseHelper, whose static constructor fails on the hidden default password.
        var opened = new Document2();
        var deployer = ServiceLocator.GetService().Resolve<ImportService>();
        typeof(DatabaseDeployer).GetMethod("WriteDocument", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(deployer, new object[] { opened, connectionString, "" });

        RosterGroup period = opened.GetCurrentGroup();
        Assert.Equal("W1", Assert.Single(opened.GetGroups()).GetName());
        Assert.Equal(TestRoster.Dates(TestRoster.Monday), period.GetShifts().Select(d => d.GetDate()));
        ReportFilter employee = Assert.Single(opened.GetReportFilters());
        Assert.Equal("ann", employee.GetOwnerName());
        Assert.Equal(20m, employee.GetHourlyRate());
        Booking2 loaded = Assert.Single(period.GetFirstShift().GetActiveEntries());
        Assert.Equal("Morning", loaded.GetTitle());
        Assert.Equal("D", loaded.GetStyle().GetPrimaryText());
        Assert.Same(loaded.GetStyle(), Assert.Single(opened.GetZones().Single(z => z.GetId() == document.GetDefaultSlot().GetId()).GetBlockedItems()));
        Assert.Empty(loaded.GetStyle().GetItems());
        WorkspaceSession member = Assert.Single(period.GetEntries());
        Assert.Same(employee, member.GetOwner());
        Assert.Same(member, Assert.Single(loaded.GetEntries()));
        Assert.True(member.GetOwnerSchema().IsAssigned(loaded));
        float hours;
        Assert.Equal(150m, PayCalculator.CalculateTotalPay(period, out hours));
    }

    [Fact]
    public void SaveRefusesAnOverlongPathBeforeTouchingAFile()
    {
        var roster = new TestRoster();
        string folder = Path.Combine(Path.GetTempPath(), "RosterTests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        var validator = ServiceLocator.GetService().Resolve<IRosterValidator>();

        ValidationReport report = validator.Save(roster.Document, Path.Combine(folder, new string('x', 260 - folder.Length) + ".sdf"), false);

        Assert.False(report.IsDirty());
        Assert.True(report.HasWarnings());
        Assert.Empty(Directory.GetFileSystemEntries(folder));
    }
}
