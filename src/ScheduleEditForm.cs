/*
 * Edits the time window of one booking for a chosen session. The constructor configures a
 * DateRangeSelector from the booking's period, then RefreshDetails fills the owner, day-window,
 * hours and other-bookings labels and ends by calling UpdateValidation. UpdateValidation gets
 * AccessFlags from AssignmentRules, caches them in violations, shows the warning label for each
 * flag, and decides whether OK is enabled and whether the selector is visible. A range change
 * reruns validation. Picking a session from the list swaps the session, refreshes everything and
 * may apply a suggested window. Closing with OK runs the shift-warning checks, which can cancel
 * the close.
 */
using System ;
using System . Collections . Generic ;
using System . ComponentModel ;
using System . Drawing ;
using System . Windows . Forms ;

internal sealed class ScheduleEditForm : ValidatedUserControl
{
    /// <summary>
    /// The booking being edited; its schedule, period and style feed every label and check.
    /// </summary>
    private Booking2 booking ;
    private WorkspaceSession session ;
    /// <summary>
    /// Booking passed in by the caller; it is compared by reference against booking and against
    /// each candidate booking, never through Equals.
    /// </summary>
    private Booking2 sourceBooking ;
    /// <summary>
    /// Flags from the most recent UpdateValidation run, cached so that OnWindowClosing can read
    /// HoursExceeded without recomputing them.
    /// </summary>
    private AccessFlags violations ;
    /// <summary>
    /// True when booking and sourceBooking are the same object; set once in the constructor and
    /// used by RefreshDetails for filtering and for choosing the title.
    /// </summary>
    private bool isSameBooking ;
    private IContainer components = null ;
    private Label otherBookingsLabel ;
    private DateRangeSelector rangeSelector ;
    private Label dayWindowLabel ;
    private Label dayWindowCaptionLabel ;
    private GradientLabel shortBreakLabel ;
    private GradientLabel conflictLabel ;
    private GradientLabel hoursExceededLabel ;
    private Panel mainPanel ;
    private Label rangeHintLabel ;
    private GradientLabel unavailableLabel ;
    private Label rangeCaptionLabel ;
    private GroupBox warningsGroupBox ;
    private FlowLayoutPanel warningsPanel ;
    private GradientLabel layoutMismatchLabel ;
    private GradientLabel styleMismatchLabel ;
    private GradientLabel absentLabel ;
    private GradientLabel lockedLabel ;
    private GradientLabel blockedLabel ;
    private Label dateCaptionLabel ;
    private Label hoursLabel ;
    /// <summary>
    /// Session chooser that sits directly on this control, outside mainPanel.
    /// </summary>
    private ItemListForm2 sessionList ;
    private Label ownerCaptionLabel ;
    private Label ownerLabel ;
    private Label headerLabel ;
    private Label hoursCaptionLabel ;

