/*
 * Shows a vertical timeline for a TrackedItem, with one row per hour and one column per
 * StaffRoster child. Each column has a green start slider and a red end slider, placed inside a
 * coloured panel. A slider's pixel value is its offset in hours from the style start multiplied by
 * the hour height. PixelsToTime converts a pixel value back to a quarter-hour time, and
 * ApplyChanges turns changed ranges into ChangeRecord entries in a ChangeLog. SetContext and
 * SetModel must be called before RebuildTimeline, since the hour height is read through the
 * context and all layout is read from the model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

sealed class TimelinePanel : Panel
{
  Panel sliderPanel; // Panel holding the start and end sliders.
  ValueSlider[] startSliders; // Start time sliders.
  ValueSlider[] endSliders; // End time sliders.
  /// <summary>
  /// The three labels are created once and are added again on each rebuild.
  /// </summary>
  Label emptyLabel;
  Label editHintLabel;
  Label readOnlyHintLabel;
  TrackedItem model;
  EntityEditorForm context;

  public TimelinePanel( )
  {
    MinimumSize = new Size( 600, 0 );
    AutoScroll = true;

    this.emptyLabel = new System.Windows.Forms.Label {
      Text     = Strings.atg( 607456869 ),
      Location = new Point( 300, 200 ),
      AutoSize = true
    };

    this.editHintLabel = new System.Windows.Forms.Label {
      Text     = Strings.atg( 607456939 ),
      AutoSize = true,
      Dock     = System.Windows.Forms.DockStyle.Bottom
    };

    this.readOnlyHintLabel = new System.Windows.Forms.Label {
      Text     = Strings.atg( 607453545 ),
      AutoSize = true,
      Dock     = System.Windows.Forms.DockStyle.Bottom
    };
  }

  /// <summary>
  /// Pixel height of one hour. Both drawing and the pixel-to-time conversion use it, so it must not
  /// change between the two.
  /// </summary>
  int GetHourHeight( )
  {
    return this.GetContext( ).RosterData( ).Navigator( ).chr( ).byb( );
  }

  public void SetContext( EntityEditorForm value )
  {
    this.context = value;
  }

  public void RebuildTimeline( )
  {
    #region Drawing time stuff
    int sliderOffset = 55;
    // The wider left margin leaves room for the date labels drawn at x = 10 when the style has a
    // value.
    int timeOffset = this.GetModel( ).Style( ).HasValue( ) ? 80 : 20;
    // The bar starts part way into the first hour row. For example, with a start minute of 30 and
    // an hour height of 40, barTop is 20 + 20 = 40.
    int left = timeOffset, top = 20, blockWidth = 70, spacing = 2, barTop = top + (int) ( this.GetModel( ).Style( ).StartMinute( ) / 60d * this.GetHourHeight( ) );

    SuspendLayout( );
    {
      // These labels are removed before ClearAndDisposeControls runs, so they are not among the
      // controls it clears and can be added back below.
      Controls.Remove( editHintLabel );
      Controls.Remove( emptyLabel );
      Controls.Remove( readOnlyHintLabel );
      ControlExtensions.ClearAndDisposeControls( Controls );
      this.sliderPanel = new Panel( );
      this.sliderPanel.BackColor = this.GetModel( ).GetDisplayColor( );
      if( this.GetModel( ).Children( ).Count == 0 ) {
        this.sliderPanel.Width = 100;
        Controls.Add( emptyLabel );
        emptyLabel.Visible = true;
      } else {
        // Each column takes the block width plus spacing: three children give 3 × 72 = 216 pixels.
        this.sliderPanel.Width = this.GetModel( ).Children( ).Count * ( blockWidth + spacing );
        // A selected model shows the read-only hint, and its sliders are disabled further down.
        if( this.GetModel( ).IsSelected( ) )
          Controls.Add( readOnlyHintLabel );
        else
          Controls.Add( editHintLabel );
      }
      this.sliderPanel.Height = (int) ( this.GetModel( ).GetStyleScale( ) * this.GetHourHeight( ) );
      this.sliderPanel.Location = new Point( left + sliderOffset + 1, barTop );
      Controls.Add( this.sliderPanel );
      int row = 0;
      // Rows start at the whole hour of the style start and run hourly up to the end, inclusive.
      DateTime hourTime = DateTimeExtensions.WithHourAndMinute( this.GetModel( ).Style( ).GetStart( ), this.GetModel( ).Style( ).StartHour( ), 0 );
      for( ; hourTime <= this.GetModel( ).Style( ).GetEnd( ); hourTime = hourTime.AddHours( 1 ) ) {
        int hour = hourTime.Hour;
        if( this.GetModel( ).Style( ).HasValue( ) )
          if( row == 0 || ( hour == 0 && row > 0 ) ) {
            DateFormat format = this.GetModel( ).Source( ).dfv( ).IsLoaded( ) ? DateFormat.LongDate : DateFormat.ShortDate;
            System.Windows.Forms.Label dateLabel, newLabel;
            Controls.Add( dateLabel =
              newLabel = new System.Windows.Forms.Label {
                AutoSize = true,
                Location = new System.Drawing.Point( 10, top + row * this.GetHourHeight( ) )
              }
            );
            dateLabel.Text = DateTimeExtensions.ToFormattedDate( hourTime, format );
          }
        string timeText = DateTimeExtensions.ToTimeString( hourTime );
        TimeLabel timeLabel;
        Controls.Add( timeLabel = new TimeLabel( left, top + row * this.GetHourHeight( ), timeText ) {
          Height = this.GetHourHeight( )
        } );
        row++;
      }

      int column = 0;
      #endregion

      // Add divisions.
      this.startSliders = new ValueSlider[ this.GetModel( ).Children( ).Count ];
      this.endSliders = new ValueSlider[ this.GetModel( ).Children( ).Count ];
      foreach( StaffRoster job in this.GetModel( ).Children( ) ) {
        Label label = new Label {
          Width = blockWidth,
          TextAlign = ContentAlignment.MiddleCenter,
          Location = new Point( left + sliderOffset + column * ( blockWidth + spacing ), 0 ),
          Text = job.GetEmployeeName( )
        };
        if( job.GetIsLocked( ) ) {
          label.Image = Resources2.LoadBitmap01( );
          label.ImageAlign = ContentAlignment.MiddleRight;
        }
        Controls.Add( label );

        TimeRange range = job.GetConflicts( ).gdl( this.GetModel( ) );
        this.startSliders[ column ] = new ValueSlider( true, 0, this.sliderPanel );
        ValueSlider startSlider = this.startSliders[ column ];
        startSlider.BackColor = Color.Green;
        startSlider.AddValueChanged( new BarEventHandler( this.OnSliderValueChanged ) );
        startSlider.AddUserDragged( new BarEventHandler( this.OnSliderDragged ) );
        startSlider.Location = new Point( column * ( blockWidth + spacing ), 0 );
        startSlider.SetMaximum( this.sliderPanel.Size.Height );
        // The start time becomes pixels from the style start. With an hour height of 40, a start
        // two hours in gives a value of 80.
        startSlider.SetValue( (int) ( ( range.GetStart( ) - this.GetModel( ).Style( ).GetStart( ) ).TotalHours * this.GetHourHeight( ) ) );
        startSlider.Size = new Size( blockWidth, startSlider.Size.Height );
        // Sliders can be dragged only when the job is not locked and the model is not selected.
        startSlider.Enabled = !job.GetIsLocked( ) && !this.GetModel( ).IsSelected( );
        // Tag holds the job, and ApplyChanges and SetAllSliders read it back from there.
        startSlider.Tag = job;
        this.sliderPanel.Controls.Add( startSlider );

        this.endSliders[ column ] = new ValueSlider( false, -5, this.sliderPanel );
        ValueSlider endSlider = this.endSliders[ column ];
        endSlider.BackColor = Color.Red;
        endSlider.AddUserDragged( new BarEventHandler( this.OnSliderDragged ) );
        endSlider.AddValueChanged( new BarEventHandler( this.OnSliderValueChanged ) );
        endSlider.SetMaximum( this.sliderPanel.Size.Height );
        endSlider.Location = new Point( column * ( blockWidth + spacing ), 0 );
        endSlider.SetValue( (int) ( ( range.GetEnd( ) - this.GetModel( ).Style( ).GetStart( ) ).TotalHours * this.GetHourHeight( ) ) );
        endSlider.Size = new Size( blockWidth, endSlider.Size.Height );
        endSlider.Enabled = !job.GetIsLocked( ) && !this.GetModel( ).IsSelected( );
        endSlider.Tag = job;
        this.sliderPanel.Controls.Add( endSlider );

        GetContext( ).HelpTooltip( ).SetToolTip( this.startSliders[ column ], Strings.atg( 607453613 ) );
        GetContext( ).HelpTooltip( ).SetToolTip( this.endSliders[ column ], Strings.atg( 607453668 ) );
        column++;
      }
      this.ResumeLayout( );
    }
  }

  public bool ApplyChanges( ChangeLog log )
  {
    bool success = true;
    // Every column is checked, and a failing column does not stop the loop. Its sliders go back to
    // the stored range, and the result becomes false.
    for( int index = 0; index < this.startSliders.Length; index++ ) {
      StaffRoster staff = (StaffRoster) this.startSliders[ index ].Tag;
      DateTime start, end;

      this.PixelsToTime( this.startSliders[ index ].GetValue( ), out start );
      this.PixelsToTime( this.endSliders[ index ].GetValue( ), out end );
      TimeRange newRange = new TimeRange( start, end ), oldRange = staff.GetConflicts( ).gdl( this.GetModel( ) );

      // Unchanged ranges are skipped, so only ranges that were moved reach the checks and the log.
      if( !( newRange == oldRange ) ) {
        if( !staff.GetConflicts( ).gdp( this.GetModel( ), newRange ) ) {
          MessageDialogs.ShowFormattedWarning( Strings.atg( 607512563 ), new string[ 1 ] { staff.GetEmployeeName( ) } );
          this.ResetSliders( staff, index );
          success = false;
        } else if( !this.GetModel( ).Source( ).dfv( ).IsLoaded( ) && staff.GetEmployee( ).gjd( newRange ) ) {
          MessageDialogs.ShowFormattedWarning( Strings.atg( 607512123 ), new string[ 1 ] { staff.GetEmployeeName( ) } );
          this.ResetSliders( staff, index );
          success = false;
        } else {
          bool hasNoConflict = !ConflictChecker.ijb( staff, newRange, this.GetModel( ) );
          // When CanAssignShift returns false, nothing is logged for this staff member, but
          // success stays true.
          if( ShiftWarnings.CanAssignShift( staff, this.GetModel( ), null, this.GetModel( ).Source( ).dfv( ).Navigator( ).chr( ).bxh( ), newRange, hasNoConflict ) ) {
            ChangeRecord record = new ChangeRecord( staff, this.GetModel( ), newRange );
            log.__n0e9c0f0486690cdebe168cf8( record );
          }
        }
      }
    }
    return success;
  }

  private void OnSliderDragged( ValueSlider slider, PointerArgs args )
  {
    // Holding Control while dragging moves every unlocked slider of the same kind to this
    // position.
    if( Control.ModifierKeys == Keys.Control )
      this.SetAllSliders( args.GetPosition( ), slider.GetDraggable( ) );
    this.NotifyChanged( );
  }

  private void OnSliderValueChanged( ValueSlider slider, PointerArgs args )
  {
    DateTime time;
    // The label shows the snapped time, and its hour and minute are passed to the spacing setters.
    slider.SetLabelText( this.PixelsToTime( args.GetPosition( ), out time ) );
    slider.SetSpacingBefore( time.Hour );
    slider.SetSpacingAfter( time.Minute );

    for( int index = 0; index < this.startSliders.Length; index++ ) {
      // The null checks skip a pair whose other slider does not exist yet, as when RebuildTimeline
      // fills the arrays column by column.
      if( this.startSliders[ index ] == slider && endSliders[ index ] != null || this.endSliders[ index ] == slider && startSliders[ index ] != null ) {
        // Keeps the pair at least a quarter hour apart. With an hour height of 40, the gap is 10
        // pixels.
        this.endSliders[ index ].SetMinimum( this.startSliders[ index ].GetValue( ) + (int) ( 0.25f * this.GetHourHeight( ) ) );
        this.startSliders[ index ].SetMaximum( this.endSliders[ index ].GetValue( ) - (int) ( 0.25f * this.GetHourHeight( ) ) );
        break;
      }
    }
  }

  // isStart ? startSliders : endSliders
  private void SetAllSliders( int value, bool isStart )
  {
    ValueSlider[ ] sliders = isStart ? this.startSliders : this.endSliders;
    foreach( ValueSlider slider in sliders )
      if( !( (StaffRoster) slider.Tag ).GetIsLocked( ) )
        slider.SetValue( value );
  }

  private string PixelsToTime( int pixels, out DateTime time )
  {
    // Example: with a start of 08:00 and an hour height of 40, 55 pixels is 1.375 hours, or
    // 09:22:30, which rounds to 09:15.
    double hours = (float) pixels / (float) this.GetHourHeight( );
    time = this.GetModel( ).Style( ).GetStart( ).AddHours( hours );
    int hour = time.Hour;
    int minute = time.Minute;
    // Minutes round to the nearest quarter, and 52 or more rolls over to the next hour.
    if( minute <= 7 )
      minute = 0;
    else if( minute <= 22 )
      minute = 15;
    else if( minute < 37 )
      minute = 30;
    else if( minute < 52 )
      minute = 45;
    else { // ( minute >= 52 )
      minute = 0;
      hour = hour + 1;
    }
    // Rounding up from hour 23 gives hour 24, which is held at 23:59.
    if( hour == 24 ) {
      hour = 23;
      minute = 59;
    }
    time = DateTimeExtensions.WithTime( time, hour, minute, 0 );
    // throw an InvalidOperation exception if the time is < the roster start time or > the roster end time
    if( time < this.GetModel( ).Style( ).GetStart( ) || time > this.GetModel( ).Style( ).GetEnd( ) ) {
      string message = string.Format( Strings.atg( 607453266 ), time, this.GetModel( ).Style( ).FormatFull( ) );
      throw new System.InvalidOperationException( message );
    }
    return DateTimeExtensions.ToTimeString( time );
  }

  // Map job statring and ending times to  manpower objects/
  private void ResetSliders( StaffRoster staff, int index )
  {
    // Puts both sliders back to the stored range, using the same pixel formula as RebuildTimeline.
    TimeRange range = staff.GetConflicts( ).gdl( this.GetModel( ) );

    ValueSlider startSlider = this.startSliders[ index ];
    System.TimeSpan offset = range.GetStart( ) - this.GetModel( ).Style( ).GetStart( );
    startSlider.SetValue( (int) ( offset.TotalHours * this.GetHourHeight( ) ) );

    this.endSliders[ index ].SetValue( (int) ( ( range.GetEnd( ) - this.GetModel( ).Style( ).GetStart( ) ).TotalHours * this.GetHourHeight( ) ) );
  }

  private void NotifyChanged( )
  {
    this.GetContext( ).__n017034ee1184ffda765934ba( ChangeKind.ShiftTimes, ChangeFlags.Refresh );
  }

  public TrackedItem GetModel( )
  {
    return this.model;
  }

  public void SetModel( TrackedItem value )
  {
    this.model = value;
  }

  public EntityEditorForm GetContext( )
  {
    return this.context;
  }
}
