using SOLMERENRoster.Properties;

sealed partial class DeleteWarningsForm {

	#region ComponentModel

	private global::System.ComponentModel.IContainer components;

	#endregion

	#region Controls

	private System.Windows.Forms.CheckBox checkWarnDeleteEmp;
	private System.Windows.Forms.GroupBox checkDeleteApp;
	private System.Windows.Forms.CheckBox checkWarnDeleteDay;
	private System.Windows.Forms.CheckBox checkWarnDeleteShift;
	private System.Windows.Forms.CheckBox checkWarnDeleteEvent;

	#endregion

	#region Dispose

	public DeleteWarningsForm()
	{
		InitializeComponent();
		LoadSettings();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null) {
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	#endregion

	#region InitializeComponent

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteWarningsForm));
		this.checkWarnDeleteEmp = new System.Windows.Forms.CheckBox();
		this.checkDeleteApp = new System.Windows.Forms.GroupBox();
		this.checkWarnDeleteEvent = new System.Windows.Forms.CheckBox();
		this.checkWarnDeleteDay = new System.Windows.Forms.CheckBox();
		this.checkWarnDeleteShift = new System.Windows.Forms.CheckBox();
		this.checkDeleteApp.SuspendLayout();
		this.SuspendLayout();
		// 
		// checkWarnDeleteEmp
		// 
		resources.ApplyResources(this.checkWarnDeleteEmp, "checkWarnDeleteEmp");
		this.checkWarnDeleteEmp.Name = "checkWarnDeleteEmp";
		this.toolTip.SetToolTip(this.checkWarnDeleteEmp, resources.GetString("checkWarnDeleteEmp.ToolTip"));
		this.checkWarnDeleteEmp.UseVisualStyleBackColor = true;
		// 
		// checkDeleteApp
		// 
		resources.ApplyResources(this.checkDeleteApp, "checkDeleteApp");
		this.checkDeleteApp.Controls.Add(this.checkWarnDeleteEvent);
		this.checkDeleteApp.Controls.Add(this.checkWarnDeleteDay);
		this.checkDeleteApp.Controls.Add(this.checkWarnDeleteShift);
		this.checkDeleteApp.Controls.Add(this.checkWarnDeleteEmp);
		this.checkDeleteApp.Name = "checkDeleteApp";
		this.checkDeleteApp.TabStop = false;
		this.toolTip.SetToolTip(this.checkDeleteApp, resources.GetString("checkDeleteApp.ToolTip"));
		// 
		// checkWarnDeleteEvent
		// 
		resources.ApplyResources(this.checkWarnDeleteEvent, "checkWarnDeleteEvent");
		this.checkWarnDeleteEvent.Name = "checkWarnDeleteEvent";
		this.toolTip.SetToolTip(this.checkWarnDeleteEvent, resources.GetString("checkWarnDeleteEvent.ToolTip"));
		this.checkWarnDeleteEvent.UseVisualStyleBackColor = true;
		// 
		// checkWarnDeleteDay
		// 
		resources.ApplyResources(this.checkWarnDeleteDay, "checkWarnDeleteDay");
		this.checkWarnDeleteDay.Name = "checkWarnDeleteDay";
		this.toolTip.SetToolTip(this.checkWarnDeleteDay, resources.GetString("checkWarnDeleteDay.ToolTip"));
		this.checkWarnDeleteDay.UseVisualStyleBackColor = true;
		// 
		// checkWarnDeleteShift
		// 
		resources.ApplyResources(this.checkWarnDeleteShift, "checkWarnDeleteShift");
		this.checkWarnDeleteShift.Name = "checkWarnDeleteShift";
		this.toolTip.SetToolTip(this.checkWarnDeleteShift, resources.GetString("checkWarnDeleteShift.ToolTip"));
		this.checkWarnDeleteShift.UseVisualStyleBackColor = true;
		// 
		// ViewDeletionBehaviors
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.checkDeleteApp);
		this.Name = "ViewDeletionBehaviors";
		this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
		this.checkDeleteApp.ResumeLayout(false);
		this.checkDeleteApp.PerformLayout();
		this.ResumeLayout(false);
	}

	#endregion

};