    /// <summary>
    /// Throws ArgumentOutOfRangeException when range does not lie within the booking's period;
    /// otherwise the form is fully filled and validated once before it returns.
    /// </summary>
    public ScheduleEditForm ( Booking2 booking , WorkspaceSession session , TimeWindow range , Booking2 sourceBooking , bool hideSessionList )
    {
        InitializeComponent ( ) ;
        HiddenLayout . Place ( this ) ;
        // Without the list, mainPanel moves up into the list's slot and the control shrinks to the
        // panel's bottom plus a 6-pixel margin. This uses positions set by InitializeComponent and
        // HiddenLayout.Place, so it must come after them.
        if ( hideSessionList )
        {
            this . mainPanel . Top = this . sessionList . Top ;
            this . Height = this . mainPanel . Bottom + 6 ;
        }
        this . booking = booking ;
        this . session = session ;
        this . sourceBooking = sourceBooking ;
        // The header combines the booking title, the schedule's date label and the formatted
        // period.
        this . headerLabel . Text = string . Format ( ResourceStrings . Get ( 2000320239 ) , ( object ) booking . GetTitle ( ) , ( object ) booking . GetSchedule ( ) . GetDateLabel ( ) , ( object ) booking . GetPeriod ( ) . FormatRange ( ) ) ;
        this . dateCaptionLabel . Text = this . FormatMessage ( ResourceStrings . Get ( 2000394947 ) , new string [ 1 ]
        {
            this . booking . GetSchedule ( ) . GetDateLabel ( )
        } ) ;
        // Picker mode is TimeOnly when the period has no start day set. Otherwise it is
        // NextDayExtended for a template group and NextDay for any other group.
        if ( ! this . booking . GetPeriod ( ) . IsStartDaySet ( ) )
        {
            this . rangeSelector . SetSelectionMode ( PickerMode . TimeOnly ) ;
        }
        else
        {
            if ( this . booking . GetSchedule ( ) . GetGroup ( ) . IsTemplate ( ) )
              this . rangeSelector . SetSelectionMode ( PickerMode . NextDayExtended ) ;
            else
              this . rangeSelector . SetSelectionMode ( PickerMode . NextDay ) ;
        }
        this . rangeSelector . SetSelectedDate ( booking . GetSchedule ( ) . GetDate ( ) ) ;
        // The check runs before SetLimits and SetRange, so the selector is never given a range
        // outside the period. The message shows the range, the period and the owner's day window
        // for this schedule.
        if ( ! range . IsWithin ( booking . GetPeriod ( ) ) )
          throw new ArgumentOutOfRangeException ( string . Format ( ResourceStrings . Get ( 2000394957 ) , ( object ) range . FormatDateRange ( ) , ( object ) booking . GetPeriod ( ) . FormatDateRange ( ) , ( object ) session . GetOwnerSchema ( ) . GetDayWindow ( booking . GetSchedule ( ) ) . FormatDateRange ( ) ) ) ;
        // Both start and end are bounded by the booking's period. The range is applied after the
        // limits, and the 14-minute minimum span and the mode refresh come last.
        this . rangeSelector . SetLimits ( booking . GetPeriod ( ) ) ;
        this . rangeSelector . SetEndLimits ( booking . GetPeriod ( ) ) ;
        this . rangeSelector . SetRange ( range ) ;
        this . rangeSelector . SetMinSpanMinutes ( 14 ) ;
        this . rangeSelector . RefreshModeOptions ( ) ;
        // Reference equality through object casts, so two distinct bookings count as different
        // even if they are equal in value.
        this . isSameBooking = ( object ) this . booking == ( object ) this . sourceBooking ;
        // A hidden list is never populated or subscribed, so OnSessionSelected can only run when
        // the list is shown.
        if ( hideSessionList )
        {
            this . sessionList . Visible = false ;
        }
        else
        {
            // The list is filled from the edited booking, the current session and the
            // configuration; each selection change goes to OnSessionSelected.
            this . sessionList . Populate ( this . booking , this . session , this . GetConfiguration ( ) ) ;
            this . sessionList . AddSelectionChanged ( new SessionSelectedHandler ( this . OnSessionSelected ) ) ;
        }
        // RangeChanged is subscribed only after this first RefreshDetails, which already calls
        // UpdateValidation, so selector changes made earlier during setup reach no handler.
        this . RefreshDetails ( ) ;
        this . rangeSelector . AddRangeChanged ( new EventHandler ( this . OnRangeChanged ) ) ;
        this . GetHelpButton ( ) . Visible = false ;
    }

    /// <summary>
    /// Reads the selector's range on each call rather than a stored copy, so it reflects the latest
    /// edit.
    /// </summary>
    public TimeWindow GetRange ( )
    {
        return this . rangeSelector . GetRange ( ) ;
    }

    /// <summary>
    /// Returns the current session, which OnSessionSelected can replace after construction.
    /// </summary>
    public WorkspaceSession GetSession ( )
    {
        return this . session ;
    }

