/*
 * Lets the user view and change the active notes of one DayRecord, switching among the records of
 * its group through a combo box. Add, edit and delete go to pendingSource through ItemEditor or
 * MoveCommand; on OK, on the default-new event, or on Yes when switching records with changes, the
 * pending changes are passed into appliedSource, which is recorded in CommandHistory when it holds
 * any. Cancel, or No when switching, calls End on pendingSource instead. After each apply or
 * discard CreateSources makes fresh sources for later edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ProjectItemsForm : ValidatedUserControl
{
    private DayRecord currentRecord;
    private bool hasChanges;
    /// <summary>
    /// Index of the record shown, used to put the combo box back when the user cancels a switch.
    /// </summary>
    private int currentIndex;
    private ItemSource appliedSource;
    private ItemSource pendingSource;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label recordLabel;
    private System.Windows.Forms.GroupBox itemsGroupBox;
    private System.Windows.Forms.ComboBox recordComboBox;
    private OwnerDrawListView itemListView;
    private System.Windows.Forms.ColumnHeader nameColumn;
    private System.Windows.Forms.ColumnHeader countColumn;
    private System.Windows.Forms.ColumnHeader descriptionColumn;
    private System.Windows.Forms.Button addButton;
    private System.Windows.Forms.Button editButton;
    private System.Windows.Forms.Button deleteButton;
    public ProjectItemsForm(DayRecord record)
    {
        this.InitializeComponent();
        HiddenLayout.Place(this);
        this.currentRecord = record;
        // If the record is not found by reference among its group's records, the first one is
        // selected.
        int selected = 0;
        int index = 0;
        foreach (DayRecord item in record.GetGroup().GetRecords())
        {
            this.recordComboBox.Items.Add(new SelectableItem<DayRecord>(item, item.GetDateLabel()));
            if (object.ReferenceEquals(item, record))
            {
                selected = index;
            }
            index++;
        }
        if (this.recordComboBox.Items.Count != 0)
        {
            // The selection handler is already attached by InitializeComponent, so this runs
            // OnRecordSelectionChanged before CreateSources; that works only because hasChanges is
            // still false and the handler then leaves the sources alone.
            this.recordComboBox.SelectedIndex = selected;
        }
        this.currentIndex = selected;
        this.RefreshView();
        this.CreateSources();
    }
    private void CreateSources()
    {
        string format = ResourceStrings.GetText(2000397008);
        string[] args = new string[1];
        args[0] = this.currentRecord.GetDateLabel();
        this.appliedSource = new ItemSource(this.FormatMessage(format, args));
        this.pendingSource = new ItemSource(ResourceStrings.GetText(2000396994));
    }
    private void RefreshView()
    {
        this.ApplyValidation();
        this.FillList();
        this.hasChanges = false;
        this.GetHelpButton().Enabled = false;
    }
    private void FillList()
    {
        this.itemListView.Items.Clear();
        ListViewItem item;
        foreach (ViewState state in this.currentRecord.GetActiveNotes())
        {
            string[] values = new string[3];
            values[0] = state.GetParameters().GetPrimaryText();
            values[1] = state.GetPageIndex().ToString();
            values[2] = state.GetFilterText();
            item = new ListViewItem(values);
            // The ViewState in Tag is what the edit and delete buttons read back.
            item.Tag = state;
            this.itemListView.Items.Add(item);
        }
    }
    protected override void OnWindowClosing(FormClosingEventArgs e)
    {
        base.OnWindowClosing(e);
        if (this.GetDialogResult() == System.Windows.Forms.DialogResult.OK)
        {
            this.ApplyPendingChanges();
            return;
        }
        if (this.GetDialogResult() == System.Windows.Forms.DialogResult.Cancel)
        {
            // Any other dialog result leaves the pending changes as they are.
            this.pendingSource.End();
        }
    }
    private void ApplyPendingChanges()
    {
        foreach (PendingChange change in this.pendingSource.Items())
        {
            this.appliedSource.ProcessFirst(change);
        }
        // An empty appliedSource is not recorded, so closing with no changes adds nothing to the
        // history.
        if (this.appliedSource.ItemCount() > 0)
        {
            CommandHistory.GetInstance().Record(this.appliedSource);
        }
    }
    protected override void OnDefaultNewEvent()
    {
        base.OnDefaultNewEvent();
        this.ApplyPendingChanges();
        this.SetWindowMessageText(ResourceStrings.GetText(2000397055));
        this.CreateSources();
        this.hasChanges = false;
        this.GetHelpButton().Enabled = false;
    }
    private void OnRecordSelectionChanged(object sender, System.EventArgs e)
    {
        if (this.hasChanges)
        {
            System.Windows.Forms.DialogResult result = MessageDialogs.ShowWithButtons(ResourceStrings.GetText(2000309313), System.Windows.Forms.MessageBoxButtons.YesNoCancel, new string[0]);
            if (result == System.Windows.Forms.DialogResult.Cancel)
            {
                // Detached while restoring the old index, otherwise the change would re-enter this
                // handler and prompt again.
                this.recordComboBox.SelectedIndexChanged -= new System.EventHandler(this.OnRecordSelectionChanged);
                this.recordComboBox.SelectedIndex = this.currentIndex;
                this.recordComboBox.SelectedIndexChanged += new System.EventHandler(this.OnRecordSelectionChanged);
                return;
            }
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                this.ApplyPendingChanges();
                this.CreateSources();
            }
            else
            {
                if (result == System.Windows.Forms.DialogResult.No)
                {
                    this.pendingSource.End();
                    this.CreateSources();
                }
            }
        }
        this.GetHelpButton().Enabled = false;
        this.GetOkButton().Enabled = false;
        // Reached when there was no prompt or its answer was not Cancel: the newly selected record
        // is loaded, and the OK and help buttons stay off until the next change.
        this.currentRecord = (this.recordComboBox.SelectedItem as SelectableItem<DayRecord>).GetValue();
        this.hasChanges = false;
        this.currentIndex = this.recordComboBox.SelectedIndex;
        this.RefreshView();
    }
    private void MarkChanged()
    {
        this.hasChanges = true;
        this.GetHelpButton().Enabled = true;
        this.GetOkButton().Enabled = true;
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Delete queues a MoveCommand for each selected ViewState on pendingSource; add and edit open
    /// an ItemEditor on pendingSource whose change callback refills the list and calls MarkChanged,
    /// and a double-click runs the edit button.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectItemsForm));
        this.recordLabel = new System.Windows.Forms.Label();
        this.itemsGroupBox = new System.Windows.Forms.GroupBox();
        this.addButton = new System.Windows.Forms.Button();
        this.editButton = new System.Windows.Forms.Button();
        this.itemListView = new OwnerDrawListView();
        this.nameColumn = new System.Windows.Forms.ColumnHeader();
        this.countColumn = new System.Windows.Forms.ColumnHeader();
        this.descriptionColumn = new System.Windows.Forms.ColumnHeader();
        this.deleteButton = new System.Windows.Forms.Button();
        this.recordComboBox = new System.Windows.Forms.ComboBox();
        this.itemsGroupBox.SuspendLayout();
        this.SuspendLayout();
        resources.ApplyResources(this.recordLabel, ResourceStrings.GetText(2000322553));
        this.recordLabel.BackColor = System.Drawing.Color.Transparent;
        this.recordLabel.Name = ResourceStrings.GetText(2000322553);
        this.itemsGroupBox.BackColor = System.Drawing.Color.Transparent;
        this.itemsGroupBox.Controls.Add(this.addButton);
        this.itemsGroupBox.Controls.Add(this.editButton);
        this.itemsGroupBox.Controls.Add(this.itemListView);
        this.itemsGroupBox.Controls.Add(this.deleteButton);
        resources.ApplyResources(this.itemsGroupBox, ResourceStrings.GetText(2000397033));
        this.itemsGroupBox.Name = ResourceStrings.GetText(2000397033);
        this.itemsGroupBox.TabStop = false;
        this.addButton.Image = ImageResources.ResourceBitmap04();
        resources.ApplyResources(this.addButton, ResourceStrings.GetText(2000396830));
        this.addButton.Name = ResourceStrings.GetText(2000396830);
        this.addButton.UseVisualStyleBackColor = true;
        this.addButton.Click += new System.EventHandler((System.Object sender, System.EventArgs args) =>
        {
            ItemEditor editor = new ItemEditor(this.currentRecord, this.pendingSource);
            try
            {
                editor.AddChange(new System.EventHandler((System.Object changeSender, System.EventArgs changeArgs) =>
                {
                    this.FillList();
                    this.MarkChanged();
                }));
                editor.ShowWindowDialog();
            }
            finally
            {
                ((System.IDisposable)editor).Dispose();
            }
        });
        resources.ApplyResources(this.editButton, ResourceStrings.GetText(2000396850));
        this.editButton.Image = ImageResources.ResourceBitmap60();
        this.editButton.Name = ResourceStrings.GetText(2000396850);
        this.editButton.UseVisualStyleBackColor = true;
        this.editButton.Click += new System.EventHandler((System.Object sender, System.EventArgs args) =>
        {
            if (this.itemListView.SelectedIndices.Count > 0)
            {
                ViewState state = this.itemListView.SelectedItems[0].Tag as ViewState;
                if (state == null)
                {
                    return;
                }
                ItemEditor editor = new ItemEditor(state, this.currentRecord, this.pendingSource);
                try
                {
                    editor.AddChange(new System.EventHandler((System.Object changeSender, System.EventArgs changeArgs) =>
                    {
                        this.FillList();
                        this.MarkChanged();
                    }));
                    editor.ShowWindowDialog();
                }
                finally
                {
                    ((System.IDisposable)editor).Dispose();
                }
            }
        });
        this.itemListView.SetAutoSizeSuppressed(false);
        this.itemListView.Columns.AddRange(new ColumnHeader[]
        {
            this.nameColumn,
            this.countColumn,
            this.descriptionColumn
        });
        this.itemListView.SetDrawFlags(ColumnSizing.GradientMode | ColumnSizing.OwnerDrawMode);
        this.itemListView.FullRowSelect = true;
        this.itemListView.SetImageList(null);
        this.itemListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        resources.ApplyResources(this.itemListView, ResourceStrings.GetText(2000396839));
        this.itemListView.Name = ResourceStrings.GetText(2000396839);
        this.itemListView.OwnerDraw = true;
        this.itemListView.UseCompatibleStateImageBehavior = false;
        this.itemListView.View = System.Windows.Forms.View.Details;
        this.itemListView.SelectedIndexChanged += new System.EventHandler((System.Object sender, System.EventArgs args) =>
        {
            this.deleteButton.Enabled = this.itemListView.SelectedIndices.Count > 0;
            this.editButton.Enabled = this.deleteButton.Enabled;
        });
        this.itemListView.DoubleClick += new System.EventHandler((System.Object sender, System.EventArgs args) =>
        {
            this.editButton.PerformClick();
        });
        resources.ApplyResources(this.nameColumn, ResourceStrings.GetText(2000291937));
        resources.ApplyResources(this.countColumn, ResourceStrings.GetText(2000320405));
        resources.ApplyResources(this.descriptionColumn, ResourceStrings.GetText(2000320393));
        resources.ApplyResources(this.deleteButton, ResourceStrings.GetText(2000396884));
        this.deleteButton.Image = ImageResources.ResourceBitmap31();
        this.deleteButton.Name = ResourceStrings.GetText(2000396884);
        this.deleteButton.UseVisualStyleBackColor = true;
        this.deleteButton.Click += new System.EventHandler((System.Object sender, System.EventArgs args) =>
        {
            bool changed = false;
            foreach (ListViewItem item in this.itemListView.SelectedItems)
            {
                ViewState state = item.Tag as ViewState;
                if (state == null)
                {
                    continue;
                }
                MoveCommand command = new MoveCommand(state, this.currentRecord);
                this.pendingSource.Execute(command);
                changed = true;
            }
            if (changed)
            {
                this.MarkChanged();
                this.FillList();
            }
        });
        this.recordComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.recordComboBox.FormattingEnabled = true;
        resources.ApplyResources(this.recordComboBox, ResourceStrings.GetText(2000400667));
        this.recordComboBox.Name = ResourceStrings.GetText(2000400667);
        this.recordComboBox.SelectedIndexChanged += new System.EventHandler(this.OnRecordSelectionChanged);
        resources.ApplyResources(this, ResourceStrings.GetText(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.recordComboBox);
        this.Controls.Add(this.itemsGroupBox);
        this.Controls.Add(this.recordLabel);
        this.Name = ResourceStrings.GetText(2000396872);
        this.itemsGroupBox.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
