/*
 * Snaps the time in attached DateTimePicker controls to quarter hours. Attach stores a PickerState
 * for each picker in a static dictionary and hooks OnValueChanged. On each change,
 * SnapToQuarterHour compares the new minute with the last stored value to tell whether the user
 * stepped up or down, and picks the next quarter in that direction. OnValueChanged then writes the
 * snapped time back into the picker, stores it, and forwards the change to the caller's handler.
 * When end of day is not allowed, 23:59 counts as a valid stop in place of the following midnight.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

sealed class DateTimePickerHelper
{
  /// <summary>
  /// Per-picker data kept in the static dictionary: the last snapped value, the end-of-day flag and
  /// the caller's handler.
  /// </summary>
  private sealed class PickerState
  {
    // Last value seen.
    private DateTime lastValue;
    private bool allowEndOfDay;
    // User Value changed event (if any)
    private EventHandler valueChangedHandler;

    public DateTime GetLastValue( )
    {
      return this.lastValue;
    }

    public void SetLastValue( DateTime value )
    {
      this.lastValue = value;
    }

    public bool GetAllowEndOfDay( )
    {
      return this.allowEndOfDay;
    }

    public void SetAllowEndOfDay( bool value )
    {
      this.allowEndOfDay = value;
    }

    public EventHandler GetValueChangedHandler( )
    {
      return this.valueChangedHandler;
    }

    public void SetValueChangedHandler( EventHandler value )
    {
      this.valueChangedHandler = value;
    }
  }

  // Collect a mapping of controls, that produces a mapping of control data
  private static Dictionary<DateTimePicker, PickerState> pickerStates;

  static DateTimePickerHelper( )
  {
    DateTimePickerHelper.pickerStates = new Dictionary<DateTimePicker, DateTimePickerHelper.PickerState>( );
  }

  public static void Attach( DateTimePicker picker, bool allowEndOfDay, EventHandler valueChanged )
  {
    DateTimePickerHelper.PickerState state = new DateTimePickerHelper.PickerState( );
    Dictionary<DateTimePicker, DateTimePickerHelper.PickerState> states = DateTimePickerHelper.pickerStates;
    DateTimePicker key = picker;
    #region Initialise control data
    state.SetAllowEndOfDay( allowEndOfDay );
    // Only the date is stored, so the first comparison is made against midnight, with a previous
    // minute of 0.
    state.SetLastValue( picker.Value.Date );
    #endregion
    state.SetValueChangedHandler( valueChanged );
    states[ key ] = state;
    picker.ValueChanged += new EventHandler( DateTimePickerHelper.OnValueChanged );
  }

  private static void OnValueChanged( object sender, EventArgs args )
  {
    DateTimePicker dateTimePicker = (DateTimePicker) sender;
    // The indexer throws KeyNotFoundException for a picker that was never passed to Attach.
    DateTimePickerHelper.PickerState t = DateTimePickerHelper.pickerStates[ dateTimePicker ];
    DateTime date = DateTimePickerHelper.SnapToQuarterHour( dateTimePicker );
    dateTimePicker.Value = date;
    bool changed = false;

    // The caller's handler runs only when the snapped time differs from the stored one, so a
    // change that snaps back to the previous value raises nothing.
    if( t.GetLastValue( ) != date ) {
      t.SetLastValue( date );
      changed = true;
    }
    if( ( changed ) && t.GetValueChangedHandler( ) != null )
      t.GetValueChangedHandler( )( dateTimePicker, EventArgs.Empty );
  }

  private static DateTime SnapToQuarterHour( DateTimePicker picker )
  {
    int minute = 0;
    int hour = picker.Value.Hour;
    DateTimePickerHelper.PickerState t = DateTimePickerHelper.pickerStates[ picker ];
    DateTime previous = t.GetLastValue( );
    // A time already on a quarter hour is returned as is, and so is 23:59 when end of day is not
    // allowed.
    if( picker.Value.Minute == 0 || picker.Value.Minute == 15 || picker.Value.Minute == 30 || picker.Value.Minute == 45 ||
        ( !t.GetAllowEndOfDay( ) && picker.Value.Hour == 23 && picker.Value.Minute == 59 ) )
      return picker.Value;

    // A minute above the previous one means the user stepped forward, so for example 10:16 after
    // 10:15 jumps ahead to 10:30.
    if( picker.Value.Minute > previous.Minute )
      switch( picker.Value.Minute ) {
        case 1:
          minute = 15;
          break;
        case 16:
          minute = 30;
          break;
        case 31:
          minute = 45;
          break;
        case 46:
          minute = ( hour == 23 && !t.GetAllowEndOfDay( ) ) ? 59 : 0;
          break;
        // A minute of 59 above the previous minute, as when the field wraps downward from 0,
        // becomes 45.
        case 59:
          minute = 45;
          break;
        // Other minutes round to the nearest quarter, for example 20 becomes 15 and 40 becomes 45.
        default:
          minute = picker.Value.Minute;
          if( minute <= 7 )
            minute = 0;
          else if( minute <= 22 )
            minute = 15;
          else if( minute < 37 )
            minute = 30;
          else if( minute < 52 )
            minute = 45;
          else
            minute = 0;
          break;
      }
    else
      switch( picker.Value.Minute ) {
        // Stepping back onto 59 keeps 23:59 at hour 23 and becomes 45 at any other hour.
        case 59:
          minute = ( hour == 23 ) ? 59 : 45;
          break;
        case 44:
          minute = 30;
          break;
        // Stepping back one minute from a quarter lands on the quarter below it, so 29 becomes 15.
        case 29:
          minute = 15;
          break;
        case 14:
          minute = 0;
          break;
        default:
          minute = picker.Value.Minute;
          if( minute <= 7 )
            minute = 0;
          else if( minute <= 22 )
            minute = 15;
          else if( minute < 37 )
            minute = 30;
          else if( minute < 52 )
            minute = 45;
          else
            minute = 45;
          break;
      }

    if( hour == 24 ) {
      hour = t.GetAllowEndOfDay( ) ? minute = 0 : 23;
      if( !t.GetAllowEndOfDay( ) )
        minute = 59;
    }
    else if( hour == -1 )
      hour = minute = 0;

    return new DateTime( picker.Value.Year, picker.Value.Month, picker.Value.Day, hour, minute, 0 );
  }
}
