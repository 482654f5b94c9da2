partial class AssignmentForm {
    /// <summary>Required designer variable.</summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label lblName;
    private System.Windows.Forms.Label lblNote;
    private System.Windows.Forms.TextBox ssShiftDate;
    private System.Windows.Forms.ComboBox cmbDivision;
    private System.Windows.Forms.ComboBox cmbEmployee;
    private System.Windows.Forms.Label lblEmployee;
    private System.Windows.Forms.Button btnAddDivision;
    private DateRangeSelector ucTimePeriod;
    private System.Windows.Forms.Button btnProvidersAdd;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox cmbProviders;
    private WeekdayPicker chtbActions;

    /// <summary>Required method for Designer support.</summary>
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssignmentForm));
        this.lblName = new System.Windows.Forms.Label();
        this.lblNote = new System.Windows.Forms.Label();
        this.ssShiftDate = new System.Windows.Forms.TextBox();
        this.cmbDivision = new System.Windows.Forms.ComboBox();
        this.cmbEmployee = new System.Windows.Forms.ComboBox();
        this.lblEmployee = new System.Windows.Forms.Label();
        this.btnAddDivision = new System.Windows.Forms.Button();
        this.ucTimePeriod = new DateRangeSelector();
        this.btnProvidersAdd = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.cmbProviders = new System.Windows.Forms.ComboBox();
        this.chtbActions = new WeekdayPicker();
        this.SuspendLayout();
        // 
        // lblName
        // 
        resources.ApplyResources(this.lblName, ResourceStrings.grv(2000292361));
        this.lblName.BackColor = System.Drawing.Color.Transparent;
        this.lblName.Name = ResourceStrings.grv(2000292361);
        // 
        // lblNote
        // 
        resources.ApplyResources(this.lblNote, ResourceStrings.grv(2000322553));
        this.lblNote.BackColor = System.Drawing.Color.Transparent;
        this.lblNote.Name = ResourceStrings.grv(2000322553);
        // 
        // ssShiftDate
        // 
        resources.ApplyResources(this.ssShiftDate, ResourceStrings.grv(2000307298));
        this.ssShiftDate.Name = ResourceStrings.grv(2000307298);
        this.ssShiftDate.TextChanged += new System.EventHandler(this.ssShiftDate_TextChanged);
        // 
        // cmbDivision
        // 
        this.cmbDivision.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbDivision.FormattingEnabled = true;
        resources.ApplyResources(this.cmbDivision, ResourceStrings.grv(2000403514));
        this.cmbDivision.Name = ResourceStrings.grv(2000403514);
        this.cmbDivision.SelectedIndexChanged += new System.EventHandler(this.OnDivisionChanged);
        // 
        // cmbEmployee
        // 
        this.cmbEmployee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbEmployee.FormattingEnabled = true;
        resources.ApplyResources(this.cmbEmployee, ResourceStrings.grv(2000403495));
        this.cmbEmployee.Name = ResourceStrings.grv(2000403495);
        this.cmbEmployee.SelectedIndexChanged += new System.EventHandler(this.cmbEmployee_SelectedIndexChanged);
        // 
        // lblEmployee
        // 
        resources.ApplyResources(this.lblEmployee, ResourceStrings.grv(2000322508));
        this.lblEmployee.BackColor = System.Drawing.Color.Transparent;
        this.lblEmployee.Name = ResourceStrings.grv(2000322508);
        // 
        // btnAddDivision
        // 
        this.btnAddDivision.Image = ImageResources.ResourceBitmap04();
        resources.ApplyResources(this.btnAddDivision, ResourceStrings.grv(2000401612));
        this.btnAddDivision.Name = ResourceStrings.grv(2000401612);
        this.btnAddDivision.UseVisualStyleBackColor = true;
        this.btnAddDivision.Click += new System.EventHandler(this.btnAddDivision_Click);
        // 
        // ucTimePeriod
        // 
        this.ucTimePeriod.SetEditable(true);
        this.ucTimePeriod.BackColor = System.Drawing.Color.Transparent;
        this.ucTimePeriod.SetSelectionMode(PickerMode.None);
        resources.ApplyResources(this.ucTimePeriod, ResourceStrings.grv(2000309218));
        this.ucTimePeriod.SetMinSpanMinutes(0);
        this.ucTimePeriod.Name = ResourceStrings.grv(2000309218);
        this.ucTimePeriod.SetSelectedDate(new System.DateTime(0L));
        // 
        // btnProvidersAdd
        // 
        this.btnProvidersAdd.Image = ImageResources.ResourceBitmap04();
        resources.ApplyResources(this.btnProvidersAdd, ResourceStrings.grv(2000309068));
        this.btnProvidersAdd.Name = ResourceStrings.grv(2000309068);
        this.btnProvidersAdd.UseVisualStyleBackColor = true;
        this.btnProvidersAdd.Click += new System.EventHandler(this.btnAddProvider_Click);
        // 
        // label1
        // 
        resources.ApplyResources(this.label1, ResourceStrings.grv(2000292410));
        this.label1.BackColor = System.Drawing.Color.Transparent;
        this.label1.Name = ResourceStrings.grv(2000292410);
        // 
        // cmbProviders
        // 
        this.cmbProviders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbProviders.FormattingEnabled = true;
        resources.ApplyResources(this.cmbProviders, ResourceStrings.grv(2000403546));
        this.cmbProviders.Name = ResourceStrings.grv(2000403546);
        // 
        // chtbActions
        // 
        resources.ApplyResources(this.chtbActions, ResourceStrings.grv(2000403529));
        this.chtbActions.Name = ResourceStrings.grv(2000403529);
        this.chtbActions.SetSelectedDays(new System.DayOfWeek[0]);
        // 
        // AssignmentForm
        // 
        resources.ApplyResources(this, ResourceStrings.grv(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.Controls.Add(this.chtbActions);
        this.Controls.Add(this.btnProvidersAdd);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.cmbProviders);
        this.Controls.Add(this.ucTimePeriod);
        this.Controls.Add(this.btnAddDivision);
        this.Controls.Add(this.lblEmployee);
        this.Controls.Add(this.cmbEmployee);
        this.Controls.Add(this.cmbDivision);
        this.Controls.Add(this.ssShiftDate);
        this.Controls.Add(this.lblNote);
        this.Controls.Add(this.lblName);
        this.Name = ResourceStrings.grv(2000403553);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
