partial class ItemListForm5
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
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemListForm5));
		this.m_LabelCaption = new System.Windows.Forms.Label();
		this.m_LayoutTable = new System.Windows.Forms.TableLayoutPanel();
		this.m_FilterPanel = new FilterLinkPanel();
		this.m_CheckBoxPanel = new CheckBoxPanel();
		this.m_ButtonPanel = new System.Windows.Forms.Panel();
		this.m_RemoveButton = new System.Windows.Forms.Button();
		this.m_AddButton = new System.Windows.Forms.Button();
		this.m_GridParts = new System.Windows.Forms.DataGridView();
		this.m_ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.m_ColumnIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.m_ColumnCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.m_LayoutTable.SuspendLayout();
		this.m_ButtonPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.m_GridParts)).BeginInit();
		this.SuspendLayout();
		// 
		// m_LabelCaption
		// 
		resources.ApplyResources(this.m_LabelCaption, ResourceStrings.Get(2000320035));
		this.m_LabelCaption.Name = ResourceStrings.Get(2000320035);
		// 
		// m_LayoutTable
		// 
		resources.ApplyResources(this.m_LayoutTable, ResourceStrings.Get(2000320124));
		this.m_LayoutTable.Controls.Add(this.m_LabelCaption, 0, 0);
		this.m_LayoutTable.Controls.Add(this.m_FilterPanel, 2, 0);
		this.m_LayoutTable.Controls.Add(this.m_CheckBoxPanel, 3, 0);
		this.m_LayoutTable.Controls.Add(this.m_ButtonPanel, 1, 0);
		this.m_LayoutTable.Name = ResourceStrings.Get(2000320124);
		// 
		// m_FilterPanel
		// 
		this.m_FilterPanel.SetSubject(null);
		resources.ApplyResources(this.m_FilterPanel, ResourceStrings.Get(2000319892));
		this.m_FilterPanel.Name = ResourceStrings.Get(2000319892);
		this.m_FilterPanel.AddSelectionChanged(new System.EventHandler(this.OnSelectionChanged));
		// 
		// m_CheckBoxPanel
		// 
		resources.ApplyResources(this.m_CheckBoxPanel, ResourceStrings.Get(2000319885));
		this.m_CheckBoxPanel.Name = ResourceStrings.Get(2000319885);
		this.m_CheckBoxPanel.AddChangedHandler(new System.EventHandler(this.OnSelectionChanged));
		// 
		// m_ButtonPanel
		// 
		this.m_ButtonPanel.Controls.Add(this.m_RemoveButton);
		this.m_ButtonPanel.Controls.Add(this.m_AddButton);
		this.m_ButtonPanel.Controls.Add(this.m_GridParts);
		resources.ApplyResources(this.m_ButtonPanel, ResourceStrings.Get(2000292244));
		this.m_ButtonPanel.Name = ResourceStrings.Get(2000292244);
		// 
		// m_RemoveButton
		// 
		this.m_RemoveButton.Image = ImageResources.ResourceBitmap31();
		resources.ApplyResources(this.m_RemoveButton, ResourceStrings.Get(2000320094));
		this.m_RemoveButton.Name = ResourceStrings.Get(2000320094);
		this.m_RemoveButton.UseVisualStyleBackColor = true;
		this.m_RemoveButton.Click += new System.EventHandler(this.OnRemoveButtonClicked);
		// 
		// m_AddButton
		// 
		this.m_AddButton.Image = ImageResources.ResourceBitmap04();
		resources.ApplyResources(this.m_AddButton, ResourceStrings.Get(2000320045));
		this.m_AddButton.Name = ResourceStrings.Get(2000320045);
		this.m_AddButton.UseVisualStyleBackColor = true;
		this.m_AddButton.Click += new System.EventHandler(this.OnAddButtonClicked);
		// 
		// m_GridParts
		// 
		this.m_GridParts.AllowUserToAddRows = false;
		this.m_GridParts.AllowUserToDeleteRows = false;
		this.m_GridParts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.m_GridParts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_ColumnName,
            this.m_ColumnIndex,
            this.m_ColumnCount});
		resources.ApplyResources(this.m_GridParts, ResourceStrings.Get(2000319311));
		this.m_GridParts.MultiSelect = false;
		this.m_GridParts.Name = ResourceStrings.Get(2000319311);
		this.m_GridParts.RowHeadersVisible = false;
		this.m_GridParts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		this.m_GridParts.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler((sender, e) =>
		{
			var cell = this.m_GridParts.Rows[e.RowIndex].Cells[e.ColumnIndex];
			string value = cell.Value != null ? cell.Value.ToString() : null;
			if (!string.IsNullOrEmpty(value))
			{
				int num;
				if (!System.Int32.TryParse(value, out num) || num > 10000)
					cell.Value = System.String.Empty;
			}
		});
		// 
		// m_ColumnName
		// 
		this.m_ColumnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		resources.ApplyResources(this.m_ColumnName, ResourceStrings.Get(2000319338));
		this.m_ColumnName.Name = ResourceStrings.Get(2000319338);
		this.m_ColumnName.ReadOnly = true;
		// 
		// m_ColumnIndex
		// 
		resources.ApplyResources(this.m_ColumnIndex, ResourceStrings.Get(2000319135));
		this.m_ColumnIndex.Name = ResourceStrings.Get(2000319135);
		// 
		// m_ColumnCount
		// 
		resources.ApplyResources(this.m_ColumnCount, ResourceStrings.Get(2000319112));
		this.m_ColumnCount.Name = ResourceStrings.Get(2000319112);
		// 
		// ItemListForm5
		// 
		resources.ApplyResources(this, ResourceStrings.Get(2000292391));
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.m_LayoutTable);
		this.Name = ResourceStrings.Get(2000319157);
		this.m_LayoutTable.ResumeLayout(false);
		this.m_LayoutTable.PerformLayout();
		this.m_ButtonPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.m_GridParts)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	#endregion

	private System.Windows.Forms.Label m_LabelCaption;
	private FilterLinkPanel m_FilterPanel;
	private System.Windows.Forms.TableLayoutPanel m_LayoutTable;
	private CheckBoxPanel m_CheckBoxPanel;
	private System.Windows.Forms.DataGridView m_GridParts;
	private System.Windows.Forms.Panel m_ButtonPanel;
	private System.Windows.Forms.Button m_RemoveButton;
	private System.Windows.Forms.Button m_AddButton;
	private System.Windows.Forms.DataGridViewTextBoxColumn m_ColumnName;
	private System.Windows.Forms.DataGridViewTextBoxColumn m_ColumnIndex;
	private System.Windows.Forms.DataGridViewTextBoxColumn m_ColumnCount;
}
