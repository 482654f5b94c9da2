using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The main window's menu bar and toolbar, which MainForm puts in its top panel. Each item starts a
/// job through the handler the program has for it (MainForm's document commands, DocumentFiles,
/// CommandHistory, WorkflowActions and the dialogs), and is enabled only while that job can run:
/// with a roster open, with a schedule period shown, with employees to edit, or with a command to
/// undo or redo. The captions are plain words; this class has no hidden strings.
/// </summary>
internal sealed class MainForm2
{
    private readonly MenuStrip mainMenu = new MenuStrip();
    private readonly ToolStrip toolStrip = new ToolStrip();
    private readonly ToolStripMenuItem recentMenu = new ToolStripMenuItem("&Recent files");
    private readonly IconSplitButton openButton = new IconSplitButton();
    // When each item can be used; items not listed always can.
    private readonly Dictionary<ToolStripItem, Func<bool>> enabledWhen = new Dictionary<ToolStripItem, Func<bool>>();
    // The undo and redo items, whose tooltips name the command they would take back or repeat.
    private readonly List<ToolStripItem> undoItems = new List<ToolStripItem>();
    private readonly List<ToolStripItem> redoItems = new List<ToolStripItem>();

    public MainForm2()
    {
        Func<bool> document = () => MainForm.GetCurrentDocument() != null;
        Func<bool> period = () => document() && MainForm.GetCurrentDocument().GetCurrentGroup() != null;
        // The groups and shift-request editors refuse to open on an empty list.
        Func<bool> persons = () => document() && MainForm.GetCurrentDocument().GetReportFilters().Length > 0;
        Func<bool> requests = () => document() && MainForm.GetCurrentDocument().GetReportFilters().Length > 0;
        Func<bool> canUndo = () => CommandHistory.GetInstance().HasUndo();
        Func<bool> canRedo = () => CommandHistory.GetInstance().HasRedo();
        Action undo = () => CommandHistory.GetInstance().Undo(1);
        Action redo = () => CommandHistory.GetInstance().Redo(1);
        Action addPeriod = Dialog(() => new ScheduleDialog());
        Action employees = Dialog(() => new RecordEditorForm(false));
        // The report options in their report-checking mode, which open the report of the period
        // shown as the window appears.
        Action scheduleReport = Dialog(() => new ChoiceDialog(ViewKind.ShiftView, MainForm.GetCurrentDocument().GetSettings().GetPageSetup(), true));
        Action autoRoster = Dialog(() => new ProgressDialog());

        mainMenu.ShowItemToolTips = true;
        mainMenu.Items.AddRange(new ToolStripItem[] {
            Menu("&File",
                Item("&New", Keys.Control | Keys.N, null, CreateDocument),
                Item("&Open...", Keys.Control | Keys.O, null, OpenDocument),
                recentMenu,
                Item("&Save", Keys.Control | Keys.S, document, SaveDocument),
                Item("Save &as...", Keys.None, document, () => DocumentFiles.SaveDocumentAs(MainForm.GetCurrentDocument())),
                Item("&Close", Keys.None, document, () => MainForm.GetInstance().TryCloseDocument()),
                new ToolStripSeparator(),
                Item("&Import...", Keys.None, document, Dialog(() => new ValidationForm())),
                Item("&Export...", Keys.None, document, Dialog(() => new WelvaLin.SOLMERENRoster.ExportDialog())),
                Item("E-&mail...", Keys.None, document, Dialog(() => new ScheduleForm())),
                Item("&Publish...", Keys.None, document, Dialog(() => new DocumentSyncForm())),
                new ToolStripSeparator(),
                Item("E&xit", Keys.None, null, () => MainForm.GetInstance().Close())),
            Menu("&Edit",
                Track(undoItems, Item("&Undo", Keys.Control | Keys.Z, canUndo, undo)),
                Track(redoItems, Item("&Redo", Keys.Control | Keys.Y, canRedo, redo))),
            Menu("&Roster",
                Item("&Add schedule period...", Keys.None, document, addPeriod),
                Item("&Configuration...", Keys.None, document, Dialog(() => new ConfigurationForm())),
                Item("&Employees...", Keys.None, document, employees),
                Item("&Groups...", Keys.None, persons, Dialog(() => new MembershipEditorForm())),
                Item("Shift &requests...", Keys.None, requests, Dialog(() => new ItemEditorForm2())),
                Item("New shift &type...", Keys.None, document, Dialog(() => new ItemEditorForm())),
                Item("New &location...", Keys.None, document, Dialog(() => new ContactEditForm())),
                Item("&Holidays...", Keys.None, document, WorkflowActions.RunNoOperation),
                new ToolStripSeparator(),
                Item("A&utomatic rostering...", Keys.None, period, autoRoster),
                Item("Roster &settings...", Keys.None, document, Dialog(() => new SettingsForm(true)))),
            Menu("&View",
                Item("Shift &filter...", Keys.None, document, ShowShiftFilter),
                Item("&Schedule report", Keys.None, period, scheduleReport),
                Item("&Leave report", Keys.None, period, () => OpenReport(ReportKind.Leave, ViewKind.LeaveView))),
            Menu("&Tools",
                Item("&Options...", Keys.None, null, Dialog(() => new SettingsForm(false)))),
            Menu("&Help",
                Item("&About...", Keys.None, null, Dialog(() => new AboutForm())))
        });

        openButton.SetSymbol(FileCodes.FolderOpenO);
        openButton.Text = "Open";
        openButton.ButtonClick += (sender, e) => Run(OpenDocument);
        toolStrip.Items.AddRange(new ToolStripItem[] {
            Button(FileCodes.FileO, "New", null, CreateDocument),
            openButton,
            Button(FileCodes.FloppyO, "Save", document, SaveDocument),
            new ToolStripSeparator(),
            Track(undoItems, Button(FileCodes.Undo, "Undo", canUndo, undo)),
            Track(redoItems, Button(FileCodes.Repeat, "Redo", canRedo, redo)),
            new ToolStripSeparator(),
            Button(FileCodes.CalendarPlusO, "Add schedule period", document, addPeriod),
            Button(FileCodes.Users, "Employees", document, employees),
            Button(FileCodes.BarChart, "Schedule report", period, scheduleReport),
            Button(FileCodes.Magic, "Automatic rostering", period, autoRoster)
        });

        CommandHistory.GetInstance().AddCommandExecuted(OnCommandExecuted);
        mainMenu.Disposed += (sender, e) => CommandHistory.GetInstance().RemoveCommandExecuted(OnCommandExecuted);
        RefreshMenusAndToolbar();
    }

