using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

internal static class MemberHelpers
{
    public static string BuildSummary(DayRecord day, WorkspaceSession session, SessionOptions options)
    {
        string summary;
        List<Booking2> allBookings;
        List<Booking2> sortedBookings;
        TimeWindow window;
        string ownerText;
        string title;
        Booking[] items;
        var filter = new ReferenceFilter();
        filter.member = session;
        summary = string.Empty;
        allBookings = new List<Booking2>(day.GetAllEntries());
        allBookings.AddRange(day.GetActiveEntries());
        sortedBookings = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Where(allBookings, filter.RefersToMember), filter.GetTimestamp));
        foreach (Booking2 booking in sortedBookings)
        {
            window = filter.member.GetOwnerRoot().GetSlot(booking);
            if (window.IsOnDayOf(day))
            {
                ownerText = options.GetLocked() && booking.GetOwner() != null ? ResourceStrings.grv(2000301712) + booking.GetOwner().GetSecondaryText() + ResourceStrings.grv(2000301721) : string.Empty;
                title = options.GetDirty() ? booking.GetTitle() : booking.GetStyle().GetSecondaryText();
                summary += string.Format(ResourceStrings.grv(2000301697), title, options.GetSelected() ? string.Empty : ResourceStrings.grv(2000337149) + window.FormatRange(), ownerText);
            }
        }

        if (summary.Length > 0)
        {
            summary = summary.Remove(summary.Length - 1);
        }

        items = filter.member.GetOwner().GetItemsForSelection(day);
        if (items.Length > 0)
        {
            if (summary != string.Empty)
            {
                summary += ResourceStrings.grv(2000337149);
            }

            summary += string.Join(ResourceStrings.grv(2000337149), System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(items, GetItemText)));
        }

        if (summary == string.Empty)
        {
            summary = filter.member.IsFullTime() ? options.GetTitle() : options.GetDescription();
        }
        return summary;
    }

    public static string BuildLabel(DayRecord day, WorkspaceSession session, TimeBlock block, SessionOptions options)
    {
        string matching, others;
        List<Booking2> bookings;
        TimeWindow window;
        string ownerText;
        Booking2 firstBooking;
        Booking spanningItem;
        var filter = new OwnerFilter();
        filter.owner = block;
        matching = string.Empty;
        others = string.Empty;
        bookings = new List<Booking2>(day.GetAllEntries());
        bookings.AddRange(day.GetActiveEntries());
        foreach (Booking2 booking in bookings)
        {
            if (booking.HasEntryFor(session.GetOwner()))
            {
                window = session.GetOwnerRoot().GetSlot(booking);
                if (window.IsOnDayOf(day))
                {
                    if (booking.GetStyle() == filter.owner)
                    {
                        ownerText = options.GetLocked() && booking.GetOwner() != null ? ResourceStrings.grv(2000301750) + booking.GetOwner().GetSecondaryText() + ResourceStrings.grv(2000301721) : string.Empty;
                        matching = matching + ResourceStrings.grv(2000337149) + window.FormatRange() + ownerText;
                    }
                    else
                    {
                        others = others + ResourceStrings.grv(2000301759) + booking.GetStyle().GetSecondaryText();
                    }
                }
            }
        }

        if (matching.Length > 0)
        {
            matching = matching.Substring(1);
        }
        else if (matching == string.Empty && others != string.Empty)
        {
            others = others.Substring(3);
        }
        matching += others;
        if (matching == string.Empty)
        {
            firstBooking = System.Linq.Enumerable.FirstOrDefault(day.GetActiveEntries(), filter.IsOwnedByOwner);

            if (firstBooking != null)
            {
                spanningItem = session.GetOwner().FirstItemSpanning(firstBooking.GetPeriod());
                if (spanningItem != null)
                {
                    matching = spanningItem.GetEntry().GetSecondaryText();
                }
            }

            if (matching == string.Empty)
            {
                matching = session.IsFullTime() ? options.GetTitle() : options.GetDescription();
            }
        }
        return matching;
    }

    public static bool ContainsOwnedReference(RosterGroup group, WorkspaceSession session, TimeBlock block)
    {
        var filter = new TypeFilter();
        filter.member = session;
        filter.owner = block;
        foreach (DayRecord day in group.GetShifts())
        {
            foreach (Booking2 booking in day.GetActiveEntries())
            {
                if (booking.GetStyle() == filter.owner && booking.ContainsEntry(filter.member))
                {
                    return true;
                }
            }
        }

        return System.Linq.Enumerable.Any(System.Linq.Enumerable.Where(group.GetFirstShift().GetAllEntries(), filter.IsOwnedBy), filter.IsForMember);
    }

    public static string FormatLineRange(ReportRequest request, RosterGroup group, List<DayRecord> days, int pageIndex, int pageCount)
    {
        string text;
        if (group.IsTemplate())
        {
            text = LocalizedText.LookupTextOther(ResourceStrings.grv(2000301733), group.GetName());

            if (pageCount > 1)
            {
                text += string.Format(ResourceStrings.grv(2000301783), pageIndex + 1, pageCount);
            }
        }
        else
        {
            text = LocalizedText.LookupTextOther(ResourceStrings.grv(2000301764), DateTimeExtensions.ToFormattedDate(days[0].GetDate(), DateFormat.LongDate), DateTimeExtensions.ToFormattedDate(days[days.Count - 1].GetDate(), DateFormat.LongDate));
        }

        return text;
    }

    public static string FormatSpecifier(ReportRequest request, RosterGroup group)
    {
        if (request.GetIsDraft())
        {
            return LocalizedText.LookupTextOther(ResourceStrings.grv(2000302016));
        }

        return LocalizedText.LookupTextOther(group.IsTemplate() ? ResourceStrings.grv(2000301994) : ResourceStrings.grv(2000301814), group.GetName());
    }

    public static List<WorkspaceSession> GetSortedMembers(RosterGroup group)
    {
        var collector = new MemberCollector();
        collector.module = group;
        collector.members = new List<WorkspaceSession>();
        EnumerableExtensions.ForEachItem(collector.module.GetFirstShift().GetAllEntries(), collector.CollectFrom);
        collector.members.AddRange(collector.module.GetEntries());
        collector.members.Sort(CompareByOwnerName);
        return collector.members;
    }

    public static Dictionary<ReportFilter, float[]> ComputeMetrics(ReportRequest request, RosterGroup group)
    {
        var metrics = new Dictionary<ReportFilter, float[]>();
        IEnumerable<RosterGroup> groups = request.GetIsDraft() ? new List<RosterGroup>(request.GetGroups()) : new List<RosterGroup>(new[] { group });

        foreach (RosterGroup currentGroup in groups)
        {
            foreach (WorkspaceSession session in GetSortedMembers(currentGroup))
            {
                float pay = (float)PayCalculator.CalculateEntryPay(currentGroup, session, out float hours);
                float holidayHours = 0f;

                foreach (Booking item in session.GetOwner().GetFilteredItems())
                {
                    holidayHours += PayCalculator.CalculateHolidayHours(item, currentGroup);
                }

                if (metrics.TryGetValue(session.GetOwner(), out float[] existing))
                {
                    hours += existing[0];
                    holidayHours += existing[1];
                    pay += existing[2];
                }

                metrics[session.GetOwner()] = new[] { hours, holidayHours, pay };
            }
        }
        return metrics;
    }

    public static List<TimeBlock> GetSortedItems(Document2 document, ReportRequest request)
    {
        var blocks = new List<TimeBlock>(document.GetTimeBlocks());

        if (request.GetLayout().GetLabel() == ResourceStrings.grv(2000301792))
        {
            blocks.Sort(ItemComparers.CompareByTitle);
        }
        else
        {
            blocks.Sort(ItemComparers.CompareByRank);
        }

        return blocks;
    }

    private static string GetItemText(Booking item)
    {
        return item.GetEntry().GetSecondaryText();
    }

    private static int CompareByOwnerName(WorkspaceSession first, WorkspaceSession second)
    {
        string firstName = first.GetOwnerName();

        return firstName.CompareTo(second.GetOwnerName());
    }

    private sealed class TypeFilter
    {
        public WorkspaceSession member;
        public TimeBlock owner;

        public bool IsOwnedBy(Booking2 booking)
        {
            return booking.GetStyle() == owner;
        }

        public bool IsForMember(Booking2 booking)
        {
            return booking.HasEntryFor(member.GetOwner());
        }
    }

    private sealed class MemberCollector
    {
        public List<WorkspaceSession> members;
        public RosterGroup module;

        public void CollectFrom(Booking2 booking)
        {
            var filter = new ExistenceFilter();
            filter.collector = this;
            foreach (WorkspaceSession session in booking.GetEntries())
            {
                filter.candidate = session;
                if (!filter.candidate.GetOwnerRoot().GetSlot(booking).IsOnDayOf(booking.GetSchedule()) && !members.Contains(filter.candidate))
                {
                    WorkspaceSession[] entries = module.GetEntries();

                    if (!Enumerable.Any(entries, filter.HasSameKey))
                    {
                        members.Add(filter.candidate);
                    }
                }
            }
        }

        internal sealed class ExistenceFilter
        {
            public WorkspaceSession candidate;
            public MemberCollector collector;

            public bool HasSameKey(WorkspaceSession session)
            {
                return session.GetOwner() == candidate.GetOwner();
            }
        }
    }

    private sealed class OwnerFilter
    {
        public TimeBlock owner;

        public bool IsOwnedByOwner(Booking2 booking)
        {
            return booking.GetStyle() == owner;
        }
    }

    private sealed class ReferenceFilter
    {
        public WorkspaceSession member;

        public bool RefersToMember(Booking2 booking)
        {
            return booking.HasEntryFor(member.GetOwner());
        }

        public DateTime GetTimestamp(Booking2 booking)
        {
            return member.GetOwnerRoot().GetSlot(booking).GetStart();
        }
    }
}

