using System.Drawing;
using System.Windows.Forms;
using SOLMERENRoster.Properties;

/// <summary>
/// The employee properties dialog: the employee's record, the positions (accounts) they hold,
/// their bookings and their shifts in the schedule period, one tab each. Edits made on the tabs
/// run into one change set, which goes into the command history when the dialog closes; Cancel
/// undoes them first. (Version B's counterpart is EmployeePropertiesForm, built on its own tab
/// controls.)
/// </summary>
internal sealed class DerivedStore : ValidatedUserControl, Controller
{
    private WorkspaceSession session;
    private RosterGroup group;
    private ItemSource changes;
    private ChangeKind pendingKinds;
    private ButtonState pendingStates;
    private bool recordChanged;
    private bool positionsChanged;
    private bool updating;
    private TabControl tabControl;
    private TabPage profileTab;
    private TabPage positionsTab;
    private TabPage appointmentsTab;
    private TabPage shiftsTab;
    private RecordEditForm recordEditForm;
    private RosterGridControl positionsGrid;
    private BookingForm bookingForm;
    private RosterForm rosterForm;

    public DerivedStore(WorkspaceSession employee, OpenTarget target, RosterGroup group)
    {
        this.InitializeComponent();
        this.GetWindow().FormBorderStyle = FormBorderStyle.Sizable;
        this.GetWindow().AutoSize = false;
        this.Dock = DockStyle.Fill;
        this.GetWindow().Size = Settings.Default.EmpPropertiesFormSize;
        this.SetContentPadding(default(Padding));
        this.session = employee;
        this.group = group;
        this.changes = new ItemSource(employee.GetOwnerName());
        this.MasterFormTitle = employee.GetOwnerName();

        this.recordEditForm.SetController(this);
        this.recordEditForm.RegisterHelpTexts(this.GetTooltipTexts());
        this.positionsGrid.SetModel(this);
        this.positionsGrid.RegisterGridName(this.GetTooltipTexts());
        this.bookingForm.SetController(this);
        this.bookingForm.RegisterHelpText(this.GetTooltipTexts());
        this.rosterForm.SetContext(this);
        this.rosterForm.AddLocalizedTexts(this.GetTooltipTexts());

        // While updating, the tabs' change reports are ignored, so loading them is not an edit.
        this.updating = true;
        this.recordEditForm.LoadFromRecord();
        this.positionsGrid.RefreshRows();
        this.bookingForm.SetupForm();
        this.bookingForm.ReloadBookings();
        this.rosterForm.BuildWeekFilter();
        this.rosterForm.RequestRefresh();
        switch (target)
        {
            case OpenTarget.Second:
                this.tabControl.SelectedTab = this.positionsTab;
                break;
            case OpenTarget.Third:
                this.tabControl.SelectedTab = this.appointmentsTab;
                break;
            case OpenTarget.Fourth:
                this.tabControl.SelectedTab = this.shiftsTab;
                break;
            default:
                this.tabControl.SelectedTab = this.profileTab;
                break;
        }
        this.updating = false;
    }

    public WorkspaceSession GetSession() { return this.session; }
    public RosterGroup GetRosterGroup() { return this.group; }
    public RosterGroup Schedule() { return this.group; }
    public RosterGroup GetWorkspace() { return this.group; }
    public Document2 GetRepository() { return this.group.GetHost(); }
    public Document2 GetDocument() { return this.group.GetHost(); }
    public Document2 Host() { return this.group.GetHost(); }
    public ReportFilter CurrentItem() { return this.session.GetOwner(); }
    public ReportFilter GetCurrentRecord() { return this.session.GetOwner(); }

    /// <summary>The change set that the tabs run their edits into.</summary>
    public ItemSource GetCommandProcessor() { return this.changes; }

    public bool IsPerformingOperations() { return this.updating; }

    /// <summary>
    /// Flags accumulate by OR and are dropped while the tabs load.
    /// </summary>
    public void NotifyChanged(ChangeKind kind, ButtonState state)
    {
        if (!this.updating)
        {
            this.pendingKinds |= kind;
            this.pendingStates |= state;
            if (kind != ChangeKind.None)
            {
                this.GetHelpButton().Enabled = true;
            }
        }
    }