    /// <summary>
    /// Computes the flags for the chosen range, caches them in violations, and maps them onto the
    /// warning labels, the OK button and the selector's visibility. It runs from RefreshDetails and
    /// on every range change.
    /// </summary>
    private void UpdateValidation ( )
    {
        // Number inserted as text into the invalid-span message, so the message reads with "15".
        int minSpanMinutes = 15 ;
        AccessFlags flags ;
        // An invalid span skips the rule checks: flags becomes just InvalidSpan and
        // AssignmentRules is not called.
        if ( ! this . rangeSelector . IsSpanValid ( ) )
        {
            flags = AccessFlags . InvalidSpan ;
        }
        else
        {
            flags = AssignmentRules . CollectViolations ( this . session , this . booking , this . rangeSelector . GetRange ( ) , this . sourceBooking ) ;
        }
        this . violations = flags ;
        // For an invalid span, OK is disabled, the error is shown and the warnings group is
        // hidden. Invalidate(true) repaints the child controls too.
        if ( ObjectExtensions . HasFlag < AccessFlags > ( flags , AccessFlags . InvalidSpan ) )
        {
            this . GetOkButton ( ) . Enabled = false ;
            string messageKey = ResourceStrings . Get ( 2000309313 ) ;
            string [ ] messageArgs = new string [ 1 ] ;
            messageArgs [ 0 ] = minSpanMinutes . ToString ( ) ;
            this . ShowErrorMessage ( LocalizedText . GetText ( messageKey , messageArgs ) ) ;
            this . warningsGroupBox . Visible = false ;
            this . Invalidate ( true ) ;
        }
        else
        {
            // Each warning label's visibility mirrors one flag; for example, flags holding only
            // ShortBreak make shortBreakLabel the only warning label shown.
            this . LoadWindowData ( ) ;
            this . shortBreakLabel . Visible = ObjectExtensions . HasFlag < AccessFlags > ( flags , AccessFlags . ShortBreak ) ;
            this . hoursExceededLabel . Visible = ObjectExtensions . HasFlag < AccessFlags > ( flags , AccessFlags . HoursExceeded ) ;
            this . absentLabel . Visible = ObjectExtensions . HasFlag < AccessFlags > ( flags , AccessFlags . Absent ) ;
            this . blockedLabel . Visible = ObjectExtensions . HasFlag < AccessFlags > ( flags , AccessFlags . Blocked ) ;
            // The two mismatch labels get their text here from the owner layout name and the
            // booking style name, passed in opposite order for each message.
            if ( ObjectExtensions . HasFlag < AccessFlags > ( flags , AccessFlags . LayoutMismatch ) )
            {
                GradientLabel label = this . layoutMismatchLabel ;
                string textKey = ResourceStrings . Get ( 2000394762 ) ;
                string [ ] textArgs = new string [ 2 ] ;
                textArgs [ 0 ] = this . session . GetOwnerLayout ( ) . GetName ( ) ;
                textArgs [ 1 ] = this . booking . GetStyle ( ) . GetName ( ) ;
                label . Text = LocalizedText . GetTextUnflagged ( textKey , textArgs ) ;
                this . layoutMismatchLabel . Visible = true ;
            }
            else
              this . layoutMismatchLabel . Visible = false ;
            if ( ObjectExtensions . HasFlag < AccessFlags > ( flags , AccessFlags . StyleMismatch ) )
            {
                GradientLabel label = this . styleMismatchLabel ;
                string textKey = ResourceStrings . Get ( 2000394804 ) ;
                string [ ] textArgs = new string [ 2 ] ;
                textArgs [ 0 ] = this . booking . GetStyle ( ) . GetName ( ) ;
                textArgs [ 1 ] = this . session . GetOwnerLayout ( ) . GetName ( ) ;
                label . Text = LocalizedText . GetTextUnflagged ( textKey , textArgs ) ;
                this . styleMismatchLabel . Visible = true ;
            }
            else
              this . styleMismatchLabel . Visible = false ;
            this . conflictLabel . Visible = ObjectExtensions . HasFlag < AccessFlags > ( flags , AccessFlags . Conflict ) ;
            this . unavailableLabel . Visible = ObjectExtensions . HasFlag < AccessFlags > ( flags , AccessFlags . Unavailable ) ;
            this . lockedLabel . Visible = ObjectExtensions . HasFlag < AccessFlags > ( flags , AccessFlags . Locked ) ;
            // OK is driven by the combined mask of Blocked, Locked, Absent, Unavailable and
            // Conflict, the five flags whose labels are coloured red. ShortBreak, HoursExceeded
            // and the two mismatch flags are not part of that mask.
            this . GetOkButton ( ) . Enabled = ! ObjectExtensions . HasFlag < AccessFlags > ( flags , AccessFlags . Blocked | AccessFlags . Locked | AccessFlags . Absent | AccessFlags . Unavailable | AccessFlags . Conflict ) ;
            // The chained assignment gives the selector and its caption one shared visibility,
            // driven by the mask of Locked, Absent and Unavailable.
            this . rangeSelector . Visible = ( this . rangeCaptionLabel . Visible = ! ObjectExtensions . HasFlag < AccessFlags > ( flags , AccessFlags . Locked | AccessFlags . Absent | AccessFlags . Unavailable ) ) ;
            // The group box shows for any value other than None. The control is repainted only
            // when that visibility actually changes, not on every range edit.
            bool hasWarnings = ! ( flags == AccessFlags . None ) ;
            if ( this . warningsGroupBox . Visible != hasWarnings )
            {
                this . warningsGroupBox . Visible = hasWarnings ;
                this . Invalidate ( true ) ;
            }
        }
    }

    /// <summary>
    /// Reruns validation on each selector range change after setup, so the warnings and OK follow
    /// every edit.
    /// </summary>
    private void OnRangeChanged ( object sender , EventArgs e )
    {
        this . UpdateValidation ( ) ;
    }