internal sealed partial class ProfileEditForm : ValidatedUserControl
{
    private IContainer components;
    private Label primaryLabel;
    private TextBox primaryTextBox;
    private TextBox secondaryTextBox;
    private Label secondaryLabel;
    private Label priorityLabel;
    private NumericUpDown priorityUpDown;
    private PriorityItem item;

    public ProfileEditForm()
    {
        InitializeComponent();
    }

    public ProfileEditForm(PriorityItem priorityItem) : this()
    {
        MasterFormTitle = FormatMessage(ResourceStrings.grv(2000397055));
        item = priorityItem;
        primaryTextBox.Text = priorityItem.GetPrimaryText();
        secondaryTextBox.Text = priorityItem.GetSecondaryText();
        priorityUpDown.Value = (decimal)priorityItem.GetPriority();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    [System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ProfileEditForm));
        this.primaryLabel = new Label();
        this.primaryTextBox = new TextBox();
        this.secondaryTextBox = new TextBox();
        this.secondaryLabel = new Label();
        this.priorityLabel = new Label();
        this.priorityUpDown = new NumericUpDown();
        ((ISupportInitialize)(this.priorityUpDown)).BeginInit();
        SuspendLayout();
        resources.ApplyResources(primaryLabel, ResourceStrings.grv(2000292361));
        primaryLabel.BackColor = Color.Transparent;
        primaryLabel.Name = ResourceStrings.grv(2000292361);
        resources.ApplyResources(primaryTextBox, ResourceStrings.grv(2000396728));
        primaryTextBox.Name = ResourceStrings.grv(2000396728);
        resources.ApplyResources(secondaryTextBox, ResourceStrings.grv(2000396753));
        secondaryTextBox.Name = ResourceStrings.grv(2000396753);
        resources.ApplyResources(secondaryLabel, ResourceStrings.grv(2000322553));
        secondaryLabel.BackColor = Color.Transparent;
        secondaryLabel.Name = ResourceStrings.grv(2000322553);
        resources.ApplyResources(priorityLabel, ResourceStrings.grv(2000292410));
        priorityLabel.BackColor = Color.Transparent;
        priorityLabel.Name = ResourceStrings.grv(2000292410);
        resources.ApplyResources(priorityUpDown, ResourceStrings.grv(2000396748));
        priorityUpDown.Maximum = new decimal(new[] { 30, 0, 0, 0 });
        priorityUpDown.Minimum = new decimal(new[] { 1, 0, 0, 0 });
        priorityUpDown.Name = ResourceStrings.grv(2000396748);
        priorityUpDown.Value = new decimal(new[] { 1, 0, 0, 0 });
        resources.ApplyResources(this, ResourceStrings.grv(2000292391));
        this.AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(this.priorityUpDown);
        Controls.Add(this.priorityLabel);
        Controls.Add(this.secondaryTextBox);
        Controls.Add(this.secondaryLabel);
        Controls.Add(this.primaryTextBox);
        Controls.Add(this.primaryLabel);
        this.Name = ResourceStrings.grv(2000396774);
        ((ISupportInitialize)(this.priorityUpDown)).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    protected override void OnWindowClosing(FormClosingEventArgs e)
    {
        base.OnWindowClosing(e);
        if (GetDialogResult() != System.Windows.Forms.DialogResult.OK)
            return;
        e.Cancel = !SaveChanges();
    }

