using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

sealed partial class PublicHolidaysForm
{
	#region UI Components

	private DataGridView publicHolidaysGrid;
	private Button btnAdd;
	private Button btnRemove;
	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
	private DataGridViewCheckBoxColumn colIsEnabled;
	private DataGridViewTextBoxColumn colDescription;
	private System.ComponentModel.IContainer components;
	private TypedCellColumn colDate;
	
	#endregion

	#region Generated Code

	public PublicHolidaysForm()
	{
		InitializeComponent();
		ResetDataGridViewDataSource();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(PublicHolidaysForm));
		this.publicHolidaysGrid = new System.Windows.Forms.DataGridView();
		this.btnAdd = new System.Windows.Forms.Button();
		this.btnRemove = new System.Windows.Forms.Button();
		this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.colDate = new TypedCellColumn();
		this.colIsEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
		((System.ComponentModel.ISupportInitialize)(this.publicHolidaysGrid)).BeginInit();
		this.SuspendLayout();
		// 
		// publicHolidaysGrid
		// 
		resources.ApplyResources(this.publicHolidaysGrid, "publicHolidaysGrid");
		this.publicHolidaysGrid.AllowUserToAddRows = false;
		this.publicHolidaysGrid.AllowUserToDeleteRows = false;
		this.publicHolidaysGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.publicHolidaysGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.colDescription,
        this.colDate,
        this.colIsEnabled});
		this.publicHolidaysGrid.Name = "publicHolidaysGrid";
		this.publicHolidaysGrid.RowHeadersVisible = false;
		this.toolTip.SetToolTip(this.publicHolidaysGrid, resources.GetString("publicHolidaysGrid.ToolTip"));
		this.publicHolidaysGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
		this.publicHolidaysGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler((object sender, System.Windows.Forms.DataGridViewCellEventArgs e) => {
			if (e.RowIndex >= 0 && e.ColumnIndex == colIsEnabled.Index)
			{
				(publicHolidaysGrid.Rows[e.RowIndex].Tag as SavedFileInfo).GetSavedAt();
				var isChecked = (publicHolidaysGrid.Rows[e.RowIndex].Cells[colIsEnabled.Index] as DataGridViewCheckBoxCell).Value;
				var condition = isChecked != null ? Convert.ToBoolean(isChecked) : false;

				publicHolidaysGrid.Rows[e.RowIndex].Cells[colDate.Index].Style.Format = DateTimeExtensions.GetDateFormat(condition ? DateFormat.ShorthDate : DateFormat.LongDate);
			}
		});
		this.publicHolidaysGrid.CurrentCellDirtyStateChanged += new System.EventHandler((object sender, EventArgs e) => {
			if (publicHolidaysGrid.CurrentCell.RowIndex >= 0 && publicHolidaysGrid.CurrentCell.ColumnIndex == colIsEnabled.Index)
			{
				publicHolidaysGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		});
		this.publicHolidaysGrid.SelectionChanged += new System.EventHandler((object sender, EventArgs e) => {
			btnRemove.Enabled = publicHolidaysGrid.SelectedCells.Count > 0;
		});
		// 
		// btnAdd
		// 
		resources.ApplyResources(this.btnAdd, "btnAdd");
		this.btnAdd.Image = ImageResources.ResourceBitmap04();
		this.btnAdd.Name = "btnAdd";
		this.toolTip.SetToolTip(this.btnAdd, resources.GetString("btnAdd.ToolTip"));
		this.btnAdd.UseVisualStyleBackColor = true;
		this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
		// 
		// btnRemove
		// 
		resources.ApplyResources(this.btnRemove, "btnRemove");
		this.btnRemove.Image = ImageResources.ResourceBitmap31();
		this.btnRemove.Name = "btnRemove";
		this.toolTip.SetToolTip(this.btnRemove, resources.GetString("btnRemove.ToolTip"));
		this.btnRemove.UseVisualStyleBackColor = true;
		this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
		// 
		// dataGridViewTextBoxColumn1
		// 
		this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
		this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
		// 
		// dataGridViewTextBoxColumn2
		// 
		resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
		this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
		// 
		// colIsEnabled
		// 
		resources.ApplyResources(this.colIsEnabled, "colIsEnabled");
		this.colIsEnabled.Name = "colIsEnabled";
		// 
		// colDate
		// 
		resources.ApplyResources(this.colDate, "colDate");
		this.colDate.Name = "colDate";
		this.colDate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
		this.colDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
		// 
		// colDescription
		// 
		this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		resources.ApplyResources(this.colDescription, "colDescription");
		this.colDescription.Name = "colDescription";
		// 
		// PublicHolidaysForm
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.btnAdd);
		this.Controls.Add(this.btnRemove);
		this.Controls.Add(this.publicHolidaysGrid);
		this.Name = "PublicHolidaysForm";
		this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
		((System.ComponentModel.ISupportInitialize)(this.publicHolidaysGrid)).EndInit();
		this.ResumeLayout(false);
	}
	#endregion
}
