using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Coloured box that, when clicked, checks (green) or unchecks (red) every status label owned by
/// its tag in the container's time-range bars.
/// </summary>
internal sealed class StatusIndicator : Label {
	
	//---	

	private bool isAvailable;
	private Control container;

	public StatusIndicator( bool isAvailable, object tag, Control container ) {
	
		//---	

		this.isAvailable = isAvailable;
		this.container = container;

		this.Size = new Size( 30, 20 );

		if ( isAvailable ) {
			this.BackColor = Color.LimeGreen;
		} else {
			this.BackColor = Color.Red;
		}

		this.BorderStyle = BorderStyle.FixedSingle;
		//Handle user-click event
		this.Click += new EventHandler( this.HandleClick );

		//---	

		//Set 'Tag' attribute
		this.Tag = tag;
	}

	//Handle user-click event
	private void HandleClick( object a, EventArgs e ) {
	
		//Local Data
		StatusLabel label;
		TimeRangeBar bar;
		bool enableNext = false;

		//----

		foreach ( Control control in this.container.Controls ) {
			bar = control as TimeRangeBar;
			if ( bar == null ) {
				continue;
			}

			// A bar is handled when its schedule is the tag object itself, compared by reference.
			// It is also handled when the previous handled bar had a matching label with a start
			// day set, which carries the change one bar forward.
			if ( (object)bar.GetSchedule() == this.Tag || enableNext ) {
				if ( enableNext ) {
					enableNext = false;
				}

				//Loop through all controls in temp panel
				foreach ( Control child in bar.Controls ) {
				
					//convert this control into a status label
					label = child as StatusLabel;

					//If this label has the same tag, set its value
					if ( label != null && (object)label.GetCell().GetOwner() == this.Tag && !label.HasConflict() ) {
						//Set the flag to enable or disable other controls in panel
						if ( label.GetCell().GetTimeWindow().IsStartDaySet() ) {
							enableNext = true;
						}

						if ( this.isAvailable ) {
							// A label is checked only if the bar accepts the cell for its range,
							// but unchecking is unconditional. Labels with a conflict are never
							// touched.
							if ( bar.CanAssign( label.GetCell(), bar.BuildRange() ) ) {
								label.SetChecked( true );
							}
						} else {
							label.SetChecked( false );
						}
					}
				}
			}
		}
	}
}