    /// <summary>
    /// Rebuilds the owner, day-window, hours and other-bookings labels and the title for the
    /// current session, then reruns validation. It is called at construction and after every
    /// session switch.
    /// </summary>
    private void RefreshDetails ( )
    {
        this . ownerLabel . Text = this . session . GetOwnerName ( ) ;
        string dateText = this . booking . GetSchedule ( ) . GetDate ( ) . ToFormattedDate ( DateFormat . ShortDate ) ;
        string separator = ResourceStrings . Get ( 2000304649 ) ;
        // The day-window text is the short date, a separator and the owner's window for this
        // schedule.
        TimeWindow dayWindow = this . session . GetOwnerSchema ( ) . GetDayWindow ( this . booking . GetSchedule ( ) ) ;
        string windowText = dateText + separator + dayWindow . FormatRange ( ) ;
        DayRecord nextDay = null ;
        // The next day is considered only when the period has a start day set. Otherwise nextDay
        // stays null, and neither its window nor its entries are used.
        if ( this . booking . GetPeriod ( ) . IsStartDaySet ( ) )
        {
            nextDay = this . booking . GetSchedule ( ) . GetNextDay ( ) ;
            // The next day's window is appended only if that day exists and its group includes the
            // session's owner. Its active entries are added to the candidates below whenever
            // nextDay is non-null.
            if ( nextDay != null && nextDay . GetGroup ( ) . IncludesMember ( this . session . GetOwner ( ) ) )
            {
                windowText += ResourceStrings . Get ( 2000337149 ) + nextDay . GetDate ( ) . ToFormattedDate ( DateFormat . ShortDate ) + ResourceStrings . Get ( 2000304649 ) + this . session . GetOwnerSchema ( ) . GetDayWindow ( nextDay ) . FormatRange ( ) ;
            }
        }
        this . dayWindowLabel . Text = windowText ;
        string otherBookingsText = string . Empty ;
        bool found = false ;
        // Candidates are the schedule's full entry list followed by its active entries, plus the
        // next day's active entries. The list is not de-duplicated.
        List < Booking2 > candidates = new List < Booking2 > ( ( IEnumerable < Booking2 > ) this . booking . GetSchedule ( ) . GetAllEntries ( ) ) ;
        candidates . AddRange ( ( IEnumerable < Booking2 > ) this . booking . GetSchedule ( ) . GetActiveEntries ( ) ) ;
        if ( nextDay != null )
          candidates . AddRange ( ( IEnumerable < Booking2 > ) nextDay . GetActiveEntries ( ) ) ;
        Dictionary < DateTime , string > byDay = new Dictionary < DateTime , string > ( ) ;
        foreach ( Booking2 other in candidates )
        {
            // Bookings other than the source and the edited one must overlap the edited period,
            // and touching ends do not count. With the edited booking at 09:00-12:00, a booking at
            // 12:00-14:00 is skipped because its start is not before 12:00.
            if ( ( object ) other != ( object ) this . sourceBooking && ( object ) other != ( object ) this . booking )
            {
                TimeWindow otherPeriod = other . GetPeriod ( ) ;
                if ( otherPeriod . GetEnd ( ) <= this . booking . GetPeriod ( ) . GetStart ( ) )
                  continue ;
                if ( otherPeriod . GetStart ( ) >= this . booking . GetPeriod ( ) . GetEnd ( ) )
                  continue ;
            }
            // Only bookings that contain this session are listed. The source booking is left out
            // unless it is also the booking being edited.
            if ( other . ContainsEntry ( this . session ) )
            {
                if ( ( object ) other != ( object ) this . sourceBooking || this . isSameBooking )
                {
                    // Windows come from the owner root and are grouped by the calendar date of
                    // their start, each followed by a fixed suffix string. found records that at
                    // least one window was listed.
                    TimeWindow otherWindow = this . session . GetOwnerRoot ( ) . GetBookingWindow ( other ) ;
                    found = true ;
                    string existing ;
                    if ( ! byDay . TryGetValue ( otherWindow . GetStart ( ) . Date , out existing ) )
                      existing = string . Empty ;
                    string text = existing + otherWindow . FormatRange ( ) + ResourceStrings . Get ( 2000394790 ) ;
                    byDay [ otherWindow . GetStart ( ) . Date ] = text ;
                }
            }
        }
        // The hours text is the owner's formatted hours for this schedule day, a separator and a
        // formatted message.
        this . hoursLabel . Text = ScheduleHelpers . FormatTime ( this . GetSession ( ) . GetOwnerRoot ( ) . GetHoursForDay ( this . booking . GetSchedule ( ) ) ) + ResourceStrings . Get ( 2000336555 ) + this . FormatMessage ( ResourceStrings . Get ( 2000394799 ) , new string [ 0 ] );
        if ( found )
        {
            // Days appear in Dictionary enumeration order, which is not guaranteed to follow the
            // dates.
            foreach ( KeyValuePair < DateTime , string > entry in byDay )
            {
                string previous = otherBookingsText ;
                string[] parts = new string [ 5 ];
                parts [ 0 ] = previous ;
                parts [ 1 ] = entry .Key .ToFormattedDate ( DateFormat . ShortDate ) ;
                parts [ 2 ] = ResourceStrings . Get ( 2000304649 ) ;
                // Each day's joined windows drop their final two characters before the date,
                // separator and trailing string are placed around them.
                parts [ 3 ] = entry .Value . Remove ( entry .Value . Length - 2 ) ;
                parts [ 4 ] = ResourceStrings . Get ( 2000337149 ) ;
                otherBookingsText = string . Concat ( parts ) ;
            }
        }
        else
          otherBookingsText = this . FormatMessage ( ResourceStrings . Get ( 2000292607 ) , new string [ 0 ] );
        this . otherBookingsLabel . Text = otherBookingsText ;
        // The title format differs when the edited booking is the source booking; both formats
        // take the owner name and the booking title.
        if ( this . isSameBooking )
        {
            this . MasterFormTitle = this . FormatMessage ( ResourceStrings . Get ( 2000394841 ) , new string [ 2 ]
            {
                this . session . GetOwnerName ( ) ,
                this . booking . GetTitle ( )
            } );
        }
        else
        {
            this . MasterFormTitle = this . FormatMessage ( ResourceStrings . Get ( 2000394827 ) , new string [ 2 ]
            {
                this . session . GetOwnerName ( ) ,
                this . booking . GetTitle ( )
            } );
        }
        // Validation runs last, so the warnings match the session just displayed.
        this . UpdateValidation ( ) ;
    }

