using System.Windows.Forms;

/// <summary>
/// OnBegin takes the booking out of the filter and OnEnd puts it back; isActive records which of
/// the two last ran.
/// </summary>
sealed class SyncOperation : ProcessorBase {

	private Booking booking;
	private ReportFilter filter;

	//Constructs the operation object
	public SyncOperation( Booking user, ReportFilter holidayWindow ) {
	
		//---

		this.booking = user;
		this.filter = holidayWindow;

		// The booking must have a resource, or building the name throws.
		this.name = this.FormatText( ResourceStrings.GetString( 2000335370 ), new string[] { user.GetResource().GetPrimaryText(), this.filter.GetOwnerName() } );
		this.context.SetPending( true );
	}

	//Removes the booking from the filter
	protected override int OnBegin() {
	
		//---

		this.filter.RemoveItem( this.booking );
		this.isActive = true;
		return 0;
	}
	//Adds the booking back to the filter
	protected override int OnEnd() {
	
		//---

		this.filter.AddItem( this.booking );
		this.isActive = false;
		return 0;
	}
}
