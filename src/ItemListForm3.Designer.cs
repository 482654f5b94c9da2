partial class ItemListForm3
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
		if (disposing && (components != null)) {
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
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemListForm3));
		this.lblMaster = new System.Windows.Forms.Label();
		this.btnAdd = new System.Windows.Forms.Button();
		this.btnRemove = new System.Windows.Forms.Button();
		this.lstAssociated = new System.Windows.Forms.ListBox();
		this.tlpSelect = new System.Windows.Forms.TableLayoutPanel();
		this.svcFilter = new FilterLinkPanel();
		this.pnlAssociated = new System.Windows.Forms.Panel();
		this.buttonSet = new CheckBoxPanel();
		this.tlpSelect.SuspendLayout();
		this.pnlAssociated.SuspendLayout();
		this.SuspendLayout();
		// 
		// lblMaster
		// 
		resources.ApplyResources(this.lblMaster, "lblMaster");
		this.lblMaster.Name = "lblMaster";
		// 
		// btnAdd
		// 
		this.btnAdd.Image = ImageResources.ResourceBitmap04();
		resources.ApplyResources(this.btnAdd, "btnAdd");
		this.btnAdd.Name = "btnAdd";
		this.btnAdd.UseVisualStyleBackColor = true;
		this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
		// 
		// btnRemove
		// 
		this.btnRemove.Image = ImageResources.ResourceBitmap31();
		resources.ApplyResources(this.btnRemove, "btnRemove");
		this.btnRemove.Name = "btnRemove";
		this.btnRemove.UseVisualStyleBackColor = true;
		this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
		// 
		// lstAssociated
		// 
		this.lstAssociated.FormattingEnabled = true;
		resources.ApplyResources(this.lstAssociated, "lstAssociated");
		this.lstAssociated.Name = "lstAssociated";
		this.lstAssociated.Sorted = true;
		// 
		// tlpSelect
		// 
		resources.ApplyResources(this.tlpSelect, "tlpSelect");
		this.tlpSelect.Controls.Add(this.lblMaster, 0, 0);
		this.tlpSelect.Controls.Add(this.svcFilter, 2, 0);
		this.tlpSelect.Controls.Add(this.pnlAssociated, 1, 0);
		this.tlpSelect.Controls.Add(this.buttonSet, 3, 0);
		this.tlpSelect.Name = "tlpSelect";
		// 
		// svcFilter
		// 
		this.svcFilter.SetSubject(null);
		resources.ApplyResources(this.svcFilter, "svcFilter");
		this.svcFilter.Name = "svcFilter";
		this.svcFilter.AddSelectionChanged(new System.EventHandler(this.svcFilter_SelectedItemsChanged));
		// 
		// pnlAssociated
		// 
		this.pnlAssociated.Controls.Add(this.btnRemove);
		this.pnlAssociated.Controls.Add(this.btnAdd);
		this.pnlAssociated.Controls.Add(this.lstAssociated);
		resources.ApplyResources(this.pnlAssociated, "pnlAssociated");
		this.pnlAssociated.Name = "pnlAssociated";
		// 
		// buttonSet
		// 
		resources.ApplyResources(this.buttonSet, "buttonSet");
		this.buttonSet.Name = "buttonSet";
		this.buttonSet.AddChangedHandler(new System.EventHandler(this.svcFilter_SelectedItemsChanged));
		// 
		// frmAssociationDialog
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tlpSelect);
		this.Name = "frmAssociationDialog";
		this.tlpSelect.ResumeLayout(false);
		this.tlpSelect.PerformLayout();
		this.pnlAssociated.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	private System.Windows.Forms.Label lblMaster;
	private System.Windows.Forms.Button btnAdd;
	private System.Windows.Forms.Button btnRemove;
	private System.Windows.Forms.ListBox lstAssociated;
	private FilterLinkPanel svcFilter;
	private System.Windows.Forms.TableLayoutPanel tlpSelect;
	private System.Windows.Forms.Panel pnlAssociated;
	private CheckBoxPanel buttonSet;

	#endregion

}