    /// <summary>
    /// After the base handling, only an OK result is checked further. A failed shift-warning check
    /// cancels the close and keeps the dialog open; a passing check runs
    /// ScheduleRules.ValidateRange on the final range.
    /// </summary>
    protected override void OnWindowClosing ( FormClosingEventArgs e )
    {
        base . OnWindowClosing ( e );
        if ( this . GetDialogResult ( ) != DialogResult . OK )
          return ;
        // Uses the flags cached by the last UpdateValidation rather than recomputing them.
        bool hoursExceeded = ObjectExtensions . HasFlag < AccessFlags > ( this . violations , AccessFlags . HoursExceeded );
        if ( ! ShiftWarningChecks . CheckShiftWarnings ( this . session , this . booking , this . sourceBooking , this . booking . GetSchedule ( ) . GetGroup ( ) . GetDocument ( ) . GetSettings ( ) . GetShiftRules ( ) , this . rangeSelector . GetRange ( ) , hoursExceeded ) )
        {
            e . Cancel = true ;
        }
        else
        {
            ScheduleRules . ValidateRange ( this . GetRange ( ) , this . booking , this . GetSession ( ) , true ) ;
        }
    }

    /// <summary>
    /// A null selection is ignored. Otherwise the session is swapped and RefreshDetails
    /// revalidates. If the new owner suggests a window that is set, the selector takes it and
    /// refreshes its mode options; if not, the current range stays.
    /// </summary>
    private void OnSessionSelected ( object sender , ValueEventArgs < WorkspaceSession > e )
    {
        WorkspaceSession selected = e . GetValue ( ) ;
        if ( selected == null )
          return ;
        this . session = selected ;
        this . RefreshDetails ( ) ;
        TimeWindow suggested = selected . GetOwnerRoot ( ) . SuggestWindow ( this . booking ) ;
        if ( suggested .IsUnset ( ) )
          return ;
        this . rangeSelector . SetRange ( suggested ) ;
        this . rangeSelector . RefreshModeOptions ( ) ;
    }

    /// <summary>
    /// The designer container is disposed only when disposing is true; the base class is always
    /// called afterwards.
    /// </summary>
    protected override void Dispose ( bool disposing )
    {
        if ( disposing && this . components != null )
          this . components . Dispose ( ) ;
        base . Dispose ( disposing ) ;
    }