    private bool SaveChanges()
    {
        if (!IsFormValid())
        {
            return false;
        }

        CommandHistory.GetInstance().Execute(new EntryStateCommand(primaryTextBox.Text.Trim(), secondaryTextBox.Text.Trim(), (int)priorityUpDown.Value, item, GetConfiguration()));
        return true;
    }

    protected override bool ValidateControlCore(Control control, out string errorText)
    {
        errorText = string.Empty;
        if (control == primaryTextBox && ComboHelper.IsBlank(primaryTextBox))
        {
            errorText = FormatText(ResourceStrings.grv(2000396545));
        }
        else if (control == secondaryTextBox && ComboHelper.IsBlank(secondaryTextBox))
        {
            errorText = FormatText(ResourceStrings.grv(2000396595));
        }
        else
        {
            PriorityItem match = System.Linq.Enumerable.FirstOrDefault(GetConfiguration().GetActivePriorityItems(), MatchesPrimaryText);
            if (match != null && match != item)
            {
                errorText = FormatText(ResourceStrings.grv(2000396605));
            }
            else
            {
                match = System.Linq.Enumerable.FirstOrDefault(GetConfiguration().GetActivePriorityItems(), (PriorityItem other) =>
                {
                    return other.GetSecondaryText().ToLower() == secondaryTextBox.Text.Trim().ToLower();
                });
                if (match != null && match != item)
                {
                    errorText = FormatText(ResourceStrings.grv(2000337411));
                }
            }
        }
        return errorText == string.Empty;
    }