    /// <summary>The bookings tab reports its edits here.</summary>
    public void AddPendingChanges(ChangeKind kind, ButtonState state) { this.NotifyChanged(kind, state); }

    /// <summary>The record tab reports its edits here; they are saved when the dialog closes.</summary>
    public void MarkChanged(ChangeKind kind, ButtonState state)
    {
        this.recordChanged |= !this.updating;
        this.NotifyChanged(kind, state);
    }

    /// <summary>The positions tab reports its edits here; they are saved when the dialog closes.</summary>
    public void MarkPending(ChangeKind kind, ButtonState state)
    {
        this.positionsChanged |= !this.updating;
        this.NotifyChanged(kind, state);
    }

    /// <summary>
    /// With OK, the record and positions edits are added to the change set; a record that does not
    /// validate keeps the dialog open on its tab. With Cancel, the edits already run are undone.
    /// The change set reaches the history even when closing is cancelled.
    /// </summary>
    protected override void OnWindowClosing(FormClosingEventArgs e)
    {
        base.OnWindowClosing(e);
        if (this.GetDialogResult() == DialogResult.OK)
        {
            if (this.recordChanged && !this.recordEditForm.TrySave(this.changes))
            {
                this.tabControl.SelectedTab = this.profileTab;
                e.Cancel = true;
            }
            else
            {
                this.recordChanged = false;
                if (this.positionsChanged)
                {
                    this.positionsGrid.SaveChanges(this.changes);
                    this.positionsChanged = false;
                }
            }
        }
        else if (this.GetDialogResult() == DialogResult.Cancel)
        {
            this.changes.End();
        }
        if (this.changes.ItemCount() > 0)
        {
            CommandHistory.GetInstance().Record(this.changes);
        }
        if (!e.Cancel)
        {
            Settings.Default.EmpPropertiesFormSize = this.GetWindow().Size;
        }
    }

    private void InitializeComponent()
    {
        this.tabControl = new TabControl();
        this.profileTab = new TabPage();
        this.positionsTab = new TabPage();
        this.appointmentsTab = new TabPage();
        this.shiftsTab = new TabPage();
        this.recordEditForm = new RecordEditForm();
        this.positionsGrid = new RosterGridControl();
        this.bookingForm = new BookingForm();
        this.rosterForm = new RosterForm();
        this.tabControl.SuspendLayout();
        this.SuspendLayout();
        this.recordEditForm.Dock = DockStyle.Fill;
        this.positionsGrid.Dock = DockStyle.Fill;
        this.bookingForm.Dock = DockStyle.Fill;
        this.rosterForm.Dock = DockStyle.Fill;
        this.profileTab.Name = "profileTab";
        this.profileTab.UseVisualStyleBackColor = true;
        this.profileTab.Controls.Add(this.recordEditForm);
        this.positionsTab.Name = "positionsTab";
        this.positionsTab.UseVisualStyleBackColor = true;
        this.positionsTab.Controls.Add(this.positionsGrid);
        this.appointmentsTab.Name = "appointmentsTab";
        this.appointmentsTab.UseVisualStyleBackColor = true;
        this.appointmentsTab.Controls.Add(this.bookingForm);
        this.shiftsTab.Name = "shiftsTab";
        this.shiftsTab.UseVisualStyleBackColor = true;
        this.shiftsTab.Controls.Add(this.rosterForm);
        this.tabControl.Controls.Add(this.profileTab);
        this.tabControl.Controls.Add(this.positionsTab);
        this.tabControl.Controls.Add(this.appointmentsTab);
        this.tabControl.Controls.Add(this.shiftsTab);
        this.tabControl.Dock = DockStyle.Fill;
        this.tabControl.Name = "tabControl";
        this.Controls.Add(this.tabControl);
        this.Name = "DerivedStore";
        this.Size = new Size(760, 520);
        this.tabControl.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
