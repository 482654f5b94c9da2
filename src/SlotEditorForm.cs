/*
 * Lets the user pick a new time range for one roster item and shows which checks the choice fails.
 * The constructor validates the bounds and seeds the range panel, SetString rebuilds the summary
 * texts for the current roster, and every range change reruns FindIssues through UpdateVisibility
 * to toggle the problem labels and the OK button. The item browser can swap the roster held in
 * m_team, which reruns SetString and may apply a suggested range. The latest issue set is kept in
 * m_lastIssues so that closing with OK can pass its conflict flag to ShiftWarnings.CanAssignShift,
 * which may cancel the close.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Lets the user change the time range of an item on a staff roster,
/// showing the problems that block the change.
/// </summary>
internal sealed class SlotEditorForm : ValidatingUserControl
{
    /// <summary>
    /// The item whose range is edited; its source day, range and theme feed every check and text.
    /// </summary>
    private TrackedItem m_origRoster;
    /// <summary>
    /// The roster being checked against; replaced whenever the item browser reports a non-null
    /// selection.
    /// </summary>
    private StaffRoster m_team;
    /// <summary>
    /// The item being edited, excluded from the overlap and free-range checks and, unless it is the
    /// original item, from the conflict list.
    /// </summary>
    private TrackedItem m_destRoster;
    /// <summary>
    /// Issue set from the latest UpdateVisibility run, read by OnHostClosing when the dialog closes
    /// with OK.
    /// </summary>
    private SlotIssues m_lastIssues;
    /// <summary>
    /// True when the original and edited item are the same object; it selects the host title text
    /// and keeps the edited item in the conflict list.
    /// </summary>
    private bool m_cantBeShown;

    /// <summary>
    /// The conditions that can block the change
    /// </summary>
    [Flags]
    private enum SlotIssues
    {
        /// <summary>
        /// None of the conditions
        /// </summary>
        None = 0,

        /// <summary>
        /// The conflict checker rejects the new range
        /// </summary>
        Conflict = 1,

        /// <summary>
        /// The contract does not permit the item
        /// </summary>
        Contract = 2,

        /// <summary>
        /// The availability does not accept the item's theme
        /// </summary>
        Availability = 4,

        /// <summary>
        /// The item's theme does not allow the availability
        /// </summary>
        Theme = 8,

        /// <summary>
        /// The new range is not free on the day
        /// </summary>
        Overlap = 16,

        /// <summary>
        /// The roster is locked
        /// </summary>
        Locked = 32,

        /// <summary>
        /// The employee is absent during the original range
        /// </summary>
        OriginalRangeBlocked = 128,

        /// <summary>
        /// There is no range left for the item
        /// </summary>
        NoRoom = 256,

        /// <summary>
        /// The selected range is shorter than the minimum
        /// </summary>
        TooShort = 512,

        /// <summary>
        /// The employee is blocked during the new range
        /// </summary>
        NewRangeBlocked = 1024
    }

    /// <summary>
    /// Create a new SlotEditorForm
    /// </summary>
    /// <param name="origRoster">The item whose range is changed.</param>
    /// <param name="team">The roster the item belongs to.</param>
    /// <param name="bounds">The range initially selected.</param>
    /// <param name="destRoster">The item being edited.</param>
    /// <param name="doNotPrompt">Hide the item browser.</param>
    public SlotEditorForm(TrackedItem origRoster, StaffRoster team, TimeRange bounds, TrackedItem destRoster, bool doNotPrompt)
    {
        // Must run first, because every later step uses the designer-created controls.
        InitializeComponent();

        m_origRoster = origRoster;
        m_team = team;
        m_destRoster = destRoster;

        // Appends the source day's display date to the label's designer text.
        theEndLabel.Text += Strings.Get(607439459) + m_origRoster.Source().GetDisplayDate();

        // Panel period kind: None for an item without a range, Flexible when the source day's
        // group is flexible, otherwise Fixed.
        TimeRange range = m_origRoster.Style();
        if (!range.HasValue())
        {
            start.SetPeriodKind(PeriodKind.None);
        }
        else if (m_origRoster.Source().GetGroup().IsFlexible())
        {
            start.SetPeriodKind(PeriodKind.Flexible);
        }
        else
        {
            start.SetPeriodKind(PeriodKind.Fixed);
        }

        start.SetCurrentDay(origRoster.Source().GetDate());

        // The selected range must lie within the item's current range, otherwise the form refuses to
        // open and the message lists the selected range, the item's range and the contract's day
        // range.
        if (!bounds.IsWithin(origRoster.Style()))
        {
            string s = string.Format(Strings.Get(607439512), bounds.FormatFull(), origRoster.Style().FormatFull(), m_team.GetContract().GetDayRange(origRoster.Source()).FormatFull());
            throw new ArgumentOutOfRangeException(s);
        }

        // Start and end are both limited to the item's current range, and the minimum is set
        // before the options are refreshed.
        start.SetStartLimits(origRoster.Style());
        start.SetEndLimits(origRoster.Style());
        start.SetRange(bounds);
        start.SetMinimumMinutes(14);
        start.RefreshOptions();
        // Compares the two items by reference.
        m_cantBeShown = m_origRoster == m_destRoster;
        // With doNotPrompt the browser is hidden and never loaded, so m_team keeps the roster
        // passed in.
        if (doNotPrompt)
        {
            m_editRoster.Visible = false;
        }
        else
        {
            m_editRoster.LoadItems(m_origRoster, m_team, GetSession());
            m_editRoster.AddSelectionListener(new ScheduleChangedHandler(delegate(object _, SelectionArgs<StaffRoster> e)
            {
                StaffRoster t = e.NewValue();
                if (t != null)
                {
                    m_team = t;
                    SetString();
                    // SetString runs before the suggestion is applied, so the texts reflect the
                    // new roster; an empty suggestion leaves the current selection unchanged.
                    TimeRange f = t.GetConflicts().GetSuggestedRange(m_origRoster);

                    if (!f.IsEmpty())
                    {
                        start.SetRange(f);
                        start.RefreshOptions();
                    }
                }
            }));

        }
        // Builds the texts and, through its final UpdateVisibility call, the first issue set, so
        // m_lastIssues is filled before the dialog can close.
        SetString();
        // Subscribed only after the initial range was set, so the setup in this constructor does
        // not reach the handler.
        start.SubscribeRangeChanged(new EventHandler(OnRangeChanged));
        GetHelpButton().Visible = false;
    }

    /// <summary>
    /// Returns the panel's current selection, which can differ from the bounds passed to the
    /// constructor.
    /// </summary>
    public TimeRange SelectedInterval()
    {
        return start.GetRange();
    }

    /// <summary>
    /// Returns m_team, which the item browser may have replaced since construction.
    /// </summary>
    public StaffRoster CurrentSchedule()
    {
        return m_team;
    }

    /// <summary>
    /// Show or hide the problem labels and enable the OK button
    /// depending upon the current conditions.
    /// </summary>
    private void UpdateVisibility()
    {
        // Stored before any early return, so OnHostClosing also sees a TooShort result.
        SlotIssues issues = FindIssues();
        m_lastIssues = issues;

        // A too-short range overrides everything: OK is disabled, a footer naming the minimum is
        // shown, the problem group is hidden, and the method returns before ReopenHost and before
        // any other label is updated.
        if (EnumExtensions.HasFlag(issues, SlotIssues.TooShort))
        {
            GetOkButton().Enabled = false;
            int minimum = 15;
            string[] args = new string[1];
            args[0] = minimum.ToString();
            SetHostFooter(MessageFormatter.FormatWithArgs(Strings.Get(607513786), args));
            teams.Visible = false;
            Invalidate(true);
            return;
        }

        // Reached only when the span is long enough; each label below mirrors one flag.
        ReopenHost();
        fail_Contract.Visible = EnumExtensions.HasFlag(issues, SlotIssues.Contract);
        fail_Conflict.Visible = EnumExtensions.HasFlag(issues, SlotIssues.Conflict);
        fail_OriginalRangeBlocked.Visible = EnumExtensions.HasFlag(issues, SlotIssues.OriginalRangeBlocked);
        fail_NewRangeBlocked.Visible = EnumExtensions.HasFlag(issues, SlotIssues.NewRangeBlocked);

        // The availability and theme messages take the same two descriptions in opposite order,
        // availability first here and theme first below.
        if (EnumExtensions.HasFlag(issues, SlotIssues.Availability))
        {
            string[] args = new string[2];
            args[0] = m_team.GetAvailability().Describe();
            args[1] = m_origRoster.Theme().Describe();
            fail_Availability.Text = MessageFormatter.FormatWithDefaultArgs(Strings.Get(607513786), args);
            fail_Availability.Visible = true;
        }
        else
        {
            fail_Availability.Visible = false;
        }

        if (EnumExtensions.HasFlag(issues, SlotIssues.Theme))
        {
            string[] args = new string[2];
            args[0] = m_origRoster.Theme().Describe();
            args[1] = m_team.GetAvailability().Describe();
            fail_Theme.Text = MessageFormatter.FormatWithDefaultArgs(Strings.Get(607513780), args);
            fail_Theme.Visible = true;
        }
        else
        {
            fail_Theme.Visible = false;
        }

        fail_Overlap.Visible = EnumExtensions.HasFlag(issues, SlotIssues.Overlap);
        fail_Locked.Visible = EnumExtensions.HasFlag(issues, SlotIssues.Locked);
        fail_NoRoom.Visible = EnumExtensions.HasFlag(issues, SlotIssues.NoRoom);

        // The OK state and the visibility of the range panel and its heading are tested against
        // combined masks; Contract, Conflict, Availability and Theme are in neither mask, so those
        // flags only show their labels.
        GetOkButton().Enabled = !EnumExtensions.HasFlag(issues, SlotIssues.Overlap | SlotIssues.Locked | SlotIssues.OriginalRangeBlocked | SlotIssues.NoRoom | SlotIssues.NewRangeBlocked);
        start.Visible = label7.Visible = !EnumExtensions.HasFlag(issues, SlotIssues.Locked | SlotIssues.OriginalRangeBlocked | SlotIssues.NoRoom);

        // The problem group is shown whenever any flag is set, and the control is repainted only
        // when that visibility actually changes.
        bool visible = issues != SlotIssues.None;
        if (teams.Visible != visible)
        {
            teams.Visible = visible;
            Invalidate(true);
        }
    }

    /// <summary>
    /// Update the view when the selected range changes.
    /// </summary>
    private void OnRangeChanged(object _, EventArgs e)
    {
        UpdateVisibility();
    }

    /// <summary>
    /// Fix the text of all elements depending
    /// upon the current conditions.
    /// </summary>
    private void SetString()
    {
        string dates;
        DayRecord nextDay;
        string conflicts;
        bool anyConflicts;
        List<TrackedItem> items;
        Dictionary<DateTime, string> byDate;
        TimeRange range;
        string line;

        // The date line shows the source day and its contract day range, followed by the next
        // day's when the item has a range, a next day exists and that day's group includes the
        // roster's employee.
        dates = m_origRoster.Source().GetDate().ToString(Strings.Get(607439527)) + m_team.GetContract().GetDayRange(m_origRoster.Source()).FormatRange();
        nextDay = null;
        if (m_origRoster.Style().HasValue())
        {
            nextDay = m_origRoster.Source().GetNextDay();
            if (nextDay != null)
            {
                if (nextDay.GetGroup().IncludesEmployee(m_team.GetEmployee()))
                {
                    dates = dates + nextDay.GetDate().ToString(Strings.Get(607439571)) + m_team.GetContract().GetDayRange(nextDay).FormatRange();
                }
            }
        }
        label8.Text = dates;

        conflicts = string.Empty;
        anyConflicts = false;
        // Candidates are the source day's pending and current entries plus, whenever a next day
        // was found, its entries, even when its group does not include the employee.
        items = new List<TrackedItem>(m_origRoster.Source().GetPendingEntries());
        items.AddRange(m_origRoster.Source().GetEntries());
        if (nextDay != null)
        {
            items.AddRange(nextDay.GetEntries());
        }

        byDate = new Dictionary<DateTime, string>();
        foreach (TrackedItem item in items)
        {
            // Items other than the original and edited ones are kept only if they overlap the
            // original range; touching ends do not count, so with an original of 08:00 to 12:00 an
            // item from 12:00 to 13:00 is skipped.
            if (item != m_destRoster && item != m_origRoster)
            {
                if (item.Style().GetEnd() <= m_origRoster.Style().GetStart())
                {
                    continue;
                }
                if (item.Style().GetStart() >= m_origRoster.Style().GetEnd())
                {
                    continue;
                }
            }

            // Only items containing this roster are listed, and the edited item only when it is
            // also the original; each range is appended to the line keyed by its start date.
            if (item.ContainsChild(m_team))
            {
                if (item != m_destRoster || m_cantBeShown)
                {
                    range = m_team.GetConflicts().GetRangeOf(item);
                    anyConflicts = true;
                    if (!byDate.TryGetValue(range.GetStart().Date, out line))
                    {
                        line = string.Empty;
                    }
                    line = line + range.FormatRange() + Strings.Get(607439566);
                    byDate[range.GetStart().Date] = line;
                }
            }
        }

        // Shows the current roster's day total for the source day as a formatted duration.
        theEnd.Text = DisplayFormatter.FormatDuration(CurrentSchedule().GetConflicts().GetDayTotal(m_origRoster.Source())) + Strings.Get(607466272);

        if (anyConflicts)
        {
            foreach (KeyValuePair<DateTime, string> pair in byDate)
            {
                // Each date line loses its last two characters before the closing text is
                // appended.
                conflicts = conflicts + pair.Key.ToString(Strings.Get(607439527)) + pair.Value.Remove(pair.Value.Length - 2) + Strings.Get(607515660);
            }
        }
        else
        {
            // With nothing listed, a fixed text replaces the list.
            conflicts = Strings.Get(607453341);
        }
        info.Text = conflicts;

        if (m_cantBeShown)
        {
            SetHostText(string.Format(Strings.Get(607439557), m_team.GetEmployeeName(), m_origRoster.Label()));
        }
        else
        {
            SetHostText(string.Format(Strings.Get(607454486), m_team.GetEmployeeName(), m_origRoster.Label()));
        }

        // Every text rebuild ends with a fresh issue check, since a roster change can alter each
        // check.
        UpdateVisibility();
    }// SetString

    /// <summary>
    /// Check the change when the host is closing.
    /// </summary>
    protected override void OnHostClosing(FormClosingEventArgs e)
    {
        base.OnHostClosing(e);
        if (GetDialogResult() == DialogResult.OK)
        {
            // Only the Conflict flag from the last check is passed on, as the question argument; a
            // false result cancels the close and keeps the dialog open.
            bool question = EnumExtensions.HasFlag(m_lastIssues, SlotIssues.Conflict);

            if (!ShiftWarnings.CanAssignShift(m_team, m_origRoster, m_destRoster, m_origRoster.Source().GetGroup().GetOwner().GetSettings().GetWarningPolicy(), start.GetRange(), question))
            {
                e.Cancel = true;
            }
        }
    }// OnHostClosing

    /// <summary>
    /// Find the conditions that block the change.
    /// </summary>
    /// <returns>A SlotIssues describing all the unsatisfied conditions.</returns>
    private SlotIssues FindIssues()
    {
        // A too-short span is reported alone, with none of the other checks run.
        if (!start.HasMinimumSpan())
        {
            return SlotIssues.TooShort;
        }

        TimeRange range = start.GetRange();
        // The remaining flags accumulate by OR, so a range failing only the contract and overlap
        // checks yields 2 | 16 = 18.
        SlotIssues fail = SlotIssues.None;
        if (!m_team.GetContract().Permits(m_origRoster))
        {
            fail |= SlotIssues.Contract;
        }

        // Absence checks apply only to non-flexible groups, and the new range is checked for
        // blocking only when the employee is not absent during the original range.
        if (!m_origRoster.Source().GetGroup().IsFlexible())
        {
            if (m_team.GetEmployee().IsAbsentDuring(m_origRoster.Style()))
            {
                fail |= SlotIssues.OriginalRangeBlocked;
            }
            else if (m_team.GetEmployee().IsBlockedDuring(range))
            {
                fail |= SlotIssues.NewRangeBlocked;
            }
        }

        // This check receives the original item, while the overlap check below receives the edited
        // item.
        if (!ConflictChecker.IsFree(m_team, range, m_origRoster))
        {
            fail |= SlotIssues.Conflict;
        }

        if (!m_team.GetAvailability().Accepts(m_origRoster.Theme()))
        {
            fail |= SlotIssues.Availability;
        }

        if (!m_origRoster.Theme().Allows(m_team.GetAvailability()))
        {
            fail |= SlotIssues.Theme;
        }

        if (!m_team.GetConflicts().IsRangeFree(m_origRoster.Source(), range, m_destRoster))
        {
            fail |= SlotIssues.Overlap;
        }

        // NoRoom depends only on the two items and the roster, not on the selected range.
        if (m_team.GetConflicts().GetAvailableRange(m_origRoster, m_destRoster).IsEmpty())
        {
            fail |= SlotIssues.NoRoom;
        }

        if (m_team.GetIsLocked())
        {
            fail |= SlotIssues.Locked;
        }

        return fail;
    }// FindIssues

    #region windows Form Designer generated code
    /// <summary>
    /// Never assigned in this class, so Dispose only forwards to the base.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label info;
    private DateRangePanel start;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label1;
    private GradientLabel fail_Contract;
    private GradientLabel fail_Overlap;
    private GradientLabel fail_Conflict;
    private Panel panel;
    private Label label6;
    private GradientLabel fail_Locked;
    private Label label7;
    private GroupBox teams;
    private FlowLayoutPanel fails;
    private GradientLabel fail_Availability;
    private GradientLabel fail_Theme;
    private GradientLabel fail_OriginalRangeBlocked;
    private GradientLabel fail_NoRoom;
    private GradientLabel fail_NewRangeBlocked;
    private System.Windows.Forms.Label theEndLabel;
    private System.Windows.Forms.Label theEnd;
    /// <summary>
    /// Loaded in the constructor unless hidden; its selection changes replace m_team.
    /// </summary>
    private ItemBrowser m_editRoster;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.info = new System.Windows.Forms.Label();
        this.start = new DateRangePanel();
        this.label8 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.fail_Contract = new GradientLabel();
        this.fail_Overlap = new GradientLabel();
        this.fail_Conflict = new GradientLabel();
        this.panel = new System.Windows.Forms.Panel();
        this.theEndLabel = new System.Windows.Forms.Label();
        this.theEnd = new System.Windows.Forms.Label();
        this.teams = new System.Windows.Forms.GroupBox();
        this.fails = new System.Windows.Forms.FlowLayoutPanel();
        this.fail_Availability = new GradientLabel();
        this.fail_Theme = new GradientLabel();
        this.fail_Locked = new GradientLabel();
        this.fail_OriginalRangeBlocked = new GradientLabel();
        this.fail_NoRoom = new GradientLabel();
        this.fail_NewRangeBlocked = new GradientLabel();
        this.label7 = new System.Windows.Forms.Label();
        this.label6 = new System.Windows.Forms.Label();
        this.m_editRoster = new ItemBrowser();
        this.panel.SuspendLayout();
        this.teams.SuspendLayout();
        this.fails.SuspendLayout();
        this.SuspendLayout();
        // 
        // info
        // 
        this.info.AutoSize = true;
        this.info.BackColor = System.Drawing.Color.Transparent;
        this.info.Location = new System.Drawing.Point(23, 93);
        this.info.Name = Strings.Get(607440146);
        this.info.Size = new System.Drawing.Size(35, 13);
        this.info.TabIndex = 0;
        this.info.Text = Strings.Get(607476523);
        // 
        // start
        // 
        this.start.SetHasTimeSlots(false);
        this.start.BackColor = System.Drawing.Color.Transparent;
        this.start.SetPeriodKind(PeriodKind.None);
        this.start.Location = new System.Drawing.Point(23, 185);
        this.start.SetMinimumMinutes(0);
        this.start.Name = Strings.Get(607440135);
        this.start.SetCurrentDay(new DateTime(0L));
        this.start.Size = new System.Drawing.Size(211, 77);
        this.start.TabIndex = 1;
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.BackColor = System.Drawing.Color.Transparent;
        this.label8.Location = new System.Drawing.Point(23, 39);
        this.label8.Name = Strings.Get(607440180);
        this.label8.Size = new System.Drawing.Size(35, 13);
        this.label8.TabIndex = 4;
        this.label8.Text = Strings.Get(607476523);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.BackColor = System.Drawing.Color.Transparent;
        this.label1.Font = new System.Drawing.Font(Strings.Get(607476494), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.ForeColor = System.Drawing.Color.RoyalBlue;
        this.label1.Location = new System.Drawing.Point(23, 22);
        this.label1.Name = Strings.Get(607474566);
        this.label1.Size = new System.Drawing.Size(99, 13);
        this.label1.TabIndex = 8;
        this.label1.Text = Strings.Get(607440216);
        // 
        // fail_Contract
        // 
        this.fail_Contract.SetGradientAngle(90);
        this.fail_Contract.BackColor = System.Drawing.Color.DarkOrange;
        this.fail_Contract.SetGradientStart(System.Drawing.Color.DarkOrange);
        this.fail_Contract.SetGradientEnd(System.Drawing.Color.Orange);
        this.fail_Contract.ForeColor = System.Drawing.Color.Black;
        this.fail_Contract.Location = new System.Drawing.Point(3, 5);
        this.fail_Contract.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
        this.fail_Contract.Name = Strings.Get(607440192);
        this.fail_Contract.Size = new System.Drawing.Size(305, 27);
        this.fail_Contract.TabIndex = 9;
        this.fail_Contract.Text = Strings.Get(607440238);
        this.fail_Contract.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // fail_Overlap
        // 
        this.fail_Overlap.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.fail_Overlap.SetGradientAngle(90);
        this.fail_Overlap.BackColor = System.Drawing.Color.Red;
        this.fail_Overlap.SetGradientStart(System.Drawing.Color.Red);
        this.fail_Overlap.SetGradientEnd(System.Drawing.Color.OrangeRed);
        this.fail_Overlap.ForeColor = System.Drawing.Color.Black;
        this.fail_Overlap.Location = new System.Drawing.Point(3, 133);
        this.fail_Overlap.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
        this.fail_Overlap.Name = Strings.Get(607440298);
        this.fail_Overlap.Size = new System.Drawing.Size(305, 27);
        this.fail_Overlap.TabIndex = 11;
        this.fail_Overlap.Text = Strings.Get(607440338);
        this.fail_Overlap.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // fail_Conflict
        // 
        this.fail_Conflict.SetGradientAngle(90);
        this.fail_Conflict.BackColor = System.Drawing.Color.DarkOrange;
        this.fail_Conflict.SetGradientStart(System.Drawing.Color.DarkOrange);
        this.fail_Conflict.SetGradientEnd(System.Drawing.Color.Orange);
        this.fail_Conflict.ForeColor = System.Drawing.Color.Black;
        this.fail_Conflict.Location = new System.Drawing.Point(3, 37);
        this.fail_Conflict.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
        this.fail_Conflict.Name = Strings.Get(607440355);
        this.fail_Conflict.Size = new System.Drawing.Size(305, 27);
        this.fail_Conflict.TabIndex = 12;
        this.fail_Conflict.Text = Strings.Get(607439895);
        this.fail_Conflict.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // panel
        // 
        this.panel.AutoSize = true;
        this.panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.panel.BackColor = System.Drawing.Color.Transparent;
        this.panel.Controls.Add(this.theEndLabel);
        this.panel.Controls.Add(this.theEnd);
        this.panel.Controls.Add(this.teams);
        this.panel.Controls.Add(this.label7);
        this.panel.Controls.Add(this.label6);
        this.panel.Controls.Add(this.info);
        this.panel.Controls.Add(this.start);
        this.panel.Controls.Add(this.label8);
        this.panel.Controls.Add(this.label1);
        this.panel.Location = new System.Drawing.Point(0, 2);
        this.panel.MinimumSize = new System.Drawing.Size(340, 0);
        this.panel.Name = Strings.Get(607450652);
        this.panel.Size = new System.Drawing.Size(340, 578);
        this.panel.TabIndex = 13;
        // 
        // theEndLabel
        // 
        this.theEndLabel.AutoSize = true;
        this.theEndLabel.BackColor = System.Drawing.Color.Transparent;
        this.theEndLabel.Font = new System.Drawing.Font(Strings.Get(607476494), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.theEndLabel.ForeColor = System.Drawing.Color.RoyalBlue;
        this.theEndLabel.Location = new System.Drawing.Point(23, 128);
        this.theEndLabel.Name = Strings.Get(607439904);
        this.theEndLabel.Size = new System.Drawing.Size(116, 13);
        this.theEndLabel.TabIndex = 18;
        this.theEndLabel.Text = Strings.Get(607439944);
        // 
        // theEnd
        // 
        this.theEnd.AutoSize = true;
        this.theEnd.BackColor = System.Drawing.Color.Transparent;
        this.theEnd.Location = new System.Drawing.Point(23, 147);
        this.theEnd.Name = Strings.Get(607439991);
        this.theEnd.Size = new System.Drawing.Size(35, 13);
        this.theEnd.TabIndex = 17;
        this.theEnd.Text = Strings.Get(607476523);
        // 
        // teams
        // 
        this.teams.AutoSize = true;
        this.teams.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.teams.Controls.Add(this.fails);
        this.teams.Location = new System.Drawing.Point(17, 263);
        this.teams.Name = Strings.Get(607439974);
        this.teams.Padding = new System.Windows.Forms.Padding(3, 3, 3, 8);
        this.teams.Size = new System.Drawing.Size(317, 312);
        this.teams.TabIndex = 16;
        this.teams.TabStop = false;
        this.teams.Text = Strings.Get(607440021);
        this.teams.Visible = false;
        // 
        // fails
        // 
        this.fails.AutoSize = true;
        this.fails.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.fails.Controls.Add(this.fail_Contract);
        this.fails.Controls.Add(this.fail_Conflict);
        this.fails.Controls.Add(this.fail_Availability);
        this.fails.Controls.Add(this.fail_Theme);
        this.fails.Controls.Add(this.fail_Overlap);
        this.fails.Controls.Add(this.fail_Locked);
        this.fails.Controls.Add(this.fail_OriginalRangeBlocked);
        this.fails.Controls.Add(this.fail_NoRoom);
        this.fails.Controls.Add(this.fail_NewRangeBlocked);
        this.fails.Dock = System.Windows.Forms.DockStyle.Fill;
        this.fails.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
        this.fails.Location = new System.Drawing.Point(3, 16);
        this.fails.Name = Strings.Get(607449832);
        this.fails.Size = new System.Drawing.Size(311, 288);
        this.fails.TabIndex = 15;
        // 
        // fail_Availability
        // 
        this.fail_Availability.SetGradientAngle(90);
        this.fail_Availability.BackColor = System.Drawing.Color.DarkOrange;
        this.fail_Availability.SetGradientStart(System.Drawing.Color.DarkOrange);
        this.fail_Availability.SetGradientEnd(System.Drawing.Color.Orange);
        this.fail_Availability.ForeColor = System.Drawing.Color.Black;
        this.fail_Availability.Location = new System.Drawing.Point(3, 69);
        this.fail_Availability.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
        this.fail_Availability.Name = Strings.Get(607440063);
        this.fail_Availability.Size = new System.Drawing.Size(305, 27);
        this.fail_Availability.TabIndex = 15;
        this.fail_Availability.Text = Strings.Get(607440039);
        this.fail_Availability.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // fail_Theme
        // 
        this.fail_Theme.SetGradientAngle(90);
        this.fail_Theme.BackColor = System.Drawing.Color.DarkOrange;
        this.fail_Theme.SetGradientStart(System.Drawing.Color.DarkOrange);
        this.fail_Theme.SetGradientEnd(System.Drawing.Color.Orange);
        this.fail_Theme.ForeColor = System.Drawing.Color.Black;
        this.fail_Theme.Location = new System.Drawing.Point(3, 101);
        this.fail_Theme.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
        this.fail_Theme.Name = Strings.Get(607440126);
        this.fail_Theme.Size = new System.Drawing.Size(305, 27);
        this.fail_Theme.TabIndex = 16;
        this.fail_Theme.Text = Strings.Get(607440100);
        this.fail_Theme.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // fail_Locked
        // 
        this.fail_Locked.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.fail_Locked.SetGradientAngle(90);
        this.fail_Locked.BackColor = System.Drawing.Color.Red;
        this.fail_Locked.SetGradientStart(System.Drawing.Color.Red);
        this.fail_Locked.SetGradientEnd(System.Drawing.Color.OrangeRed);
        this.fail_Locked.ForeColor = System.Drawing.Color.Black;
        this.fail_Locked.Location = new System.Drawing.Point(3, 165);
        this.fail_Locked.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
        this.fail_Locked.Name = Strings.Get(607440682);
        this.fail_Locked.Size = new System.Drawing.Size(305, 27);
        this.fail_Locked.TabIndex = 14;
        this.fail_Locked.Text = Strings.Get(607440730);
        this.fail_Locked.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // fail_OriginalRangeBlocked
        // 
        this.fail_OriginalRangeBlocked.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.fail_OriginalRangeBlocked.SetGradientAngle(90);
        this.fail_OriginalRangeBlocked.BackColor = System.Drawing.Color.Red;
        this.fail_OriginalRangeBlocked.SetGradientStart(System.Drawing.Color.Red);
        this.fail_OriginalRangeBlocked.SetGradientEnd(System.Drawing.Color.OrangeRed);
        this.fail_OriginalRangeBlocked.ForeColor = System.Drawing.Color.Black;
        this.fail_OriginalRangeBlocked.Location = new System.Drawing.Point(3, 197);
        this.fail_OriginalRangeBlocked.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
        this.fail_OriginalRangeBlocked.Name = Strings.Get(607440709);
        this.fail_OriginalRangeBlocked.Size = new System.Drawing.Size(305, 27);
        this.fail_OriginalRangeBlocked.TabIndex = 17;
        this.fail_OriginalRangeBlocked.Text = Strings.Get(607440737);
        this.fail_OriginalRangeBlocked.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // fail_NoRoom
        // 
        this.fail_NoRoom.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.fail_NoRoom.SetGradientAngle(90);
        this.fail_NoRoom.BackColor = System.Drawing.Color.Red;
        this.fail_NoRoom.SetGradientStart(System.Drawing.Color.Red);
        this.fail_NoRoom.SetGradientEnd(System.Drawing.Color.OrangeRed);
        this.fail_NoRoom.ForeColor = System.Drawing.Color.Black;
        this.fail_NoRoom.Location = new System.Drawing.Point(3, 229);
        this.fail_NoRoom.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
        this.fail_NoRoom.Name = Strings.Get(607440810);
        this.fail_NoRoom.Size = new System.Drawing.Size(305, 27);
        this.fail_NoRoom.TabIndex = 18;
        this.fail_NoRoom.Text = Strings.Get(607440850);
        this.fail_NoRoom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // fail_NewRangeBlocked
        // 
        this.fail_NewRangeBlocked.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.fail_NewRangeBlocked.SetGradientAngle(90);
        this.fail_NewRangeBlocked.BackColor = System.Drawing.Color.Red;
        this.fail_NewRangeBlocked.SetGradientStart(System.Drawing.Color.Red);
        this.fail_NewRangeBlocked.SetGradientEnd(System.Drawing.Color.OrangeRed);
        this.fail_NewRangeBlocked.ForeColor = System.Drawing.Color.Black;
        this.fail_NewRangeBlocked.Location = new System.Drawing.Point(3, 261);
        this.fail_NewRangeBlocked.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
        this.fail_NewRangeBlocked.Name = Strings.Get(607440893);
        this.fail_NewRangeBlocked.Size = new System.Drawing.Size(305, 27);
        this.fail_NewRangeBlocked.TabIndex = 19;
        this.fail_NewRangeBlocked.Text = Strings.Get(607440870);
        this.fail_NewRangeBlocked.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.BackColor = System.Drawing.Color.Transparent;
        this.label7.Font = new System.Drawing.Font(Strings.Get(607476494), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label7.ForeColor = System.Drawing.Color.RoyalBlue;
        this.label7.Location = new System.Drawing.Point(23, 172);
        this.label7.Name = Strings.Get(607440416);
        this.label7.Size = new System.Drawing.Size(239, 13);
        this.label7.TabIndex = 15;
        this.label7.Text = Strings.Get(607440456);
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.BackColor = System.Drawing.Color.Transparent;
        this.label6.Font = new System.Drawing.Font(Strings.Get(607476494), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label6.ForeColor = System.Drawing.Color.RoyalBlue;
        this.label6.Location = new System.Drawing.Point(23, 74);
        this.label6.Name = Strings.Get(607476556);
        this.label6.Size = new System.Drawing.Size(180, 13);
        this.label6.TabIndex = 13;
        this.label6.Text = Strings.Get(607440537);
        // 
        // m_editRoster
        // 
        this.m_editRoster.Location = new System.Drawing.Point(369, 2);
        this.m_editRoster.Name = Strings.Get(607440563);
        this.m_editRoster.Size = new System.Drawing.Size(433, 402);
        this.m_editRoster.TabIndex = 15;
        // 
        // SlotEditorForm
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.Controls.Add(this.m_editRoster);
        this.Controls.Add(this.panel);
        this.Name = Strings.Get(607440607);
        this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
        this.Size = new System.Drawing.Size(820, 583);
        this.panel.ResumeLayout(false);
        this.panel.PerformLayout();
        this.teams.ResumeLayout(false);
        this.teams.PerformLayout();
        this.fails.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    #endregion
}// SlotEditorForm
