/*
 * A grid text cell linked to a roster booking that sets its own background colour and shows a time
 * range. Plain getters and setters hold its pinned and locked flags, the linked entry, the form
 * that owns it, its day and an optional context. RefreshStyle reads these values through the
 * roster form's session to choose the colour and the text. Any cell with a linked entry therefore
 * needs its roster source set before RefreshStyle runs.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class ItemCell : DataGridViewTextBoxCell
{
    private bool pinned;

    private bool locked;

    private Booking2 linkedEntry;

    private RosterForm rosterSource;

    private DayRecord group;

    private Booking context;

    #region Private Fields

    private readonly Color defaultColor =
        Color.White;

    private readonly Color emptyColor =
        Color.LightGray;

    #endregion
    public ItemCell()
    {
        // The cell uses a 6.5-point font when the setting for 24-hour time is off.
        if ( !SOLMERENRoster.Properties.Settings.Default.Use24HTime )
        {
            base.Style.Font = new Font( "Microsoft Sans Serif", 6.5f );
        }
    }

    #region Public Method

    public bool IsPinned()
    {
        return this.pinned;
    }

    public void SetPinned( bool value )
    {
        this.pinned = value;
    }

    public bool IsLocked()
    {
        return this.locked;
    }

    public void SetLocked( bool value )
    {
        this.locked = value;
    }

    public Booking2 GetLinkedEntry()
    {
        return this.linkedEntry;
    }

    public void SetLinkedEntry( Booking2 value )
    {
        this.linkedEntry = value;
    }

    public RosterForm GetRosterSource()
    {
        return this.rosterSource;
    }

    public void SetRosterSource( RosterForm value )
    {
        this.rosterSource = value;
    }

    public DayRecord GetGroup()
    {
        return this.group;
    }

    public void SetGroup( DayRecord value )
    {
        this.group = value;
    }

    public bool HasContext()
    {
        return this.GetContext() != null;
    }

    public Booking GetContext()
    {
        return this.context;
    }

    public void SetContext( Booking value )
    {
        this.context = value;
    }

    #endregion

    #region Private Method
    
    /// <summary>
    /// Dereferences rosterSource, so that must be set before this is called.
    /// </summary>
    WorkspaceSession GetSession()
    {
        return this.GetRosterSource().GetRosterData();
    }

    #endregion

    public void RefreshStyle()
    {
        // Colour precedence: a context's swatch colour, then red when IsAllowed rejects the linked
        // entry, then grey when nothing is linked, else white.
        if ( HasContext() )
        {
            base.Style.BackColor = GetContext().GetEntry().GetSwatchColor();
        }
        else if ( GetLinkedEntry() != null && !GetSession().GetOwnerSchema().IsAllowed( GetLinkedEntry() ) )
        {
            base.Style.BackColor = Color.Red;
        }
        else if ( GetLinkedEntry() == null )
        {
            base.Style.BackColor = emptyColor;
        }
        else
        {
            base.Style.BackColor = defaultColor;
        }
        // The text is cleared first and stays empty unless the linked entry has an entry for the
        // session's owner whose slot falls on this cell's day.
        base.Value = string.Empty;
        if ( GetLinkedEntry() != null && GetLinkedEntry().HasEntryFor( GetSession().GetOwner() ) )
        {
            // The window is the owner root's slot for the linked entry, and it is shown only when
            // it lies on this cell's day.
            TimeWindow window = GetSession().GetOwnerRoot().GetSlot( GetLinkedEntry() );
            if ( window.IsOnDayOf( GetGroup() ) )
            {
                base.Value = window.FormatRange();
            }
        }
    }

}
