using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SOLMERENRoster;
using SOLMERENRoster.Properties;
using Xunit;

/// <summary>
/// The main window as the program starts it, driven through its toolbar and the board's drop
/// handlers.
/// </summary>
[Collection("Shared statics")]
public class MainWindowTests : IDisposable
{
    private static readonly DateTime Monday = TestRoster.Monday;
    private readonly CommandHistory history = CommandHistory.GetInstance();
    private readonly MainForm window;

    public MainWindowTests()
    {
        history.Clear();
        MappingConfig.RegisterMappings();
        // A start after a clean exit shows no recovery dialog.
        Settings.Default.ExitedNormally = true;
        window = new MainForm(new string[0]);
        window.Show();
        Application.DoEvents();
    }

    public void Dispose()
    {
        // Disposed, not closed: closing runs FileNameHelper.CleanTempFiles, whose file pattern is a
        // hidden string, blank here, so it would delete every file in the temp folder.
        MainForm.SetCurrentDocument(null);
        window.Dispose();
        SelectionState2.ClearSelection();
        history.Clear();
        // A wizard that stopped part way leaves its session open.
        AppState.SetIsActive(false);
        AppState.SetState(DiagnosticLevel.None);
        // The window's start counted a run and saved the settings.
        Settings.Default.Reset();
    }

    private ToolStripItem Tool(string text)
    {
        return window.GetToolbars().GetToolStrip().Items.Cast<ToolStripItem>().Single(item => item.Text == text);
    }

    private static IEnumerable<Control> All(Control parent)
    {
        return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
    }

    private ToolStripItem Menu(string menu, string item)
    {
        ToolStripMenuItem top = window.GetToolbars().GetMainMenu().Items.Cast<ToolStripMenuItem>().Single(entry => entry.Text.Replace("&", "") == menu);
        return top.DropDownItems.Cast<ToolStripItem>().Single(entry => entry.Text.Replace("&", "") == item);
    }

