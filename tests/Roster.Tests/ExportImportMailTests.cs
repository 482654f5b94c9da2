using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using OfficeOpenXml;
using SOLMERENRoster;
using SOLMERENRoster.Properties;
using Xunit;

/// <summary>
/// Export (jobs 32, 33), import (job 34) and e-mail (job 36) on a roster built through the
/// program's commands: a week's period with Ann on a 09:00-17:00 shift (30 minutes' break) on its
/// Monday, paid 20 an hour.
/// </summary>
[Collection("Shared statics")]
public class ExportImportMailTests : IDisposable
{
    private static readonly DateTime Monday = new DateTime(2024, 1, 1);
    private readonly CommandHistory history = CommandHistory.GetInstance();
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    private readonly Document2 document;
    private readonly RosterGroup week;

    public ExportImportMailTests()
    {
        history.Clear();
        Directory.CreateDirectory(folder);

        document = new Document2(AccountStatus.None, true);
        SheetExporter.WriteHeaders(document.GetSettings());
        history.Execute(new EntryEditCommand("D", "Day", new TimeWindow(Monday, 9, 0, 17, 0), Color.Blue, null, null, 30, null, null, false, 0, document));
        var addEmployee = new AddShiftCommand("Ann", "Smith", "ann", document.GetDefaultSlot(), 1, false, true, null, 20m, "", "", "", null, null, null, document);
        history.Execute(addEmployee);
        DateTime[] days = Enumerable.Range(0, 7).Select(i => Monday.AddDays(i)).ToArray();
        history.Execute(new ScheduleTask("W1", Monday, 7, false, false, null, days, false, false, false, false, false, document));
        week = document.GetGroups().Single();
        document.SetCurrentGroup(week);
        history.Execute(new ActivationSession(addEmployee.GetShiftData(), week, true));
        DayRecord monday = week.GetFirstShift();
        MessageDispatch.ReportItem(new Booking2("Morning", monday, new TimeWindow(Monday, 9, 0, 17, 0), document.GetTimeBlocks().Single(), null));
        history.Execute(new AssignmentCommand(monday.GetActiveEntries().Single(), null, week.GetEntries().Single(), new TimeWindow(Monday, 9, 0, 17, 0)));
    }