    /// <summary>
    /// The selector's mode, minimum span and selected date set here are overwritten by the
    /// constructor, while SetEditable(false) is not touched again.
    /// </summary>
    private void InitializeComponent ( )
    {
        ComponentResourceManager resources = new ComponentResourceManager ( typeof ( ScheduleEditForm ) );
        this . otherBookingsLabel = new Label ( );
        this . rangeSelector = new DateRangeSelector ( );
        this . dayWindowLabel = new Label ( );
        this . dayWindowCaptionLabel = new Label ( );
        this . shortBreakLabel = new GradientLabel ( );
        this . conflictLabel = new GradientLabel ( );
        this . hoursExceededLabel = new GradientLabel ( );
        this . mainPanel = new Panel ( );
        this . headerLabel = new Label ( );
        this . hoursCaptionLabel = new Label ( );
        this . ownerLabel = new Label ( );
        this . ownerCaptionLabel = new Label ( );
        this . dateCaptionLabel = new Label ( );
        this . hoursLabel = new Label ( );
        this . warningsGroupBox = new GroupBox ( );
        this . warningsPanel = new FlowLayoutPanel ( );
        this . layoutMismatchLabel = new GradientLabel ( );
        this . styleMismatchLabel = new GradientLabel ( );
        this . unavailableLabel = new GradientLabel ( );
        this . absentLabel = new GradientLabel ( );
        this . lockedLabel = new GradientLabel ( );
        this . blockedLabel = new GradientLabel ( );
        this . rangeCaptionLabel = new Label ( );
        this . rangeHintLabel = new Label ( );
        this . sessionList = new ItemListForm2 ( );
        // Layout is suspended on the panel, the group box, the flow panel and this control while
        // children are added and resources applied, then resumed at the end.
        this . mainPanel . SuspendLayout ( );
        this . warningsGroupBox . SuspendLayout ( );
        this . warningsPanel . SuspendLayout ( );
        this . SuspendLayout ( );
        resources . ApplyResources ( ( object ) this . otherBookingsLabel , ResourceStrings . Get ( 2000394869 ) );
        this . otherBookingsLabel . BackColor = Color . Transparent ;
        this . otherBookingsLabel . Name = ResourceStrings . Get ( 2000394869 );
        resources . ApplyResources ( ( object ) this . rangeSelector , ResourceStrings . Get ( 2000394856 ) );
        this . rangeSelector . SetEditable ( false );
        this . rangeSelector . BackColor = Color . Transparent ;
        this . rangeSelector . SetSelectionMode ( PickerMode . TimeOnly );
        this . rangeSelector . SetMinSpanMinutes ( 0 );
        this . rangeSelector . Name = ResourceStrings . Get ( 2000394856 );
        this . rangeSelector . SetSelectedDate ( new DateTime ( 0L ) );
        resources . ApplyResources ( ( object ) this . dayWindowLabel , ResourceStrings . Get ( 2000394655 ) );
        this . dayWindowLabel . BackColor = Color . Transparent ;
        this . dayWindowLabel . Name = ResourceStrings . Get ( 2000394655 );
        resources . ApplyResources ( ( object ) this . dayWindowCaptionLabel , ResourceStrings . Get ( 2000322553 ) );
        this . dayWindowCaptionLabel . BackColor = Color . Transparent ;
        this . dayWindowCaptionLabel . ForeColor = Color . RoyalBlue ;
        this . dayWindowCaptionLabel . Name = ResourceStrings . Get ( 2000322553 );
        resources . ApplyResources ( ( object ) this . shortBreakLabel , ResourceStrings . Get ( 2000394675 ) );
        // Warning labels use a 90-degree gradient. The orange ones belong to the four flags
        // outside the OK mask, and the red ones to the five flags inside it.
        this . shortBreakLabel . SetAngle ( 90 );
        this . shortBreakLabel . BackColor = Color . DarkOrange ;
        this . shortBreakLabel . SetStartColor ( Color . DarkOrange ) ;
        this . shortBreakLabel . SetEndColor ( Color . Orange ) ;
        this . shortBreakLabel . ForeColor = Color . Black ;
        this . shortBreakLabel . Name = ResourceStrings . Get ( 2000394675 );
        resources . ApplyResources ( ( object ) this . conflictLabel , ResourceStrings . Get ( 2000394665 ) );
        this . conflictLabel . SetAngle ( 90 );
        this . conflictLabel . BackColor = Color . Red ;
        this . conflictLabel . SetStartColor ( Color . Red ) ;
        this . conflictLabel . SetEndColor ( Color . OrangeRed ) ;
        this . conflictLabel . ForeColor = Color . Black ;
        this . conflictLabel . Name = ResourceStrings . Get ( 2000394665 );
        resources . ApplyResources ( ( object ) this . hoursExceededLabel , ResourceStrings . Get ( 2000394689 ) );
        this . hoursExceededLabel . SetAngle ( 90 );
        this . hoursExceededLabel . BackColor = Color . DarkOrange ;
        this . hoursExceededLabel . SetStartColor ( Color . DarkOrange ) ;
        this . hoursExceededLabel . SetEndColor ( Color . Orange ) ;
        this . hoursExceededLabel . ForeColor = Color . Black ;
        this . hoursExceededLabel . Name = ResourceStrings . Get ( 2000394689 );
        resources . ApplyResources ( ( object ) this . mainPanel , ResourceStrings . Get ( 2000402455 ) );
        this . mainPanel . BackColor = Color . Transparent ;
        // Everything except sessionList lives in mainPanel, so hiding the list only requires
        // moving this one panel.
        this . mainPanel . Controls . Add ( ( Control ) this . headerLabel );
        this . mainPanel . Controls . Add ( ( Control ) this . hoursCaptionLabel );
        this . mainPanel . Controls . Add ( ( Control ) this . ownerLabel );
        this . mainPanel . Controls . Add ( ( Control ) this . ownerCaptionLabel );
        this . mainPanel . Controls . Add ( ( Control ) this . dateCaptionLabel );
        this . mainPanel . Controls . Add ( ( Control ) this . hoursLabel );
        this . mainPanel . Controls . Add ( ( Control ) this . warningsGroupBox );
        this . mainPanel . Controls . Add ( ( Control ) this . rangeCaptionLabel );
        this . mainPanel . Controls . Add ( ( Control ) this . rangeHintLabel );
        this . mainPanel . Controls . Add ( ( Control ) this . otherBookingsLabel );
        this . mainPanel . Controls . Add ( ( Control ) this . rangeSelector );
        this . mainPanel . Controls . Add ( ( Control ) this . dayWindowLabel );
        this . mainPanel . Controls . Add ( ( Control ) this . dayWindowCaptionLabel );
        this . mainPanel . Name = ResourceStrings . Get ( 2000402455 );
        resources . ApplyResources ( ( object ) this . headerLabel , ResourceStrings . Get ( 2000394741 ) );
        this . headerLabel . BackColor = Color . Transparent ;
        this . headerLabel . Name = ResourceStrings . Get ( 2000394741 );
        resources . ApplyResources ( ( object ) this . hoursCaptionLabel , ResourceStrings . Get ( 2000322068 ) );
        this . hoursCaptionLabel . BackColor = Color . Transparent ;
        this . hoursCaptionLabel . ForeColor = Color . RoyalBlue ;
        this . hoursCaptionLabel . Name = ResourceStrings . Get ( 2000322068 );
        resources . ApplyResources ( ( object ) this . ownerLabel , ResourceStrings . Get ( 2000394724 ) );
        this . ownerLabel . BackColor = Color . Transparent ;
        this . ownerLabel . Name = ResourceStrings . Get ( 2000394724 );
        resources . ApplyResources ( ( object ) this . ownerCaptionLabel , ResourceStrings . Get ( 2000292361 ) );
        this . ownerCaptionLabel . BackColor = Color . Transparent ;
        this . ownerCaptionLabel . ForeColor = Color . RoyalBlue ;
        this . ownerCaptionLabel . Name = ResourceStrings . Get ( 2000292361 );
        resources . ApplyResources ( ( object ) this . dateCaptionLabel , ResourceStrings . Get ( 2000394522 ) );
        this . dateCaptionLabel . BackColor = Color . Transparent ;
        this . dateCaptionLabel . ForeColor = Color . RoyalBlue ;
        this . dateCaptionLabel . Name = ResourceStrings . Get ( 2000394522 );
        resources . ApplyResources ( ( object ) this . hoursLabel , ResourceStrings . Get ( 2000394546 ) );
        this . hoursLabel . BackColor = Color . Transparent ;
        this . hoursLabel . Name = ResourceStrings . Get ( 2000394546 );
        resources . ApplyResources ( ( object ) this . warningsGroupBox , ResourceStrings . Get ( 2000394531 ) );
        this . warningsGroupBox . Controls . Add ( ( Control ) this . warningsPanel );
        this . warningsGroupBox . Name = ResourceStrings . Get ( 2000394531 );
        this . warningsGroupBox . TabStop = false ;
        resources . ApplyResources ( ( object ) this . warningsPanel , ResourceStrings . Get ( 2000292121 ) );
        // The order of additions to the flow panel sets the display order of whichever warning
        // labels are visible.
        this . warningsPanel . Controls . Add ( ( Control ) this . shortBreakLabel );
        this . warningsPanel . Controls . Add ( ( Control ) this . hoursExceededLabel );
        this . warningsPanel . Controls . Add ( ( Control ) this . layoutMismatchLabel );
        this . warningsPanel . Controls . Add ( ( Control ) this . styleMismatchLabel );
        this . warningsPanel . Controls . Add ( ( Control ) this . conflictLabel );
        this . warningsPanel . Controls . Add ( ( Control ) this . unavailableLabel );
        this . warningsPanel . Controls . Add ( ( Control ) this . absentLabel );
        this . warningsPanel . Controls . Add ( ( Control ) this . lockedLabel );
        this . warningsPanel . Controls . Add ( ( Control ) this . blockedLabel );
        this . warningsPanel . Name = ResourceStrings . Get ( 2000292121 );
        resources . ApplyResources ( ( object ) this . layoutMismatchLabel , ResourceStrings . Get ( 2000394576 ) );
        this . layoutMismatchLabel . SetAngle ( 90 );
        this . layoutMismatchLabel . BackColor = Color . DarkOrange ;
        this . layoutMismatchLabel . SetStartColor ( Color . DarkOrange ) ;
        this . layoutMismatchLabel . SetEndColor ( Color . Orange ) ;
        this . layoutMismatchLabel . ForeColor = Color . Black ;
        this . layoutMismatchLabel . Name = ResourceStrings . Get ( 2000394576 );
        resources . ApplyResources ( ( object ) this . styleMismatchLabel , ResourceStrings . Get ( 2000394568 ) );
        this . styleMismatchLabel . SetAngle ( 90 );
        this . styleMismatchLabel . BackColor = Color . DarkOrange ;
        this . styleMismatchLabel . SetStartColor ( Color . DarkOrange ) ;
        this . styleMismatchLabel . SetEndColor ( Color . Orange ) ;
        this . styleMismatchLabel . ForeColor = Color . Black ;
        this . styleMismatchLabel . Name = ResourceStrings . Get ( 2000394568 );
        resources . ApplyResources ( ( object ) this . unavailableLabel , ResourceStrings . Get ( 2000394598 ) );
        this . unavailableLabel . SetAngle ( 90 );
        this . unavailableLabel . BackColor = Color . Red ;
        this . unavailableLabel . SetStartColor ( Color . Red ) ;
        this . unavailableLabel . SetEndColor ( Color . OrangeRed ) ;
        this . unavailableLabel . ForeColor = Color . Black ;
        this . unavailableLabel . Name = ResourceStrings . Get ( 2000394598 );
        resources . ApplyResources ( ( object ) this . absentLabel , ResourceStrings . Get ( 2000394390 ) );
        this . absentLabel . SetAngle ( 90 );
        this . absentLabel . BackColor = Color . Red ;
        this . absentLabel . SetStartColor ( Color . Red ) ;
        this . absentLabel . SetEndColor ( Color . OrangeRed ) ;
        this . absentLabel . ForeColor = Color . Black ;
        this . absentLabel . Name = ResourceStrings . Get ( 2000394390 );
        resources . ApplyResources ( ( object ) this . lockedLabel , ResourceStrings . Get ( 2000394418 ) );
        this . lockedLabel . SetAngle ( 90 );
        this . lockedLabel . BackColor = Color . Red ;
        this . lockedLabel . SetStartColor ( Color . Red ) ;
        this . lockedLabel . SetEndColor ( Color . OrangeRed ) ;
        this . lockedLabel . ForeColor = Color . Black ;
        this . lockedLabel . Name = ResourceStrings . Get ( 2000394418 );
        resources . ApplyResources ( ( object ) this . blockedLabel , ResourceStrings . Get ( 2000394410 ) );
        this . blockedLabel . SetAngle ( 90 );
        this . blockedLabel . BackColor = Color . Red ;
        this . blockedLabel . SetStartColor ( Color . Red ) ;
        this . blockedLabel . SetEndColor ( Color . OrangeRed ) ;
        this . blockedLabel . ForeColor = Color . Black ;
        this . blockedLabel . Name = ResourceStrings . Get ( 2000394410 );
        resources . ApplyResources ( ( object ) this . rangeCaptionLabel , ResourceStrings . Get ( 2000394461 ) );
        this . rangeCaptionLabel . BackColor = Color . Transparent ;
        this . rangeCaptionLabel . ForeColor = Color . RoyalBlue ;
        this . rangeCaptionLabel . Name = ResourceStrings . Get ( 2000394461 );
        resources . ApplyResources ( ( object ) this . rangeHintLabel , ResourceStrings . Get ( 2000292410 ) );
        this . rangeHintLabel . BackColor = Color . Transparent ;
        this . rangeHintLabel . ForeColor = Color . RoyalBlue ;
        this . rangeHintLabel . Name = ResourceStrings . Get ( 2000292410 );
        resources . ApplyResources ( ( object ) this . sessionList , ResourceStrings . Get ( 2000394485 ) );
        this . sessionList . Name = ResourceStrings . Get ( 2000394485 );
        resources . ApplyResources ( ( object ) this , ResourceStrings . Get ( 2000292391 ) );
        // With AutoScaleMode None, the positions and sizes from the resources are used without
        // font scaling.
        this . AutoScaleMode = AutoScaleMode . None ;
        // sessionList is added to this control directly, next to mainPanel.
        this . Controls . Add ( ( Control ) this . sessionList );
        this . Controls . Add ( ( Control ) this . mainPanel );
        this . Name = ResourceStrings . Get ( 2000394257 );
        this . mainPanel . ResumeLayout ( false );
        this . mainPanel . PerformLayout ( );
        this . warningsGroupBox . ResumeLayout ( false );
        this . warningsGroupBox . PerformLayout ( );
        this . warningsPanel . ResumeLayout ( false );
        this . ResumeLayout ( false );
        this . PerformLayout ( );
    }
}
