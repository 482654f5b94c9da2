using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

partial class NotificationCard
{
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private IContainer components = null;

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Component Designer generated code

	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationCard));
            this.bwkpColumn = new GradientPanel();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.bwkpColumn.SuspendLayout();
            this.SuspendLayout();
            // 
            // bwkpColumn
            // 
            resources.ApplyResources(this.bwkpColumn, "bwkpColumn");
            this.bwkpColumn.SetAngle(90);
            this.bwkpColumn.SetStartColor(System.Drawing.Color.SteelBlue);
            this.bwkpColumn.SetEndColor(System.Drawing.Color.White);
            this.bwkpColumn.Controls.Add(this.lblDate);
            this.bwkpColumn.Controls.Add(this.lblTime);
            this.bwkpColumn.Controls.Add(this.lblUser);
            this.bwkpColumn.Controls.Add(this.lblDescription);
            this.bwkpColumn.SetHeight(-1);
            this.bwkpColumn.Name = "bwkpColumn";
            this.bwkpColumn.SetLocked(false);
            this.bwkpColumn.Click += new System.EventHandler(this.eventRaiser);
            // 
            // lblDate
            // 
            resources.ApplyResources(this.lblDate, "lblDate");
            this.lblDate.BackColor = System.Drawing.Color.Transparent;
            this.lblDate.Name = "lblDate";
            this.lblDate.Click += new System.EventHandler(this.eventRaiser);
            // 
            // lblTime
            // 
            resources.ApplyResources(this.lblTime, "lblTime");
            this.lblTime.BackColor = System.Drawing.Color.Transparent;
            this.lblTime.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblTime.Name = "lblTime";
            this.lblTime.Click += new System.EventHandler(this.eventRaiser);
            // 
            // lblUser
            // 
            resources.ApplyResources(this.lblUser, "lblUser");
            this.lblUser.BackColor = System.Drawing.Color.Transparent;
            this.lblUser.Name = "lblUser";
            this.lblUser.Click += new System.EventHandler(this.eventRaiser);
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.AutoEllipsis = true;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Click += new System.EventHandler(this.eventRaiser);
            // 
            // cu_UpdateHistory
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bwkpColumn);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MaximumSize = new System.Drawing.Size(285, 60);
            this.MinimumSize = new System.Drawing.Size(285, 60);
            this.Name = "cu_UpdateHistory";
            this.bwkpColumn.ResumeLayout(false);
            this.bwkpColumn.PerformLayout();
            this.ResumeLayout(false);

	}

	#endregion

    private GradientPanel bwkpColumn;
    private Label lblDate;
    private Label lblTime;
    private Label lblUser;
    private Label lblDescription;
}
