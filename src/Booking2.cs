/// <summary>
/// Holds one booking: its title, day, time window, style block, owner label, lock flag and notes,
/// plus the sessions it is linked into. Each instance takes the next number from a static counter
/// and a fresh row Guid when it is built. Its color is the style's bar color unless an override has
/// been set. AddEntry and RemoveEntry keep the link on both the booking side and the session side.
/// CompareBookings sorts bookings by time, then by row, then by text.
/// </summary>
internal sealed class Booking2 : Record, DataRepository
{
    /// <summary>
    /// Shared by all instances and starting at 0, so the first booking gets id 0, the next gets 1,
    /// and so on; only the constructor advances it.
    /// </summary>
    private static int nextId;
    /// <summary>
    /// Null means the booking follows the style's bar color; only SetColor changes this field.
    /// </summary>
    private System.Nullable<System.Drawing.Color> colorOverride = null;
    private int id;
    private IAttributes attributes;
    private System.Collections.Generic.List<WorkspaceSession> entries;
    private string title;
    private TimeWindow period;
    private DayRecord schedule;
    private TimeBlock style;
    private LabelStyle owner;
    private bool locked;
    private string notes;

    public Booking2(string title, DayRecord schedule, TimeWindow period, TimeBlock style, LabelStyle owner)
    {
        int newId = Booking2.nextId;
        Booking2.nextId = newId + 1;
        this.SetId(newId);
        this.SetTitle(title);
        this.SetSchedule(schedule);
        // Entries start empty; sessions are linked later through AddEntry.
        this.SetEntries(new System.Collections.Generic.List<WorkspaceSession>());
        this.SetPeriod(period);
        this.SetStyle(style);
        this.SetOwner(owner);
        this.SetAttributes(new IAttributes());
        this.SetRowGuid(System.Guid.NewGuid());
    }

    public int GetId()
    {
        return this.id;
    }

    private void SetId(int value)
    {
        this.id = value;
    }

    public IAttributes GetAttributes()
    {
        return this.attributes;
    }

    public void SetAttributes(IAttributes value)
    {
        this.attributes = value;
    }

    public System.Collections.Generic.List<WorkspaceSession> GetEntries()
    {
        return this.entries;
    }

    private void SetEntries(System.Collections.Generic.List<WorkspaceSession> value)
    {
        this.entries = value;
    }

    public string GetTitle()
    {
        return this.title;
    }

    public void SetTitle(string value)
    {
        this.title = value;
    }

    public TimeWindow GetPeriod()
    {
        return this.period;
    }

    public void SetPeriod(TimeWindow value)
    {
        this.period = value;
    }

    public DayRecord GetSchedule()
    {
        return this.schedule;
    }

    public void SetSchedule(DayRecord value)
    {
        this.schedule = value;
    }

    public System.Drawing.Color GetColor()
    {
        // An override wins; otherwise the color is read from the style on each call, so a style
        // change shows up at once.
        System.Nullable<System.Drawing.Color> color = this.colorOverride;

        if (color != null)
        {
            return color.GetValueOrDefault();
        }
        else
        {
            return this.GetStyle().GetBarColor();
        }
    }

    public void SetColor(System.Drawing.Color value)
    {
        // Setting the style's own color stores no override, so the booking keeps following later
        // style changes: with a red bar, SetColor(Red) clears the override and SetColor(Blue) pins
        // blue. Color equality also compares how the color was made, so a named color and the same
        // value built with FromArgb count as different here.
        if (this.GetStyle().GetBarColor() == value)
        {
            this.colorOverride = null;
        }
        else
        {
            this.colorOverride = value;
        }
    }

    public TimeBlock GetStyle()
    {
        return this.style;
    }

    private void SetStyle(TimeBlock value)
    {
        this.style = value;
    }

    public LabelStyle GetOwner()
    {
        return this.owner;
    }

    public void SetOwner(LabelStyle value)
    {
        this.owner = value;
    }

    public bool IsLocked()
    {
        return this.locked;
    }

    public void SetLocked(bool value)
    {
        this.locked = value;
    }

    public string GetNotes()
    {
        return this.notes;
    }

    public void SetNotes(string value)
    {
        this.notes = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetKey()
    {
        return GetHashCode().ToString();
    }

    public string OwnerName() { return GetKey(); }

    public TimeBlock GetTimeBlock() { return GetStyle(); }
    public TimeWindow GetTimeWindow() { return GetPeriod(); }

    public float GetHours()
    {
        return this.GetPeriod().GetDurationHours();
    }

    /// <summary>
    /// Each session is added once, and the link is kept on both sides. AddItem is called only on that
    /// first add.
    /// </summary>
    public void AddEntry(WorkspaceSession session, TimeWindow window)
    {
        if (!GetEntries().Contains(session))
        {
            GetEntries().Add(session);
            // The session side is guarded on its own, so a session that already lists this booking
            // isn't given it twice; the owner root still receives the window.
            if (session.GetItems().Contains(this) == false)
            {
                session.AddItem(this);
            }
            session.GetOwnerRoot().AddItem(this, window);
        }
    }

    public void RemoveEntry(WorkspaceSession session)
    {
        // List.Remove on a session that isn't in the list just returns false, and the session is
        // still asked to drop this booking.
        GetEntries().Remove(session);
        session.RemoveItem(this);
    }

    public bool ContainsEntry(WorkspaceSession session)
    {
        return GetEntries().Contains(session);
    }

    public bool HasEntryFor(ReportFilter filter)
    {
        return GetEntries().Find((entry) => entry.GetOwner() == filter) != null;
    }

    public override string ToString()
    {
        return string.Format(ResourceStrings.grv(2000304660), this.GetTitle(), this.GetSchedule().GetDateText(), this.GetPeriod().FormatRange());
    }

    public static int CompareBookings(Booking2 first, Booking2 second)
    {
        TimeWindow firstPeriod = first.GetPeriod();

        // Bookings whose periods IsBefore orders neither way fall through to the style's row, then
        // to its primary text; for example, two equal windows on rows 2 and 5 put row 2 first.
        if (firstPeriod.IsBefore(second.GetPeriod()))
        {
            return -1;
        }
        else if (second.GetPeriod().IsBefore(first.GetPeriod()))
        {
            return 1;
        }
        else
        {
            if (first.GetStyle().GetRow() != second.GetStyle().GetRow())
            {
                return first.GetStyle().GetRow().CompareTo(second.GetStyle().GetRow());
            }
            else
            {
                return first.GetStyle().GetPrimaryText().CompareTo(second.GetStyle().GetPrimaryText());
            }
        }
    }
}
