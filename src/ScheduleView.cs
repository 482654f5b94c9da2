/*
 * Lays out one column per day record of the model's folder inside a scrollable panel. Each column
 * has a header label, one label per tracked item placed by its time and group, two toggle labels
 * underneath, and hour labels down the left side. RebuildGrid builds the grid once and after that
 * only refreshes ranges and selections through ReloadRows, unless a rebuild is forced. Every user
 * action (bar moves, label state changes, toggle clicks, the apply button) notifies the model
 * through RaiseScheduleChanged. TryCommitSelection checks the column ranges against the roster's
 * conflict and contract ranges and records the result as one command in a change log. SetModel
 * must be called before any method that reads the model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
///     A user control that shows the days of the current course as columns with hourly rows.
///     Items of each day can be selected, filtered by entry and committed to the change log.
/// </summary>
internal sealed class ScheduleView
    : UserControl, IScheduleView
{
    #region Private Constants

    /// <summary>
    ///     The left margin for this user control.
    /// </summary>
    private const int LEFT_MARGIN = 10;

    /// <summary>
    ///     The top margin for this user control.
    /// </summary>
    private const int TOP_MARGIN = 10;

    /// <summary>
    ///     The width of a day column.
    /// </summary>
    private const int SESSION_WIDTH = 100;

    /// <summary>
    ///     The height of a day header.
    /// </summary>
    private const int HEADER_HEIGHT = 20;

    /// <summary>
    ///     The width of the hour labels on the left.
    /// </summary>
    private const int TIME_LABEL_WIDTH = 55;

    /// <summary>
    ///     The height of one hour in a day column.
    /// </summary>
    private const int HOUR_HEIGHT = 16;

    /// <summary>
    ///     The space between two day columns.
    /// </summary>
    private const int COLUMN_SPACING = 10;

    #endregion

    #region Private Members      

    #region Private Instance Members

    /// <summary>
    /// Owns the tooltip created in InitializeComponent and is disposed in Dispose when disposing is
    /// true.
    /// </summary>
    private IContainer components;
    private Panel footerPanel;
    private Panel sidePanel;
    private ToolTip displayToolTip;
    /// <summary>
    /// Hosts every grid control; RebuildGrid clears and refills it, and ReloadRows,
    /// TryCommitSelection, GroupDragged and ApplyButtonClicked scan it for Group columns.
    /// </summary>
    private Panel scrollablePanelListBox;
    /// <summary>
    /// Becomes visible only once InitializeFilterLists has run.
    /// </summary>
    private Panel filterPanel;
    private Button applyButton;
    /// <summary>
    /// Uses MultiSimple selection, so several entries can be picked at once; ApplyButtonClicked
    /// clears the picks after use.
    /// </summary>
    private ListBox entryListBox;
    /// <summary>
    /// Holds two texts added in InitializeFilterLists; choosing the first means select, anything
    /// else means clear.
    /// </summary>
    private ComboBox modeComboBox;
    private Label modeLabel;
    private Label entryLabel;
    private Label helpLabel;

    /// <summary>
    ///     Whether or not the grid has already been built.
    /// </summary>
    private bool mFiltersDisabled;

    /// <summary>
    ///     Whether or not the filter lists have been initialized.
    /// </summary>
    private bool mFirstRun;

    /// <summary>
    ///     The model shown by this view.
    /// </summary>
    private EmployeePropertiesForm mModel;

    #endregion
    #endregion Private Members

    #region Constructors

    /// <summary>
    ///     Constructor.
    /// </summary>
    public ScheduleView( )
    {
        // Only the static child controls are created here; the grid is built later, once a model
        // is set.
        this.InitializeComponent( );
    }

    #endregion

    #region Public Methods

    /// <summary>
    ///     Gets the model shown by this view.
    /// </summary>
    /// <returns>The model.</returns>
    public EmployeePropertiesForm GetModel( )
    {
        return this.mModel;
    }

    /// <summary>
    ///     Sets the model shown by this view.
    /// </summary>
    /// <param name="model">The model.</param>
    public void SetModel( EmployeePropertiesForm model )
    {
        // No rebuild happens here; if the grid was already built, a later Refresh only reloads
        // rows against the new model.
        this.mModel = model;
    }

    /// <summary>
    ///     Gets the roster of the current employee.
    /// </summary>
    /// <returns>The roster.</returns>
    public StaffRoster GetTermData( )
    {
        // Both accessors dereference the model directly, so calling them before SetModel throws a
        // NullReferenceException.
        return this.GetModel( ).CurrentEmployee( );
    }

    /// <summary>
    ///     Gets the folder holding the days to display.
    /// </summary>
    /// <returns>The folder.</returns>
    public Folder GetCourseData( )
    {
        return this.GetModel( ).Owner( );
    }

    /// <summary>
    ///     Refreshes the view without forcing a rebuild.
    /// </summary>
    public void Refresh( )
    {
        // Passing false means that once the grid exists, this call only updates the existing
        // columns through ReloadRows.
        this.RebuildGrid( false );
    }

    /// <summary>
    ///     Builds the day columns, their items, the toggle labels and the hour labels.
    /// </summary>
    /// <param name="overrideCondition">Whether the grid is rebuilt even if it already exists.</param>
    public void RebuildGrid( bool overrideCondition )
    {
        // The filter lists are filled on the first call only, so entries and modes are not added
        // twice.
        if ( !this.mFirstRun )
        {
            this.InitializeFilterLists( );
            this.mFirstRun = true;
        }

        // After the first build, unforced calls keep the existing controls and just reapply ranges
        // and selections.
        if ( this.mFiltersDisabled && !overrideCondition )
        {
            this.ReloadRows( );
            return;
        }

        // The flag is set before building, so later unforced calls take the reload path.
        this.mFiltersDisabled = true;

        Panel viewPanel = this.scrollablePanelListBox;
        // Tooltips of the labels about to be disposed are removed first.
        this.displayToolTip.RemoveAll( );
        viewPanel.SuspendLayout( );

        ControlExtensions.ClearAndDisposeControls( viewPanel.Controls );

        // Each column sets this to its own height and raises it for any label reaching lower; the
        // value left after the loop places the toggle labels.
        int minimumHeight = 400;
        // Links the columns into a chain through SetPrevious and SetNext, in record order.
        Group prior       = null;
        // Stays 0, so every column spans 00:00 to 23:59 and vertical offsets are measured from
        // midnight.
        int minHour       = 0;
        int columnIndex   = 0;

        foreach ( DayRecord day in this.GetCourseData( ).Records( ) )
        {
            // A loaded folder shows the day of the week; otherwise the short date is shown.
            Label attLabel = new Label
                                 {
                                     Text = DateTimeExtensions.ToFormattedDate( 
                                            day.GetDate( ), 
                                            this.GetCourseData( ).IsLoaded( ) 
                                            ? DateFormat.DayOfWeek 
                                            : DateFormat.ShortDate )
                                 };

            // The left edge is 10 + 55 + columnIndex * 110; for example, the third column (index
            // 2) starts at x = 285.
            attLabel.Location    = new Point( 
                                   LEFT_MARGIN + TIME_LABEL_WIDTH + 
                                   columnIndex * ( SESSION_WIDTH + COLUMN_SPACING ), 
                                   TOP_MARGIN );
            attLabel.Size        = new Size( SESSION_WIDTH, HEADER_HEIGHT );
            attLabel.BackColor   = Color.Beige;
            attLabel.BorderStyle = BorderStyle.FixedSingle;
            attLabel.TextAlign   = ContentAlignment.MiddleCenter;

            viewPanel.Controls.Add( attLabel );

            TimeRange time = new TimeRange( day.GetDate( ), minHour, 0, 23, 59 );

            Group column = new Group( day, time, HOUR_HEIGHT, false );
            // The height is the range's duration in hours times 16 pixels, truncated to an int.
            column.Size  = new Size( SESSION_WIDTH, ( int ) ( time.DurationHours( ) * HOUR_HEIGHT ) );

            minimumHeight = column.Size.Height;

            column.SetToolTip( this.GetModel( ).ToolTip( ) );

            // Puts the column one pixel below the 30-pixel header band and one pixel right of its
            // header; column 0 sits at (66, 31).
            int gridRow    = HEADER_HEIGHT + TOP_MARGIN + 1;
            int gridColumn = columnIndex * ( SESSION_WIDTH + COLUMN_SPACING ) + 
                             TIME_LABEL_WIDTH + LEFT_MARGIN + 1;

            column.Location = new Point( gridColumn, gridRow );
            // Drags are forwarded to the other columns by GroupDragged; bar moves only notify the
            // model.
            column.AddDragHandler( this.GroupDragged );
            column.AddBarMoved( new BarEventHandler( 
                ( slider, x ) =>
                {
                    this.RaiseScheduleChanged( );
                } ) );

            // The column's initial range comes from the contract for this day.
            TimeRange info = this.GetTermData( ).GetContract( ).GetRangeFor( day );
            column.SetRange( info );

            viewPanel.Controls.Add( column );

            // Each inner list gets its own horizontal slot of 100 / totalGroups pixels using
            // integer division; with three groups, each slot is 33 pixels wide.
            List<List<TrackedItem>> groups = LessonGrouper.GroupItems( day );
            int groupIndex                 = 0;
            int totalGroups                = groups.Count;

            foreach ( List<TrackedItem> group in groups )
            {
                int index = 0;

                foreach ( TrackedItem item in group )
                {
                    bool isAssigned = this.GetTermData( ).GetContract( ).IsAssigned( item );
                    ToggleLabel2 sessionPanel = new ToggleLabel2( isAssigned, item );

                    sessionPanel.Width = SESSION_WIDTH / totalGroups;

                    // Parts are applied only while the folder is not loaded; ReloadRows uses the
                    // same condition.
                    if ( !this.GetCourseData( ).IsLoaded( ) )
                    {
                        sessionPanel.ApplyPart( 
                            this.GetTermData( ).GetEmployee( ).GetPartFor( item.Style( ) ) );
                    }

                    int gridY       = 0;
                    TimeRange style = item.Style( );

                    // There are three height cases. An item without a style value is scaled by its
                    // style scale. An item whose source is this day runs to the end of the day.
                    // Otherwise it is the tail of an item from another day, so it covers only the
                    // hours into this day and keeps y = 0 at the top.
                    if ( !style.HasValue( ) )
                    {
                        sessionPanel.Height = 
                            ( int ) ( item.GetStyleScale( ) * HOUR_HEIGHT );

                        // A start of 9:30 gives (9 + 30 / 60 - 0) * 16 = 152 pixels.
                        gridY = ( int ) ( ( item.Style( ).StartHour( ) + item.Style( ).StartMinute( ) / 60d - minHour ) * HOUR_HEIGHT );
                    }
                    else if ( ReferenceEquals( item.Source( ), day ) )
                    {
                        sessionPanel.Height = 
                            ( int ) ( item.Style( ).HoursLeftInStartDay( ) * HOUR_HEIGHT );

                        gridY = ( int ) ( ( item.Style( ).StartHour( ) + item.Style( ).StartMinute( ) / 60d - minHour ) * HOUR_HEIGHT );
                    }
                    else
                    {
                        sessionPanel.Height = 
                            ( int ) ( item.Style( ).HoursIntoEndDay( ) * HOUR_HEIGHT );
                    }

                    // Each later item in the same group is moved down two pixels, so stacked
                    // labels stay distinguishable; the third item (index 2) moves 4 pixels.
                    const int offSetDiff = 2;
                    // With three groups, group 1 starts at x = 1 + 1 * (33 + 1) = 35, leaving a
                    // one-pixel gap between slots.
                    int gridX            = 1 + groupIndex * ( SESSION_WIDTH / totalGroups + 1 );

                    gridY += offSetDiff * index;

                    sessionPanel.Location = new Point( gridX, gridY );
                    sessionPanel.AddStateChanged( new StateChangedHandler( 
                        ( sender, selected ) =>
                        {
                            this.RaiseScheduleChanged( );
                        } ) );

                    this.displayToolTip.SetToolTip(
                        sessionPanel,
                        item.Style( ).FormatStart( ) + Constants.NEW_LINE + item.Style( ).FormatEnd( ) );

                    column.Controls.Add( sessionPanel );
                    ++index;

                    // Only a label whose bottom lies below the current minimum raises it.
                    if ( sessionPanel.Location.Y + sessionPanel.Height <= minimumHeight )
                    {
                        continue;
                    }

                    minimumHeight = sessionPanel.Location.Y + sessionPanel.Height;
                }

                ++groupIndex;
            }

            ++columnIndex;
            // The first column receives a null previous column.
            column.SetPrevious( prior );
            column.SetView( this );

            if ( prior != null )
            {
                prior.SetNext( column );
            }

            prior = column;
        }

        // Adds 45 pixels (10 + 20 + 15) so the toggle labels clear the header band and the column
        // bottoms.
        minimumHeight += TOP_MARGIN + HEADER_HEIGHT + 15;

        // Two toggle labels per day, built with true and false, sit 20 and 52 pixels right of the
        // column's left edge, 5 pixels below minimumHeight.
        for ( int index = 0; index < this.GetCourseData( ).Records( ).Length; index++ )
        {
            DayRecord record = this.GetCourseData( ).Records( )[ index ];

            ToggleLabel hourLabel = new ToggleLabel( true, record, viewPanel );

            hourLabel.Location = 
                new Point( 
                LEFT_MARGIN + TIME_LABEL_WIDTH + index * ( SESSION_WIDTH + COLUMN_SPACING ) + 20, 
                minimumHeight + 5 );

            hourLabel.Click += this.HourLabelClicked;

            viewPanel.Controls.Add( hourLabel );

            ToggleLabel hourLabel2 = new ToggleLabel( false, record, viewPanel );
            hourLabel2.Location    = new Point( 
                                     LEFT_MARGIN + TIME_LABEL_WIDTH + index * ( SESSION_WIDTH + COLUMN_SPACING ) + 52, 
                                     minimumHeight + 5 );

            hourLabel2.Click += this.HourLabelClicked;

            viewPanel.Controls.Add( hourLabel2 );
        }

        // The loop runs for hours 0 through 24, so hourTexts must hold at least 25 entries or the
        // indexer throws.
        const int regEndHour = 25;

        List<string> hourTexts = DisplayFormatter.GetHourLabels( minHour );
        int textIndex          = 0;

        for ( int index  = minHour; index < regEndHour; index++ )
        {
            // Each label sits at y = 30 + hour * 16; hour 0 sits at 30, one pixel above the
            // columns' top.
            TimeLabel timeLabel = new TimeLabel( 
                                  LEFT_MARGIN, 
                                  HEADER_HEIGHT + TOP_MARGIN + ( index - minHour ) * HOUR_HEIGHT, 
                                  hourTexts[ textIndex++ ] );

            timeLabel.Size = new Size( TIME_LABEL_WIDTH, HOUR_HEIGHT );
            viewPanel.Controls.Add( timeLabel );
        }

        // Passing false resumes layout logic without forcing an immediate layout pass.
        viewPanel.ResumeLayout( false );
    }

    /// <summary>
    ///     Updates the ranges and the selection of the existing columns, or builds the
    ///     grid when there are none.
    /// </summary>
    public void ReloadRows( )
    {
        // Stays false when the panel holds no Group, which triggers a forced full rebuild below.
        bool hasColumns = false;

        foreach ( Control control in this.scrollablePanelListBox.Controls )
        {
            Group column = control as Group;

            if ( column == null )
            {
                continue;
            }

            hasColumns = true;
            // Overwrites any range dragged on the column with the contract's range for that day.
            column.SetRange( this.GetTermData( ).GetContract( ).GetRangeFor( column.GetDay( ) ) );

            foreach ( Control element in column.Controls )
            {
                ToggleLabel2 session = element as ToggleLabel2;

                if ( session == null )
                {
                    continue;
                }

                // The shown selection is reset to whatever the contract assigns.
                session.SetSelected( this.GetTermData( ).GetContract( ).IsAssigned( session.Item( ) ) );

                if ( !this.GetCourseData( ).IsLoaded( ) )
                {
                    session.ApplyPart( 
                        this.GetTermData( ).GetEmployee( ).GetPartFor( session.Item( ).Style( ) ) );
                }
            }
        }

        if ( !hasColumns )
        {
            this.RebuildGrid( true );
        }
    }

    /// <summary>
    ///     Checks the shown selection against the limits of the roster and records it in the
    ///     change log.
    /// </summary>
    /// <param name="changeLog">The log that receives the change.</param>
    /// <returns>Whether the selection was taken without adjustments.</returns>
    public bool TryCommitSelection( ChangeLog changeLog )
    {
        // These are two pairs of parallel lists: each day matches the range at the same index, and
        // each item matches the selection state at the same index, as handed to
        // ScheduleStateCommand.
        List<DayRecord> changedDays     = new List<DayRecord>( );
        List<TimeRange> previousRanges  = new List<TimeRange>( );
        List<TrackedItem> items         = new List<TrackedItem>( );
        List<bool> selectionStates      = new List<bool>( );
        bool adjusted                   = false;
        bool missingRange               = false;

        foreach ( Control control in this.scrollablePanelListBox.Controls )
        {
            Group column = control as Group;

            if ( column == null )
            {
                continue;
            }

            // When the conflict range for a day is set and does not lie within the column's range,
            // the column is reset to the contract range, widened to the whole day when that too
            // falls outside the limit.
            TimeRange limitRange = this.GetTermData( ).GetConflicts( ).GetRangeFor( column.GetDay( ) );

            if ( !limitRange.IsEmpty( ) && !limitRange.IsWithin( column.GetRange( ) ) )
            {
                adjusted = true;
                TimeRange contractRange = this.GetTermData( ).GetContract( ).GetRangeFor( column.GetDay( ) );

                // If the limit fits the contract range, the column takes that range and the day is
                // not recorded. Otherwise the range is widened to 00:00–23:59 first, and the day
                // is recorded together with the column's range from before the reset.
                if ( !limitRange.IsWithin( contractRange ) )
                {
                    contractRange.SetStart( DateTimeExtensions.WithHourAndMinute( column.GetDay( ).GetDate( ), 0, 0 ) );
                    contractRange.SetEnd( DateTimeExtensions.WithHourAndMinute( column.GetDay( ).GetDate( ), 23, 59 ) );
                    changedDays.Add( column.GetDay( ) );
                    previousRanges.Add( column.GetRange( ) );
                }

                column.SetRange( contractRange );
            }
            else if ( column.GetRange( ).IsEmpty( ) )
            {
                // The column gets the contract range, but the method then returns false before
                // anything is logged.
                missingRange = true;
                column.SetRange( this.GetTermData( ).GetContract( ).GetRangeFor( column.GetDay( ) ) );
            }
            else
            {
                // A column whose range already satisfies the limit is recorded with its current
                // range.
                changedDays.Add( column.GetDay( ) );
                previousRanges.Add( column.GetRange( ) );
            }

            foreach ( Control element in column.Controls )
            {
                ToggleLabel2 session = element as ToggleLabel2;

                if ( session == null )
                {
                    continue;
                }

                // An unselected item that contains the roster is forced to selected and left out
                // of the recorded items; every other item is recorded with its shown state.
                if ( session.Item( ).ContainsChild( this.GetTermData( ) ) && !session.IsSelected( ) )
                {
                    adjusted = true;
                    session.SetSelected( true );
                }
                else
                {
                    items.Add( session.Item( ) );
                    selectionStates.Add( session.IsSelected( ) );
                }
            }
        }

        // A missing range takes priority: the method warns and returns without showing the
        // adjustment warning or logging a command.
        if ( missingRange )
        {
            MessageDialogs.ShowFormattedWarning( 
                Strings.Get( 607468461 ), 
                new string[ ] { Strings.Get( 607515234 ) } );

            return false;
        }

        if ( adjusted )
        {
            MessageDialogs.ShowFormattedWarning( Strings.Get( 607511913 ), new string[ 0 ] );
        }

        ScheduleStateCommand command = new ScheduleStateCommand( 
            this.GetTermData( ), changedDays, previousRanges, items, selectionStates );

        // The command is logged even after adjustments; only the return value reports them.
        changeLog.Add( command );

        return !adjusted;
    }

    #endregion

    #region Protected Methods

    /// <summary>
    ///     Releases the components of this control.
    /// </summary>
    /// <param name="disposing">Whether managed resources are released.</param>
    protected override void Dispose( bool disposing )
    {
        // Releasing components also disposes the tooltip it owns.
        if ( disposing && this.components != null )
        {
            this.components.Dispose( );
        }

        base.Dispose( disposing );
    }

    #endregion

    #region Private Methods

    /// <summary>
    ///     Fills the entry list and the selection modes.
    /// </summary>
    private void InitializeFilterLists( )
    {
        this.filterPanel.Visible = true;

        // Entries are displayed through GetEntryName.
        ControlExtensions.BindListBoxItems<ScheduleEntry>( 
            this.entryListBox, 
            this.GetModel( ).GetCatalog( ).GetEntries( ), 
            GetEntryName, 
            null, 
            false );

        // The order matters: ApplyButtonClicked treats the first text as select mode, and index 0
        // makes select the default.
        this.modeComboBox.Items.Add( Strings.Get( 607468431 ) );
        this.modeComboBox.Items.Add( Strings.Get( 607468479 ) );
        this.modeComboBox.SelectedIndex = 0;
    }

    /// <summary>
    ///     Handles a click on a toggle label below the columns.
    /// </summary>
    private void HourLabelClicked( object sender, EventArgs e )
    {
        this.RaiseScheduleChanged( );
    }

    /// <summary>
    ///     Passes a drag in one column on to all other columns.
    /// </summary>
    private void GroupDragged( object sender, PointerArgs e )
    {
        // The sender is skipped so the column being dragged is not synced with itself.
        foreach ( Control control in this.scrollablePanelListBox.Controls )
        {
            Group column = control as Group;

            if ( column == null )
            {
                continue;
            }

            if ( !ReferenceEquals( column, sender ) )
            {
                column.SyncDrag( e.Position( ), e.Slider( ).GetDraggable( ) );
            }
        }
    }

    /// <summary>
    ///     Selects or clears the items of the chosen entries.
    /// </summary>
    private void ApplyButtonClicked( object sender, EventArgs e )
    {
        // The model is notified before any label changes, and even when nothing matches.
        this.RaiseScheduleChanged( );

        List<ScheduleEntry> selectedEntries = ControlExtensions.GetSelectedListValues<ScheduleEntry>( this.entryListBox );
        // Select mode is detected by comparing the chosen text with the first mode item's text.
        bool select = this.modeComboBox.SelectedItem.ToString( ) == Strings.Get( 607468431 );

        foreach ( Control control in this.scrollablePanelListBox.Controls )
        {
            Group column = control as Group;

            if ( column == null )
            {
                continue;
            }

            foreach ( Control element in column.Controls )
            {
                ToggleLabel2 session = element as ToggleLabel2;

                // A label is affected only if its item's theme is among the chosen entries, its
                // source shares the column day's group, and no part is applied to it.
                if ( session != null 
                     && selectedEntries.Contains( session.Item( ).Theme( ) ) 
                     && ReferenceEquals( session.Item( ).Source( ).GetGroup( ), column.GetDay( ).GetGroup( ) ) 
                     && !session.HasPart( ) )
                {
                    if ( select )
                    {
                        // Selecting also requires the column to allow the item within its range;
                        // clearing has no such check.
                        if ( column.CanSelect( session.Item( ), column.GetRange( ) ) )
                        {
                            session.SetSelected( true );
                        }
                    }
                    else
                    {
                        session.SetSelected( false );
                    }
                }
            }
        }

        // Clearing the chosen entries lets the next apply start from an empty choice.
        this.entryListBox.SelectedIndices.Clear( );
    }

    /// <summary>
    ///     Tells the model that the schedule changed.
    /// </summary>
    private void RaiseScheduleChanged( )
    {
        // Every change path in this control ends here with the same kind and flags.
        this.GetModel( ).NotifyChanged( ChangeKind.Updated, ChangeFlags.Schedule );
    }

    /// <summary>
    ///     Gets the display text of an entry.
    /// </summary>
    private static string GetEntryName( ScheduleEntry entry )
    {
        return entry.GetName( );
    }

    /// <summary>
    ///     Creates the child controls.
    /// </summary>
    private void InitializeComponent( )
    {
        this.components = new Container( );
        ComponentResourceManager resources = new ComponentResourceManager( typeof( ScheduleView ) );
        this.footerPanel = new Panel( );
        this.helpLabel = new Label( );
        this.sidePanel = new Panel( );
        this.filterPanel = new Panel( );
        this.entryLabel = new Label( );
        this.modeLabel = new Label( );
        this.modeComboBox = new ComboBox( );
        this.applyButton = new Button( );
        this.entryListBox = new ListBox( );
        this.displayToolTip = new ToolTip( this.components );
        this.scrollablePanelListBox = new Panel( );
        this.footerPanel.SuspendLayout( );
        this.sidePanel.SuspendLayout( );
        this.filterPanel.SuspendLayout( );
        this.SuspendLayout( );

        this.footerPanel.BackColor = Color.Transparent;
        this.footerPanel.Controls.Add( this.helpLabel );
        this.footerPanel.Dock = DockStyle.Bottom;
        this.footerPanel.Location = new Point( 0, 352 );
        this.footerPanel.Name = Strings.Get( 607467669 );
        this.footerPanel.Size = new Size( 613, 53 );
        this.footerPanel.TabIndex = 5;

        this.helpLabel.AutoSize = true;
        this.helpLabel.Location = new Point( 3, 3 );
        this.helpLabel.Name = Strings.Get( 607467708 );
        this.helpLabel.Size = new Size( 508, 39 );
        this.helpLabel.TabIndex = 0;
        this.helpLabel.Text = resources.GetString( Strings.Get( 607467686 ) );

        this.sidePanel.AutoScroll = true;
        this.sidePanel.BackColor = Color.Transparent;
        this.sidePanel.Controls.Add( this.filterPanel );
        this.sidePanel.Dock = DockStyle.Right;
        this.sidePanel.Location = new Point( 613, 0 );
        this.sidePanel.Name = Strings.Get( 607467715 );
        this.sidePanel.Size = new Size( 108, 405 );
        this.sidePanel.TabIndex = 6;

        this.filterPanel.Controls.Add( this.entryLabel );
        this.filterPanel.Controls.Add( this.modeLabel );
        this.filterPanel.Controls.Add( this.modeComboBox );
        this.filterPanel.Controls.Add( this.applyButton );
        this.filterPanel.Controls.Add( this.entryListBox );
        this.filterPanel.Dock = DockStyle.Fill;
        this.filterPanel.Location = new Point( 0, 0 );
        this.filterPanel.Name = Strings.Get( 607467772 );
        this.filterPanel.Size = new Size( 108, 405 );
        this.filterPanel.TabIndex = 0;

        this.entryLabel.AutoSize = true;
        this.entryLabel.Location = new Point( 3, 63 );
        this.entryLabel.Name = Strings.Get( 607474566 );
        this.entryLabel.Size = new Size( 72, 13 );
        this.entryLabel.TabIndex = 7;
        this.entryLabel.Text = Strings.Get( 607467747 );

        this.modeLabel.AutoSize = true;
        this.modeLabel.Location = new Point( 6, 10 );
        this.modeLabel.Name = Strings.Get( 607476523 );
        this.modeLabel.Size = new Size( 66, 13 );
        this.modeLabel.TabIndex = 6;
        this.modeLabel.Text = Strings.Get( 607468309 );

        this.modeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.modeComboBox.FormattingEnabled = true;
        this.modeComboBox.Location = new Point( 6, 26 );
        this.modeComboBox.Name = Strings.Get( 607468345 );
        this.modeComboBox.Size = new Size( 96, 21 );
        this.modeComboBox.TabIndex = 0;

        this.applyButton.Location = new Point( 6, 207 );
        this.applyButton.Name = Strings.Get( 607468328 );
        this.applyButton.Size = new Size( 75, 23 );
        this.applyButton.TabIndex = 2;
        this.applyButton.Text = Strings.Get( 607468381 );
        this.applyButton.UseVisualStyleBackColor = true;
        this.applyButton.Click += new EventHandler( this.ApplyButtonClicked );

        this.entryListBox.FormattingEnabled = true;
        this.entryListBox.Location = new Point( 6, 79 );
        this.entryListBox.Name = Strings.Get( 607468364 );
        this.entryListBox.SelectionMode = SelectionMode.MultiSimple;
        this.entryListBox.Size = new Size( 90, 121 );
        this.entryListBox.TabIndex = 1;

        this.scrollablePanelListBox.AutoScroll = true;
        this.scrollablePanelListBox.BackColor = Color.Transparent;
        this.scrollablePanelListBox.Dock = DockStyle.Fill;
        this.scrollablePanelListBox.Location = new Point( 0, 0 );
        this.scrollablePanelListBox.Name = Strings.Get( 607468401 );
        this.scrollablePanelListBox.Size = new Size( 613, 352 );
        this.scrollablePanelListBox.TabIndex = 7;

        this.AutoScaleDimensions = new SizeF( 6f, 13f );
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.Transparent;
        this.Controls.Add( this.scrollablePanelListBox );
        this.Controls.Add( this.footerPanel );
        this.Controls.Add( this.sidePanel );
        this.Name = Strings.Get( 607468397 );
        this.Size = new Size( 721, 405 );
        this.footerPanel.ResumeLayout( false );
        this.footerPanel.PerformLayout( );
        this.sidePanel.ResumeLayout( false );
        this.filterPanel.ResumeLayout( false );
        this.filterPanel.PerformLayout( );
        this.ResumeLayout( false );
    }

    #endregion
}