    internal static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    /// <summary>
    /// Runs a step while a timer answers the dialogs it opens: Enter on the program's own dialog
    /// window, once fill has had its page (closed if it stays open), and a close on any message
    /// box, whose kind is returned.
    /// </summary>
    private static string[] AnswerDialogsDuring(Action action, Action<ValidatedUserControl> fill = null)
    {
        List<string> messages = new List<string>();
        HashSet<Form> answered = new HashSet<Form>();
        using (Timer timer = new Timer())
        {
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Visible).ToArray())
                {
                    // Answered from the message loop, not from the tick: a message box that the
                    // answer opens is then answered by a later tick.
                    if (form is RosterDialog && answered.Add(form))
                    {
                        fill?.Invoke(((RosterDialog)form).GetItemView());
                        form.BeginInvoke((Action)form.AcceptButton.PerformClick);
                    }
                    else if (form is RosterDialog)
                    {
                        messages.Add("OK refused");
                        form.BeginInvoke((Action)form.Close);
                    }
                    else if (form.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add(form.GetType().GetField("alert_type", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form).ToString());
                        form.Close();
                    }
                    else if (form is ThreadExceptionDialog)
                    {
                        // An exception that reached the message loop of a dialog.
                        messages.Add(form.Text);
                        form.Close();
                    }
                }
            };
            timer.Start();
            action();
        }
        return messages.ToArray();
    }

    /// <summary>
    /// A drag that ends on the control: enter (or over), then the drop, with the data the drag
    /// source hands to DoDragDrop. The events are raised as the window system raises them.
    /// </summary>
    private static DragDropEffects Drop(Control target, string enter, object data)
    {
        Point point = target.PointToScreen(new Point(5, 40));
        DragEventArgs args = new DragEventArgs(new DataObject(data), 0, point.X, point.Y, DragDropEffects.All, DragDropEffects.None);
        MethodInfo raise = typeof(Control).GetMethod(enter, BindingFlags.Instance | BindingFlags.NonPublic);
        raise.Invoke(target, new object[] { args });
        if (args.Effect != DragDropEffects.None)
        {
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { args });
        }
        Application.DoEvents();
        return args.Effect;
    }

    /// <summary>
    /// File > New with the new-roster dialog answered OK; a shift type (09:00-17:00) and an
    /// employee as their editors end; a week's period as the schedule dialog ends (its command,
    /// then the window shows it), and the employee in it.
    /// </summary>
    private RosterGroup NewRosterWithAPeriod(out TimeBlock day)
    {
        Assert.Empty(AnswerDialogsDuring(Tool("New").PerformClick));
        Document2 document = MainForm.GetCurrentDocument();
        history.Execute(new EntryEditCommand("D", "Day", new TimeWindow(Monday, 9, 0, 17, 0), Color.Blue, null, null, 30, null, null, false, 0, document));
        day = document.GetTimeBlocks().Single();
        var addEmployee = new AddShiftCommand("Ann", "Smith", "ann", document.GetDefaultSlot(), 1, false, true, null, 20m, "", "", "", null, null, null, document);
        history.Execute(addEmployee);
        var addPeriod = new ScheduleTask("W1", Monday, 7, false, false, null, TestRoster.Dates(Monday), false, false, false, false, false, document);
        history.Execute(addPeriod);
        window.AddRecord(addPeriod.GetSchedule());
        history.Execute(new ActivationSession(addEmployee.GetShiftData(), addPeriod.GetSchedule(), true));
        Application.DoEvents();
        return addPeriod.GetSchedule();
    }

    private DropTarget Row(DayRecord day)
    {
        return All(window.GetSelection()).OfType<DropTarget>().Single(row => row.GetSource() == day);
    }

    /// <summary>
    /// A shift type dragged onto a day's row; the shift-type palette that would start this drag is
    /// not in the tree, so the test selects the type and hands over its settings as DropTarget
    /// reads them.
    /// </summary>
    private static DragDropEffects DropShiftType(DropTarget row, TimeBlock type)
    {
        SelectionState2.SelectInterval(type);
        ScheduleSettings settings = new ScheduleSettings();
        settings.SetRule(type);
        DragDropEffects effect = DragDropEffects.None;
        Assert.Empty(AnswerDialogsDuring(() => effect = Drop(row, "OnDragOver", settings)));
        return effect;
    }

    /// <summary>
    /// The employee dragged from the sidebar list, which selects the list item and drags it.
    /// </summary>
    private DragDropEffects DropEmployee(ItemListPanel box)
    {
        ListViewItem item = All(window.GetDetails()).OfType<ListView>().Single().Items.Cast<ListViewItem>().Single();
        SelectionState2.SelectItem(item);
        DragDropEffects effect = DragDropEffects.None;
        Assert.Empty(AnswerDialogsDuring(() => effect = Drop(box, "OnDragEnter", item)));
        return effect;
    }

    [Fact]
    public void NewRosterPeriodShiftAndDroppedEmployeeShowOnTheBoardAndUndoTakesTheEmployeeOff()
    {
        TimeBlock type;
        RosterGroup week = NewRosterWithAPeriod(out type);
        Assert.Same(week, MainForm.GetCurrentDocument().GetCurrentGroup());
        Assert.Equal("W1", window.GetRosterView().pageTabs.SelectedTab.Text);
        TimelineView board = window.GetSelection();
        Assert.Same(week, board.GetSession());
        Assert.Equal(7, All(board).OfType<DropTarget>().Count());
        Assert.True(Tool("Save").Enabled);
        Assert.True(Tool("Schedule report").Enabled);

        DayRecord monday = week.GetFirstShift();
        Assert.Equal(DragDropEffects.Move, DropShiftType(Row(monday), type));
        Booking2 shift = monday.GetActiveEntries().Single();
        Assert.Same(type, shift.GetStyle());
        ItemListPanel box = board.GetPanels().Single();
        Assert.Same(shift, box.GetWorkspace());
        Assert.Same(Row(monday), box.Parent);

        Assert.Equal(DragDropEffects.Move, DropEmployee(box));
        WorkspaceSession ann = week.GetEntries().Single();
        Assert.Same(ann, Assert.Single(shift.GetEntries()));
        Assert.Same(ann, Assert.Single(board.GetPanels().Single().Controls.OfType<DraggableCell>()).GetRoster());
        Assert.True(Tool("Undo").Enabled);
        Assert.False(Tool("Redo").Enabled);

        Tool("Undo").PerformClick();
        Application.DoEvents();
        Assert.Empty(shift.GetEntries());
        Assert.Empty(ann.GetItems());
        Assert.Empty(board.GetPanels().Single().Controls.OfType<DraggableCell>());
        Assert.True(Tool("Redo").Enabled);
    }

    [Fact]
    public void ThePeriodsDayColumnsShowInTheBoardClearOfItsHoursAndDayLabels()
    {
        TimeBlock type;
        DayRecord monday = NewRosterWithAPeriod(out type).GetFirstShift();
        TimelineView board = window.GetSelection();
        Control boardPanel = Field<Control>(board, "boardPanel");
        Rectangle visible = boardPanel.RectangleToScreen(boardPanel.ClientRectangle);
        Rectangle column = Rectangle.Intersect(visible, Row(monday).RectangleToScreen(Row(monday).ClientRectangle));
        Assert.True(column.Width > 100 && column.Height > 100, "Monday's column shows " + column.Size);
        foreach (string other in new[] { "timePanel", "topLabelPanel" })
        {
            Control panel = Field<Control>(board, other);
            Assert.False(panel.RectangleToScreen(panel.ClientRectangle).IntersectsWith(column), other + " covers Monday's column");
        }
    }

    /// <summary>
    /// The day's menu item to add a shift; the user clicks into the form's name box and types.
    /// </summary>
    [Fact]
    public void AShiftNamedInTheAddShiftFormShowsOnTheDay()
    {
        TimeBlock type;
        DayRecord monday = NewRosterWithAPeriod(out type).GetFirstShift();
        Control clicked = null;
        TextBox name = null;
        Assert.Empty(AnswerDialogsDuring(() => WorkflowActions.RunDefault(monday), page =>
        {
            name = Field<TextBox>(page, "ssShiftDate");
            clicked = page.GetChildAtPoint(new Point(name.Left + name.Width / 2, name.Top + name.Height / 2), GetChildAtPointSkip.Invisible);
            if (clicked == name)
                name.Text = "Early";
        }));
        Application.DoEvents();
        Assert.Same(name, clicked);
        Assert.Equal("Early", monday.GetActiveEntries().Single().GetTitle());
        Assert.Single(window.GetSelection().GetPanels());
    }

    [Fact]
    public void TheBoardRefusesASecondShiftOfATypeOnADayAndAnEmployeeTwiceOnAShift()
    {
        TimeBlock type;
        DayRecord monday = NewRosterWithAPeriod(out type).GetFirstShift();
        DropShiftType(Row(monday), type);
        DropEmployee(window.GetSelection().GetPanels().Single());

        // With no repeat, a day takes one shift of each type.
        Assert.Equal(DragDropEffects.None, DropShiftType(Row(monday), type));
        Booking2 shift = monday.GetActiveEntries().Single();
        // The refusal texts are hidden strings, blank here, so the drag is let through; the drop
        // itself adds no second place.
        DropEmployee(window.GetSelection().GetPanels().Single());
        Assert.Single(shift.GetEntries());
        Assert.Single(window.GetSelection().GetPanels().Single().Controls.OfType<DraggableCell>());
    }

    [Fact]
    public void AnEmployeeDraggedOffTheShiftOntoTheDayLeavesIt()
    {
        TimeBlock type;
        DayRecord monday = NewRosterWithAPeriod(out type).GetFirstShift();
        DropShiftType(Row(monday), type);
        DropEmployee(window.GetSelection().GetPanels().Single());
        Booking2 shift = monday.GetActiveEntries().Single();
        DraggableCell cell = window.GetSelection().GetPanels().Single().Controls.OfType<DraggableCell>().Single();

        // A cell's drag selects it and hands itself over.
        SelectionState2.SelectNode(cell);
        Assert.Empty(AnswerDialogsDuring(() => Assert.Equal(DragDropEffects.Move, Drop(Row(monday), "OnDragOver", cell))));
        Assert.Empty(shift.GetEntries());
        Assert.Empty(window.GetSelection().GetPanels().Single().Controls.OfType<DraggableCell>());
        Assert.Same(shift, monday.GetActiveEntries().Single());
    }

    [Fact]
    public void ConfigurationOpensOnARosterWithAPeriodAndTakesAClearedPageName()
    {
        TimeBlock type;
        NewRosterWithAPeriod(out type);
        Assert.Empty(AnswerDialogsDuring(Menu("Roster", "Configuration...").PerformClick));
        // A page name cleared in its cell holds a database null, as the grid stores an empty entry.
        Assert.Empty(AnswerDialogsDuring(Menu("Roster", "Configuration...").PerformClick,
            page => Field<DataGridView>(Field<PageListControl>(page, "_TeamList"), "pagesGridView").Rows[0].Cells[1].Value = DBNull.Value));
    }

    [Fact]
    public void GroupsAndShiftRequestsAreOfferedOnceTheRosterHasEmployees()
    {
        Assert.Empty(AnswerDialogsDuring(Tool("New").PerformClick));
        Assert.False(Menu("Roster", "Groups...").Enabled);
        Assert.False(Menu("Roster", "Shift requests...").Enabled);

        Document2 document = MainForm.GetCurrentDocument();
        history.Execute(new AddShiftCommand("Ann", "Smith", "ann", document.GetDefaultSlot(), 1, false, true, null, 20m, "", "", "", null, null, null, document));
        List<Type> opened = new List<Type>();
        foreach (string item in new[] { "Groups...", "Shift requests..." })
        {
            Assert.True(Menu("Roster", item).Enabled);
            Assert.Empty(AnswerDialogsDuring(Menu("Roster", item).PerformClick, page => opened.Add(page.GetType())));
        }
        Assert.Equal(new[] { typeof(MembershipEditorForm), typeof(ItemEditorForm2) }, opened);
    }

    [Fact]
    public void EmployeePropertiesOpenOnEveryTabAndShiftPropertiesOnItsItemsTabWithNoWarning()
    {
        TimeBlock type;
        DayRecord monday = NewRosterWithAPeriod(out type).GetFirstShift();
        WorkspaceSession ann = MainForm.GetCurrentDocument().GetCurrentGroup().GetEntries().Single();
        foreach (OpenTarget tab in new[] { OpenTarget.First, OpenTarget.Second, OpenTarget.Third, OpenTarget.Fourth })
        {
            Assert.Empty(AnswerDialogsDuring(() => WorkflowActions.ExecuteEmployeeOperation(ann, tab)));
        }
        DropShiftType(Row(monday), type);
        Assert.Empty(AnswerDialogsDuring(() => WorkflowActions.ExecuteShiftOperation(monday.GetActiveEntries().Single(), OpenMode.Items)));
    }

    /// <summary>
    /// The report window's WebBrowser has no engine under Mono, so the page it was given is made
    /// again from the request the window holds, as ReportForm.LoadReport makes it.
    /// </summary>
    [Fact]
    public void ScheduleReportShowsThePeriodsDaysInTheReportWindow()
    {
        TimeBlock type;
        RosterGroup week = NewRosterWithAPeriod(out type);
        Assert.Empty(AnswerDialogsDuring(Tool("Schedule report").PerformClick));
        ReportForm report = Application.OpenForms.OfType<ReportForm>().Single();
        try
        {
            ReportForm.ReportState state = Field<ReportForm.ReportState>(report, "state");
            Assert.Same(week, state.GetReport());
            string html = (string)ReportFactory.Create(state.GetFilter(), ExportFormat.Html, state.GetView()).Export(state.GetOptions()).GetContext();
            Assert.All(TestRoster.Dates(Monday), day => Assert.Contains(day.ToString(), html));
        }
        finally
        {
            report.Close();
        }
    }

    /// <summary>
    /// Options pages as the settings window makes them (Activator.CreateInstance on the tree
    /// node's type) and left with OK (OnBeforeLoad). The window itself can't open here: its two
    /// first tree nodes are read under hidden resource names (README).
    /// </summary>
    private static T OptionsPage<T>(Action<T> edit) where T : TooltipBaseForm
    {
        T page = (T)Activator.CreateInstance(typeof(T));
        edit(page);
        page.OnBeforeLoad();
        return page;
    }

    [Fact]
    public void OptionsPagesOpenedAgainShowTheSavedValuesAndOKKeepsThem()
    {
        OptionsPage<WarningSettingsForm>(page => Field<NumericUpDown>(page, "maxShiftsInput").Value = 4);
        OptionsPage<AutoSaveOptionsForm>(page => Field<NumericUpDown>(page, "numericUpDownAutoSaveTime").Value = 7);
        OptionsPage<DeleteWarningsForm>(page => { });
        OptionsPage<WarningSettingsForm>(page => { });
        OptionsPage<AutoSaveOptionsForm>(page => { });
        // Left at its default (on), which the page's designer state (off) must not replace.
        Assert.True(Settings.Default.DisplayWarningWhenDeletingEmp);
        Assert.Equal(4, Settings.Default.MaxShiftsPerDay);
        Assert.Equal(7, Settings.Default.AutoSaveFrequency);
        Assert.Equal(Settings.Default.AppBackColour2, Field<Label>(OptionsPage<ColourSettingsForm>(page => { }), "lblTopGradientColour").BackColor);
    }

    [Fact]
    public void GeneralOptionsNameEachLanguageAndKeepTheChosenDateOrder()
    {
        OptionsPage<SettingsPage>(page =>
        {
            ComboBox languages = Field<ComboBox>(page, "cmbLanguage");
            Assert.Equal(3, languages.Items.Cast<object>().Select(languages.GetItemText).Distinct().Count());
            // Day-month-year is the order the program starts with.
            Assert.True(Field<RadioButton>(page, "rbDateDMY").Checked);
            Field<RadioButton>(page, "rbDateMDY").Checked = true;
        });
        Assert.True(Settings.Default.UseAmericanDate);
    }

    [Fact]
    public void TheSetupWizardRunsFromNewThroughEachScreenToItsEnd()
    {
        List<Type> screens = new List<Type>();
        AnswerDialogsDuring(Tool("New").PerformClick, page =>
        {
            screens.Add(page.GetType());
            // The user ticks New's check box, and the days of the wizard's schedule period.
            if (page is ConfirmationForm)
                Field<CheckBox>(page, "optionCheckBox").Checked = true;
            if (page is ScheduleDialog)
            {
                CheckedListBox days = Field<CheckedListBox>(page, "clbImportDay");
                for (int i = 0; i < days.Items.Count; i++)
                    days.SetItemChecked(i, true);
            }
        });
        Assert.Equal(new[] { typeof(ConfirmationForm), typeof(ErrorDialog), typeof(ScheduleDialog), typeof(ConfigurationForm), typeof(RecordEditorForm), typeof(AssignmentForm), typeof(ErrorDialog) }, screens);
        Assert.NotNull(MainForm.GetCurrentDocument().GetCurrentGroup());
        Assert.False(AppState.GetIsActive());
    }
}
