/*
 * A small coloured label that sets or clears, all at once, the StatusLabel cells that belong to
 * one schedule. The schedule object is held in Tag. Clicking the label scans the parent's
 * TimeRangeBar controls for that schedule and sets each matching cell that has no conflict.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

sealed class ToggleLabel : Label
{
  bool enabled;
  Control parent;

  public ToggleLabel( bool parentIsEnabled, object t, Control p )
  {
    this.enabled = parentIsEnabled;
    this.parent = p;
    Size = new Size( 30, 20 );
    // Lime green marks a label that checks cells, and red marks one that unchecks them.
    if( parentIsEnabled )
      this.BackColor = Color.LimeGreen;
    else
      this.BackColor = Color.Red;
    BorderStyle = BorderStyle.FixedSingle;
    Click += this.OnLabelClick;
    Tag = t;
  }

  private void OnLabelClick( object sender, EventArgs e )
  {
    foreach( Control control in this.parent.Controls )
    {
      TimeRangeBar group = control as TimeRangeBar;
      if( group != null )
        if( group.GetSchedule( ) == Tag )
          foreach( Control child in group.Controls )
          {
            StatusLabel toggle = child as StatusLabel;
            if( toggle != null && toggle.GetCell( ).GetSchedule( ) == Tag && !toggle.HasConflict( ) )
              if( this.enabled )
              {
                // Cells are checked only if the group accepts them for its current range.
                // Unchecking has no such condition.
                if( group.CanAssign( toggle.GetCell( ), group.BuildRange( ) ) )
                  toggle.SetChecked( true );
              }
              else
                toggle.SetChecked( false );
          }
    }
  }
}
