/*
 * Shows a document's page names in a two-column grid (index and editable name) and stores the
 * user's edits as an undoable command. LoadPages keeps the document and adds one row per page
 * name. SavePages reads the rows back by the same positions and, when any name differs from the
 * document's current one, executes a ListStateRestorer through the command history. LoadPages must
 * run first, because SavePages uses the stored document and expects a row for every page name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// A control allowing the end user to rename the pages of a document
/// </summary>
internal sealed class PageListControl : UserControl
{
	#region Data Members

	//designer
	private System.ComponentModel.IContainer components;
	private DataGridView pagesGridView;
	private DataGridViewTextBoxColumn pageIndexColumn;
	private DataGridViewTextBoxColumn pageNameColumn;
	private Label descriptionLabel;
	private Label titleLabel;
	private DataGridViewTextBoxColumn indexColumn;
	private DataGridViewTextBoxColumn nameColumn;

	//the document whose pages are shown
	private Document2 document;

	#endregion

	#region Public Methods

	/// <summary>
	/// Loads the pages of a document in the grid
	/// </summary>
	/// <param name="document">the document to show</param>
	public void LoadPages(Document2 document)
	{
		this.document = document;
		// Column 1 is the name column and fills the remaining width; column 0 holds the read-only
		// index.
		pagesGridView.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

		for (int i = 0; i < document.GetSettings().GetPageNames().Count; i++)
		{
			pagesGridView.Rows.Add();
			DataGridViewRow row = pagesGridView.Rows[i];
			// Row i mirrors page name i, so SavePages can read each name back by its row position.
			row.Cells[0].Value = i.ToString();
			row.Cells[1].Value = document.GetSettings().GetPageNames()[i];
		}
	}

	/// <summary>
	/// Stores the page names entered by the end user as an undoable change
	/// </summary>
	public void SavePages()
	{
		List<string> names = new List<string>();
		bool changed = false;

		for (int i = 0; i < document.GetSettings().GetPageNames().Count; i++)
		{
			// A cleared cell can hold DBNull, which would throw on the string cast, so it is
			// stored as an empty string instead.
			string name = pagesGridView.Rows[i].Cells[1].Value is System.DBNull ? string.Empty : (string)pagesGridView.Rows[i].Cells[1].Value;
			names.Add(name);

			// One differing name is enough to record the change; for example, renaming only page 2
			// still marks it.
			if (name != document.GetSettings().GetPageNames()[i])
			{
				changed = true;
			}
		}

		//only record a change when something was renamed
		if (changed == true)
		{
			// The full list of names is passed, including the unchanged ones.
			ListStateRestorer change = new ListStateRestorer(names.ToArray(), document);
			CommandHistory.GetInstance().Execute(change);
		}
	}

	#endregion

	#region Private Methods

	public PageListControl()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Clears up the resources used by this control
	/// </summary>
	/// <param name="disposing">true when disposing managed resources</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// Loads the GUI for this control
	/// </summary>
	private void InitializeComponent()
	{
		this.pagesGridView = new System.Windows.Forms.DataGridView();
		this.descriptionLabel = new System.Windows.Forms.Label();
		this.titleLabel = new System.Windows.Forms.Label();
		this.pageIndexColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.pageNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.indexColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
		((System.ComponentModel.ISupportInitialize)(this.pagesGridView)).BeginInit();
		this.SuspendLayout();
		// 
		// pagesGridView
		// 
		this.pagesGridView.AllowUserToAddRows = false;
		this.pagesGridView.AllowUserToDeleteRows = false;
		this.pagesGridView.AllowUserToResizeRows = false;
		this.pagesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.pagesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
		this.indexColumn,
		this.nameColumn});
		this.pagesGridView.Location = new System.Drawing.Point(10, 65);
		this.pagesGridView.Name = ResourceStrings.GetString(2000308531);
		this.pagesGridView.RowHeadersVisible = false;
		this.pagesGridView.Size = new System.Drawing.Size(373, 173);
		this.pagesGridView.TabIndex = 1;
		// 
		// descriptionLabel
		// 
		this.descriptionLabel.Location = new System.Drawing.Point(7, 27);
		this.descriptionLabel.Name = ResourceStrings.GetString(2000292361);
		this.descriptionLabel.Size = new System.Drawing.Size(376, 35);
		this.descriptionLabel.TabIndex = 2;
		this.descriptionLabel.Text = ResourceStrings.GetString(2000308519);
		// 
		// titleLabel
		// 
		this.titleLabel.AutoSize = true;
		this.titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(2000318658), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.titleLabel.ForeColor = System.Drawing.Color.RoyalBlue;
		this.titleLabel.Location = new System.Drawing.Point(7, 5);
		this.titleLabel.Name = ResourceStrings.GetString(2000322553);
		this.titleLabel.Size = new System.Drawing.Size(134, 13);
		this.titleLabel.TabIndex = 3;
		this.titleLabel.Text = ResourceStrings.GetString(2000308584);
		// 
		// pageIndexColumn
		// 
		this.pageIndexColumn.Frozen = true;
		this.pageIndexColumn.HeaderText = ResourceStrings.GetString(2000308363);
		this.pageIndexColumn.Name = ResourceStrings.GetString(2000306863);
		this.pageIndexColumn.ReadOnly = true;
		// 
		// pageNameColumn
		// 
		this.pageNameColumn.HeaderText = ResourceStrings.GetString(2000324145);
		this.pageNameColumn.Name = ResourceStrings.GetString(2000306892);
		// 
		// indexColumn
		// 
		this.indexColumn.Frozen = true;
		this.indexColumn.HeaderText = ResourceStrings.GetString(2000308363);
		this.indexColumn.Name = ResourceStrings.GetString(2000306188);
		this.indexColumn.ReadOnly = true;
		// 
		// nameColumn
		// 
		this.nameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		this.nameColumn.HeaderText = ResourceStrings.GetString(2000324145);
		this.nameColumn.Name = ResourceStrings.GetString(2000306238);
		// 
		// PageListControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.AutoSize = true;
		this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.Controls.Add(this.titleLabel);
		this.Controls.Add(this.descriptionLabel);
		this.Controls.Add(this.pagesGridView);
		this.Name = ResourceStrings.GetString(2000308409);
		this.Size = new System.Drawing.Size(386, 241);
		((System.ComponentModel.ISupportInitialize)(this.pagesGridView)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();

	}

	#endregion
}
