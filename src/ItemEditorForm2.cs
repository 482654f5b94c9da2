/*
 * Shows the configuration's report filters, sorted by owner name, in a list beside a booking form
 * that edits the selected filter, and acts as that form's controller. It serves as controller
 * through the IEditorView and Controller members, which forward to a few properties. Edits arrive
 * through AddPendingChanges as ChangeKind and ButtonState flags, which are ignored while the busy
 * flag is set, and are collected in an ItemSource change set. Switching filters, committing or
 * closing either records that set in the shared CommandHistory and starts a fresh one, or ends it.
 * Construction throws when there are no report filters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// This form lists the report filters and edits the bookings of the selected one.
/// </summary>
internal sealed class ItemEditorForm2 : ValidatedUserControl, IEditorView, Controller
{
    #region Fields

    /// <summary>
    /// Index the list last settled on. It is used to restore the selection when a switch is
    /// cancelled or its commit fails.
    /// </summary>
    private int previousRosterIndex;
    /// <summary>
    /// ChangeKind flags accumulated since the last reset. The Modified flag drives both the save
    /// prompt and CommitPostbackData.
    /// </summary>
    private ChangeKind actions;
    /// <summary>
    /// ButtonState flags accumulated from edits. They are cleared whenever a filter is loaded and
    /// by most commits.
    /// </summary>
    private ButtonState buttonState;
    /// <summary>
    /// Change set collecting the edits for the current filter. InitChangeSet replaces it after each
    /// load or successful commit.
    /// </summary>
    private ItemSource changes;
    /// <summary>
    /// Set while code changes the list selection, so that the SelectedIndexChanged handler does not
    /// re-enter ChangeSelectedRoster.
    /// </summary>
    private bool ignoreSelectionChange;
    private IContainer components;
    private ListBox rosterPeriodList;
    private FlowLayoutPanel layoutPanel;
    private BookingForm bookingForm;
    private RosterGroup schedule;
    /// <summary>
    /// While true, AddPendingChanges ignores notifications, so loading data is not counted as an
    /// edit.
    /// </summary>
    private bool busy;
    private ReportFilter currentItem;

    #endregion Fields

    #region Constructors (1)

    /// <summary>
    /// Initialises a new instance of the ItemEditorForm2 class.
    /// </summary>
    public ItemEditorForm2()
    {
        this.InitializeComponent();
        HiddenLayout.Place(this);
        // With no configuration the schedule stays null. Otherwise it is the configuration's
        // current schedule.
        this.SetSchedule(this.GetConfiguration() != null ? this.GetConfiguration().GetCurrentSchedule() : null);
        // The change set is created before the booking form is connected to this controller and
        // set up.
        this.InitChangeSet();
        this.bookingForm.SetController(this);
        this.bookingForm.RegisterHelpText(this.GetTooltipTexts());
        this.bookingForm.SetupForm();

        this.rosterPeriodList.SelectedIndexChanged += (object sender, EventArgs e) =>
        {
            if (!this.ignoreSelectionChange)
            {
                this.ChangeSelectedRoster();
            }
        };

        // The whole initial load runs busy, so any change notifications it causes are dropped.
        this.SetBusy(true);
        this.ChangeSelectedRoster();
        // Clearing and refilling the list can raise SelectedIndexChanged, so the handler is
        // suppressed during population.
        this.ignoreSelectionChange = true;
        this.PopulateRosteredPeriodsListBox();
        this.ignoreSelectionChange = false;
        // Setting index 0 fires the handler normally, and the handler loads the first filter. An
        // empty filter list makes construction throw instead.
        if (this.GetConfiguration().GetReportFilters().Length > 0)
        {
            this.rosterPeriodList.SelectedIndex = 0;
        }
        else
        {
            throw new InvalidOperationException(ResourceStrings.GetString(2000392496));
        }

        // Clears any flags left from setup and disables the help button, so the control starts
        // with no pending edits.
        this.ResetActions();
        this.SetBusy(false);
        this.SetActiveControl(this.bookingForm);
        this.bookingForm.Focus();
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Gets the schedule being edited.
    /// </summary>
    public RosterGroup Schedule
    {
        get { return this.schedule; }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is busy updating itself.
    /// </summary>
    public bool IsBusy
    {
        get { return this.busy; }
    }

    /// <summary>
    /// Gets the selected item.
    /// </summary>
    public ReportFilter CurrentItem
    {
        get { return this.currentItem; }
    }

    /// <summary>
    /// Gets the tool tip.
    /// </summary>
    /// <value>The <code>ToolTip</code> value for this form.</value>
    public ToolTip Tooltip
    {
        get { return this.GetToolTip2(); }
    }

    /// <summary>
    /// Gets the document hosting this form.
    /// </summary>
    public Document2 Host
    {
        get { return this.GetConfiguration(); }
    }

    /// <summary>
    /// Gets the tracker of the pending changes.
    /// </summary>
    public IChangeTracker ChangeTracker
    {
        get { return this.changes; }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Both interfaces expose the same state under different names, and these members forward to
    /// the properties or to AddPendingChanges.
    /// </summary>
    RosterGroup IEditorView.GetSchedule() { return this.Schedule; }
    ToolTip IEditorView.GetToolTip() { return this.Tooltip; }
    void IEditorView.AddPendingChanges(ChangeKind kind, ButtonState state) { this.AddPendingChanges(kind, state); }
    ReportFilter Controller.CurrentItem() { return this.CurrentItem; }
    ReportFilter Controller.GetCurrentRecord() { return this.CurrentItem; }
    RosterGroup Controller.Schedule() { return this.Schedule; }
    RosterGroup Controller.GetWorkspace() { return this.Schedule; }
    Document2 Controller.Host() { return this.Host; }
    Document2 Controller.GetDocument() { return this.Host; }
    ItemSource Controller.GetCommandProcessor() { return this.changes; }
    void Controller.MarkChanged(ChangeKind kind, ButtonState state) { this.AddPendingChanges(kind, state); }

    public void SetBusy(bool value)
    {
        this.busy = value;
    }

    /// <summary>
    /// Flags are OR-ed, so repeated notifications accumulate until ResetActions or a commit clears
    /// them. ChangeKind.None still merges the button state but leaves the help button untouched.
    /// </summary>
    public void AddPendingChanges(ChangeKind theAction, ButtonState state)
    {
        if (!this.IsBusy)
        {
            this.actions |= theAction;
            this.buttonState |= state;

            if (theAction != ChangeKind.None)
            {
                this.GetHelpButton().Enabled = true;
            }
        }
    }

    /// <summary>
    /// Set the form buttons corresponding to the current state.
    /// </summary>
    protected override void EnableDisableControls()
    {
        base.EnableDisableControls();
        // CommitPostbackData(false) records pending Modified changes when the booking form allows
        // it. The help button stays enabled only when that call returns false.
        this.GetHelpButton().Enabled = !this.CommitPostbackData(false);
        if (this.bookingForm.Visible)
        {
            this.bookingForm.Focus();
        }
    }

    protected override void OnWindowClosing(FormClosingEventArgs e)
    {
        base.OnWindowClosing(e);
        // OK commits with closing set. If the booking form refuses, the close is cancelled and the
        // window stays open.
        if (this.GetDialogResult() == DialogResult.OK)
        {
            if (!this.CommitPostbackData(true))
            {
                e.Cancel = true;
            }
        }
        else if (this.GetDialogResult() == DialogResult.Cancel)
        {
            // Cancel ends the pending change set.
            this.changes.End();
        }

        // Any items left in the change set after an uncancelled close are recorded in the shared
        // history.
        if (!e.Cancel && this.changes.ItemCount() > 0)
        {
            CommandHistory.GetInstance().Record(this.changes);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void SetSchedule(RosterGroup value)
    {
        this.schedule = value;
    }

    private void SetCurrentItem(ReportFilter value)
    {
        this.currentItem = value;
    }

    private void ChangeSelectedRoster()
    {
        SelectableItem<ReportFilter> selectedItem = this.rosterPeriodList.SelectedItem as SelectableItem<ReportFilter>;
        // There is nothing to load without a selected filter or when the current filter is picked
        // again.
        if (selectedItem == null || selectedItem.GetValue() == null || selectedItem.GetValue() == this.CurrentItem)
        {
            return;
        }

        ReportFilter item = selectedItem.GetValue();
        // Validate pushes any edit pending in the focused control into the flags before the
        // Modified flag is checked.
        this.GetWindow().Validate();
        // The prompt appears when any Modified flag is set in actions.
        if (ObjectExtensions.HasFlag<ChangeKind>(this.actions, ChangeKind.Modified))
        {
            DialogResult changedButtonPress = MessageDialogs.ShowWithButtons(
                ResourceStrings.GetString(2000309313),
                MessageBoxButtons.YesNoCancel,
                new string[0]);

            // Cancel puts the list back on the previous filter under ignoreSelectionChange, so the
            // handler does not run again, and keeps the current edits.
            if (changedButtonPress == DialogResult.Cancel)
            {
                this.ignoreSelectionChange = true;
                this.rosterPeriodList.SelectedIndex = this.previousRosterIndex;
                this.ignoreSelectionChange = false;
                return;
            }

            if (changedButtonPress == DialogResult.Yes)
            {
                // A refused commit also restores the previous selection, so the user stays on the
                // filter that holds the edits.
                if (!this.CommitPostbackData(false))
                {
                    this.ignoreSelectionChange = true;
                    this.rosterPeriodList.SelectedIndex = this.previousRosterIndex;
                    this.ignoreSelectionChange = false;
                    return;
                }
                else if (this.changes.ItemCount() > 0)
                {
                    CommandHistory.GetInstance().Record(this.changes);
                }
            }
            else if (changedButtonPress == DialogResult.No)
            {
                // No ends the pending change set and drops the flags before the new filter is
                // loaded.
                this.changes.End();
                this.ResetActions();
            }
        }

        // The load runs busy so that notifications from ReloadBookings are not taken as edits. A
        // fresh change set and cleared flags then start the new filter clean.
        this.SetBusy(true);
        this.SetCurrentItem(item);
        this.previousRosterIndex = this.rosterPeriodList.SelectedIndex;
        this.bookingForm.ReloadBookings();
        this.SetBusy(false);
        this.UpdateTitle();
        this.InitChangeSet();
        this.buttonState = ButtonState.None;
        this.ResetActions();
    }

    private void InitChangeSet()
    {
        this.changes = new ItemSource(this.FormatMessage(ResourceStrings.GetString(2000392526), new string[0]));
    }

    private void ResetActions()
    {
        this.actions = ChangeKind.None;
        this.GetHelpButton().Enabled = false;
    }

    /// <summary>
    /// Fills the list with one SelectableItem per report filter, which shows the owner name and
    /// keeps the filter as its value.
    /// </summary>
    private void PopulateRosteredPeriodsListBox()
    {
        this.rosterPeriodList.BeginUpdate();
        this.rosterPeriodList.Items.Clear();
        List<ReportFilter> orderedList = new List<ReportFilter>(this.GetConfiguration().GetReportFilters());
        // Sorts by owner name with CompareTo. List.Sort is not stable, so filters with equal names
        // may appear in any order.
        orderedList.Sort((ReportFilter x, ReportFilter y) => x.GetOwnerName().CompareTo(y.GetOwnerName()));

        this.rosterPeriodList.Items.AddRange(orderedList.Select((entry) =>
        {
            SelectableItem<ReportFilter> listItem = new SelectableItem<ReportFilter>();
            listItem.SetValue(entry);
            listItem.Description = entry.GetOwnerName();
            return listItem;
        }).ToArray());
        this.rosterPeriodList.EndUpdate();
    }

    private void UpdateTitle()
    {
        if (this.CurrentItem != null)
        {
            this.MasterFormTitle = this.FormatMessage(ResourceStrings.GetString(2000392568), new string[] { this.CurrentItem.GetOwnerName() });
        }
        else
        {
            this.MasterFormTitle = this.FormatMessage(ResourceStrings.GetString(2000392554), new string[0]);
        }
    }

    /// <summary>
    /// Returns true at once when nothing is Modified, and otherwise returns whether the booking
    /// form allows navigation. On success it clears the flags, records the change set and starts a
    /// new one, and reloads the window data unless closing. ButtonState is cleared unless the call
    /// is closing with a commit.
    /// </summary>
    private bool CommitPostbackData(bool closing)
    {
        if (!ObjectExtensions.HasFlag<ChangeKind>(this.actions, ChangeKind.Modified))
        {
            return true;
        }

        bool commitWanted = this.bookingForm.CanNavigate();
        this.SetBusy(true);
        if (!closing || !commitWanted)
        {
            this.buttonState = ButtonState.None;
        }

        this.SetBusy(false);
        if (commitWanted)
        {
            this.actions = ChangeKind.None;
            CommandHistory.GetInstance().Record(this.changes);
            this.InitChangeSet();
        }

        if (commitWanted && !closing)
        {
            this.LoadWindowData();
        }

        return commitWanted;
    }

    /// <summary>
    /// Creates the list box and booking form inside a flow panel and applies their resources. The
    /// booking form's controller is set to null here; the constructor assigns this control
    /// afterwards.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ItemEditorForm2));
        this.rosterPeriodList = new ListBox();
        this.layoutPanel = new FlowLayoutPanel();
        this.bookingForm = new BookingForm();
        this.layoutPanel.SuspendLayout();
        this.SuspendLayout();
        //
        // rosterPeriodList
        //
        this.rosterPeriodList.FormattingEnabled = true;
        resources.ApplyResources(this.rosterPeriodList, ResourceStrings.GetString(2000399592));
        this.rosterPeriodList.Name = ResourceStrings.GetString(2000399592);
        //
        // layoutPanel
        //
        resources.ApplyResources(this.layoutPanel, ResourceStrings.GetString(2000392680));
        this.layoutPanel.Controls.Add(this.rosterPeriodList);
        this.layoutPanel.Controls.Add(this.bookingForm);
        this.layoutPanel.Name = ResourceStrings.GetString(2000392680);
        //
        // bookingForm
        //
        resources.ApplyResources(this.bookingForm, ResourceStrings.GetString(2000392340));
        this.bookingForm.BackColor = Color.Transparent;
        this.bookingForm.Name = ResourceStrings.GetString(2000392340);
        this.bookingForm.SetController(null);
        //
        // ItemEditorForm2
        //
        resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.layoutPanel);
        this.Name = ResourceStrings.GetString(2000392332);
        this.layoutPanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion Methods
}
