/*
 * Edits one Appointment, either a new one (parameterless constructor) or an existing one passed
 * in, with a title, description, date and optional recurrence. Input events all go to
 * OnInputChanged, which enables OK and help only while the title is non-empty and keeps the
 * pending recurrence in step with the picked date. The recurrence field holds the schedule built
 * in RecurrenceEditor. Save prefers that schedule, otherwise copies the original's, and forces
 * one-off when the checkbox is unticked. Changes are applied by executing a TargetUpdateCommand on
 * CommandHistory, not by editing the original directly.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

internal sealed class AppointmentForm : ValidatedUserControl
{
	#region | FIELDS |

	private IContainer components;

	private TextBox titleTextBox;

	private TextBox descriptionTextBox;

	private DateTimePicker datePicker;

	private Label label1;

	private Label label2;

	private Label label3;

	private CheckBox recurringCheckBox;

	private Button editRecurrenceButton;

	private Label recurrenceLabel;

    //Object containing information about holiday to be modified
    private Appointment original;

    /// <summary>
    /// Set by the window's Shown event. Until then OnInputChanged and the checkbox handler return
    /// early, so values loaded in the constructor neither open the editor nor toggle buttons.
    /// </summary>
    private bool isShown;

    /// <summary>
    /// Pending schedule from the editor or from date changes. When it is null, Save falls back to
    /// CreateDefaultRecurrence. It is cleared after a successful apply or when the checkbox is
    /// unticked.
    /// </summary>
    private Appointment recurrence;

	#endregion

	#region | CONSTRUCTORS |

	//-----------
	// modify
	//-----------

	public AppointmentForm()
	{
		this.InitializeComponent();
		HiddenLayout.Place( this );
		//Set the accept button.
		this.GetWindow().AcceptButton = null;
		//Set the form title.
		this.MasterFormTitle = this.FormatMessage( ResourceStrings.GetString( 2000400672 ), new string[0] );
		//Register the controls to validate.
		this.GetValidatedControls().Add( this.titleTextBox );
		// OK and help stay disabled until OnInputChanged sees a non-empty title.
		this.GetOkButton().Enabled = false;
		this.GetHelpButton().Enabled = false;
		//Set the initially active control.
		this.SetActiveControl( this.datePicker );
		//Add the tooltip texts.
		this.GetTooltipTexts().Add( this.datePicker, ResourceStrings.GetString( 2000400722 ) );
		this.GetTooltipTexts().Add( this.titleTextBox, ResourceStrings.GetString( 2000400732 ) );
		this.GetTooltipTexts().Add( this.descriptionTextBox, ResourceStrings.GetString( 2000400718 ) );
		this.recurrenceLabel.Text = string.Empty;

		this.editRecurrenceButton.Click += delegate( object a,  EventArgs e){

            this.EditRecurrence();
		};

        //Perform form-shown logic.
        this.GetWindow().Shown += delegate( object a , EventArgs e){
		
			this.isShown = true;
		};

		this.editRecurrenceButton.Enabled = false;
	}
	/// <summary>
	/// Edit mode chains to the parameterless constructor first, then limits the title to 30 and the
	/// description to 200 characters and loads the appointment's values.
	/// </summary>
	public AppointmentForm( Appointment a) : this() {

		this.descriptionTextBox.MaxLength = 200;
		this.titleTextBox.MaxLength = 30;

		this.original = a;
		this.MasterFormTitle = this.FormatMessage( ResourceStrings.GetString( 2000400760 ), new string[0] );

		this.datePicker.Value = original.GetDate();
		this.descriptionTextBox.Text  = original.GetDescription();
		this.titleTextBox.Text  = original.GetTitle();
		
        // Any frequency with a non-zero numeric value marks the appointment as recurring.
        if ( (int)original.GetFrequency() != 0 ) {
			this.recurringCheckBox.Checked = true;
		}

		this.recurrenceLabel.Text = ScheduleDescriber.DescribeSchedule(a);
		// The edit button is usable only for appointments that are not one-off.
		this.editRecurrenceButton.Enabled = !(a.GetFrequency() == FrequencyType.OneOffFrequency);
	}
	#endregion

	#region | METHODS |

	//-----------
	// clear
	//-----------

	protected override void ApplyChanges() 
	{
		//save..
		if (this.Save()) 
		{
			this.GetHelpButton().Enabled = false;
			this.GetOkButton().Enabled = false;
			this.recurrence          = null;
			this.editRecurrenceButton.Enabled   = false;
			this.recurringCheckBox.Checked   = false;

			// In add mode the text fields are blanked for the next entry. In edit mode they keep
			// the saved values.
			if ( original == null ) {
				this.descriptionTextBox.Text = string.Empty;
				this.titleTextBox.Text = string.Empty;
				this.SetWindowMessageText(ResourceStrings.GetString(2000400672));
			}
			else {
				this.SetWindowMessageText(ResourceStrings.GetString(2000400760));
			}

			this.LoadWindowData(); //clear/reset the form's controls.
		}
	}
	//-----------
	// closing
	//-----------

	protected override void OnWindowClosing( System.Windows.Forms.FormClosingEventArgs a) 
	{
		if (
			//Save when the dialog was confirmed.
            this.GetDialogResult() == DialogResult.OK ) {

            // Cancelling the close keeps the dialog open when Save rejects the input. Other dialog
            // results close without saving.
            a.Cancel = !(this.Save());
		}
	}

	private bool Save() 
	{
        //---

		if(!this.IsFormValid()){
			return false;
		}

		string title      = this.titleTextBox.Text.Trim();
		string description           = this.descriptionTextBox.Text.Trim();
		DateTime value = this.datePicker.Value;
		//Determine the date..
        DateTime date =(value).Date;
        // Null in add mode. The command receives it as its target either way.
        Appointment target = this.original;
		Appointment schedule;
		// A recurrence chosen in the editor takes precedence. Otherwise the default copies the
		// original's schedule, or is one-off when adding or when the recurring box is unticked.
		if(this.recurrence != null){
			schedule = this.recurrence;
		}
		else {
			schedule = this.CreateDefaultRecurrence();
		}
		// An unticked checkbox overrides any chosen schedule, including one from the editor.
		if (!this.recurringCheckBox.Checked) {
			schedule.SetFrequency(FrequencyType.OneOffFrequency);
		}

		TargetUpdateCommand command = new TargetUpdateCommand( title, description, date, target, schedule , this.GetConfiguration());
		CommandHistory.GetInstance().Execute( command );

		return true;
	}
	//-----------
	// events - form
	//-----------

	private void OnInputChanged( object a, EventArgs e) 
	{
		if (!this.isShown) {
			return;
		}

		//Are there any issues with the form - enable/disable Save button.
		{
			bool isEmpty = ComboHelper.IsEmpty( this.titleTextBox );
			this.GetHelpButton().Enabled = !isEmpty;
			this.GetOkButton().Enabled = !isEmpty;
		}
		// Only date changes re-derive the recurrence. For example, with a monthly schedule,
		// picking the 14th sets the interval to 14 and the label is described again.
		if ( a == this.datePicker) {
			this.UpdateRecurrenceForDate();
			this.recurrenceLabel.Text = ScheduleDescriber.DescribeSchedule(this.recurrence); //updates the displayed recurrence text
		}
	}
	//-----------
	// other methods
	//-----------

	protected override bool ValidateControlCore( Control a, out string e) 
	{
        //---

        string activitySubGroupTitle = string.Empty; //Initialise return value.

		//Holiday Title...
		string tempGroupTitle = this.titleTextBox.Text.Trim().ToLower();
		if (a == this.titleTextBox) {
			if (tempGroupTitle == string.Empty) {

				activitySubGroupTitle = ResourceStrings.GetString(2000400722);
			}
		}
		//..OR..
        if (a == this.titleTextBox && tempGroupTitle != string.Empty)
        {
			//..must be unique
			//Check for duplicate title - holidays loaded at station level - there will always only be one of these
			foreach( Appointment t in this.GetConfiguration().GetAppointments() ) {
				DateTime date = t.GetDate();
				// A duplicate means the same calendar day and the same title, ignoring case. The
				// appointment being edited is skipped, so saving it unchanged passes.
				if ( date.Date == this.datePicker.Value.Date && t.GetTitle().ToLower() == tempGroupTitle ) {
					if (t != this.original){ 
						activitySubGroupTitle = ResourceStrings.GetString(2000400732);
						break;
					}
				}
			}
		
		}

		// Either message id becomes a localized error text. An empty id means the title passed.
		if (activitySubGroupTitle != string.Empty) {
			e = LocalizedText.GetText(activitySubGroupTitle, new string[0]);
			return false;
		}
		e = string.Empty;

		return true;
	}
	private void EditRecurrence() 
	{
		// The editor starts from the pending schedule if there is one, otherwise from the
		// original's or a one-off default.
		if (this.recurrence == null) {
			this.recurrence = this.CreateDefaultRecurrence();
		}
        this.recurrence.SetDate(this.datePicker.Value);

		bool a = false;		
		// A zero-valued frequency becomes daily every 1 so the editor opens on a recurring
		// schedule. The flag records this so a cancel can undo it.
		if ((int)this.recurrence.GetFrequency() == 0) {
			this.recurrence.SetFrequency(FrequencyType.DailyFrequency);
			this.recurrence.SetInterval(1);
			a = true;
		}

		RecurrenceEditor e = new RecurrenceEditor( this.recurrence );
		
		try 
		{
			if (e.ShowWindowDialog() == DialogResult.OK) {
				this.recurrence            = e.BuildRecurrence();
				this.recurrenceLabel.Text = ScheduleDescriber.DescribeSchedule(this.recurrence); //updates the displayed recurrence text
				// Re-runs the enable check. Passing the button as sender skips the date-specific
				// branch.
				this.OnInputChanged(this.editRecurrenceButton, EventArgs.Empty);
			}
			else 
			{
				// A cancel after the daily default was applied unticks the checkbox and drops the
				// pending schedule.
				if (a) {
					this.recurringCheckBox.Checked = false;
					this.recurrence = null;
                }
			}
		}
		finally 
		{
			((IDisposable)e).Dispose();
		}
	}
	/// <summary>
	/// Without an original this returns a one-off schedule on the picked date. With one, it returns
	/// a new object copying the original's frequency, interval, occurrences, week of month and
	/// dates, so editing it leaves the original untouched.
	/// </summary>
	private Appointment CreateDefaultRecurrence() 
	{
        //Initialise a default holiday recurrence
		Appointment schedule=new Appointment(string.Empty , string.Empty , this.datePicker.Value );
        schedule.SetFrequency(FrequencyType.OneOffFrequency); 
		if (this.original != null ) {
			schedule.SetFrequency( this.original.GetFrequency() );
			schedule.SetInterval( this.original.GetInterval() );
			schedule.SetOccurrences( this.original.GetOccurrences() );
			schedule.SetWeekOfMonth( this.original.GetWeekOfMonth() ); 
			schedule.SetDate( this.original.GetDate() );
			schedule.SetEndDate( this.original.GetEndDate() );
		}
		return schedule;
	}

	/// <summary>
	/// Moves the pending schedule to the picked date and recomputes the date-dependent interval for
	/// yearly, monthly and monthly-relative schedules. Other frequencies only get the new date.
	/// </summary>
	private void UpdateRecurrenceForDate() {
	
		//Variable Data
		DateTime e;

		//----

		e = this.datePicker.Value ;
		if ( this.recurrence == null ) {
			this.recurrence = this.CreateDefaultRecurrence();
		}
		this.recurrence.SetDate( this.datePicker.Value );

		if ( this.recurrence.GetFrequency() == FrequencyType.YearlyFrequency ) {
			// For example, 1 February gives day of year 32.
			this.recurrence.SetInterval( e.DayOfYear );
		} else if ( this.recurrence.GetFrequency() == FrequencyType.MonthlyFrequency ) {
			this.recurrence.SetInterval( e.Day );
		} else if ( this.recurrence.GetFrequency() == FrequencyType.MonthlyRelativeFrequency ) {
			// DayOfWeek counts Sunday as 0, so the stored value runs 1..7. A Wednesday gives 4.
			this.recurrence.SetInterval( (int)e.DayOfWeek + 1);
		    int d =0;
            // Counts each occurrence of the picked weekday from the 1st up to the picked date. For
            // example, the 15th on a Monday when the 1st is a Monday counts the 1st, 8th and 15th,
            // giving 3.
            for (DateTime i = new DateTime(e.Year, e.Month, 1); i<=e.Date; i = i.AddDays(1))
            {
                if(i.DayOfWeek == e.Date.DayOfWeek) { d++; }

            }
			this.recurrence.SetWeekOfMonth( d );
		}
	}
	#endregion
	#region | DISPOSE |

	protected override void Dispose( bool a ) 
	{
		// Designer components are released only on explicit disposal.
		if ( a && this.components != null ) 
		{
			this.components.Dispose();
		}
		base.Dispose( a );
	}
	#endregion
	#region | INITIALISE COMPONENTS |
	//-----------
	// methods
	//-----------

	private void InitializeComponent() 
	{
		ComponentResourceManager componentResourceManager = new ComponentResourceManager( typeof( AppointmentForm ) );
		this.titleTextBox = new TextBox();
		this.descriptionTextBox = new TextBox();
		this.datePicker = new DateTimePicker();
		this.label1 = new Label();
		this.label2 = new Label();
		this.label3 = new Label();
		this.recurringCheckBox = new CheckBox();
		this.editRecurrenceButton = new Button();
		this.recurrenceLabel = new Label();
		base.SuspendLayout();
		componentResourceManager.ApplyResources( this.titleTextBox, ResourceStrings.GetString( 2000400746 ) );
		this.titleTextBox.Name = ResourceStrings.GetString( 2000400746 );
		this.titleTextBox.TextChanged += new EventHandler( this.OnInputChanged );
		componentResourceManager.ApplyResources( this.descriptionTextBox, ResourceStrings.GetString( 2000400542 ) );
		this.descriptionTextBox.Name = ResourceStrings.GetString( 2000400542 );
		this.descriptionTextBox.TextChanged += new EventHandler( this.OnInputChanged );
		componentResourceManager.ApplyResources( this.datePicker, ResourceStrings.GetString( 2000400564 ) );
		this.datePicker.Name = ResourceStrings.GetString( 2000400564 );
		this.datePicker.ValueChanged += new EventHandler( this.OnInputChanged );
		componentResourceManager.ApplyResources( this.label1, ResourceStrings.GetString( 2000292361 ) );
		this.label1.BackColor   = Color.Transparent;
		this.label1.Name = ResourceStrings.GetString( 2000292361 );
		componentResourceManager.ApplyResources( this.label2, ResourceStrings.GetString( 2000322553 ) );
		this.label2.BackColor   = Color.Transparent;
		this.label2.Name = ResourceStrings.GetString( 2000322553 );
		componentResourceManager.ApplyResources( this.label3, ResourceStrings.GetString( 2000292410 ) );
		this.label3.BackColor   = Color.Transparent;
		this.label3.Name = ResourceStrings.GetString( 2000292410 );
		componentResourceManager.ApplyResources( this.recurringCheckBox, ResourceStrings.GetString( 2000400555 ) );
		this.recurringCheckBox.Name = ResourceStrings.GetString( 2000400555 );
		this.recurringCheckBox.UseVisualStyleBackColor = true;

		this.recurringCheckBox.CheckedChanged += delegate( object a , EventArgs e ) {

            if (!this.isShown) { return; }
            this.OnInputChanged(a, e);

            this.editRecurrenceButton.Enabled = this.recurringCheckBox.Checked;

            if (this.recurringCheckBox.Checked)
            {
                this.EditRecurrence();
            }
            else
            {
                this.recurrence = null;
                this.recurrenceLabel.Text = string.Empty;

            }
		};

        componentResourceManager.ApplyResources( this.editRecurrenceButton, ResourceStrings.GetString( 2000400603 ) );
		this.editRecurrenceButton.Image = ImageResources.ResourceBitmap60();
		this.editRecurrenceButton.Name = ResourceStrings.GetString( 2000400603 );
		this.editRecurrenceButton.UseVisualStyleBackColor = true;
		componentResourceManager.ApplyResources( this.recurrenceLabel, ResourceStrings.GetString( 2000400581 ) );
		this.recurrenceLabel.Name = ResourceStrings.GetString( 2000400581 );
		componentResourceManager.ApplyResources( this, ResourceStrings.GetString( 2000292391 ) );
		this.AutoScaleMode   = AutoScaleMode.Font;
		this.Controls.Add( this.recurrenceLabel );
		this.Controls.Add( this.editRecurrenceButton );
		this.Controls.Add( this.recurringCheckBox );
		this.Controls.Add( this.label3 );
		this.Controls.Add( this.label2 );
		this.Controls.Add( this.label1 );
		this.Controls.Add( this.datePicker );
		this.Controls.Add( this.descriptionTextBox );
		this.Controls.Add( this.titleTextBox );
		this.Name = ResourceStrings.GetString( 2000400608 );
		base.ResumeLayout( false );
		base.PerformLayout();
	}
	#endregion
}
