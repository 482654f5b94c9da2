/*
 * Groups one BulkChangeCommand for each grid range into a single component, with a display name
 * based on the source type. Measure and GetSize each run one call on every change in order, toggle
 * isExpanded, and return 0.
 */
using System.Collections.Generic;
using System.Windows.Forms;

sealed class ScheduleJob : FormComponentBase
{
  List<Change> changes;

  public ScheduleJob( Context source, List<GridModel> ranges, List<ApplyScope> scopes, Folder folder )
  {
    this.changes = new List<Change>( );

    StaffRoster staff = source as StaffRoster;
    TrackedItem item = source as TrackedItem;
    // There is one command for each range, and scopes is read at the same index, so it must have
    // at least as many entries as ranges.
    for( int i = 0; i < ranges.Count; i++ )
      this.changes.Add( new BulkChangeCommand( source, ranges[ i ], scopes[ i ], folder ) );

    // A StaffRoster source gets its employee name in the display name, a TrackedItem source gets
    // its label, and any other source gets a fixed text.
    this.displayName = staff != null ? string.Format( Strings.atg( 607514952 ), staff.GetEmployeeName( ) ) :
                       item != null ? string.Format( Strings.atg( 607515011 ), item.Label( ) ) :
                                      Strings.atg( 607515098 );
    this.context.dhq( true );
  }

  protected override int Measure( )
  {
    foreach( Change change in this.changes )
      change.__nbe6b97594e03a71d501ddca7( );

    this.isExpanded = true;

    return 0;
  }

  protected override int GetSize( )
  {
    foreach( Change change in this.changes )
      change.Calculate( );

    this.isExpanded = false;

    return 0;
  }
}
