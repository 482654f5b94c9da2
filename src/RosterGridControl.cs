/*
 * Grid that lists each account of the document's profiles, with a checkbox showing whether one of
 * the session owner's filtered groups holds that exact account object. RefreshRows rebuilds the
 * rows, or only updates the checkboxes in selection mode. Editing a cell marks an assignment
 * change as pending on the model. SaveChanges compares the checkboxes with the current holders and
 * runs one AssignmentChange through the given source. Every lookup goes through the model, so
 * SetModel must come first.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

sealed class RosterGridControl : UserControl {
    private bool selectionOnly;
    private IContainer components;
    private DataGridView grid;
    private DataGridViewTextBoxColumn nameColumn;
    private Panel emptyPanel;
    private Label emptyLabel;
    private DataGridViewTextBoxColumn textColumn;
    private DataGridViewCheckBoxColumn selectedColumn;
    private DerivedStore model;

    private Document2 GetDocument() {
        return GetModel().GetRepository();
    }

    private WorkspaceSession GetSession() {
        return GetModel().GetSession();
    }

    public DerivedStore GetModel() {
        return model;
    }

    public void SetModel(DerivedStore value) {
        model = value;
    }

    public void RegisterGridName(Dictionary<Control, string> names) {
        names[grid] = ResourceStrings.grv(2000309513);
    }

    /// <summary>
    /// Row i stands for account i of GetProfiles(), and SaveChanges depends on that same index order. An
    /// account counts as assigned only if a holder holds that exact instance.
    /// </summary>
    public void RefreshRows() {
        // With no profiles this returns before emptyPanel or the rows are touched, so both keep
        // their previous state.
        if (GetDocument().GetProfiles().Length == 0)
            return;
        if (selectionOnly) {
            RefreshSelection();
            return;
        }
        emptyPanel.Visible = GetDocument().GetProfiles().Length == 0;
        grid.Rows.Clear();
        // Adds one blank row per account, then fills row i from account i.
        grid.Rows.Add(GetDocument().GetProfiles().Length);
        for (int rowIndex = 0; rowIndex < grid.Rows.Count; rowIndex++) {
            DataGridViewRow row = grid.Rows[rowIndex];
            row.Cells[0].Value = GetDocument().GetProfiles()[rowIndex].GetPrimaryText();
            DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)row.Cells[1];
            // Matching is by reference, so a holder whose content is an equal but different
            // Account object does not count as assigned.
            cell.Value = GetSession().GetOwner().GetFilteredGroups().Any(holder => ReferenceEquals(holder.GetContent(), GetDocument().GetProfiles()[rowIndex]));
        }
    }

    /// <summary>
    /// Reads row index for account index, so the rows must still match GetProfiles as last built.
    /// For example, a checked account with no holder becomes a new holder in added, and a held but
    /// unchecked account puts its existing holder in removed. One change runs even when both lists
    /// are empty, and the result is always true.
    /// </summary>
    public bool SaveChanges(ItemSource source) {
        List<ContentHolder> added = new List<ContentHolder>();
        List<ContentHolder> removed = new List<ContentHolder>();
        for (int index = 0; index < GetDocument().GetProfiles().Length; index++) {
            Account account = GetDocument().GetProfiles()[index];
            ContentHolder existing = GetSession().GetOwner().GetFilteredGroups().FirstOrDefault(holder => ReferenceEquals(holder.GetContent(), account));
            bool wasSelected = existing != null;
            // The cast to bool throws if the cell has no value.
            bool isSelected = (bool)grid.Rows[index].Cells[1].Value;
            if (wasSelected && !isSelected) {
                removed.Add(existing);
            } else if (!wasSelected && isSelected) {
                ContentHolder holder = new ContentHolder();
                holder.SetContent(account);
                added.Add(holder);
            }
        }
        AssignmentChange change = new AssignmentChange(added, removed, GetSession().GetOwner());
        source.Execute(change);
        return true;
    }

    private void RefreshSelection() {
        // Assumes a row already exists for each account and changes only the checkbox values.
        for (int rowIndex = 0; rowIndex < GetDocument().GetProfiles().Length; rowIndex++) {
            DataGridViewCell cell = grid.Rows[rowIndex].Cells[1];
            cell.Value = GetSession().GetOwner().GetFilteredGroups().Any(holder => ReferenceEquals(holder.GetContent(), GetDocument().GetProfiles()[rowIndex]));
        }
    }

    public RosterGridControl() {
        InitializeComponent();
        HiddenLayout.Place(this, 400);
        ClientSize = new Size(400, 300);
    }

    protected override void Dispose(bool disposing) {
        if (disposing && (this.components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// The grid's columns are textColumn and selectedColumn, so cell 0 holds the text and cell 1
    /// the checkbox. Any cell edit calls GetModel, so the model must be set before the user can
    /// edit.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RosterGridControl));
        this.grid = new System.Windows.Forms.DataGridView();
        this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.emptyPanel = new System.Windows.Forms.Panel();
        this.emptyLabel = new System.Windows.Forms.Label();
        this.textColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
        this.emptyPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // grid
        // 
        resources.ApplyResources(this.grid, ResourceStrings.grv(2000309563));
        this.grid.AllowUserToAddRows = false;
        this.grid.AllowUserToDeleteRows = false;
        this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.textColumn,
            this.selectedColumn});
        this.grid.Name = ResourceStrings.grv(2000309563);
        this.grid.RowHeadersVisible = false;
        this.grid.CurrentCellDirtyStateChanged += (sender, e) => GetModel().MarkPending(ChangeKind.Assignment, ButtonState.None);
        // 
        // nameColumn
        // 
        resources.ApplyResources(this.nameColumn, ResourceStrings.grv(2000306863));
        this.nameColumn.Name = ResourceStrings.grv(2000306863);
        this.nameColumn.ReadOnly = true;
        // 
        // emptyPanel
        // 
        resources.ApplyResources(this.emptyPanel, ResourceStrings.grv(2000309547));
        this.emptyPanel.Controls.Add(this.emptyLabel);
        this.emptyPanel.Name = ResourceStrings.grv(2000309547);
        // 
        // emptyLabel
        // 
        resources.ApplyResources(this.emptyLabel, ResourceStrings.grv(2000322411));
        this.emptyLabel.BackColor = System.Drawing.Color.Transparent;
        this.emptyLabel.ForeColor = System.Drawing.Color.Orange;
        this.emptyLabel.Name = ResourceStrings.grv(2000322411);
        // 
        // textColumn
        // 
        resources.ApplyResources(this.textColumn, ResourceStrings.grv(2000309597));
        this.textColumn.Name = ResourceStrings.grv(2000309597);
        this.textColumn.ReadOnly = true;
        // 
        // selectedColumn
        // 
        resources.ApplyResources(this.selectedColumn, ResourceStrings.grv(2000309581));
        this.selectedColumn.Name = ResourceStrings.grv(2000309581);
        // 
        // RosterGridControl
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.emptyPanel);
        this.Controls.Add(this.grid);
        this.Name = ResourceStrings.grv(2000309600);
        ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
        this.emptyPanel.ResumeLayout(false);
        this.emptyPanel.PerformLayout();
        this.ResumeLayout(false);
    }
}