    private bool MatchesPrimaryText(PriorityItem other)
    {
        return other.GetPrimaryText().ToLower() == primaryTextBox.Text.Trim().ToLower();
    }
}

public sealed class CheckBoxPanel : UserControl
{
    private EventHandler checkedChanged;
    private IContainer components;
    private TableLayoutPanel layoutPanel;
    private CheckBox secondCheckBox;
    private CheckBox firstCheckBox;

    public void AddChangedHandler(EventHandler handler)
    {
        EventHandler current = this.checkedChanged;
        EventHandler previous;
        do
        {
            previous = current;
            EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref checkedChanged, combined, previous);
        }
        while (current != previous);
    }

    public void RemoveChangedHandler(EventHandler handler)
    {
        EventHandler current = this.checkedChanged;
        EventHandler previous;
        do
        {
            previous = current;
            EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref checkedChanged, remaining, previous);
        }
        while (current != previous);
    }

    public CheckBox GetSecondCheckBox()
    {
        return secondCheckBox;
    }

    public CheckBox GetFirstCheckBox()
    {
        return firstCheckBox;
    }

    public void SetToolTips(ToolTip toolTip)
    {
        toolTip.SetToolTip(secondCheckBox, LocalizedText.LookupTextAlt(ResourceStrings.grv(2000319507)));
        toolTip.SetToolTip(firstCheckBox, LocalizedText.LookupTextAlt(ResourceStrings.grv(2000319490)));
    }

    private void OnCheckBoxChanged(object sender, EventArgs e)
    {
        if (checkedChanged != null)
        {
            checkedChanged(sender, e);
        }
    }

    public CheckBoxPanel()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    [System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
        this.layoutPanel = new TableLayoutPanel();
        this.secondCheckBox = new CheckBox();
        this.firstCheckBox = new CheckBox();
        layoutPanel.SuspendLayout();
        SuspendLayout();
        layoutPanel.AutoSize = true;
        layoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        layoutPanel.ColumnCount = 2;
        layoutPanel.ColumnStyles.Add(new ColumnStyle());
        layoutPanel.ColumnStyles.Add(new ColumnStyle());
        layoutPanel.Controls.Add(this.secondCheckBox, 1, 0);
        layoutPanel.Controls.Add(this.firstCheckBox, 0, 0);
        layoutPanel.Location = new Point(0, 0);
        layoutPanel.Name = ResourceStrings.grv(2000320124);
        layoutPanel.RowCount = 1;
        layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
        layoutPanel.Size = new Size(92, 20);
        layoutPanel.TabIndex = 0;
        secondCheckBox.AutoSize = true;
        secondCheckBox.Location = new Point(44, 3);
        secondCheckBox.Name = ResourceStrings.grv(2000319501);
        secondCheckBox.Padding = new Padding(15, 0, 15, 0);
        secondCheckBox.Size = new Size(45, 14);
        secondCheckBox.TabIndex = 1;
        secondCheckBox.UseVisualStyleBackColor = true;
        secondCheckBox.CheckedChanged += new EventHandler(OnCheckBoxChanged);
        firstCheckBox.AutoSize = true;
        firstCheckBox.Location = new Point(3, 3);
        firstCheckBox.Name = ResourceStrings.grv(2000319549);
        firstCheckBox.Padding = new Padding(5, 0, 15, 0);
        firstCheckBox.Size = new Size(35, 14);
        firstCheckBox.TabIndex = 0;
        firstCheckBox.UseVisualStyleBackColor = true;
        firstCheckBox.CheckedChanged += new EventHandler(OnCheckBoxChanged);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        Controls.Add(this.layoutPanel);
        this.Name = ResourceStrings.grv(2000319535);
        this.Size = new Size(95, 23);
        layoutPanel.ResumeLayout(false);
        layoutPanel.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