    public void Dispose()
    {
        history.Clear();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// What ExportDialog.Export does with the roster's export settings, the period, a file and a
    /// sheet name. The writers open the saved file with Process.Start; with no viewer Mono throws
    /// Win32Exception after the file is written, which ExportDialog.Export catches.
    /// </summary>
    private string Export(ReportKind kind, ExportFormat format, ViewKind view, string name)
    {
        ReportRequest options = document.GetExportSettings().GetReportRequest();
        options.SetOutputPath(Path.Combine(folder, name));
        options.SetName("Roster");
        options.SetGroups(new[] { week });
        options.SetIsSorted(true);
        try
        {
            ReportFactory.Create(kind, format, view).Export(options);
        }
        catch (Win32Exception)
        {
        }
        return options.GetOutputPath();
    }

    [Fact]
    public void ScheduleExportsToAWorkbookWithTheWeeksDaysAndARowForTheEmployee()
    {
        string file = Export(ReportKind.Standard, ExportFormat.Excel, ViewKind.EmployeesView, "roster.xlsx");

        using (var package = new ExcelPackage(new FileInfo(file)))
        {
            ExcelWorksheet sheet = package.Workbook.Worksheets["Roster"];
            Assert.Equal(week.GetShifts().Select(d => d.GetDateText()), Enumerable.Range(2, 7).Select(c => sheet.Cells[3, c].Value));
            Assert.Equal("ann", sheet.Cells[6, 1].Value);
        }
    }

    [Fact]
    public void WorkHoursExportGivesEachEmployeesHoursLeaveAndPay()
    {
        string file = Export(ReportKind.Detailed, ExportFormat.Excel, ViewKind.EmployeesView, "hours.xlsx");

        using (var package = new ExcelPackage(new FileInfo(file)))
        {
            ExcelWorksheet sheet = package.Workbook.Worksheets["Roster"];
            Assert.Equal("ann", sheet.Cells[5, 1].Value);
            Assert.Equal(new[] { 7.5, 0, 150 }, Enumerable.Range(2, 3).Select(c => Convert.ToDouble(sheet.Cells[5, c].Value)));
        }
    }

    [Fact]
    public void XmlExportNamesThePeriodTheEmployeeTheirHoursAndTheirShift()
    {
        string file = Export(ReportKind.Standard, ExportFormat.Xml, ViewKind.EmployeesView, "roster.xml");

        XElement agreement = XDocument.Load(file).Root.Element("Agreement");
        Assert.Equal("W1", (string)agreement.Attribute("Id"));
        XElement period = agreement.Element("Periods").Elements("Period").Single();
        Assert.Equal("ann", (string)period.Attribute("RequiredPoints"));
        Assert.Equal(7.5f.ToString(), (string)period.Element("Emps").Attribute("PointsWorked"));
        XElement shift = period.Element("Emps").Elements("Emp").Single();
        Assert.Equal(new[] { "Morning", "D", "Day", "N" },
            new[] { "EmployeeNumber", "StartDate", "EndDate", "LeaveInd" }.Select(a => (string)shift.Attribute(a)));
    }

    /// <summary>
    /// ValidationForm.ConvertDataFile: the importer the program registers, then the rows of the
    /// section it returns.
    /// </summary>
    private ReportSection2 ImportLocations(string csv)
    {
        string file = Path.Combine(folder, "locations.csv");
        File.WriteAllText(file, csv);
        MappingConfig.RegisterMappings();
        ValidationReport result = ServiceLocator.GetService().Resolve<ImporterBase>().Import(file, DataKind.Locations, document);
        Assert.True(result.IsDirty());
        return (ReportSection2)result.GetContext();
    }

    [Fact]
    public void CsvImportListsEveryRowByNumberAndGoesOnPastAShortRow()
    {
        ReportSection2 section = ImportLocations("L1,Ward,First floor\nL2,Clinic\nL3,Lab,Basement\n");

        Assert.Equal(new[] { 1, 2, 3 }, section.GetCells().Select(c => c.GetNumber()));
        // The short row has no key: its fields are not read.
        Assert.Equal(new[] { "L1", "", "L3" }, section.GetCells().Select(c => c.GetLabel()));
    }

    [Fact]
    public void CsvImportOfAFileWithTheWrongColumnCountStopsAtItsFirstRow()
    {
        ReportSection2 section = ImportLocations("L1,Ward\nL2,Clinic\n");

        Assert.Equal(1, section.GetCells().Single().GetNumber());
    }

    [Fact]
    public void MailWithTheRosterAttachedReachesTheServerInTheRosterSettings()
    {
        string roster = Export(ReportKind.Standard, ExportFormat.Xml, ViewKind.EmployeesView, "roster.xml");
        // ScheduleForm.BuildMessage with "send as form": the roster's HTML in the message.
        var print = new ReportRequest();
        print.SetPalette(document.GetSettings().GetReportRequest().GetPalette());
        print.SetLayout(document.GetSettings().GetReportRequest().GetLayout());
        print.SetGroups(new[] { week });
        string message = "Next week" + ReportFactory.Create(ReportKind.Schedule, ExportFormat.Html, ViewKind.Pdf9).Export(print).GetContext();

        // ScheduleForm.SendByEmail: the typed addresses go in the last address argument.
        string mail = SendThroughTheRosterAccount(document, () =>
            Assert.True(EmailDispatcher.SendNow(document.GetSettings().GetSender(), "Week 1", message, "Next week", null, null, "ann@example.org", new[] { roster })));
        Assert.Contains("AUTH LOGIN\r\n" + Base64("boss@example.org") + "\r\n" + Base64("secret") + "\r\n", mail);
        Assert.Contains("RCPT TO:<ann@example.org>", mail);
        Assert.Contains("Subject: Week 1", mail);
        Assert.Contains("<b>ann</b>", mail.Replace("=\r\n", ""));
        Match attachment = Regex.Match(mail, "filename=roster.xml\r\n\r\n([^-]+)");
        Assert.Equal(File.ReadAllBytes(roster), Convert.FromBase64String(attachment.Groups[1].Value));
    }

    /// <summary>
    /// File > E-mail on a new roster that has no schedule period yet, sent as the window's send
    /// button sends it (ScheduleForm.OnApplyClicked).
    /// </summary>
    [Fact]
    public void MailFromTheEmailWindowOfARosterWithNoPeriodReachesTheServer()
    {
        var roster = new Document2(AccountStatus.None, true);
        string mail = SendThroughTheRosterAccount(roster, () =>
        {
            MainForm.SetCurrentDocument(roster);
            try
            {
                using (var form = new ScheduleForm())
                {
                    MainWindowTests.Field<RadioButton>(form, "emailRadioButton").Checked = true;
                    MainWindowTests.Field<RichTextBox>(form, "toBox").Text = "ann@example.org";
                    MainWindowTests.Field<TextBox>(form, "subjectBox").Text = "Week 1";
                    MainWindowTests.Field<TextBox>(form, "bodyBox").Text = "Next week";
                    typeof(ScheduleForm).GetMethod("OnApplyClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                }
            }
            finally
            {
                MainForm.SetCurrentDocument(null);
            }
        });
        Assert.Contains("RCPT TO:<ann@example.org>", mail);
    }

    /// <summary>
    /// Runs the send with the roster's mail account on a local server, while the main window is
    /// open, and returns all that the server received.
    /// </summary>
    private static string SendThroughTheRosterAccount(Document2 roster, Action send)
    {
        SynchronizationContext context = SynchronizationContext.Current;
        using (var server = new SmtpListener())
        {
            try
            {
                // The mail account page (AccountSettingsForm.OnBeforeLoad) keeps the server in the
                // roster's settings and the password in SecretStore under the address.
                SmtpOptions account = roster.GetSettings().GetSmtpOptions();
                account.SetProvider(MailProvider.Custom);
                account.SetHost("127.0.0.1");
                account.SetPort(server.Port);
                account.SetEnableSsl(false);
                account.SetUserName("boss@example.org");
                SecretStore.SaveValue("boss@example.org", "secret");

                // EmailDispatcher reports progress in the main window. A start after a clean exit
                // shows no recovery dialog.
                MappingConfig.RegisterMappings();
                Settings.Default.ExitedNormally = true;
                using (new MainForm(new string[0]))
                {
                    send();
                    // The send goes on in the background while the main window's loop runs.
                    DateTime deadline = DateTime.Now.AddSeconds(20);
                    while (!server.Done() && DateTime.Now < deadline)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                }
            }
            finally
            {
                SecretStore.SaveValue("boss@example.org", string.Empty);
                SynchronizationContext.SetSynchronizationContext(context);
                // The main window's start counted a run and saved the settings.
                Settings.Default.Reset();
            }
            return server.Received();
        }
    }

    private static string Base64(string text)
    {
        return Convert.ToBase64String(Encoding.ASCII.GetBytes(text));
    }

    /// <summary>
    /// Enough of an SMTP server on 127.0.0.1 to take one message: it offers AUTH LOGIN, accepts
    /// every command and keeps all the client sent.
    /// </summary>
    private sealed class SmtpListener : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly StringBuilder received = new StringBuilder();
        private readonly Thread thread;

        public SmtpListener()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public bool Done()
        {
            return !thread.IsAlive;
        }

        public string Received()
        {
            thread.Join(TimeSpan.FromSeconds(20));
            return received.ToString();
        }

        private void Serve()
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 localhost");
                string[] replies = { "334 VXNlcm5hbWU6", "334 UGFzc3dvcmQ6", "235 ok" };
                int login = replies.Length;
                bool data = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    received.Append(line).Append("\r\n");
                    if (data)
                    {
                        data = line != ".";
                        if (!data)
                            writer.WriteLine("250 ok");
                    }
                    else if (login < replies.Length)
                        writer.WriteLine(replies[login++]);
                    else if (line.StartsWith("EHLO"))
                        writer.WriteLine("250-localhost\r\n250 AUTH LOGIN");
                    else if (line == "AUTH LOGIN")
                    {
                        writer.WriteLine(replies[0]);
                        login = 1;
                    }
                    else if (line == "DATA")
                    {
                        data = true;
                        writer.WriteLine("354 go on");
                    }
                    else if (line == "QUIT")
                    {
                        writer.WriteLine("221 bye");
                        return;
                    }
                    else
                        writer.WriteLine("250 ok");
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
