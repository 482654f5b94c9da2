partial class ColorPaletteControl
{
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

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
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorPaletteControl));
		this.lblPeeringRoomLabel = new System.Windows.Forms.Label();
		this.clrChooser = new System.Windows.Forms.ColorDialog();
		this.lblPhysioprocedures = new System.Windows.Forms.Label();
		this.lblPrescQuota = new System.Windows.Forms.Label();
		this.lblProgramScdAdd = new System.Windows.Forms.Label();
		this.lblFono = new System.Windows.Forms.Label();
		this.lblKinesio = new System.Windows.Forms.Label();
		this.lblBruteForce = new System.Windows.Forms.Label();
		this.lblTapPrr = new System.Windows.Forms.Label();
		this.lblPrr = new System.Windows.Forms.Label();
		this.lblPrrHighlight = new System.Windows.Forms.Label();
		this.lblPriorityHightlight = new System.Windows.Forms.Label();
		this.lblEqCap = new System.Windows.Forms.Label();
		this.lblCommon = new System.Windows.Forms.Label();
		this.lblRecommended = new System.Windows.Forms.Label();
		this.lblPrescribed = new System.Windows.Forms.Label();
		this.lblPrrCap = new System.Windows.Forms.Label();
		this.gpColors = new System.Windows.Forms.GroupBox();
		this.tlpColorPanel = new System.Windows.Forms.TableLayoutPanel();
		this.gpColors.SuspendLayout();
		this.tlpColorPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// lblPeeringRoomLabel
		// 
		resources.ApplyResources(this.lblPeeringRoomLabel, "lblPeeringRoomLabel");
		this.lblPeeringRoomLabel.Name = "lblPeeringRoomLabel";
		// 
		// lblPhysioprocedures
		// 
		resources.ApplyResources(this.lblPhysioprocedures, "lblPhysioprocedures");
		this.lblPhysioprocedures.Name = "lblPhysioprocedures";
		// 
		// lblPrescQuota
		// 
		resources.ApplyResources(this.lblPrescQuota, "lblPrescQuota");
		this.lblPrescQuota.Name = "lblPrescQuota";
		// 
		// lblProgramScdAdd
		// 
		resources.ApplyResources(this.lblProgramScdAdd, "lblProgramScdAdd");
		this.lblProgramScdAdd.Name = "lblProgramScdAdd";
		// 
		// lblFono
		// 
		resources.ApplyResources(this.lblFono, "lblFono");
		this.lblFono.Name = "lblFono";
		// 
		// lblKinesio
		// 
		resources.ApplyResources(this.lblKinesio, "lblKinesio");
		this.lblKinesio.Name = "lblKinesio";
		// 
		// lblBruteForce
		// 
		resources.ApplyResources(this.lblBruteForce, "lblBruteForce");
		this.lblBruteForce.Name = "lblBruteForce";
		// 
		// lblTapPrr
		// 
		resources.ApplyResources(this.lblTapPrr, "lblTapPrr");
		this.lblTapPrr.Name = "lblTapPrr";
		// 
		// lblPrr
		// 
		resources.ApplyResources(this.lblPrr, "lblPrr");
		this.lblPrr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblPrr.Name = "lblPrr";
		this.lblPrr.Click += new System.EventHandler(this.color_click);
		// 
		// lblPrrHighlight
		// 
		resources.ApplyResources(this.lblPrrHighlight, "lblPrrHighlight");
		this.lblPrrHighlight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblPrrHighlight.Name = "lblPrrHighlight";
		this.lblPrrHighlight.Click += new System.EventHandler(this.color_click);
		// 
		// lblPriorityHightlight
		// 
		resources.ApplyResources(this.lblPriorityHightlight, "lblPriorityHightlight");
		this.lblPriorityHightlight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblPriorityHightlight.Name = "lblPriorityHightlight";
		this.lblPriorityHightlight.Click += new System.EventHandler(this.color_click);
		// 
		// lblEqCap
		// 
		resources.ApplyResources(this.lblEqCap, "lblEqCap");
		this.lblEqCap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblEqCap.Name = "lblEqCap";
		this.lblEqCap.Click += new System.EventHandler(this.color_click);
		// 
		// lblCommon
		// 
		resources.ApplyResources(this.lblCommon, "lblCommon");
		this.lblCommon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblCommon.Name = "lblCommon";
		this.lblCommon.Click += new System.EventHandler(this.color_click);
		// 
		// lblRecommended
		// 
		resources.ApplyResources(this.lblRecommended, "lblRecommended");
		this.lblRecommended.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblRecommended.Name = "lblRecommended";
		this.lblRecommended.Click += new System.EventHandler(this.color_click);
		// 
		// lblPrescribed
		// 
		resources.ApplyResources(this.lblPrescribed, "lblPrescribed");
		this.lblPrescribed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblPrescribed.Name = "lblPrescribed";
		this.lblPrescribed.Click += new System.EventHandler(this.color_click);
		// 
		// lblPrrCap
		// 
		resources.ApplyResources(this.lblPrrCap, "lblPrrCap");
		this.lblPrrCap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblPrrCap.Name = "lblPrrCap";
		this.lblPrrCap.Click += new System.EventHandler(this.color_click);
		// 
		// gpColors
		// 
		this.gpColors.Controls.Add(this.tlpColorPanel);
		resources.ApplyResources(this.gpColors, "gpColors");
		this.gpColors.Name = "gpColors";
		this.gpColors.TabStop = false;
		// 
		// tlpColorPanel
		// 
		resources.ApplyResources(this.tlpColorPanel, "tlpColorPanel");
		this.tlpColorPanel.Controls.Add(this.lblPhysioprocedures, 0, 0);
		this.tlpColorPanel.Controls.Add(this.lblPrr, 3, 3);
		this.tlpColorPanel.Controls.Add(this.lblPeeringRoomLabel, 0, 1);
		this.tlpColorPanel.Controls.Add(this.lblPrrHighlight, 3, 2);
		this.tlpColorPanel.Controls.Add(this.lblPrescQuota, 0, 2);
		this.tlpColorPanel.Controls.Add(this.lblPriorityHightlight, 3, 1);
		this.tlpColorPanel.Controls.Add(this.lblProgramScdAdd, 0, 3);
		this.tlpColorPanel.Controls.Add(this.lblEqCap, 3, 0);
		this.tlpColorPanel.Controls.Add(this.lblPrescribed, 1, 0);
		this.tlpColorPanel.Controls.Add(this.lblTapPrr, 2, 3);
		this.tlpColorPanel.Controls.Add(this.lblBruteForce, 2, 2);
		this.tlpColorPanel.Controls.Add(this.lblKinesio, 2, 1);
		this.tlpColorPanel.Controls.Add(this.lblFono, 2, 0);
		this.tlpColorPanel.Controls.Add(this.lblCommon, 1, 3);
		this.tlpColorPanel.Controls.Add(this.lblPrrCap, 1, 1);
		this.tlpColorPanel.Controls.Add(this.lblRecommended, 1, 2);
		this.tlpColorPanel.Name = "tlpColorPanel";
		// 
		// ilProcedureColor
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.gpColors);
		this.MinimumSize = new System.Drawing.Size(370, 0);
		this.Name = "ilProcedureColor";
		this.gpColors.ResumeLayout(false);
		this.tlpColorPanel.ResumeLayout(false);
		this.tlpColorPanel.PerformLayout();
		this.ResumeLayout(false);

	}
	private System.Windows.Forms.Label lblPeeringRoomLabel;
	private System.Windows.Forms.ColorDialog clrChooser;
	private System.Windows.Forms.Label lblPhysioprocedures;
	private System.Windows.Forms.Label lblPrescQuota;
	private System.Windows.Forms.Label lblProgramScdAdd;
	private System.Windows.Forms.Label lblFono;
	private System.Windows.Forms.Label lblKinesio;
	private System.Windows.Forms.Label lblBruteForce;
	private System.Windows.Forms.Label lblTapPrr;
	private System.Windows.Forms.Label lblPrr;
	private System.Windows.Forms.Label lblPrrHighlight;
	private System.Windows.Forms.Label lblPriorityHightlight;
	private System.Windows.Forms.Label lblEqCap;
	private System.Windows.Forms.Label lblCommon;
	private System.Windows.Forms.Label lblRecommended;
	private System.Windows.Forms.Label lblPrescribed;
	private System.Windows.Forms.Label lblPrrCap;
	private System.Windows.Forms.GroupBox gpColors;
	private System.Windows.Forms.TableLayoutPanel tlpColorPanel;

	#endregion

}