    public MenuStrip GetMainMenu()
    {
        return mainMenu;
    }

    public ToolStrip GetToolStrip()
    {
        return toolStrip;
    }

    /// <summary>
    /// Refreshes the menus and the toolbar after a dialog or the setup wizard.
    /// </summary>
    public void RefreshMenusAndToolbar()
    {
        RefreshScheduleData();
        UpdateToolbarState();
    }

    /// <summary>
    /// Lists the recent roster files (Settings.RecentDocuments, most recent first) under File and
    /// under the Open button.
    /// </summary>
    public void RefreshScheduleData()
    {
        ArrayList files = SOLMERENRoster.Properties.Settings.Default.RecentDocuments;
        foreach (ToolStripDropDownItem list in new ToolStripDropDownItem[] { recentMenu, openButton })
        {
            list.DropDownItems.Clear();
            foreach (string file in files ?? new ArrayList())
            {
                list.DropDownItems.Add(file, null, (sender, e) => Run(() => Open(file)));
            }
        }
        recentMenu.Enabled = recentMenu.DropDownItems.Count > 0;
    }

    /// <summary>
    /// Enables the items whose job can run now; the undo and redo items name their command.
    /// </summary>
    public void UpdateToolbarState()
    {
        foreach (KeyValuePair<ToolStripItem, Func<bool>> pair in enabledWhen)
        {
            pair.Key.Enabled = pair.Value();
        }
        string undoName = CommandHistory.GetInstance().GetUndoName();
        string redoName = CommandHistory.GetInstance().GetRedoName();
        undoItems.ForEach(item => item.ToolTipText = undoName);
        redoItems.ForEach(item => item.ToolTipText = redoName);
    }

    /// <summary>
    /// Draws again what a command that ran, was undone or redone reports as changed: the whole
    /// board, or the board rows of its days and of its shifts' days. Other periods it changed are
    /// rebuilt when next shown. Then the staff list, the totals and the title follow.
    /// </summary>
    private void OnCommandExecuted(object sender, ResultEventArgs args)
    {
        MainForm main = MainForm.GetInstance();
        if (MainForm.GetCurrentDocument() != null)
        {
            ReportSection changes = args.GetServiceResult().SyncToHQStatus();
            // Drawn once the handler that ran the command has returned: a drop on a shift box goes
            // on with that box after its command (ItemListPanel.BuildDropCommand), so its row is not
            // rebuilt under it.
            main.BeginInvoke((Action)delegate
            {
                if (MainForm.GetCurrentDocument() == null)
                    return;
                TimelineView view = main.GetSelection();
                List<DayRecord> days = changes.GetItems().Concat(new[] { changes.GetTitle() }).Where(item => item != null).Select(item => item.GetSchedule())
                    .Concat(changes.GetColumns()).Concat(new[] { changes.GetKeyColumn() }).Where(day => day != null).Distinct().ToList();
                if (view != null)
                {
                    if (changes.GetHasNotes())
                        view.Rebuild(true);
                    else
                        view.RefreshRows(days);
                }
                foreach (RosterGroup group in changes.GetGroups().Concat(days.Select(day => day.GetGroup())).Distinct())
                {
                    if (view == null || group != view.GetSession())
                        main.GetRosterView().RefreshGroup(group);
                }
                main.RefreshDetails();
                main.RefreshSummary();
                main.UpdateTitle();
            });
        }
        RefreshMenusAndToolbar();
    }

    private static void CreateDocument()
    {
        MainForm.GetInstance().CreateDocument();
    }

    /// <summary>
    /// Asks for a roster file (the file types of Save As) and opens it.
    /// </summary>
    private static void OpenDocument()
    {
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            dialog.Filter = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000311804), ResourceStrings.GetString(2000336770)) + string.Format(ResourceStrings.GetString(2000395205), ResourceStrings.GetString(2000311602));
            dialog.DefaultExt = ResourceStrings.GetString(2000337164);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Open(dialog.FileName);
            }
        }
    }

    /// <summary>
    /// The current roster closes first (with its save prompt); cancelling that prompt keeps it.
    /// </summary>
    private static void Open(string file)
    {
        if (MainForm.GetInstance().TryCloseDocument())
        {
            MainForm.GetInstance().OpenFile(file);
        }
    }

    /// <summary>
    /// Saves to the roster's file, or asks for one while it has none (as the save prompt does).
    /// </summary>
    private static void SaveDocument()
    {
        Document2 document = MainForm.GetCurrentDocument();
        if (document.IsUntitled())
            DocumentFiles.SaveDocumentAs(document);
        else
            DocumentFiles.SaveDocument(document, document.GetFilePath());
    }

    private static void ShowShiftFilter()
    {
        using (ItemSelectionForm form = new ItemSelectionForm(MainForm.GetCurrentDocument()))
        {
            form.ShowDialog(MainForm.GetInstance());
        }
    }

    /// <summary>
    /// The report window for the period shown, with the roster's report settings.
    /// </summary>
    private static void OpenReport(ReportKind kind, ViewKind view)
    {
        RosterGroup group = MainForm.GetCurrentDocument().GetCurrentGroup();
        MainWindowLauncher.Open(group, group.GetHost().GetSettings().GetPageSetup(), kind, view);
    }

    private static Action Dialog(Func<ValidatedUserControl> create)
    {
        return () =>
        {
            using (ValidatedUserControl dialog = create())
            {
                dialog.ShowWindowDialog();
            }
        };
    }

    private void Run(Action action)
    {
        action();
        RefreshMenusAndToolbar();
    }

    private static ToolStripMenuItem Menu(string text, params ToolStripItem[] items)
    {
        ToolStripMenuItem menu = new ToolStripMenuItem(text);
        menu.DropDownItems.AddRange(items);
        return menu;
    }

    private ToolStripItem Item(string text, Keys shortcut, Func<bool> enabled, Action action)
    {
        ToolStripMenuItem item = new ToolStripMenuItem(text, null, (sender, e) => Run(action));
        item.ShortcutKeys = shortcut;
        return Register(item, enabled);
    }

    private ToolStripItem Button(FileCodes symbol, string text, Func<bool> enabled, Action action)
    {
        IconButton button = new IconButton();
        button.SetStyle(symbol);
        button.Text = text;
        button.Click += (sender, e) => Run(action);
        return Register(button, enabled);
    }

    private ToolStripItem Register(ToolStripItem item, Func<bool> enabled)
    {
        if (enabled != null)
            enabledWhen[item] = enabled;
        return item;
    }

    private static ToolStripItem Track(List<ToolStripItem> list, ToolStripItem item)
    {
        list.Add(item);
        return item;
    }
}
